/*
 * Person record for ADV-2. It adds the new name values and the flags that say which fields changed
 * or are cancelled. The business manager reads these flags to decide what goes into the XML and
 * onto the sheet. The flags are written as XML attributes, so they are kept when the record is
 * serialized.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Reporting.Adv.Common;

namespace TelnoVik.KZ.Reporting.Adv.Adv2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Adv2v2019PersonData : AdvPersonDataBase, ICloneableTyped<Adv2v2019PersonData>
    {
        /// <summary>
        /// Holds the new name parts; the inherited FIO keeps the current ones used to identify the
        /// person.
        /// </summary>
        [XmlElement("ChangedFIO")]
        public FIO ChangedFIO { get; set; }

        /// <summary>
        /// Changed flags: only the fields whose flag is true are written to the XML and printed.
        /// </summary>
        [XmlAttribute]
        public bool IsSurnameChanged { get; set; }
        [XmlAttribute]
        public bool IsNameChanged { get; set; }
        [XmlAttribute]
        public bool IsPatronymicChanged { get; set; }
        [XmlAttribute]
        public bool IsGenderChanged { get; set; }
        [XmlAttribute]
        public bool IsBirthDayChanged { get; set; }
        [XmlAttribute]
        public bool IsBirthPlaceChanged { get; set; }
        [XmlAttribute]
        public bool IsCitizenShipChanged { get; set; }
        [XmlAttribute]
        public bool IsRegistrationAddressChanged { get; set; }
        [XmlAttribute]
        public bool IsActualAddressChanged { get; set; }
        [XmlAttribute]
        public bool IsPhoneChanged { get; set; }
        [XmlAttribute]
        public bool IsPassportChanged { get; set; }

        /// <summary>
        /// Cancel flags exist only for the three name parts and the birthplace, and when set they
        /// replace the new value with a cancel marker.
        /// </summary>
        [XmlAttribute]
        public bool IsSurnameCanceled { get; set; }
        [XmlAttribute]
        public bool IsNameCanceled { get; set; }
        [XmlAttribute]
        public bool IsPatronymicCanceled { get; set; }
        [XmlAttribute]
        public bool IsBirthPlaceCanceled { get; set; }

        /// <summary>
        /// Deep copy made by a serialize/deserialize round trip, so ChangedFIO and all flags are
        /// copied along with the inherited fields that the serializer writes.
        /// </summary>
        public Adv2v2019PersonData Clone()
        {
            return GenericSerializer<Adv2v2019PersonData>.Deserialize(GenericSerializer<Adv2v2019PersonData>.Serialize(this));
        }
    }
}
