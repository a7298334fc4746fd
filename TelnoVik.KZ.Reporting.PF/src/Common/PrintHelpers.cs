using System;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    public static class PrintHelpers
    {
        public enum Alignment
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// Writes the value one character per cell of the range, padded with the filler on the
        /// side the alignment leaves free and cut to the number of cells.
        /// </summary>
        public static void FillWith(this IRange range, string value, char filler = ' ', Alignment alignment = Alignment.Left)
        {
            range.FillWith(value, 1, filler, alignment);
        }

        /// <summary>
        /// As FillWith, with a cell every step columns of the range: the first, the 1 + step-th
        /// and so on. Center pads both sides, the odd filler on the right.
        /// </summary>
        public static void FillWith(this IRange range, string value, int step, char filler, Alignment alignment)
        {
            var cells = (range.ColumnsCount + step - 1) / step;
            var text = value ?? "";
            if (text.Length > cells)
                text = text.Substring(0, cells);
            var free = cells - text.Length;
            var left = alignment == Alignment.Right ? free : alignment == Alignment.Center ? free / 2 : 0;
            text = new string(filler, left) + text + new string(filler, free - left);
            for (var i = 0; i < cells; i++)
                range.Cell(1, 1 + i * step).Value = text[i].ToString();
        }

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
