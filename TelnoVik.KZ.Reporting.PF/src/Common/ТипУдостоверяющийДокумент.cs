using ReportSerializer.Attributes;
using ReportSerializer.ReportReading.ContentReaders;
using ReportSerializer.ReportWriting;
using ReportSerializer.ReportWriting.ContentWriters;
using System.Xml;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd2report", "1.0.0.0" )]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute( "code" )]
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/УТ/2017-08-21" )]
    public  class ТипУдостоверяющийДокумент
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Тип { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Серия { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Номер { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипDate ДатаВыдачи { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string КемВыдан { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипDate СрокДействия { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string КодПодразделения { get; set; }
    }
}
