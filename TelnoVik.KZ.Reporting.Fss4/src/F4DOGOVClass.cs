using System;
using ReportSerializer.Attributes;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// One breakdown line per contract. Identifying fields, WRK_P, RATE_MIS_P and MIS_ALL_P have no
    /// ShouldSerialize method and are outside the zero/empty omission rule; only the paired amounts
    /// C1..C3, I1..I3 and payroll totals are dropped at zero.
    /// </summary>
    public class F4DOGOVClass
    {
        [XmlAttribute]
        public string REG_NUM_P{ get; set; }

        [XmlAttribute]
        public string INN_P{ get; set; }

        [XmlAttribute]
        public string OKVED_P{ get; set; }

        [XmlAttribute]
        public int WRK_P{ get; set; }

        public bool ShouldSerializeFOT_P()
        {
            return Math.Abs(FOT_P) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double FOT_P{ get; set; }

        public bool ShouldSerializeFOTINV_P()
        {
            return Math.Abs(FOTINV_P) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double FOTINV_P{ get; set; }

        public bool ShouldSerializeC1()
        {
            return Math.Abs(C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double C1{ get; set; }

        public bool ShouldSerializeI1()
        {
            return Math.Abs(I1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double I1{ get; set; }

        public bool ShouldSerializeC2()
        {
            return Math.Abs(C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double C2{ get; set; }

        public bool ShouldSerializeI2()
        {
            return Math.Abs(I2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double I2{ get; set; }

        public bool ShouldSerializeC3()
        {
            return Math.Abs(C3) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double C3{ get; set; }

        public bool ShouldSerializeI3()
        {
            return Math.Abs(I3) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double I3{ get; set; }

        [XmlAttribute]
        public string RATE_MIS_P{ get; set; }

        /// <summary>
        /// Unlike the other doubles in this class, MIS_ALL_P has no ShouldSerialize method
        /// governing its output.
        /// </summary>
        [XmlAttribute]
        public double MIS_ALL_P{ get; set; }
    }
}
