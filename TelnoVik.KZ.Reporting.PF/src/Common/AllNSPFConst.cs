/*
 * Holds the shared string constants for report XML: version tags, report type codes, each report
 * version's namespace URI, and the shared type namespaces those reports import. The per-report
 * classes repeat the same URI strings as their own literals rather than referencing these fields,
 * so editing a value here does not change them. Three tables, one per version tag, map each
 * namespace prefix name to another prefix name.
 */
using System.Collections.Generic;

namespace TelnoVik.KZ.Reporting.PF.Common
{
	public class AllNSPFConst
	{
		public const string Ver_2017_01_01 = "2017-01-01";
		public const string Ver_2017_05_01 = "2017-05-01";
		public const string Ver_2017_12_25 = "2017-12-25";
		public const string Ver_2018_01_29 = "2018-01-29";
		public const string Ver_2018_03_22 = "2018-03-22";
		public const string Ver_2019_04_19 = "2019-04-19";

		/// <summary>
		/// Each report type code equals the path segment naming that report in its namespace URI
		/// below.
		/// </summary>
		public const string RepType_СЗВ_М = "СЗВ-М";
		public const string RepType_СЗВ_СТАЖ = "СЗВ-СТАЖ";
		public const string RepType_СЗВ_КОРР = "СЗВ-КОРР";
		public const string RepType_ОДВ_1 = "ОДВ-1";
		public const string RepType_ЗППВ = "ЗППВ";
		public const string RepType_АДВ_1 = "АДВ-1";
		public const string RepType_АДВ_2 = "АДВ-2";

		public const string СЗВ_М_2017_01_01 = "http://пф.рф/ВС/СЗВ-М/2017-01-01";
		public const string СЗВ_СТАЖ_2017_01_01 = "http://пф.рф/ВС/СЗВ-СТАЖ/2017-01-01";
		public const string СЗВ_СТАЖ_2018_01_29 = "http://пф.рф/ВС/СЗВ-СТАЖ/2018-01-29";
		public const string СЗВ_СТАЖ_2018_03_22 = "http://пф.рф/ВС/СЗВ-СТАЖ/2018-03-22";
		public const string СЗВ_КОРР_2017_01_01 = "http://пф.рф/ВС/СЗВ-КОРР/2017-01-01";
		public const string СЗВ_КОРР_2017_05_01 = "http://пф.рф/ВС/СЗВ-КОРР/2017-05-01";
		public const string СЗВ_КОРР_2018_03_22 = "http://пф.рф/ВС/СЗВ-КОРР/2018-03-22";
		public const string ОДВ_1_2017_01_01 = "http://пф.рф/ВС/ОДВ-1/2017-01-01";
		public const string ОДВ_1_2017_12_25 = "http://пф.рф/ВС/ОДВ-1/2017-12-25";
		
		/// <summary>
		/// Shared type namespaces grouped by prefix name. The earliest report versions import two
		/// different АФ URIs, while later ones use one URI for both АФ and АФ2.
		/// </summary>
		public const string УТ_2014_01_01 = "http://пф.рф/унифицированныеТипы/2014-01-01";
		public const string УТ_2017_08_21 = "http://пф.рф/УТ/2017-08-21";
		public const string АФ_no_date = "http://пф.рф/АФ";
		public const string АФ_2016_06_21 = "http://пф.рф/АФ/2016-06-21";
		public const string АФ_2017_08_21 = "http://пф.рф/АФ/2017-08-21";
		public const string АФ_2018_12_07 = "http://пф.рф/АФ/2018-12-07";
		public const string ВС_2014_01_01 = "http://пф.рф/ВС/типы/2014-01-01";
		public const string ВС_2017_10_23 = "http://пф.рф/ВС/типы/2017-10-23";
		public const string РВ_2014_01_01 = "http://пф.рф/ВС/типыРВ/2014-01-01";
		public const string РВ_2017_12_27 = "http://пф.рф/ВС/РВ/типы/2017-12-27";
		public const string ИС_2017_01_01 = "http://пф.рф/ВС/типыИС/2017-01-01";
		public const string ИС_2017_09_11 = "http://пф.рф/ВС/ИС/типы/2017-09-11";
		public const string ИС_2018_11_20 = "http://пф.рф/ВС/ИС/типы/2018-11-20";

		public const string ЗППВ_2018_10_19 = "http://пф.рф/ВВ/ПУ/ЗППВ/2018-10-19";

		public const string АДВ_1_2019_04_19 = "http://пф.рф/АДВ-1/2019-04-19";
		public const string АДВ_2_2019_04_19 = "http://пф.рф/АДВ-2/2019-04-19";

		/// <summary>
		/// These are shared, mutable instances. NS_ОДВ_1_2017_12_25.Prefixes points to this same
		/// object, so a change made through either field is visible through both. АФ and АФ2 both
		/// map to АФ4, which folds two names into one.
		/// </summary>
		public static readonly IDictionary<string, string> Prefixes_2017_12_25 = new Dictionary<string, string>
		{
			{ "УТ", "УТ2" },
			{ "АФ", "АФ4" },
			{ "АФ2", "АФ4" },
			{ "ВС", "ВС2" },
			{ "РВ", "РВ2" },
			{ "ИС", "ИС2" },
		};

		/// <summary>
		/// This table differs from the previous one only in ИС, which maps to ИС4 instead of ИС2.
		/// </summary>
		public static readonly IDictionary<string, string> Prefixes_2018_03_22 = new Dictionary<string, string>
		{
			{ "УТ", "УТ2" },
			{ "АФ", "АФ4" },
			{ "АФ2", "АФ4" },
			{ "ВС", "ВС2" },
			{ "РВ", "РВ2" },
			{ "ИС", "ИС4" },
		};

		/// <summary>
		/// This table differs from the previous one only in АФ, which now maps to АФ5 while АФ2
		/// stays on АФ4.
		/// </summary>
		public static readonly IDictionary<string, string> Prefixes_2019_04_19 = new Dictionary<string, string>
		{
			{ "УТ", "УТ2" },
			{ "АФ", "АФ5" },
			{ "АФ2", "АФ4" },
			{ "ВС", "ВС2" },
			{ "РВ", "РВ2" },
			{ "ИС", "ИС4" },
		};
	}
}
