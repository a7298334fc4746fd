/*
 * Tests the Fss4 report end to end. Report data is built from the host module and the enterprise
 * card. The file is written in windows-1251 with zero amounts left out, the print fills seven
 * sheets, and Fss4TaxCalculation applies its end-of-period debt rules. Manager builds the report
 * manager through Fss4MainManager. Generating data uses script module forms\fss4_new and unloads
 * it afterwards unless the test had already loaded it.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using KZHost;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Reporting.Fss4;
using Xunit;

namespace TelnoVik.Tests.Reports
{
    public class Fss4Tests
    {
        /// <summary>
        /// File elements are in this namespace, while their attributes are unqualified.
        /// </summary>
        private static readonly XNamespace F4 = "http://fz122.fss.ru";

        private static Fss4Manager Manager(Host host)
        {
            return new Fss4MainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
        }

        /// <summary>
        /// Any x:Visible element marks a sheet as hidden; its value is not checked.
        /// </summary>
        private static bool Hidden(XElement sheet)
        {
            return sheet.Descendants(SpreadsheetWorkbook.X + "Visible").Any();
        }

        [Fact]
        public void ReportData_ComesFromTheHostModule_AndTheEnterpriseCard()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            var data = Manager(host).GenerateReportData();

            Assert.Equal(2019, data.Title.Year);
            // Quarter is 3 here while IsFirstQuarter is true. With a later DateEnd, the value
            // becomes 6.
            Assert.Equal(3, data.Title.Quarter);
            Assert.True(data.IsFirstQuarter);
            Assert.Equal(42, data.Title.Ssch);
            Assert.Equal("7701234567", data.Title.RegistNum);
            Assert.Equal("1027700000001", data.Title.OGRN);
            Assert.Equal("Смирнова Анна Петровна", data.Title.FioIspolnitel);
            Assert.Equal("Кузнецов Павел Андреевич", data.DopOtchet.FioRuk);
            Assert.Equal("Смирнова Анна Петровна", data.DopOtchet.FioGlavBuh);
            Assert.Equal(0.14, data.Basis.Tarif, 10);
            Assert.Equal(322499.5, data.Basis.TaxedIncome.Year, 6);
            Assert.Equal(10, data.HostOrgTable.Rows.Count);
            // Generation loaded the module itself, so it is not left loaded.
            Assert.False(host.XMachine.IsModuleLoaded(@"forms\fss4_new"));
        }

        [Fact]
        public void Title_TakesOgripForA12DigitInn()
        {
            var host = HostHelper.Create(HostHelper.NewFolder(), d => d.Element("Enterprise").SetAttributeValue("ИНН", "770123456789"));
            // With a 12-digit INN, the title's OGRN field takes a 15-digit value, which the test
            // name calls OGRIP, instead of the 13-digit one.
            Assert.Equal("304770000000001", Manager(host).GenerateReportData().Title.OGRN);
        }

        [Fact]
        public void YearSums_LeaveOutTheTimeBeforeTheFirstQuarter()
        {
            var folder = HostHelper.NewFolder();
            // Every use gives the single Tax element a BeforeQuarter amount of 500.
            System.Action<XElement> withTaxBefore = d => d.Descendants("Tax").Single().SetAttributeValue("BeforeQuarter", "500");
            var first = Manager(HostHelper.Create(folder, withTaxBefore)).GenerateReportData();
            // In the first quarter, the 500 before the quarter is left out of the year sum (645).
            // In the later period it is included: 645 + 500 = 1145, and Clone keeps that value.
            Assert.Equal(645, first.TaxCalculation.Tax.Year, 6);

            var host = HostHelper.Create(folder, d => { withTaxBefore(d); d.SetAttributeValue("DateEnd", "30.06.2019"); });
            var second = Manager(host).GenerateReportData();
            Assert.Equal(6, second.Title.Quarter);
            Assert.False(second.IsFirstQuarter);
            Assert.Equal(1145, second.TaxCalculation.Tax.Year, 6);
            Assert.Equal(1145, second.Clone().TaxCalculation.Tax.Year, 6);
        }

        [Fact]
        public void File_IsWrittenInWindows1251_WithZeroAmountsLeftOut()
        {
            var folder = HostHelper.NewFolder();
            var files = HostHelper.Create(folder).Run("Fss4MainManager", folder);

            // The file is named INN_year_quarter, with the quarter padded to two digits.
            Assert.Equal("7701234567_2019_03.xml", Path.GetFileName(files[0]));
            // The bytes are read as code page 1251 so that the Cyrillic text and the declared
            // encoding can be checked.
            var text = File.ReadAllText(files[0], Encoding.GetEncoding(1251));
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"?>", text);
            Assert.Contains("<?F4FORM version=\"0.93\"?>", text);
            var root = XDocument.Parse(text).Root;
            Assert.Equal(F4 + "F4REPORT", root.Name);
            Assert.Equal("http://fz122.fss.ru/doc/f4form_2017_3.xsd", (string)root.Attribute(XName.Get("schemaLocation", "http://www.w3.org/2001/XMLSchema-instance")));
            var title = root.Element(F4 + "TITLE");
            Assert.Equal("03", (string)title.Attribute("QUART_NUM"));
            Assert.Equal("ООО РОМАШКА", (string)title.Attribute("NAME"));
            Assert.Equal("101000,МОСКВА Г,МОСКВА Г,МЯСНИЦКАЯ УЛ,ДОМ 10,КОРПУС (СТРОЕНИЕ) 1,КВАРТИРА (ОФИС) 5", (string)title.Attribute("CADDR"));
            Assert.Null(title.Attribute("NumCorr"));
            // Five title attributes are checked in one string, in the order listed.
            Assert.Equal("2 1 1 2 ДОВЕРЕННОСТЬ № 5 ОТ 10.01.2019", string.Join(" ", new[] { "NumDot", "LIKV", "BO_IF", "Upoln", "UpolnDoc" }.Select(a => (string)title.Attribute(a))));
            var info = root.Element(F4 + "F4INFO");
            Assert.Equal("7500.5", (string)info.Attribute("NC"));
            // Zero amounts are left out as missing attributes rather than written as 0.
            Assert.Null(info.Attribute("NC2"));
            Assert.Null(info.Attribute("T7R41C1"));
            Assert.Equal("0.2", (string)info.Attribute("RATE_MIS"));
            Assert.Equal("105", (string)info.Attribute("T7R34C1"));
            Assert.Equal(new[] { "101 2019-02-15 120.5", "187 2019-03-15 190" },
                info.Elements(F4 + "PAYM_ORDER").Select(o => o.Attribute("NUM").Value + " " + o.Attribute("DT").Value + " " + o.Attribute("SUM").Value));
            Assert.Equal(2, root.Elements(F4 + "F4DECODE").Count());
            Assert.Null(root.Elements(F4 + "F4DECODE").Last().Attribute("RATE_DEC"));
            // There is one F4DOGOV element per row of the example HostOrgTable, which has 10 rows.
            Assert.Equal(10, root.Elements(F4 + "F4DOGOV").Count());
        }

        [Fact]
        public void File_LeavesOutEmptyTables_AndAModuleLoadedByOthersStaysLoaded()
        {
            var folder = HostHelper.NewFolder();
            var host = HostHelper.Create(folder, d =>
            {
                // The edits empty the host-organisation table and remove the Ske and Orders data,
                // so the corresponding parts of the file should be missing.
                d.Descendants("HostOrgTable").Single().RemoveNodes();
                d.Descendants("Ske").Single().Remove();
                d.Descendants("Orders").Remove();
            });
            // Loading the module before the manager does checks that generation leaves it loaded.
            host.XMachine.LoadModule(@"forms\fss4_new");
            var manager = Manager(host);
            manager.GenerateReportData();
            Assert.True(host.XMachine.IsModuleLoaded(@"forms\fss4_new"));
            var root = XDocument.Load(Path.Combine(folder, manager.GenerateFuf(folder, "1")[0])).Root;
            Assert.Empty(root.Elements(F4 + "F4DECODE"));
            Assert.Empty(root.Elements(F4 + "F4DOGOV"));
            Assert.Empty(root.Descendants(F4 + "PAYM_ORDER"));
        }

        [Fact]
        public void Print_FillsTheSevenSheets_InsertingHostOrganisationRows()
        {
            var folder = HostHelper.NewFolder();
            var book = HostHelper.Create(folder).Run("Fss4MainManager", folder)[1];

            var sheets = Enumerable.Range(1, 7).Select(i => HostHelper.Sheet(book, i)).ToList();
            Assert.All(sheets, s => Assert.False(Hidden(s)));
            Assert.Equal("ООО Ромашка", HostHelper.Cell(sheets[0], "A23"));
            Assert.Equal("7", HostHelper.Cell(sheets[0], "AC10"));
            Assert.Equal("7", HostHelper.Cell(sheets[0], "BD10"));
            Assert.Equal("6", HostHelper.Cell(sheets[0], "BA10"));
            Assert.Equal("Мясницкая ул", HostHelper.Cell(sheets[0], "P43"));
            Assert.Equal("0.14", HostHelper.Cell(sheets[1], "BC24"));
            // Host-organisation rows 9 and 10 are printed on rows 25 and 26, which pushes the
            // "Итого" total row down to 27.
            Assert.Equal("9", HostHelper.Cell(sheets[2], "A25"));
            Assert.Equal("10", HostHelper.Cell(sheets[2], "A26"));
            Assert.Equal("7700000010", HostHelper.Cell(sheets[2], "F26"));
            Assert.Equal("Итого", HostHelper.Cell(sheets[2], "A27"));
            Assert.Equal("105", HostHelper.Cell(sheets[3], "CU35"));
            Assert.Equal("300", HostHelper.Cell(sheets[4], "CI12"));
            Assert.Equal("1", HostHelper.Cell(sheets[4], "BM37"));
            Assert.Equal("40", HostHelper.Cell(sheets[5], "AA16"));
            Assert.Equal("I квартал", HostHelper.Cell(sheets[6], "CM12"));
            Assert.Equal("Кузнецов Павел Андреевич", HostHelper.Cell(sheets[6], "EC33"));
            Assert.Equal("12000", HostHelper.Cell(sheets[6], "GI23"));

            folder = HostHelper.NewFolder();
            // With the last row removed, the total moves up to 26 and "Итого" occurs only once, so
            // no stale total row is left behind.
            book = HostHelper.Create(folder, d => d.Descendants("HostOrgTable").Elements("Rows").Last().Remove()).Run("Fss4MainManager", folder)[1];
            var hostOrgSheet = HostHelper.Sheet(book, 3);
            Assert.Equal("9", HostHelper.Cell(hostOrgSheet, "A25"));
            Assert.Equal("Итого", HostHelper.Cell(hostOrgSheet, "A26"));
            Assert.Single(hostOrgSheet.Descendants(SpreadsheetWorkbook.Ss + "Data"), c => c.Value == "Итого");
        }

        [Fact]
        public void Print_OfOnePart_HidesTheOtherSections_AndTheSupplementWithoutData()
        {
            var folder = HostHelper.NewFolder();
            // Passing "Basis" prints only that part: sheets 1 and 2 stay visible and sheets 3 to 7
            // are hidden.
            var book = HostHelper.Create(folder).Run("Fss4MainManager", folder, "Basis")[1];
            var hidden = Enumerable.Range(1, 7).Select(i => Hidden(HostHelper.Sheet(book, i)));
            Assert.Equal(new[] { false, false, true, true, true, true, true }, hidden);
            Assert.Equal("0.14", HostHelper.Cell(HostHelper.Sheet(book, 2), "BC24"));

            folder = HostHelper.NewFolder();
            // Without DopOtchet data, only the seventh sheet is hidden.
            book = HostHelper.Create(folder, d => d.Descendants("DopOtchet").Remove()).Run("Fss4MainManager", folder)[1];
            Assert.Equal(new[] { false, false, false, false, false, false, true }, Enumerable.Range(1, 7).Select(i => Hidden(HostHelper.Sheet(book, i))));
        }

        [Fact]
        public void EndOfPeriodDebts_TreatDifferencesWithin0001AsNoDebt()
        {
            // OrgDebt 1000 minus first-month costs of 400 leaves 600 owed by the organisation and
            // nothing owed by the fund.
            var calc = new Fss4TaxCalculation { OrgDebt = 1000 };
            calc.Costs.FirstMonth = 400;
            Assert.Equal(600, calc.OrgDebtEndPeriod, 6);
            Assert.Equal(0, calc.FssDebtEndPeriod);

            // Costs of 1000.0005 go 0.0005 past OrgDebt, which is within 0.001. OrgDebtEndPeriod
            // keeps the raw −0.0005, and FssDebtEndPeriod shows 0.0005, yet the overpayment reads
            // 0.
            calc.Costs.FirstMonth = 1000.0005;
            Assert.Equal(-0.0005, calc.OrgDebtEndPeriod, 6);
            Assert.Equal(0.0005, calc.FssDebtEndPeriod, 6);
            Assert.Equal(0, calc.OverpayFssDebtEndPeriod);

            // A gap of 0.002 is beyond the tolerance: the organisation debt becomes 0 and the fund
            // debt is 0.002.
            calc.Costs.FirstMonth = 1000.002;
            Assert.Equal(0, calc.OrgDebtEndPeriod);
            Assert.Equal(0.002, calc.FssDebtEndPeriod, 6);

            // With OrgDebt 400, ExceedCostsFssDebt 100, WrittenOffDebt 500 and costs of 300, the
            // expected results are fund debt 500, overpayment 100 and excess-costs debt 400.
            calc = new Fss4TaxCalculation { OrgDebt = 400, ExceedCostsFssDebt = 100, WrittenOffDebt = 500 };
            calc.Costs.FirstMonth = 300;
            Assert.Equal(500, calc.FssDebtEndPeriod, 6);
            Assert.Equal(100, calc.OverpayFssDebtEndPeriod, 6);
            Assert.Equal(400, calc.ExceedCostsFssDebtEndPeriod, 6);
            // WrittenOffDebt of 400.0005 sits only 0.0005 above OrgDebt, within the tolerance, so
            // the overpayment reads 0.
            calc.WrittenOffDebt = 400.0005;
            Assert.Equal(0, calc.OverpayFssDebtEndPeriod);
        }
    }
}
