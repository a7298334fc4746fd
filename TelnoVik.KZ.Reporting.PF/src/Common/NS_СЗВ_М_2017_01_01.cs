/*
 * Namespace URIs of the СЗВ-М version: its default namespace and the imported shared type
 * namespaces, with separate АФ and АФ2 URIs.
 */
namespace TelnoVik.KZ.Reporting.PF.Common
{
	public class NS_СЗВ_М_2017_01_01
	{
		public const string RepType = "СЗВ-М";
		public const string Version = "2017-01-01";

		public const string DefaultNS = "http://пф.рф/ВС/СЗВ-М/2017-01-01";

		public const string УТ = "http://пф.рф/унифицированныеТипы/2014-01-01";
		public const string АФ = "http://пф.рф/АФ";
		public const string АФ2 = "http://пф.рф/АФ/2016-06-21";
		public const string ВС = "http://пф.рф/ВС/типы/2014-01-01";
		public const string РВ = "http://пф.рф/ВС/типыРВ/2014-01-01";
		public const string ИС = "http://пф.рф/ВС/типыИС/2017-01-01";
	}
}
