using ReportSerializer.Attributes;
using ReportSerializer.ReportReading.ContentReaders;
using ReportSerializer.ReportWriting;
using ReportSerializer.ReportWriting.ContentWriters;
using TelnoVik.KZ.Core.Reporting;
using System.Xml;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd2report", "1.0.0.0" )]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute( "code" )]
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/УТ/2017-08-21" )]
    public  class ТипФИО
    {
        [XmlNamespacePrefix( "УТ" )]
        public string Фамилия { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Имя { get; set; }
        [XmlNamespacePrefix( "УТ" )]
        public string Отчество { get; set; }
    }
    public static class ТипФИО_Helper
    {
        public static ТипФИО To_ТипФИО(this IFIO fio)
        {
            return new ТипФИО() { Фамилия = fio.Surname, Имя = fio.Name, Отчество = fio.Patronymic };
        }
    }

    //	Дата в ISO 8601, ГГГГ-ММ-ДД yyyy-MM-dd
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd2report", "1.0.0.0" )]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute( "code" )]
    [System.Xml.Serialization.XmlTypeAttribute( Namespace = "http://пф.рф/УТ/2017-08-21" )]
    public class ТипDate : ICustomContent, ICustomRead
    {
        const string _format = @"yyyy-MM-dd";

        public ТипDate()
        {
        }
        public ТипDate(System.DateTime value)
        {
            Value = value;
        }

        public System.DateTime? Value { get; set; }

        #region ICustomContent
        public void Write(IXmlWriter xmlWriter)
        {
            if (Value.HasValue)
                xmlWriter.WriteValue(Value.Value.ToString(_format));
        }
        #endregion

        #region ICustomRead
        public void Read(XmlReader xmlReader)
        {
            System.DateTime val;
            if (System.DateTime.TryParse(xmlReader.ReadElementContentAsString(), out val))
                Value = val;
        }
        #endregion

        public override string ToString()
        {
            return Value.HasValue ? Value.Value.ToString(_format) : @"";
        }
    }

    //	Предотвращает сохранение строки в верхнем регистре
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd2report", "1.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://пф.рф/УТ/2017-08-21")]
    public class ТипNoUpperCaseString : ICustomContent, ICustomRead
    {
        public ТипNoUpperCaseString()
        {
        }
        public ТипNoUpperCaseString(string value)
        {
            Value = value;
        }

        string Value { get; set; }

        #region ICustomContent
        public void Write(IXmlWriter xmlWriter)
        {
            if (Value != null) xmlWriter.WriteValue(this.Value);
        }
        #endregion

        #region ICustomRead
        public void Read(XmlReader xmlReader)
        {
            Value = xmlReader.ReadElementContentAsString();
        }
        #endregion

        public override string ToString()
        {
            return Value ?? @"";
        }
    }
}
