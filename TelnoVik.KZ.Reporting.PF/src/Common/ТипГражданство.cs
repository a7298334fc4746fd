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
    public  class ТипГражданство
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Тип { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипГосударство Государство { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd2report", "1.0.0.0" )]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute( "code" )]
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/УТ/2017-08-21" )]
    public  class ТипГосударство
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Наименование { get; set; }
        //Код страны указывается из справочника не-резидента-физ-лица ОКСМ
        [XmlNamespacePrefix( "УТ" )]
        public string КодСтраны { get; set; }
    }
}
