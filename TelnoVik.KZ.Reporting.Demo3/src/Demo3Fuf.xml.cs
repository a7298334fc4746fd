/*
 * Describes the XML report document: root ДЕМО3 holding a title element with ИНН, a totals
 * element, and one СОТРУДНИК element per person.
 */
using System;
using ReportSerializer.Attributes;
namespace TelnoVik.KZ.Reporting.Demo3
{
	[XmlRoot("ДЕМО3")]
	public class Demo3Fuf
	{
		public ТИТУЛ ТИТУЛ { get; set; }
		public ОТЧЕТ ОТЧЕТ { get; set; }
		public СОТРУДНИК[] СОТРУДНИК { get; set; }
	}
	public class ТИТУЛ
	{
		[XmlAttribute]
		public String ИНН { get; set; }
	}
	public class ОТЧЕТ
	{
		[XmlAttribute]
		public int КОЛИЧ { get; set; }
		[XmlAttribute]
		public double СУМ { get; set; }
	}
	public class СОТРУДНИК
	{
		[XmlAttribute]
		public string ФАМ { get; set; }
		[XmlAttribute]
		public double СУМ { get; set; }
		/// <summary>
		/// Kept out of the XML output.
		/// </summary>
		[XmlIgnore]
		public int TN { get; set; }
	}
}
