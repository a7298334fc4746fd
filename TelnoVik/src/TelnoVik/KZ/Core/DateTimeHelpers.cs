/*
 * Extension methods that convert dates to and from dd.MM.yyyy text, month counts and yyyymmdd
 * integers, and give Russian month names in the genitive.
 */
using System;
using System.Globalization;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Core
{
    /// <summary>
    /// Dates as the host keeps them: text "dd.MM.yyyy", CommonConsts.EmptyDate for no date, and
    /// absolute months (year * 12 + month - 1) in its accrual vectors.
    /// </summary>
    public static class DateTimeHelpers
    {
        private const string KDateFormat = "dd.MM.yyyy";

        private static readonly string[] MonthNamesGenitive =
        {
            "января", "февраля", "марта", "апреля", "мая", "июня",
            "июля", "августа", "сентября", "октября", "ноября", "декабря"
        };

        public static DateTime ToKDate(this string s)
        {
            DateTime date;
            // Any text not exactly in dd.MM.yyyy, including null, becomes CommonConsts.EmptyDate.
            return DateTime.TryParseExact(s, KDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date
                : CommonConsts.EmptyDate;
        }

        public static string ToKDateString(this DateTime date)
        {
            // An invalid date gives "", so no date passes through ToKDate and back as empty text.
            return date.IsValid() ? date.ToString(KDateFormat, CultureInfo.InvariantCulture) : "";
        }

        public static bool IsValid(this DateTime date)
        {
            // Dates at or before EmptyDate count as no date.
            return date > CommonConsts.EmptyDate;
        }

        public static int ToAbsMonth(this DateTime date)
        {
            // Consecutive months differ by one across year ends: December of year y is y*12+11,
            // and the following January is (y+1)*12+0.
            return date.Year * 12 + date.Month - 1;
        }

        public static int ToInt(this DateTime date)
        {
            // Gives a number that sorts like the date; for example, day 5 of month 7 in year y is
            // y*10000+705.
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        public static string GetMonthNameGenitive(this DateTime date, bool capitalize = true)
        {
            // Month runs from 1 to 12, so the index runs from 0 to 11.
            var name = MonthNamesGenitive[date.Month - 1];
            return capitalize ? char.ToUpper(name[0]) + name.Substring(1) : name;
        }
    }
}
