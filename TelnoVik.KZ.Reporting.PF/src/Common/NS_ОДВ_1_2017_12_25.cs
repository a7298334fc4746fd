/*
 * Holds the namespaces of the later ОДВ-1 version, where АФ and АФ2 share one URI, and adds the
 * prefix table for that version.
 */
using System.Collections.Generic;

namespace TelnoVik.KZ.Reporting.PF.Common
{
	/// <summary>
	/// Пространства имен ОДВ-1 версии 2017-12-25
	/// </summary>
	public class NS_ОДВ_1_2017_12_25
	{
		public const string RepType = "ОДВ-1";
		public const string Version = "2017-12-25";

		public const string DefaultNS = "http://пф.рф/ВС/ОДВ-1/2017-12-25";

		public const string УТ = "http://пф.рф/УТ/2017-08-21";
		public const string АФ = "http://пф.рф/АФ/2017-08-21";
		public const string АФ2 = "http://пф.рф/АФ/2017-08-21";
		public const string ВС = "http://пф.рф/ВС/типы/2017-10-23";
		public const string РВ = "http://пф.рф/ВС/РВ/типы/2017-12-27";
		public const string ИС = "http://пф.рф/ВС/ИС/типы/2017-09-11";
		
		/// <summary>
		/// This is the same dictionary instance as AllNSPFConst.Prefixes_2017_12_25, not a copy, so
		/// edits through either field affect both.
		/// </summary>
		public static readonly IDictionary<string, string> Prefixes = AllNSPFConst.Prefixes_2017_12_25;
	}
}
