/*
 * Tests the two Adv reports against the example host data, edited per test through
 * HostHelper.Create. Most tests run a main manager by name and inspect the list of written files:
 * one XML file per person plus a printed workbook. Others drive a manager directly, setting
 * host.LSList.Selected before each AddCurrentPerson call to choose the person. Load, Text and
 * FufOf read the XML by element local name, so a check passes whatever prefix the writer chose.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using TelnoVik.KZ.Reporting.Adv.Adv1;
using TelnoVik.KZ.Reporting.Adv.Adv2;
using Xunit;

namespace TelnoVik.Tests.Reports
{
    public class AdvTests
    {
        /// <summary>
        /// XmlDocument is used rather than XDocument because the checks read prefixed names and
        /// namespace declarations through XmlNode.Name and GetAttribute("xmlns:…").
        /// </summary>
        private static XmlDocument Load(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        private static string Text(XmlDocument doc, string path)
        {
            var node = doc.SelectSingleNode(string.Join("/", path.Split('/').Select(p => p == "" ? "" : "*[local-name()='" + p + "']")));
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// Only .xml files whose name starts with "ПФР_" are considered. Single throws on zero or
        /// several matches, so each surname must belong to exactly one written person.
        /// </summary>
        private static XmlDocument FufOf(System.Collections.Generic.IEnumerable<string> files, string surname)
        {
            return files.Where(f => f.EndsWith(".xml") && Path.GetFileName(f).StartsWith("ПФР_")).Select(Load)
                .Single(d => Text(d, "/ЭДПФР/АДВ-1/ФИО/Фамилия") == surname);
        }

        [Fact]
        public void Adv1_FormsPersonsFromCards_AndWritesAFilePerPerson()
        {
            var folder = HostHelper.NewFolder();
            // Run returns the paths of every file the report wrote into folder, and the assertions
            // below filter that list by name.
            var files = HostHelper.Create(folder).Run("Adv1v2019MainManager", folder);

            var fufs = files.Where(f => Path.GetFileName(f).StartsWith("ПФР_")).ToList();
            // The example data yields four person files. Each name ends in a 36-character segment
            // of hex digits and dashes, so the tests match it by pattern rather than by value.
            Assert.Equal(4, fufs.Count);
            Assert.All(fufs, f => Assert.Matches(new Regex(@"^ПФР_087123_АДВ-1_20190415_[0-9a-f-]{36}\.xml$"), Path.GetFileName(f)));
            var ivanov = FufOf(files, "ИВАНОВ");
            Assert.Equal("http://пф.рф/АДВ-1/2019-04-19", ivanov.DocumentElement.NamespaceURI);
            Assert.Equal("http://пф.рф/АФ/2018-12-07", ivanov.DocumentElement.GetAttribute("xmlns:АФ5"));
            // Text ignores prefixes, so the prefix the writer gave this element is checked
            // separately through Name.
            Assert.Equal("УТ2:Пол", ivanov.SelectSingleNode("//*[local-name()='Пол']").Name);
            Assert.Equal("М", Text(ivanov, "/ЭДПФР/АДВ-1/Пол"));
            Assert.Equal("МОСКВА", Text(ivanov, "/ЭДПФР/АДВ-1/МестоРождения/Город"));
            Assert.Equal("101000", Text(ivanov, "/ЭДПФР/АДВ-1/АдресРегистрации/Индекс"));
            Assert.Equal("ЛЕНИНА", Text(ivanov, "/ЭДПФР/АДВ-1/АдресРегистрации/Улица/Название"));
            Assert.Equal("УЛ", Text(ivanov, "/ЭДПФР/АДВ-1/АдресРегистрации/Улица/Сокращение"));
            Assert.Equal("2", Text(ivanov, "/ЭДПФР/АДВ-1/АдресРегистрации/Корпус"));
            // No actual-address element is written here, and Text returns null for it.
            Assert.Null(Text(ivanov, "/ЭДПФР/АДВ-1/АдресФактический"));
            Assert.Equal("8-916-000-00-01", Text(ivanov, "/ЭДПФР/АДВ-1/Телефоны/Телефон"));
            Assert.Equal("ПАСПОРТ РОССИИ", Text(ivanov, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/Тип"));
            Assert.Equal("4506", Text(ivanov, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/Серия"));
            Assert.Equal("ОВД РАЙОНА АРБАТ Г. МОСКВЫ, ПАСПОРТНЫЙ СТОЛ", Text(ivanov, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/КемВыдан"));
            Assert.Null(Text(ivanov, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/СрокДействия"));
            Assert.Equal("2019-04-15", Text(ivanov, "/ЭДПФР/АДВ-1/ДатаЗаполнения"));
        }

        [Fact]
        public void Adv1_CardRules_CitizenshipDocumentAndAddresses()
        {
            var folder = HostHelper.NewFolder();
            // SetAttributeValue with a null value removes the attribute, so the card with Tn 3 has
            // no Паспорт attribute during this run.
            var files = HostHelper.Create(folder, d => HostHelper.Employee(d, 3).SetAttributeValue("Паспорт", null)).Run("Adv1v2019MainManager", folder);

            Assert.Equal("1", Text(FufOf(files, "ИВАНОВ"), "/ЭДПФР/АДВ-1/Гражданство/Тип"));
            var petrova = FufOf(files, "ПЕТРОВА");
            Assert.Equal("1", Text(petrova, "/ЭДПФР/АДВ-1/Гражданство/Тип"));
            Assert.Equal("ТВЕРСКАЯ", Text(petrova, "/ЭДПФР/АДВ-1/АдресФактический/Улица/Название"));
            Assert.Equal("ПРОЧЕЕ", Text(petrova, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/Тип"));
            Assert.Equal("AB1", Text(petrova, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/Серия"));
            Assert.Equal("2030-02-01", Text(petrova, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/СрокДействия"));
            // The missing birthplace, registration address and document series asserted for this
            // person are checked with the card edit above in place.
            var sidorov = FufOf(files, "СИДОРОВ");
            Assert.Equal("3", Text(sidorov, "/ЭДПФР/АДВ-1/Гражданство/Тип"));
            Assert.Null(Text(sidorov, "/ЭДПФР/АДВ-1/МестоРождения"));
            Assert.Null(Text(sidorov, "/ЭДПФР/АДВ-1/АдресРегистрации"));
            Assert.Null(Text(sidorov, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/Серия"));
            var kim = FufOf(files, "КИМ");
            Assert.Equal("2", Text(kim, "/ЭДПФР/АДВ-1/Гражданство/Тип"));
            Assert.Equal("БЕЛАРУСЬ", Text(kim, "/ЭДПФР/АДВ-1/Гражданство/Государство/Наименование"));
            Assert.Equal("112", Text(kim, "/ЭДПФР/АДВ-1/Гражданство/Государство/КодСтраны"));
            Assert.Equal("ПАСПОРТ ИНОСТР", Text(kim, "/ЭДПФР/АДВ-1/УдостоверяющийДокумент/Тип"));
        }

        [Fact]
        public void Adv1_PrintsASheetPerPerson_AndDeletesTheTemplate()
        {
            var folder = HostHelper.NewFolder();
            var files = HostHelper.Create(folder).Run("Adv1v2019MainManager", folder);

            // The workbook has a fixed file name. Every child of its root is read as a worksheet,
            // so any leftover template sheet would show up in the name list.
            var book = files.Single(f => Path.GetFileName(f) == "Анкеты зарегистрированных лиц (АДВ-1).xml");
            var sheets = XDocument.Load(book).Root.Elements().Select(HostHelper.SheetName);
            Assert.Equal(new[] { "1_Иванов", "2_Петрова", "3_Сидоров", "4_Ким" }, sheets);
            var ivanov = HostHelper.Sheet(book, 1);
            Assert.Equal("ИВАНОВ", HostHelper.Cell(ivanov, "C8"));
            // Dates are printed in words, with the day in quotes and the month name spelled out.
            Assert.Equal("\"12\" МАРТА 1980 ГОДА", HostHelper.Cell(ivanov, "C12"));
            Assert.Equal("РОССИЯ", HostHelper.Cell(ivanov, "C19"));
            Assert.Equal("101000", HostHelper.Cell(ivanov, "D22"));
            // The registration address is printed as one line, its parts joined by ", ".
            Assert.Equal("МОСКВА Г, МОСКВА Г, ЛЕНИНА УЛ, 5, 2, 17", HostHelper.Cell(ivanov, "D23"));
            Assert.Null(HostHelper.Cell(ivanov, "D27"));
            // The issuing-authority text is split after its comma across C40 and C41.
            Assert.Equal("ОВД РАЙОНА АРБАТ Г. МОСКВЫ,", HostHelper.Cell(ivanov, "C40"));
            Assert.Equal("ПАСПОРТНЫЙ СТОЛ", HostHelper.Cell(ivanov, "C41"));
            Assert.Equal("\"15\" АПРЕЛЯ 2019 ГОДА", HostHelper.Cell(ivanov, "A45"));
            var petrova = HostHelper.Sheet(book, 2);
            Assert.Equal("РОССИЯ", HostHelper.Cell(petrova, "C19"));
            Assert.Equal("МОСКВА Г, МОСКВА Г, ТВЕРСКАЯ УЛ, 7, 12", HostHelper.Cell(petrova, "D28"));
            Assert.Equal("ПРОЧЕЕ", HostHelper.Cell(petrova, "C36"));
            Assert.Equal("БЕЛАРУСЬ", HostHelper.Cell(HostHelper.Sheet(book, 4), "C19"));
        }

        [Fact]
        public void Adv1_OpensAnotherWorkbookPastMaxSheets()
        {
            var folder = HostHelper.NewFolder();
            // Adding an Option element with Name MaxSheets and Value 3 to the root caps each
            // workbook at three sheets.
            var files = HostHelper.Create(folder, d => d.Add(new XElement("Option", new XAttribute("Section", "печать"), new XAttribute("Name", "MaxSheets"), new XAttribute("Value", "3"))))
                .Run("Adv1v2019MainManager", folder);

            var books = files.Where(f => Path.GetFileName(f).StartsWith("Анкеты")).ToList();
            // Four person sheets with a cap of three give two workbooks, 3 + 1, and the person
            // order carries across the split.
            Assert.Equal(2, books.Count);
            Assert.Equal(new[] { "1_Иванов", "2_Петрова", "3_Сидоров" }, XDocument.Load(books[0]).Root.Elements().Select(HostHelper.SheetName));
            Assert.Equal(new[] { "4_Ким" }, XDocument.Load(books[1]).Root.Elements().Select(HostHelper.SheetName));
        }

        [Fact]
        public void Adv2_WritesOnlyTheFlaggedChanges_AndPrintsCancelled()
        {
            var folder = HostHelper.NewFolder();
            var files = HostHelper.Create(folder).Run("Adv2v2019MainManager", folder);

            // Only one person has flagged changes, so the run writes one XML file (files[0]) and
            // one workbook (files[1]).
            Assert.Equal(2, files.Count);
            Assert.Matches(new Regex(@"^ПФР_087123_АДВ-2_20190415_[0-9a-f-]{36}\.xml$"), Path.GetFileName(files[0]));
            var doc = Load(files[0]);
            Assert.Equal("http://пф.рф/АДВ-2/2019-04-19", doc.DocumentElement.NamespaceURI);
            Assert.Equal("ПЕТРОВА", Text(doc, "/ЭДПФР/АДВ-2/ФИО/Фамилия"));
            var changes = (XmlElement)doc.SelectSingleNode("//*[local-name()='ИзменившиесяДанные']");
            // Cancelled fields appear as "1"-valued attributes on the changes element. A field
            // that is not cancelled gets no attribute at all.
            Assert.Equal("1", changes.GetAttribute("ПризнакОтменыОтчества"));
            Assert.Equal("1", changes.GetAttribute("ПризнакОтменыМестаРождения"));
            Assert.False(changes.HasAttribute("ПризнакОтменыФамилии"));
            // The changed-data children must come in exactly this order.
            Assert.Equal(new[] { "ФИО", "АдресФактический", "Телефоны", "УдостоверяющийДокумент" }, changes.ChildNodes.Cast<XmlNode>().Select(n => n.LocalName));
            Assert.Equal("СОКОЛОВА", Text(doc, "/ЭДПФР/АДВ-2/ИзменившиесяДанные/ФИО/Фамилия"));
            Assert.Null(Text(doc, "/ЭДПФР/АДВ-2/ИзменившиесяДанные/ФИО/Отчество"));

            var sheet = HostHelper.Sheet(files[1], 1);
            Assert.Equal("2_Петрова", HostHelper.SheetName(sheet));
            Assert.Equal("СОКОЛОВА", HostHelper.Cell(sheet, "C12"));
            // Text returns null when the cell element is missing, while D19 exists with empty
            // text. These are distinct cases, so Null and "" are not interchangeable here.
            Assert.Null(HostHelper.Cell(sheet, "C13"));
            Assert.Equal("ОТМЕНЕНО", HostHelper.Cell(sheet, "C14"));
            Assert.Equal("ОТМЕНЕНО", HostHelper.Cell(sheet, "D18"));
            Assert.Equal("", HostHelper.Cell(sheet, "D19"));
            Assert.Null(HostHelper.Cell(sheet, "D26"));
            Assert.Equal("101000", HostHelper.Cell(sheet, "D31"));
            Assert.Equal("8-916-000-00-02", HostHelper.Cell(sheet, "C37"));
        }

        [Fact]
        public void Adv2_KeepsOnlyTheCurrentPerson()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            Adv2v2019Manager manager = new Adv2v2019MainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            host.LSList.Selected = 1;
            manager.AddCurrentPerson();
            host.LSList.Selected = 2;
            manager.AddCurrentPerson();
            // Adv2 keeps only the person added last. After Tn 1 then Tn 2, the manager lists only
            // Tn 2, and the host table has a single row.
            Assert.Equal(new[] { 2 }, manager.EnumeratePersons().Select(p => p.Tn));
            Assert.Equal("Петрова", manager.GetPerson(2).ChangedFIO.Surname);
            // A freshly added person's changed name starts as the current surname, with no change
            // flag set.
            Assert.False(manager.GetPerson(2).IsSurnameChanged);
            Assert.Equal(1, host.Table.RowsCount);
            Assert.Equal("2", host.Table.GetField(0, "C_FIO"));
        }

        [Fact]
        public void Adv1_MergeReport_AddsTheOtherReportsPersonsByTn()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            Adv1v2019Manager manager = new Adv1v2019MainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            host.LSList.Selected = 1;
            manager.AddCurrentPerson();
            Adv1v2019Manager other = new Adv1v2019MainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            // Selected runs from 1 to 3, so the second manager holds Tn 1, 2 and 3.
            for (host.LSList.Selected = 1; host.LSList.Selected < 4; host.LSList.Selected++)
                other.AddCurrentPerson();
            var edited = other.GetPerson(1).Clone();
            edited.Phone = "из другой формы";
            // Afterwards the merge leaves Tn 1 and Tn 3. The incoming Tn 1 takes the place of the
            // existing one, since its edited phone is what GetPerson(1) returns.
            manager.MergeReport(5, new[] { edited, other.GetPerson(3) });
            Assert.Equal(new[] { 1, 3 }, manager.EnumeratePersons().Select(p => p.Tn));
            Assert.Equal("из другой формы", manager.GetPerson(1).Phone);
        }
    }
}
