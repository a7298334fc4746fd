/*
 * Holds every section of a report as one XML-serializable, COM-visible object that the print form
 * reads. Title and Basis are created at construction. The other sections stay null until a caller
 * assigns one, usually built by the matching New method so that it starts with the current
 * first-quarter flag. Quarter is stored in Title, and setting it pushes the flag to each section
 * that has one. Clone and Equals both work on the XML text produced by GenericSerializer.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using System.Xml.Serialization;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Fss4
{
	/// <summary>
	/// XmlInclude lists the section types so that the serializer used by Clone and Equals knows
	/// them.
	/// </summary>
	[XmlInclude(typeof(Fss4TitleData))]
	[XmlInclude(typeof(Fss4Basis))]
	[XmlInclude(typeof(Fss4HostOrgTable))]
	[XmlInclude(typeof(Fss4TaxCalculation))]
	[XmlInclude(typeof(Fss4Costs))]
	[XmlInclude(typeof(Fss4Injured))]
	[XmlInclude(typeof(Fss4AttestRm))]
	[XmlInclude(typeof(Fss4Ske))]
	[XmlInclude(typeof(Fss4DopOtchet))]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Fss4ReportData : IReportData, ICloneableTyped<Fss4ReportData>, IEquatable<Fss4ReportData>
	{
		public Fss4ReportData()
		{
			Title = new Fss4TitleData();
			Basis = new Fss4Basis();
		}

		#region Properties
		[XmlIgnore]
		public bool IsFirstQuarter
		{
			get { return Quarter == 3; }
		}
		[XmlIgnore]
		public int Quarter
		{
			get { return Title.Quarter; }
			set
			{
				// An unchanged value returns early. Otherwise IsFirstQuarter (true for Quarter 3)
				// is copied to Basis and to each non-null section that tracks it.
				if (Title.Quarter == value) return;
				Title.Quarter = value;

				Basis.IsFirstQuarter = IsFirstQuarter;
				if (HostOrgTable != null) HostOrgTable.IsFirstQuarter = IsFirstQuarter;
				if (TaxCalculation != null) TaxCalculation.IsFirstQuarter = IsFirstQuarter;
				if (Ske != null) Ske.IsFirstQuarter = IsFirstQuarter;
			}
		}
		#endregion
		#region Title
		public Fss4TitleData Title { get; set; }
		#endregion
		#region Basis
		public Fss4Basis Basis { get; set; }
		#endregion
		#region HostOrgTable
		public Fss4HostOrgTable HostOrgTable { get; set; }
		/// <summary>
		/// Returns a new table without assigning it to HostOrgTable; the caller must store it, and
		/// only then does it follow later Quarter changes.
		/// </summary>
		public Fss4HostOrgTable NewHostOrgTable()
		{
			return new Fss4HostOrgTable { IsFirstQuarter = IsFirstQuarter };
		}
		#endregion
		#region TaxCalculation
		public Fss4TaxCalculation TaxCalculation { get; set; }
		public Fss4TaxCalculation NewNTaxCalculation()
		{
			return new Fss4TaxCalculation { IsFirstQuarter = IsFirstQuarter };
		}
		#endregion
		#region Costs
		public Fss4Costs Costs { get; set; }
		public Fss4Costs NewCosts()
		{
			return new Fss4Costs();
		}
		#endregion
		#region Injured
		public Fss4Injured Injured { get; set; }
		public Fss4Injured NewInjured()
		{
			return new Fss4Injured();
		}
		#endregion
		#region AttestRm
		public Fss4AttestRm AttestRm { get; set; }
		public Fss4AttestRm NewAttestRm()
		{
			return new Fss4AttestRm();
		}
		#endregion
		#region Ske
		public Fss4Ske Ske { get; set; }
		public Fss4Ske NewSke()
		{
			return new Fss4Ske { IsFirstQuarter = IsFirstQuarter };
		}
		#endregion
		#region DopOtchet
		public Fss4DopOtchet DopOtchet { get; set; }
		/// <summary>
		/// The names and phone start as copies of the Title values.
		/// </summary>
		public Fss4DopOtchet NewDopOtchet()
		{
			return new Fss4DopOtchet
			{
				FioGlavBuh = Title.FioGlavBuh,
				FioRuk = Title.FioRuk,
				FioIspolnitel = Title.FioIspolnitel,
				PhoneIspolnitel = Title.PhoneIspolnitel
			};
		}
		#endregion

		#region ICloneable

		public Fss4ReportData Clone()
		{
			return GenericSerializer<Fss4ReportData>.Deserialize(GenericSerializer<Fss4ReportData>.Serialize(this));
		}

		#endregion

		#region IEquatable
		public bool Equals(Fss4ReportData other)
		{
			if (other == null) return false;
			// The two objects are equal only when both serialize to identical text, so any
			// difference in a serialized property makes them unequal.
			return GenericSerializer<Fss4ReportData>.Serialize(this) == GenericSerializer<Fss4ReportData>.Serialize(other);
		}
		#endregion
	}
}
