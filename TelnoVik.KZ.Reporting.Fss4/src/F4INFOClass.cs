using System;
using ReportSerializer.Attributes;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// Root record of the quarterly contribution report. Every numeric attribute with a
    /// ShouldSerialize method is left out of the output when it is zero, so a missing attribute on
    /// read comes back as 0.
    /// </summary>
    public class F4INFOClass
    {
        /// <summary>
        /// The serializer calls ShouldSerializeX by naming convention; renaming a property without
        /// renaming this method makes the attribute always written.
        /// </summary>
        public bool ShouldSerializeNC()
        {
            // Doubles are compared against a tolerance, not exact zero, so rounding residue such
            // as 1e-12 from summing amounts is still treated as zero and omitted, while 0.01 is
            // kept.
            return Math.Abs(NC) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double NC{ get; set; }

        public bool ShouldSerializeNC1()
        {
            return Math.Abs(NC1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double NC1{ get; set; }

        public bool ShouldSerializeNC2()
        {
            return Math.Abs(NC2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double NC2{ get; set; }

        public bool ShouldSerializeNC3()
        {
            return Math.Abs(NC3) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double NC3{ get; set; }

        public bool ShouldSerializeT1R3C2()
        {
            return Math.Abs(T1R3C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T1R3C2{ get; set; }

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

        public bool ShouldSerializeT1R5C2()
        {
            return Math.Abs(T1R5C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T1R5C2{ get; set; }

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

        /// <summary>
        /// No ShouldSerialize method here, so this attribute's output is not governed by the
        /// zero/empty omission rule the other attributes follow.
        /// </summary>
        [XmlAttribute]
        public string RATE_MIS{ get; set; }

        public bool ShouldSerializeRATE_DEC()
        {
            // Integer flags and counts need no tolerance; any nonzero value, including negative,
            // is written.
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

        public bool ShouldSerializeINC_DATE()
        {
            // Both null and "" are omitted, so an empty date never appears as an empty attribute.
            return !string.IsNullOrEmpty(INC_DATE);
        }

        [XmlAttribute]
        public string INC_DATE{ get; set; }

        /// <summary>
        /// Written only when nonzero, so a 0 value and an absent attribute read back the same.
        /// </summary>
        public bool ShouldSerializeIS_INV()
        {
            return IS_INV != 0;
        }

        [XmlAttribute]
        public int IS_INV{ get; set; }

        public bool ShouldSerializeIS_BUDJET()
        {
            return IS_BUDJET != 0;
        }

        [XmlAttribute]
        public int IS_BUDJET{ get; set; }

        public bool ShouldSerializeT7R1C1()
        {
            return Math.Abs(T7R1C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R1C1{ get; set; }

        public bool ShouldSerializeT7R41C1()
        {
            return Math.Abs(T7R41C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R41C1{ get; set; }

        public bool ShouldSerializeT7R3C1()
        {
            return Math.Abs(T7R3C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R3C1{ get; set; }

        public bool ShouldSerializeT7R5C1()
        {
            return Math.Abs(T7R5C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R5C1{ get; set; }

        public bool ShouldSerializeT7R6C1()
        {
            return Math.Abs(T7R6C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R6C1{ get; set; }

        public bool ShouldSerializeT7R7C1()
        {
            return Math.Abs(T7R7C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R7C1{ get; set; }

        public bool ShouldSerializeT7R9C1()
        {
            return Math.Abs(T7R9C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R9C1{ get; set; }

        public bool ShouldSerializeT7R13C1()
        {
            return Math.Abs(T7R13C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R13C1{ get; set; }

        public bool ShouldSerializeT7R11C1()
        {
            return Math.Abs(T7R11C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R11C1{ get; set; }

        public bool ShouldSerializeT7R16C1()
        {
            return Math.Abs(T7R16C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R16C1{ get; set; }

        public bool ShouldSerializeT7R17C61()
        {
            return Math.Abs(T7R17C61) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R17C61{ get; set; }

        public bool ShouldSerializeT7R18C1()
        {
            return Math.Abs(T7R18C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R18C1{ get; set; }

        public bool ShouldSerializeT7R39C1()
        {
            return Math.Abs(T7R39C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R39C1{ get; set; }

        public bool ShouldSerializeT7R19C1()
        {
            return Math.Abs(T7R19C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R19C1{ get; set; }

        public bool ShouldSerializeT7R40C1()
        {
            return Math.Abs(T7R40C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R40C1{ get; set; }

        public bool ShouldSerializeT7R42C1()
        {
            return Math.Abs(T7R42C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R42C1{ get; set; }

        public bool ShouldSerializeT7R21C1()
        {
            return Math.Abs(T7R21C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R21C1{ get; set; }

        public bool ShouldSerializeT7R23C1()
        {
            return Math.Abs(T7R23C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R23C1{ get; set; }

        public bool ShouldSerializeT7R24C1()
        {
            return Math.Abs(T7R24C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R24C1{ get; set; }

        public bool ShouldSerializeT7R25C1()
        {
            return Math.Abs(T7R25C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R25C1{ get; set; }

        public bool ShouldSerializeT7R27C1()
        {
            return Math.Abs(T7R27C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R27C1{ get; set; }

        public bool ShouldSerializeT7R29C1()
        {
            return Math.Abs(T7R29C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R29C1{ get; set; }

        public bool ShouldSerializeT7R30C1()
        {
            return Math.Abs(T7R30C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R30C1{ get; set; }

        public bool ShouldSerializeT7R31C1()
        {
            return Math.Abs(T7R31C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R31C1{ get; set; }

        public bool ShouldSerializeT7R38C1()
        {
            return Math.Abs(T7R38C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R38C1{ get; set; }

        public bool ShouldSerializeT7R34C1()
        {
            return Math.Abs(T7R34C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R34C1{ get; set; }

        public bool ShouldSerializeT7R35C1()
        {
            return Math.Abs(T7R35C1) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T7R35C1{ get; set; }

        /// <summary>
        /// In the T6 rows the C1 column is an int and the C2 column a double, so the two use
        /// different zero tests; keep the pairing if a column's type changes.
        /// </summary>
        public bool ShouldSerializeT6R3C1()
        {
            return T6R3C1 != 0;
        }

        [XmlAttribute]
        public int T6R3C1{ get; set; }

        public bool ShouldSerializeT6R3C2()
        {
            return Math.Abs(T6R3C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R3C2{ get; set; }

        public bool ShouldSerializeT6R13C1()
        {
            return T6R13C1 != 0;
        }

        [XmlAttribute]
        public int T6R13C1{ get; set; }

        public bool ShouldSerializeT6R13C2()
        {
            return Math.Abs(T6R13C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R13C2{ get; set; }

        public bool ShouldSerializeT6R4C1()
        {
            return T6R4C1 != 0;
        }

        [XmlAttribute]
        public int T6R4C1{ get; set; }

        public bool ShouldSerializeT6R4C2()
        {
            return Math.Abs(T6R4C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R4C2{ get; set; }

        public bool ShouldSerializeT6R8C1()
        {
            return T6R8C1 != 0;
        }

        [XmlAttribute]
        public int T6R8C1{ get; set; }

        public bool ShouldSerializeT6R8C2()
        {
            return Math.Abs(T6R8C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R8C2{ get; set; }

        public bool ShouldSerializeT6R14C1()
        {
            return T6R14C1 != 0;
        }

        [XmlAttribute]
        public int T6R14C1{ get; set; }

        public bool ShouldSerializeT6R14C2()
        {
            return Math.Abs(T6R14C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R14C2{ get; set; }

        public bool ShouldSerializeT6R9C1()
        {
            return T6R9C1 != 0;
        }

        [XmlAttribute]
        public int T6R9C1{ get; set; }

        public bool ShouldSerializeT6R9C2()
        {
            return Math.Abs(T6R9C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R9C2{ get; set; }

        public bool ShouldSerializeT6R5C1()
        {
            return T6R5C1 != 0;
        }

        [XmlAttribute]
        public int T6R5C1{ get; set; }

        public bool ShouldSerializeT6R5C2()
        {
            return Math.Abs(T6R5C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R5C2{ get; set; }

        public bool ShouldSerializeT6R6C1()
        {
            return T6R6C1 != 0;
        }

        [XmlAttribute]
        public int T6R6C1{ get; set; }

        public bool ShouldSerializeT6R6C2()
        {
            return Math.Abs(T6R6C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R6C2{ get; set; }

        /// <summary>
        /// Rows 10 and 11 of T6 have only a C2 column here.
        /// </summary>
        public bool ShouldSerializeT6R10C2()
        {
            return Math.Abs(T6R10C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R10C2{ get; set; }

        public bool ShouldSerializeT6R11C2()
        {
            return Math.Abs(T6R11C2) > CommonConsts.Epsilon;
        }

        [XmlAttribute]
        public double T6R11C2{ get; set; }

        public bool ShouldSerializeM1()
        {
            return M1 != 0;
        }

        [XmlAttribute]
        public int M1{ get; set; }

        public bool ShouldSerializeM2()
        {
            return M2 != 0;
        }

        [XmlAttribute]
        public int M2{ get; set; }

        public bool ShouldSerializeM3()
        {
            return M3 != 0;
        }

        [XmlAttribute]
        public int M3{ get; set; }

        public bool ShouldSerializeM5()
        {
            return M5 != 0;
        }

        [XmlAttribute]
        public int M5{ get; set; }

        public bool ShouldSerializeATT_C1()
        {
            return ATT_C1 != 0;
        }

        [XmlAttribute]
        public int ATT_C1{ get; set; }

        public bool ShouldSerializeATT_C2()
        {
            return ATT_C2 != 0;
        }

        [XmlAttribute]
        public int ATT_C2{ get; set; }

        public bool ShouldSerializeATT_CL3()
        {
            return ATT_CL3 != 0;
        }

        [XmlAttribute]
        public int ATT_CL3{ get; set; }

        public bool ShouldSerializeATT_CL4()
        {
            return ATT_CL4 != 0;
        }

        [XmlAttribute]
        public int ATT_CL4{ get; set; }

        public bool ShouldSerializeMED_C1()
        {
            return MED_C1 != 0;
        }

        [XmlAttribute]
        public int MED_C1{ get; set; }

        public bool ShouldSerializeMED_C2()
        {
            return MED_C2 != 0;
        }

        [XmlAttribute]
        public int MED_C2{ get; set; }

        /// <summary>
        /// No XmlAttribute, so the orders are written as nested elements; a null array is expected
        /// to be omitted rather than written empty.
        /// </summary>
        public PAYM_ORDERClass[] PAYM_ORDER{ get; set; }
    }
}
