/*
 * Report-level data with a person count and a title block; copying and equality both work by
 * round-tripping through its XML serializer.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Adv.Common
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class AdvReportData : IReportData, ICloneableTyped<AdvReportData>, IEquatable<AdvReportData>
    {
        public AdvReportData()
        {
            Title = new AdvTitleData();
        }

        [XmlAttribute]
        public int PersCount { get; set; }

        /// <summary>
        /// Deep copy made by serializing this instance and deserializing the result.
        /// </summary>
        public AdvReportData Clone()
        {
            return GenericSerializer<AdvReportData>.Deserialize(GenericSerializer<AdvReportData>.Serialize(this));
        }

        /// <summary>
        /// Two instances are equal when their serialized XML texts match exactly; null is never
        /// equal.
        /// </summary>
        public bool Equals(AdvReportData other)
        {
            if (other == null) return false;
            return (GenericSerializer<AdvReportData>.Serialize(this) == GenericSerializer<AdvReportData>.Serialize(other));
        }

        // Элементы.
        public AdvTitleData Title { get; set; }
    }
}
