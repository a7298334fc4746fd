/*
 * A COM-visible, XML-serializable person record with identity, name, SNILS, birth data,
 * citizenship code, addresses, phone and a document string.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Adv.Common
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class AdvPersonDataBase : IPersonDataWithTN
    {
        public AdvPersonDataBase()
        {
            // Starts FIO from an empty string, so it is never null after construction.
            FIO = FIO.CreateFromString("");
        }

        /// <summary>
        /// Not serialized directly; LsIdStr carries it as a string attribute and rebuilds it
        /// through the PersonId constructor.
        /// </summary>
        [XmlIgnore]
        public PersonId LsId { get; set; }
        [XmlAttribute("LsId")]
        public string LsIdStr
        {
            get { return LsId.ToString(); }
            set { LsId = new PersonId(value); }
        }
        [XmlAttribute]
        public int Tn { get; set; }
        [XmlElement("FIO")]
        public FIO FIO { get; set; }
        [XmlAttribute]
        public string SNILS { get; set; }
        [XmlAttribute]
        public string Gender { get; set; }
        /// <summary>
        /// Hidden from COM and from XML; BirthDayStr is the serialized form, converted with
        /// ToKDateString and ToKDate.
        /// </summary>
        [ComVisible(false), XmlIgnore]
        public DateTime BirthDay { get; set; }
        [XmlAttribute("BirthDay")]
        public string BirthDayStr
        {
            get { return BirthDay.ToKDateString(); }
            set { BirthDay = value.ToKDate(); }
        }
        [XmlAttribute]
        public string BirthCity { get; set; }
        [XmlAttribute]
        public string BirthDistrict { get; set; }
        [XmlAttribute]
        public string BirthRegion { get; set; }
        [XmlAttribute]
        public string BirthCountry { get; set; }
        /// <summary>
        /// Numeric code later passed to GetPersonCitizenshipInfo.
        /// </summary>
        [XmlAttribute]
        public int CitizenShip { get; set; }
        [XmlAttribute]
        public string RegistrationAddress { get; set; }
        [XmlAttribute]
        public string ForeignAddress { get; set; }
        [XmlAttribute]
        public string ActualAddress { get; set; }
        [XmlAttribute]
        public string Phone { get; set; }
        /// <summary>
        /// Raw document string, parsed later by the Passport class.
        /// </summary>
        [XmlAttribute]
        public string Passport { get; set; }
    }
}
