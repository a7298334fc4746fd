/*
 * Defines the object model of the ЗППВ XML document. GenerateZppvFuf fills these classes, and the
 * ReportSerializer writer turns them into XML with root ЭДПФР and the declared namespaces. Person
 * name, birth date and СНИЛС carry the УТ prefix, and the ЗППВ prefix table renames prefixes
 * afterwards.
 */
using ReportSerializer.Attributes;
using TelnoVik.KZ.Reporting.PF.Common;

namespace TelnoVik.KZ.Reporting.PF.Zppv
{
	[XmlRoot("ЭДПФР")]
	[XmlNamespaceDeclaration("xmlns", "xsd", "http://www.w3.org/2001/XMLSchema-instance", 9)]
	[XmlNamespaceDeclaration("xmlns", "xmlns", "http://пф.рф/ВВ/ПУ/ЗППВ/2018-10-19", 10)]
	[XmlNamespaceDeclaration("xmlns", "УТ", "http://пф.рф/УТ/2017-08-21", 11)]
	[XmlNamespaceDeclaration("xmlns", "АФ", "http://пф.рф/АФ/2017-08-21", 12)]
	public class ZppvFuf
	{
		public ТипЗППВ ЗППВ { get; set; }

		public ТипСлужебнаяИнформация СлужебнаяИнформация { get; set; }
	}

	public class ТипЗППВ
	{
		public int Орган { get; set; }

		public string НаименованиеОрганизации { get; set; }

		public ТипDate Дата { get; set; }

		public string Номер { get; set; }

		public ТипГражданин[] Гражданин { get; set; }

		public ТипФИО Подписант { get; set; }
	}

	public class ТипГражданин
	{
		[XmlNamespacePrefix("УТ")]
		public ТипФИО ФИО { get; set; }

		[XmlNamespacePrefix("УТ")]
		public ТипDate ДатаРождения { get; set; }

		[XmlNamespacePrefix("УТ")]
		public string СНИЛС { get; set; }
	}
}
