/*
 * Checks the Result type's rules by building results directly and asserting on their Error,
 * Warning, ErrObj and state flags: which steps run after a failure, how a set of results is
 * merged, how messages are decorated and joined, and what reaches a logger. The logging test sends
 * an NLog logger to an in-memory target, so the level and text of each message can be compared in
 * order. A small value-object subclass checks equality and the operators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpFunctionalExtensions;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace TelnoVik.Tests.Common
{
    public class ResultTests
    {
        [Fact]
        public void Chain_SkipsStepsAfterAFailure_AndCarriesErrObj()
        {
            var errObj = new object();
            var calls = 0;
            // After a failure, none of OnSuccess, Map or Ensure runs its lambda, so calls stays 0,
            // and the message and ErrObj are carried through unchanged.
            var res = Result.Fail<int>("bad", errObj)
                .OnSuccess(v => { calls++; return v + 1; })
                .Map(v => { calls++; return v * 2; })
                .Ensure(v => { calls++; return true; }, "never");
            Assert.True(res.IsFailure);
            Assert.Equal("bad", res.Error);
            Assert.Same(errObj, res.ErrObj);
            Assert.Equal(0, calls);
            // Reading Value of a failed result throws instead of giving a default.
            Assert.Throws<InvalidOperationException>(() => res.Value);

            // 2 becomes 3 through OnSuccess and then 6 through Map.
            var ok = Result.Ok(2).OnSuccess(v => v + 1).Map(v => v * 2);
            Assert.Equal(6, ok.Value);
            // Ensure turns a success whose predicate is false into a failure with the given
            // message and no ErrObj.
            var ensured = ok.Ensure(v => v > 10, "too small");
            Assert.Equal("too small", ensured.Error);
            Assert.Null(ensured.ErrObj);
        }

        [Fact]
        public void Combine_PrefersFailures_ThenWarnings_ThenCancels()
        {
            // Failures outrank the warning and the cancel. Only the failures' messages are joined,
            // with ", " and in input order, so the result is "a, b" and not canceled.
            var all = new[] { Result.Fail("a"), Result.Notification("w"), Result.Cancel("c"), Result.Fail("b") };
            var combined = all.Combine();
            Assert.True(combined.IsFailure);
            Assert.False(combined.IsCanceled);
            Assert.Equal("a, b", combined.Error);

            // With no failure present, notifications give a warning that counts as neither success
            // nor failure, and the cancel "c" is left out of the text.
            var warned = new[] { Result.Ok(), Result.Cancel("c"), Result.Notification("w1"), Result.Notification("w2") }.Combine();
            Assert.True(warned.IsWarning);
            Assert.False(warned.IsSuccess);
            Assert.False(warned.IsFailure);
            Assert.Equal("w1, w2", warned.Warning);

            // With only cancels, the result is canceled and also counts as a failure. The
            // separator argument replaces ", ".
            var canceled = new[] { Result.Ok(), Result.Cancel("c1"), Result.Cancel("c2") }.Combine("; ");
            Assert.True(canceled.IsCanceled);
            Assert.True(canceled.IsFailure);
            Assert.Equal("c1; c2", canceled.Error);

            Assert.True(new Result[0].Combine().IsSuccess);
        }

        [Fact]
        public void DecorateFailureString_LeavesACancelAlone()
        {
            // The decorator rewrites a failure's message but leaves a cancel's message as it is.
            Assert.Equal("ctx: e", Result.Fail("e").DecorateFailureString(e => "ctx: " + e).Error);
            Assert.Equal("stop", Result.Cancel("stop").DecorateFailureString(e => "ctx: " + e).Error);
        }

        [Fact]
        public void OnBoth_WithAFailingFunc()
        {
            var ran = false;
            // OnBoth runs the function after a success and returns its result. After a failure, a
            // failing function's message is appended after a newline, while a succeeding function
            // keeps the original failure.
            Assert.Equal("f", Result.Ok().OnBoth(() => { ran = true; return Result.Fail("f"); }).Error);
            Assert.True(ran);
            Assert.Equal("f\ne", Result.Fail("e").OnBoth(() => Result.Fail("f")).Error);
            Assert.Equal("e", Result.Fail("e").OnBoth(() => Result.Ok()).Error);
        }

        [Fact]
        public void FirstFailureOrSuccess_StopsAtTheFirstFailure()
        {
            var evaluated = new List<int>();
            Func<int, Result> make = i => { evaluated.Add(i); return i == 2 ? Result.Fail("two") : Result.Notification("w"); };
            // Select is lazy, so the evaluated list shows that items 3 and 4 are never produced
            // once item 2 fails. Notifications count as success here, as the last assert also
            // shows.
            var res = Enumerable.Range(1, 4).Select(make).FirstFailureOrSuccess();
            Assert.Equal("two", res.Error);
            Assert.Equal(new[] { 1, 2 }, evaluated);
            Assert.True(new[] { Result.Notification("w") }.FirstFailureOrSuccess().IsSuccess);
        }

        [Fact]
        public void ResultWithLogMsg_ToOneString()
        {
            // The context line goes after the error, separated by a newline. Converting a success
            // to one string throws NotImplementedException.
            Assert.Equal("E\nctx", Result.Fail<int>("E").ToResultWithLogMsg("ctx").ToOneString());
            Assert.Equal("E", Result.Fail<int>("E").ToResultWithLogMsg().ToOneString());
            Assert.Throws<NotImplementedException>(() => Result.Ok(1).ToResultWithLogMsg("ctx").ToOneString());
        }

        [Fact]
        public void WriteToLog_AndWriteAllMessagesToLog_GoThroughNLog()
        {
            // The layout makes each entry "Level|text", which is the form the final assert
            // compares against.
            var target = new MemoryTarget { Layout = "${level}|${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            // A separate LogFactory keeps this configuration out of NLog's global LogManager.
            var logger = new LogFactory { Configuration = config }.GetLogger("test");

            Result.Fail("broken").WriteToLog(logger);
            Result.Notification("careful").WriteToLog(logger);
            Result.Ok().WriteToLog(logger);
            Result.Fail<int>("missing").WriteToLog(logger, "Loading");
            new[] { Result.Fail("a"), Result.Notification("w"), Result.Fail("b") }.WriteAllMessagesToLog(logger);

            // The success writes nothing, and a context is written before the error on its own
            // line. WriteAllMessagesToLog writes all failures as one Error entry joined by
            // newlines, then the warnings at Warn.
            Assert.Equal(new[] { "Error|broken", "Warn|careful", "Error|Loading\nmissing", "Error|a\nb", "Warn|w" }, target.Logs);
        }

        private class Money : ValueObject<Money>
        {
            public Money(int amount) { Amount = amount; }
            public int Amount { get; }
            protected override bool EqualsCore(Money other) { return Amount == other.Amount; }
            protected override int GetHashCodeCore() { return Amount; }
        }

        [Fact]
        public void ValueObject_EqualityAndOperators()
        {
            // == compares through EqualsCore rather than by reference, handles null on either
            // side, and Equals with another type is false.
            Assert.True(new Money(5) == new Money(5));
            Assert.True(new Money(5) != new Money(6));
            Assert.False(new Money(5) == null);
            Assert.True((Money)null == null);
            Assert.False(new Money(5).Equals("5"));
            Assert.Equal(new Money(5).GetHashCode(), new Money(5).GetHashCode());
        }
    }
}
