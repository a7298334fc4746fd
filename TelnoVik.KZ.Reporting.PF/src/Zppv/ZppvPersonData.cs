/*
 * Holds one person of the ЗППВ report as an XML-serializable, COM-visible record. LsId and
 * BirthDay are not serialized directly. Their string forms, LsIdStr and BirthDayStr, carry them as
 * attributes and convert on each get and set.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;

namespace TelnoVik.KZ.Reporting.PF.Zppv
{
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class ZppvPersonData : IPersonDataWithTN, ICloneableTyped<ZppvPersonData>
	{
		public ZppvPersonData()
		{
			// FIO starts non-null, so printing can call FIO.ToString even on an unfilled record.
			FIO = FIO.CreateFromString("");
		}

		[XmlIgnore]
		public PersonId LsId { get; set; }
		[XmlAttribute("LsId")]
		public string LsIdStr
		{
			get { return LsId.ToString(); }
			set { LsId = new PersonId(value); }
		}

		[XmlAttribute("Tn")]
		public int Tn { get; set; }

		[XmlElement("FIO")]
		public FIO FIO { get; set; }

		[XmlAttribute]
		public string SNILS { get; set; }

		[XmlIgnore]
		[ComVisible(false)]
		public DateTime BirthDay { get; set; }
		[XmlAttribute("BirthDay")]
		public string BirthDayStr
		{
			get { return DateTimeHelpers.ToKDateString(BirthDay); }
			set { BirthDay = DateTimeHelpers.ToKDate(value); }
		}

		public ZppvPersonData Clone()
		{
			// Makes a deep copy by an XML round trip. Only serialized members survive, and LsId
			// and BirthDay come back through their string forms.
			return GenericSerializer<ZppvPersonData>.Deserialize(GenericSerializer<ZppvPersonData>.Serialize(this));
		}
	}
}
