/*
 * Report-level data for the newer Demo3 report: OrgInn, person count and total sum, each written
 * as an XML attribute. Cloning and equality both go through serialization.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core.Reporting;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Demo3
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3NewReportData : IReportData, IEquatable<Demo3NewReportData>
    {
        [XmlAttribute]
        public string OrgInn { get; set; }

        [XmlAttribute]
        public int PersCount { get; set; }

        [XmlAttribute]
        public double TotalSum { get; set; }

        #region ICloneableTyped<Demo3NewReportData> Members

        public Demo3NewReportData Clone()
        {
            return GenericSerializer<Demo3NewReportData>.Deserialize(GenericSerializer<Demo3NewReportData>.Serialize(this));
        }

        #endregion


        #region IEquatable<Demo3NewReportData> Members

        public bool Equals(Demo3NewReportData other)
        {
            if (other == null)
                return false;
            // Two instances are equal when their serialized texts match exactly, so every
            // serialized property takes part. A null argument is never equal.
            return GenericSerializer<Demo3NewReportData>.Serialize(this) == GenericSerializer<Demo3NewReportData>.Serialize(other);
        }

        #endregion
    }
}
