/*
 * Holds a Result<T> together with extra text for the log, set once through the constructor.
 * ToOneString joins the result's error or warning with that text, and WriteAllMessagesToLog uses
 * it to build log entries.
 */
using System;

namespace CSharpFunctionalExtensions
{
    public class ResultWithLogMsg<T>
    {
        public ResultWithLogMsg()
        {
        }

        public ResultWithLogMsg(Result<T> res, string logMsg)
        {
            this.Res = res;
            this.LogMsg = logMsg;
        }

        public Result<T> Res { get; }
        public string LogMsg { get; }

        public string ToOneString(string logStrSeparator = "\n")
        {
            // Only failed or warning results can be rendered. Success and canceled results throw
            // NotImplementedException, so callers must filter them out first.
            if (this.Res.IsSuccess || this.Res.IsCanceled)
                throw new NotImplementedException();
            var errorStr = this.Res.IsFailure ? this.Res.Error : this.Res.Warning;
            if (string.IsNullOrEmpty(this.LogMsg))
                return errorStr;
            // Example: Error "timeout", LogMsg "call 5" and separator "\n" give "timeout\ncall 5".
            return errorStr + logStrSeparator + this.LogMsg;
        }
    }
}
