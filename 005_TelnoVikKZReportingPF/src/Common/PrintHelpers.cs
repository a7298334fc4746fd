using System;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    public static class PrintHelpers
    {
        public static void FillToUpperIfNotEmpty(this IRange cell, string value)
        {
            // A null, empty or blank value leaves the cell untouched, so a cell that is already
            // filled is not overwritten.
            if(!string.IsNullOrWhiteSpace(value))
                cell.Value = value.ToUpper();
        }

        public static void FillByFormattedDateIfValid(this IRange cell, DateTime date)
        {
            // An invalid date leaves the cell unchanged. The day is padded to two digits, e.g. 5
            // becomes "05" before the month name and year.
            if (date.IsValid())
                cell.Value = string.Format("\"{0:D2}\" {1} {2} ГОДА", date.Day, date.GetMonthNameGenitive().ToUpper(), date.Year);
        }
    }
}
