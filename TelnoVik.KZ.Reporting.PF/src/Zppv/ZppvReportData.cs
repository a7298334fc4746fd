/*
 * Holds report-level data for ЗППВ: a person count and a title block with organization details,
 * request number, date and signer. Clone and Equals both go through GenericSerializer, so they
 * cover exactly the serialized members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;

namespace TelnoVik.KZ.Reporting.PF.Zppv
{
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class ZppvReportData : IReportData, ICloneableTyped<ZppvReportData>, IEquatable<ZppvReportData>
	{
		public ZppvReportData()
		{
			// Title is created up front so that callers can set title fields without a null check.
			Title = new ZppvTitleData();
		}

		public ZppvReportData Clone()
		{
			return GenericSerializer<ZppvReportData>.Deserialize(GenericSerializer<ZppvReportData>.Serialize(this));
		}
		
		public bool Equals(ZppvReportData other)
		{
			if (other == null) {
				return false;
			}
			// Two reports are equal when their serialized XML strings match exactly, so PersCount
			// and every serialized title field take part.
			return GenericSerializer<ZppvReportData>.Serialize(this) == GenericSerializer<ZppvReportData>.Serialize(other);
		}
		
		[System.Xml.Serialization.XmlAttribute]
		public int PersCount { get; set; }

		[System.Xml.Serialization.XmlElement("Title")]
		public ZppvTitleData Title { get; set; }
	}

	public class ZppvTitleData
	{
		public ZppvTitleData()
		{
			// DirectorFIO starts non-null. UpdateReportDataFromRef later replaces it with a name
			// parsed from enterprise variables.
			DirectorFIO = FIO.CreateFromString("");
		}

		[System.Xml.Serialization.XmlAttribute]
		public string INN { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		public string KPP { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		[Description("Полное наименование организации")]
		public string Organization { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		[Description("Регистрационный номер ПФР")]
		public string PfrRegNum { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		[Description("Номер запроса")]
		public int Number { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		[Description("Дата запроса")]
		public DateTime Date { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		[Description("Орган, для предоставления в который запрашиваются сведения")]
		public int Organ { get; set; }

		[System.Xml.Serialization.XmlElement("DirFIO")]
		public FIO DirectorFIO { get; set; }
	}
}
