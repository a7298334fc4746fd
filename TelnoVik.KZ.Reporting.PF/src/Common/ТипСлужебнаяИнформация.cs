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
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/АФ/2017-08-21" )]
    public  class ТипСлужебнаяИнформация
    {
        [XmlNamespacePrefix( "АФ" )]
        public string GUID { get; set; }

        [XmlNamespacePrefix( "АФ" )]
        public string ВОтветНа { get; set; }

        [XmlNamespacePrefix( "АФ" )]
        // UTC, формат "yyyy-MM-ddTHH:mm:ss" // пример : "2016-09-10T00:00:00"
        public string ДатаВремя { get; set; }

        [XmlNamespacePrefix( "АФ2" )]
        // строка.символов(40). Информация о программе, используемой для подготовки пакета.
        public string ПрограммаПодготовки { get; set; }
    }
}
