/*
 * Holds, for each report type and schema version, the XML namespace URIs as string constants, with
 * one class per form. NameSpacesPFHelper.CreateForConstNSType reads these constants by field name
 * through reflection, so every class must keep string fields named RepType, Version, DefaultNS,
 * УТ, АФ, АФ2, ВС, РВ and ИС. The CurrentNS_* classes derive from these classes to mark the latest
 * version of each form.
 */
using System;
using System.Collections.Generic;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using ReportSerializer.Attributes;
using ReportSerializer.ReportReading.ContentReaders;
using ReportSerializer.ReportWriting;
using ReportSerializer.ReportWriting.ContentWriters;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    ///<summary>пространства имён</summary>
    public class NS_СЗВ_СТАЖ_2018_03_22
    {
        /// <summary>
        /// CreateForReportVersion switches on RepType and then on Version, so changing either value
        /// changes which constant class a namespace resolves to.
        /// </summary>
        public const string RepType = "СЗВ-СТАЖ";
        public const string Version = "2018-03-22";

        /// <summary>
        /// CreateForReportDefaultNS splits this URI on '/', taking the last segment as the version
        /// and the one before it as the report type, so the path must end in report type, then
        /// version.
        /// </summary>
        public const string DefaultNS = @"http://пф.рф/ВС/СЗВ-СТАЖ/2018-03-22";
        /// <summary>
        /// These constants carry the URIs for the prefix names used in the data classes'
        /// XmlNamespacePrefix attributes, such as УТ on ТипАдрес, АФ and АФ2 on
        /// ТипСлужебнаяИнформация, and ИС on ТипСтраховательИС.
        /// </summary>
        public const string УТ = @"http://пф.рф/УТ/2017-08-21";
        public const string АФ = @"http://пф.рф/АФ/2017-08-21";
        public const string АФ2 = @"http://пф.рф/АФ/2017-08-21";
        public const string ВС = @"http://пф.рф/ВС/типы/2017-10-23";
        public const string РВ = @"http://пф.рф/ВС/РВ/типы/2017-12-27";
        public const string ИС = @"http://пф.рф/ВС/ИС/типы/2018-11-20";

        /// <summary>
        /// Prefixes is not built here: all three classes of this version read
        /// AllNSPFConst.Prefixes_2018_03_22.
        /// </summary>
        public static readonly IDictionary<string, string> Prefixes = AllNSPFConst.Prefixes_2018_03_22;
    }
    ///<summary>пространства имён</summary>
    public class NS_СЗВ_КОРР_2018_03_22
    {
        public const string RepType = "СЗВ-КОРР";
        public const string Version = "2018-03-22";

        public const string DefaultNS = @"http://пф.рф/ВС/СЗВ-КОРР/2018-03-22";
        public const string УТ = @"http://пф.рф/УТ/2017-08-21";
        public const string АФ = @"http://пф.рф/АФ/2017-08-21";
        public const string АФ2 = @"http://пф.рф/АФ/2017-08-21";
        public const string ВС = @"http://пф.рф/ВС/типы/2017-10-23";
        public const string РВ = @"http://пф.рф/ВС/РВ/типы/2017-12-27";
        public const string ИС = @"http://пф.рф/ВС/ИС/типы/2018-11-20";

        public static readonly IDictionary<string, string> Prefixes = AllNSPFConst.Prefixes_2018_03_22;
    }
    ///<summary>пространства имён</summary>
    public class NS_ЗППВ_2018_10_19
    {
        public const string RepType = "ЗППВ";
        /// <summary>
        /// CreateForReportVersion returns this class for ЗППВ whatever version is asked, both in
        /// its matching case and in its default.
        /// </summary>
        public const string Version = "2018-03-22";

        public const string DefaultNS = @"http://пф.рф/ВВ/ПУ/ЗППВ/2018-10-19";
        public const string УТ = @"http://пф.рф/УТ/2017-08-21";
        public const string АФ = @"http://пф.рф/АФ/2017-08-21";
        public const string АФ2 = @"http://пф.рф/АФ/2017-08-21";
        public const string ВС = @"http://пф.рф/ВС/типы/2017-10-23";
        public const string РВ = @"http://пф.рф/ВС/РВ/типы/2017-12-27";
        public const string ИС = @"http://пф.рф/ВС/ИС/типы/2018-11-20";

        public static readonly IDictionary<string, string> Prefixes = AllNSPFConst.Prefixes_2018_03_22;
    }
    ///<summary>пространства имён</summary>
    public class NS_АДВ_1_2019_04_19
    {
        public const string RepType = "АДВ-1";
        public const string Version = "2019-04-19";

        public const string DefaultNS = @"http://пф.рф/АДВ-1/2019-04-19";
        public const string УТ = @"http://пф.рф/УТ/2017-08-21";
        /// <summary>
        /// In the АДВ classes АФ and АФ2 hold different URIs, while in the classes above they are
        /// equal, so an element marked АФ2 keeps the namespace shared with those classes.
        /// </summary>
        public const string АФ = @"http://пф.рф/АФ/2018-12-07";
        public const string АФ2 = @"http://пф.рф/АФ/2017-08-21";
        public const string ВС = @"http://пф.рф/ВС/типы/2017-10-23";
        public const string РВ = @"http://пф.рф/ВС/РВ/типы/2017-12-27";
        public const string ИС = @"http://пф.рф/ВС/ИС/типы/2018-11-20";

        /// <summary>
        /// The АДВ classes read a separate prefix map, AllNSPFConst.Prefixes_2019_04_19.
        /// </summary>
        public static readonly IDictionary<string, string> Prefixes = AllNSPFConst.Prefixes_2019_04_19;
    }   
    ///<summary>пространства имён</summary>
    public class NS_АДВ_2_2019_04_19
    {
        public const string RepType = "АДВ-2";
        public const string Version = "2019-04-19";

        public const string DefaultNS = @"http://пф.рф/АДВ-2/2019-04-19";
        public const string УТ = @"http://пф.рф/УТ/2017-08-21";
        public const string АФ = @"http://пф.рф/АФ/2018-12-07";
        public const string АФ2 = @"http://пф.рф/АФ/2017-08-21";
        public const string ВС = @"http://пф.рф/ВС/типы/2017-10-23";
        public const string РВ = @"http://пф.рф/ВС/РВ/типы/2017-12-27";
        public const string ИС = @"http://пф.рф/ВС/ИС/типы/2018-11-20";

        public static readonly IDictionary<string, string> Prefixes = AllNSPFConst.Prefixes_2019_04_19;
    }
}
