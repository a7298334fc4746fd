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
    public  class ТипИзменившиесяДанные
    {
        [XmlNamespacePrefix( "УТ" )]
        public ТипФИО ФИО { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Пол { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипDate ДатаРождения { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипМестоРождения МестоРождения { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипГражданство Гражданство { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдрес АдресРегистрации { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипАдрес АдресФактический { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипТелефоны Телефоны { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public ТипУдостоверяющийДокумент УдостоверяющийДокумент { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПризнакОтменыФамилии { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПризнакОтменыИмени { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПризнакОтменыОтчества { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПризнакОтменыМестаРождения { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd2report", "1.0.0.0" )]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute( "code" )]
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/УТ/2017-08-21" )]
    public  class ТипМестоРождения
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Тип { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Город { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Район { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Регион { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Страна { get; set; }
    }
}
