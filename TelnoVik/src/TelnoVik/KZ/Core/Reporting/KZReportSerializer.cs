using ReportSerializer.ReportWriting;

namespace TelnoVik.KZ.Core.Reporting
{
    public static class KZReportSerializer
    {
        /// <summary>
        /// The writer the reports write their files with: string values go out in upper case.
        /// </summary>
        public static IReportWriter ReportWriter()
        {
            return new ReportWriter(true);
        }
    }
}
