/*
 * Namespace URIs of the later СЗВ-СТАЖ version, which imports the newer shared type namespaces. АФ
 * and АФ2 are identical here.
 */
namespace TelnoVik.KZ.Reporting.PF.Common
{
    public class NS_СЗВ_СТАЖ_2018_01_29
	{
		public const string RepType = "СЗВ-СТАЖ";
		public const string Version = "2018-01-29";
		
		public const string DefaultNS = "http://пф.рф/ВС/СЗВ-СТАЖ/2018-01-29";

		public const string УТ = "http://пф.рф/УТ/2017-08-21";
		public const string АФ = "http://пф.рф/АФ/2017-08-21";
		public const string АФ2 = "http://пф.рф/АФ/2017-08-21";
		public const string ВС = "http://пф.рф/ВС/типы/2017-10-23";
		public const string РВ = "http://пф.рф/ВС/РВ/типы/2017-12-27";
		public const string ИС = "http://пф.рф/ВС/ИС/типы/2017-09-11";
	}
}
