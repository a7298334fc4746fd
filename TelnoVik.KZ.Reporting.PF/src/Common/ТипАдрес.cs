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
    public  class ТипАдрес
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Guid { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Индекс { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент Регион { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент Округ { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент Район { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент Город { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент ВнутригородскойРайон { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент НаселенныйПункт { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдресныйЭлемент Улица { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Дом { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Строение { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Владение { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Корпус { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Квартира { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Неструктурированный { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd2report", "1.0.0.0" )]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute( "code" )]
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/УТ/2017-08-21" )]
    public  class ТипАдресныйЭлемент
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Название { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Сокращение { get; set; }
    }
}
