/*
 * Object model of the F4REPORT XML document. The root holds TITLE, F4INFO and the two repeatable
 * F4DECODE and F4DOGOV arrays, and every TITLE value is marked as an attribute. Optional TITLE
 * members are each paired with a ShouldSerialize method that returns false for a zero int or for a
 * null or empty string.
 */
using ReportSerializer.Attributes;

namespace TelnoVik.KZ.Reporting.Fss4
{
    // XML ---> ФУФ
    [XmlRoot("F4REPORT")]
    [XmlNamespaceDeclaration("xmlns", "xmlns", "http://fz122.fss.ru", 10)]
    [XmlNamespaceDeclaration("xmlns", "xsd", "http://www.w3.org/2001/XMLSchema-instance", 11)]
    [XmlNamespaceDeclaration("xsd", "schemaLocation", "http://fz122.fss.ru/doc/f4form_2017_3.xsd", 12)]
    public class Fss4File
    {
        public TITLEClass TITLE { get; set; }
        public F4INFOClass F4INFO { get; set; }
        /// <summary>
        /// Both arrays stay null when the converter finds no rows in the matching table.
        /// </summary>
        public F4DECODEClass[] F4DECODE { get; set; }
        public F4DOGOVClass[] F4DOGOV { get; set; }
    }

    // XML ---> ФУФ TITLE
    public class TITLEClass
    {
        [XmlAttribute]
        public string REG_NUM { get; set; }
        [XmlAttribute]
        public string KPS_NUM { get; set; }
        /// <summary>
        /// Year and quarter are strings so the quarter keeps its leading zero, as in 03.
        /// </summary>
        [XmlAttribute]
        public string YEAR_NUM { get; set; }
        [XmlAttribute]
        public string QUART_NUM { get; set; }

        /// <summary>
        /// True only for a non-zero correction number; NumDot and LIKV below follow the same rule.
        /// </summary>
        public bool ShouldSerializeNumCorr()
        {
            return NumCorr != 0;
        }
        [XmlAttribute]
        public int NumCorr { get; set; }

        public bool ShouldSerializeNumDot()
        {
            return NumDot != 0;
        }
        [XmlAttribute]
        public int NumDot { get; set; }

        public bool ShouldSerializeLIKV()
        {
            return LIKV != 0;
        }
        [XmlAttribute]
        public int LIKV { get; set; }
        /// <summary>
        /// NAME and INN have no ShouldSerialize pair, unlike KPP and OGRN below.
        /// </summary>
        [XmlAttribute]
        public string NAME { get; set; }
        [XmlAttribute]
        public string INN { get; set; }

        public bool ShouldSerializeKPP()
        {
            return !string.IsNullOrEmpty(KPP);
        }
        [XmlAttribute]
        public string KPP { get; set; }

        public bool ShouldSerializeOGRN()
        {
            return !string.IsNullOrEmpty(OGRN);
        }
        [XmlAttribute]
        public string OGRN { get; set; }

        public bool ShouldSerializePHONE()
        {
            return !string.IsNullOrEmpty(PHONE);
        }
        [XmlAttribute]
        public string PHONE { get; set; }

        public bool ShouldSerializeCADDR()
        {
            return !string.IsNullOrEmpty(CADDR);
        }
        [XmlAttribute]
        public string CADDR { get; set; }

        public bool ShouldSerializeEMAIL()
        {
            return !string.IsNullOrEmpty(EMAIL);
        }
        [XmlAttribute]
        public string EMAIL { get; set; }

        public bool ShouldSerializeOKVED()
        {
            return !string.IsNullOrEmpty(OKVED);
        }
        [XmlAttribute]
        public string OKVED { get; set; }
        /// <summary>
        /// Unlike T1R4C2 and T1R6C2, this count has no ShouldSerialize pair, so zero is not
        /// filtered.
        /// </summary>
        [XmlAttribute]
        public int T1R1C2 { get; set; }

        public bool ShouldSerializeT1R4C2()
        {
            return T1R4C2 != 0;
        }
        [XmlAttribute]
        public int T1R4C2 { get; set; }

        public bool ShouldSerializeT1R6C2()
        {
            return T1R6C2 != 0;
        }
        [XmlAttribute]
        public int T1R6C2 { get; set; }

        public bool ShouldSerializeUpoln()
        {
            return Upoln != 0;
        }
        /// <summary>
        /// The converter fills this with InsurantRepresentAssignee cast to int; 0 makes
        /// ShouldSerializeUpoln return false.
        /// </summary>
        [XmlAttribute]
        public int Upoln { get; set; }
        /// <summary>
        /// CEO has no ShouldSerialize pair either; the converter fills it from the executor or,
        /// failing that, the head.
        /// </summary>
        [XmlAttribute]
        public string CEO { get; set; }

        public bool ShouldSerializeCRE_DATE()
        {
            return !string.IsNullOrEmpty(CRE_DATE);
        }
        [XmlAttribute]
        public string CRE_DATE { get; set; }

        public bool ShouldSerializeUpolnDoc()
        {
            return !string.IsNullOrEmpty(UpolnDoc);
        }
        [XmlAttribute]
        public string UpolnDoc { get; set; }

        public bool ShouldSerializeBO_IF()
        {
            return BO_IF != 0;
        }
        /// <summary>
        /// BO_IF takes the budget code; ShouldSerializeBO_IF returns false for 0.
        /// </summary>
        [XmlAttribute]
        public int BO_IF { get; set; }
    }
}
