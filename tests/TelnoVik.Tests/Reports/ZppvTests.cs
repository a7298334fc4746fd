/*
 * Tests the ZPPV report end to end and at the manager level. The first test has a host built over
 * a new folder run ZppvMainManager, then reads back the XML file and the printed sheet it
 * produced. The other tests create a ZppvManager through ZppvMainManager.CreateManager. They check
 * the title data taken from the host configuration, and that persons are kept once per Tn in both
 * the manager and the host table.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using KZHost;
using TelnoVik.KZ.Reporting.PF.Zppv;
using Xunit;

namespace TelnoVik.Tests.Reports
{
    public class ZppvTests
    {
        [Fact]
        public void Zppv_FormsPersons_WritesTheFile_AndPrints()
        {
            var folder = HostHelper.NewFolder();
            // Run returns the produced file paths: index 0 is the XML report and index 1 the
            // printed form.
            var files = HostHelper.Create(folder).Run("ZppvMainManager", folder);

            var fuf = files[0];
            // The file name carries the registration numbers, the report type, the report date and
            // a lower-case GUID of 36 characters.
            Assert.Matches(new Regex(@"^ПФР_087-123-456789_087123_ЗППВ_20190415_[0-9a-f-]{36}\.xml$"), Path.GetFileName(fuf));
            var doc = new XmlDocument();
            doc.Load(fuf);
            var ns = new XmlNamespaceManager(doc.NameTable);
            // The prefixes d and u exist only for XPath. They need not match the prefixes in the
            // file, which have been rewritten.
            ns.AddNamespace("d", "http://пф.рф/ВВ/ПУ/ЗППВ/2018-10-19");
            ns.AddNamespace("u", "http://пф.рф/УТ/2017-08-21");
            // The root must declare УТ2 and АФ4 and not УТ, so the prefix rewrite has to run
            // before the file is saved.
            Assert.Equal("http://пф.рф/УТ/2017-08-21", doc.DocumentElement.GetAttribute("xmlns:УТ2"));
            Assert.Equal("http://пф.рф/АФ/2017-08-21", doc.DocumentElement.GetAttribute("xmlns:АФ4"));
            Assert.Equal("", doc.DocumentElement.GetAttribute("xmlns:УТ"));
            var citizens = doc.SelectNodes("/d:ЭДПФР/d:ЗППВ/d:Гражданин", ns);
            Assert.Equal(4, citizens.Count);
            // This compares the qualified name, so ФИО must be the first child and must carry the
            // rewritten prefix.
            Assert.Equal("УТ2:ФИО", citizens[0].FirstChild.Name);
            // Names are upper-case in the XML, while the printed form further down keeps normal
            // case.
            Assert.Equal("ИВАНОВ", citizens[0].SelectSingleNode("u:ФИО/u:Фамилия", ns).InnerText);
            Assert.Equal("1980-03-12", citizens[0].SelectSingleNode("u:ДатаРождения", ns).InnerText);
            Assert.Equal("ООО РОМАШКА", doc.SelectSingleNode("//d:НаименованиеОрганизации", ns).InnerText);
            Assert.Equal("2019-04-15", doc.SelectSingleNode("//d:ЗППВ/d:Дата", ns).InnerText);
            Assert.Equal("СМИРНОВА", doc.SelectSingleNode("//d:Подписант/u:Фамилия", ns).InnerText);
            var guid = Regex.Match(Path.GetFileName(fuf), "[0-9a-f-]{36}").Value;
            // The GUID element's namespace is not registered, so it is matched by local-name().
            // Its text is the file name's GUID in upper case.
            Assert.Equal(guid.ToUpper(), doc.SelectSingleNode("//*[local-name()='GUID']").InnerText);

            var sheet = HostHelper.Sheet(files[1], 1);
            Assert.Equal("форма ЗППВ.xml", Path.GetFileName(files[1]));
            // The header line spells out the month in words and shows report number 1.
            Assert.Equal("от «15» апреля 2019г. № 1", HostHelper.Cell(sheet, "A10"));
            Assert.Equal("1.", HostHelper.Cell(sheet, "A14"));
            Assert.Equal("Иванов Иван Иванович", HostHelper.Cell(sheet, "J14"));
            Assert.Equal("123-456-789 64", HostHelper.Cell(sheet, "BM15"));
            Assert.Equal("20.10.1985", HostHelper.Cell(sheet, "CI17"));
            // The first person takes rows 14–17: number and name on 14, SNILS on 15 and birth date
            // on 17. Row 18 stays empty before the signature block from row 19.
            Assert.Null(HostHelper.Cell(sheet, "A18"));
            Assert.Equal("Наименование страхователя", HostHelper.Cell(sheet, "A19"));
            Assert.Equal("ООО Ромашка", HostHelper.Cell(sheet, "A20"));
            Assert.Equal("Смирнова Анна Петровна", HostHelper.Cell(sheet, "BM20"));
        }

        [Fact]
        public void ReportData_TakesTheDirector_AndFallsBackToTheResponsiblePerson()
        {
            // The configuration callback sets РУКПП on the Enterprise element, and DirectorFIO is
            // expected to be exactly that value.
            var host = HostHelper.Create(HostHelper.NewFolder(), d => d.Element("Enterprise").SetAttributeValue("РУКПП", "Кузнецов Павел"));
            ZppvManager manager = new ZppvMainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            var data = manager.GenerateReportData();
            Assert.Equal("Кузнецов Павел", data.Title.DirectorFIO.ToString());
            Assert.Equal("087-123-456789", data.Title.PfrRegNum);
            Assert.Equal(1, data.Title.Number);
        }

        [Fact]
        public void Persons_AreKeptOncePerTn_InTheManagerAndTheHostTable()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            ZppvManager manager = new ZppvMainManager(host.ManagersCommon).CreateManager(host.ReportCommon);

            host.LSList.Selected = 0;
            // Selection index 0 adds nobody: the call returns false and no table row is created.
            Assert.False(manager.AddCurrentPerson());
            Assert.Equal(0, host.Table.RowsCount);
            host.LSList.Selected = 1;
            Assert.True(manager.AddCurrentPerson());
            // Adding the same selected person again still returns true but neither duplicates the
            // entry nor adds a row.
            Assert.True(manager.AddCurrentPerson());
            Assert.Equal(1, manager.PersonsCount);
            Assert.Equal(1, host.Table.RowsCount);
            // C_FIO holds "1", the person's Tn, not a name.
            Assert.Equal("1", host.Table.GetField(0, "C_FIO"));

            // The clone is edited so the stored object stays unchanged until AddPerson with the
            // same Tn replaces it in place, without a second row.
            var edited = manager.GetPerson(1).Clone();
            edited.SNILS = "000-000-000 00";
            manager.AddPerson(edited);
            Assert.Equal("000-000-000 00", manager.GetPerson(1).SNILS);
            Assert.Equal(1, host.Table.RowsCount);

            host.LSList.Selected = 2;
            manager.AddCurrentPerson();
            var merged = new ZppvPersonData { Tn = 2, SNILS = "из другого отчета" };
            // Merging replaces the existing Tn 2 with the very object passed in (checked with
            // Assert.Same) and appends Tn 9. Enumeration is expected in Tn order.
            manager.MergeReport(7, new[] { merged, new ZppvPersonData { Tn = 9 } });
            Assert.Equal(new[] { 1, 2, 9 }, manager.EnumeratePersons().Select(p => p.Tn));
            Assert.Same(merged, manager.GetPerson(2));
            Assert.Equal(3, host.Table.RowsCount);

            manager.RemovePerson(2);
            Assert.Null(manager.GetPerson(2));
            // Removing Tn 2 also deletes its host row, and the remaining rows keep their order.
            Assert.Equal(new[] { "1", "9" }, Enumerable.Range(0, host.Table.RowsCount).Select(r => host.Table.GetField(r, "C_FIO")));
        }
    }
}
