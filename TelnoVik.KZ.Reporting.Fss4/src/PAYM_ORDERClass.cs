using ReportSerializer.Attributes;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// One payment order line. All three attributes have no ShouldSerialize method, so SUM is
    /// written even when it is 0.
    /// </summary>
    public class PAYM_ORDERClass
    {
        [XmlAttribute]
        public string NUM{ get; set; }

        [XmlAttribute]
        public string DT{ get; set; }

        [XmlAttribute]
        public double SUM{ get; set; }
    }
}
