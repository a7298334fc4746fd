/*
 * Defines the XML shape of an ADV-1 electronic document. The root element "ЭДПФР" holds the ADV-1
 * body and a service-information block, and it declares four namespaces: xsd, the default ADV-1
 * namespace, УТ and АФ. ТипАДВ1 carries one person's personal data, including name, gender, birth
 * date and place, citizenship, addresses, phones and identity document. Every one of those data
 * members is tagged with the УТ prefix, while the fill date has no prefix attribute. The types
 * only describe the XML layout and hold no logic.
 */
using TelnoVik.KZ.Common;
using ReportSerializer.Attributes;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.Adv.Common;
using TelnoVik.KZ.Reporting.PF;
using TelnoVik.KZ.Reporting.PF.Common;
using usefulLib;
using RepClasses = TelnoVik.KZ.Core.Reporting;
using PFCommon = TelnoVik.KZ.Reporting.PF.Common;

namespace TelnoVik.KZ.Reporting.Adv.Adv1
{
    /// <summary>
    /// Root of the ADV-1 document; the ADV-2 root further down uses the same element name and
    /// declarations except for its default namespace.
    /// </summary>
    [XmlRoot("ЭДПФР")]
    [XmlNamespaceDeclaration("xmlns", "xsd", "http://www.w3.org/2001/XMLSchema-instance", 9)]
    [XmlNamespaceDeclaration("xmlns", "xmlns", "http://пф.рф/АДВ-1/2019-04-19", 10)]
    [XmlNamespaceDeclaration("xmlns", "УТ", "http://пф.рф/УТ/2017-08-21", 11)]
    [XmlNamespaceDeclaration("xmlns", "АФ", "http://пф.рф/АФ/2018-12-07", 12)]
    public class Adv1v2019Fuf
    {
        /// <summary>
        /// Serialized under the element name "АДВ-1", which cannot be a C# identifier because of
        /// the hyphen.
        /// </summary>
        [XmlElement("АДВ-1")]
        public ТипАДВ1 АДВ1 { get; set; }
        public ТипСлужебнаяИнформация СлужебнаяИнформация { get; set; }
    }

    public class ТипАДВ1
    {
        [XmlNamespacePrefix("УТ")]
        public ТипФИО ФИО { get; set; }
        [XmlNamespacePrefix("УТ")]
        public string Пол { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипDate ДатаРождения { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипМестоРождения МестоРождения { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипГражданство Гражданство { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипАдрес АдресРегистрации { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипАдрес АдресФактический { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипТелефоны Телефоны { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипУдостоверяющийДокумент УдостоверяющийДокумент { get; set; }

        /// <summary>
        /// Unlike the other members of this type, the fill date carries no УТ prefix attribute.
        /// </summary>
        public ТипDate ДатаЗаполнения { get; set; }
    }
}
