/*
 * Title fields for the report, serialized as XML attributes; UpdateReportDataFromRef fills the
 * first four from enterprise variables and GenerateReportData sets Date.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TelnoVik.KZ.Reporting.Adv.Common
{
    public class AdvTitleData
    {
        [XmlAttribute]
        public string INN { get; set; }
        [XmlAttribute]
        public string KPP { get; set; }
        [XmlAttribute, Description("Полное наименование организации")]
        public string Organization { get; set; }
        /// <summary>
        /// Its first seven characters, without dashes, start every generated file name.
        /// </summary>
        [XmlAttribute, Description("Регистрационный номер ПФР")]
        public string PfrRegNum { get; set; }
        [XmlAttribute, Description("Дата заполнения")]
        public DateTime Date { get; set; }
    }
}
