using System;
using ReportSerializer.Attributes;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// One breakdown line per activity code. OKVED, ID_RISC and RATE_MIS have no ShouldSerialize
    /// method and so are not subject to the zero/empty omission rule applied to the other
    /// attributes.
    /// </summary>
    public class F4DECODEClass
    {
        [XmlAttribute]
        public string OKVED{ get; set; }

        [XmlAttribute]
        public int ID_RISC{ get; set; }

        [XmlAttribute]
        public string RATE_MIS{ get; set; }

        public bool ShouldSerializeRATE_DEC()
        {
            return RATE_DEC != 0;
        }

        [XmlAttribute]
        public int RATE_DEC{ get; set; }

        public bool ShouldSerializeRATE_INC()
        {
            return RATE_INC != 0;
        }

        [XmlAttribute]
        public int RATE_INC{ get; set; }

        /// <summary>
        /// The amounts below use the same 1e-8 tolerance as the root record, so near-zero results
        /// of arithmetic are dropped.
        /// </summary>
        public bool ShouldSerializeFOT()
        {
            return Math.Abs(FOT) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double FOT{ get; set; }

        public bool ShouldSerializeC1()
        {
            return Math.Abs(C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double C1{ get; set; }

        public bool ShouldSerializeC2()
        {
            return Math.Abs(C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double C2{ get; set; }

        public bool ShouldSerializeC3()
        {
            return Math.Abs(C3) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double C3{ get; set; }

        public bool ShouldSerializeFOTINV()
        {
            return Math.Abs(FOTINV) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double FOTINV{ get; set; }

        public bool ShouldSerializeI1()
        {
            return Math.Abs(I1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double I1{ get; set; }

        public bool ShouldSerializeI2()
        {
            return Math.Abs(I2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double I2{ get; set; }

        public bool ShouldSerializeI3()
        {
            return Math.Abs(I3) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double I3{ get; set; }

        public bool ShouldSerializeNC()
        {
            return Math.Abs(NC) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double NC{ get; set; }

        /// <summary>
        /// RECKON follows the same rule; a line with all amounts zero still carries its code and
        /// risk attributes.
        /// </summary>
        public bool ShouldSerializeRECKON()
        {
            return Math.Abs(RECKON) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double RECKON{ get; set; }
    }
}
