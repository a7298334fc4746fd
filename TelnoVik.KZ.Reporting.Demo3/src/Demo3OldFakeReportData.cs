/*
 * Minimal report data for the older Demo3 report, holding only GenerateCount.
 * Demo3OldBusinessManager sets and increments this count when it builds report content. Cloning
 * and equality both go through XML serialization.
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
    public class Demo3OldFakeReportData : IReportData, IEquatable<Demo3OldFakeReportData>
    {
        [XmlAttribute]
        public int GenerateCount { get; set; }

        #region ICloneableTyped<Demo3OldFakeReportData> Members

        public Demo3OldFakeReportData Clone()
        {
            return GenericSerializer<Demo3OldFakeReportData>.Deserialize(GenericSerializer<Demo3OldFakeReportData>.Serialize(this));
        }

        #endregion

        #region IEquatable<Demo3OldFakeReportData> Members

        public bool Equals(Demo3OldFakeReportData other)
        {
            if (other == null)
                return false;
            // Equal when the serialized texts match, which here comes down to GenerateCount; null
            // is never equal.
            return GenericSerializer<Demo3OldFakeReportData>.Serialize(this) ==
                   GenericSerializer<Demo3OldFakeReportData>.Serialize(other);
        }

        #endregion
    }
}
