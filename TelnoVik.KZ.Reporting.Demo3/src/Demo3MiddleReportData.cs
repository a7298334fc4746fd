/*
 * Holds the report-level totals and INN as XML attributes. Cloning and equality both go through
 * the serialized form, so two reports are equal exactly when their serializations match as
 * strings.
 */
namespace TelnoVik.KZ.Reporting.Demo3
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using TelnoVik.KZ.Common.XmlSerialization;
    using TelnoVik.KZ.Core.Reporting;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3MiddleReportData : IReportData, ICloneableTyped<Demo3MiddleReportData>, IEquatable<Demo3MiddleReportData>
    {
        #region Public Properties

        [XmlAttribute]
        public string OrgInn
        {
            get;
            set;
        }

        [XmlAttribute]
        public int PersCount
        {
            get;
            set;
        }

        [XmlAttribute]
        public double TotalSum
        {
            get;
            set;
        }

        [XmlAttribute]
        public int GenerateCount
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        public Demo3MiddleReportData Clone()
        {
            // Deep copy by a serialization round trip, as in the person record.
            return GenericSerializer<Demo3MiddleReportData>.Deserialize(
                GenericSerializer<Demo3MiddleReportData>.Serialize(this));
        }

        public bool Equals(Demo3MiddleReportData other)
        {
            // A null argument is never equal.
            if(other == null)
            {
                return false;
            }

            // Compares the serialized text of both objects, so every serialized property takes
            // part, GenerateCount included.
            return GenericSerializer<Demo3MiddleReportData>.Serialize(this) ==
                   GenericSerializer<Demo3MiddleReportData>.Serialize(other);
        }

        #endregion
    }
}
