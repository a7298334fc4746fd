/*
 * Tests the PF reporting helpers one at a time. They cover how the namespace set is chosen (by
 * report root type, by default namespace, or by report type and version), how namespace prefixes
 * are rewritten in an XML document, how a string is spread over spreadsheet cells, and how dates
 * and full names are formatted. Each test builds its own input and shares no state.
 */
using System;
using System.Linq;
using System.Xml;
using KZHost;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Reporting.PF.Common;
using TelnoVik.KZ.Reporting.PF.Zppv;
using Xunit;

namespace TelnoVik.Tests.Reports
{
    public class PfCommonTests
    {
        [Fact]
        public void NameSpacesPFHelper_FindsTheNamespacesOfAReport()
        {
            var zppv = NameSpacesPFHelper.CreateForFufRootDataType(typeof(ZppvFuf));
            Assert.Equal("ЗППВ", zppv.RepType);
            Assert.Equal(NS_ЗППВ_2018_10_19.DefaultNS, zppv.DefaultNS);

            // The expected Version is the date at the end of the namespace URI. The ИС types
            // namespace comes back from the same lookup.
            var byNs = NameSpacesPFHelper.CreateForReportDefaultNS("http://пф.рф/ВС/СЗВ-СТАЖ/2018-01-29");
            Assert.Equal("2018-01-29", byNs.Version);
            Assert.Equal("http://пф.рф/ВС/ИС/типы/2017-09-11", byNs.ИС);

            var adv2 = NameSpacesPFHelper.CreateForReportVersion("АДВ-2", "2019-04-19");
            Assert.Equal("АДВ-2", adv2.RepType);
            Assert.Equal(NS_АДВ_2_2019_04_19.DefaultNS, adv2.DefaultNS);
            // For АДВ-1, a version string that is not a known namespace date still yields the
            // RepType "АДВ-1".
            Assert.Equal("АДВ-1", NameSpacesPFHelper.CreateForReportVersion("АДВ-1", "2000-01-01").RepType);

            // An unknown report type gives an empty RepType and falls back to the СЗВ-М 2017-01-01
            // default namespace.
            var unknown = NameSpacesPFHelper.CreateForReportVersion("ЧТО-ТО", "2019-04-19");
            Assert.Equal("", unknown.RepType);
            Assert.Equal(NS_СЗВ_М_2017_01_01.DefaultNS, unknown.DefaultNS);
        }

        [Fact]
        public void ReplaceNamespacesPrefixes_RenamesNodesAndDeclarations()
        {
            var doc = new XmlDocument();
            // АФ and АФ2 are both bound to urn:af. The element x has no prefix and stays in the
            // default namespace.
            doc.LoadXml("<r xmlns='urn:d' xmlns:УТ='urn:ut' xmlns:АФ='urn:af' xmlns:АФ2='urn:af'><УТ:a><УТ:b/></УТ:a><АФ:c/><АФ2:e/><x/></r>");
            doc.ReplaceNamespacesPrefixes(AllNSPFConst.Prefixes_2017_12_25);
            // УТ becomes УТ2 on nested elements as well, and the two prefixes for urn:af merge
            // into one АФ4 declaration. The default namespace and x are left untouched.
            Assert.Equal("<r xmlns=\"urn:d\" xmlns:УТ2=\"urn:ut\" xmlns:АФ4=\"urn:af\"><УТ2:a><УТ2:b /></УТ2:a><АФ4:c /><АФ4:e /><x /></r>", doc.OuterXml);
        }

        [Fact]
        public void FillWith_SpreadsTheValueOverTheCells()
        {
            var office = new SpreadsheetOffice(HostHelper.NewFolder());
            var sheet = (SpreadsheetWorksheet)office.OpenWorkbook(System.IO.Path.Combine(Host.InstallFolder, "T_PFOND", "zppv.xlt")).GetWorksheet(1);

            sheet.Range("A1:E1").FillWith("12");
            sheet.Range("A2:E2").FillWith("12", '-', PrintHelpers.Alignment.Right);
            sheet.Range("A3:E3").FillWith("12", '-', PrintHelpers.Alignment.Center);
            sheet.Range("A4:C4").FillWith("12345", '-', PrintHelpers.Alignment.Right);
            sheet.Range("A5:G5").FillWith("12", 3, '*', PrintHelpers.Alignment.Right);
            sheet.Range("A6:B6").FillWith(null);

            // Joins cells 1..n of row r and shows untouched (null) cells as "_", so gaps stay
            // visible.
            Func<int, int, string> row = (r, n) => string.Concat(Enumerable.Range(1, n).Select(c => sheet[r, c] ?? "_"));
            // Left alignment is the default, and the free cells get spaces.
            Assert.Equal("12   ", row(1, 5));
            Assert.Equal("---12", row(2, 5));
            // With centring, the odd spare cell goes to the right: one '-' before "12" and two
            // after.
            Assert.Equal("-12--", row(3, 5));
            // The value is longer than the range, so it is cut from the end and the leftmost
            // characters are kept.
            Assert.Equal("123", row(4, 3));
            // A step of 3 over seven cells writes only cells 1, 4 and 7. "12" is right-aligned
            // there, so '*' lands in cell 1, and cells 2, 3, 5 and 6 stay null.
            Assert.Equal("*__1__2", row(5, 7));
            // A null value blanks every cell with spaces instead of leaving them null.
            Assert.Equal("  ", row(6, 2));
        }

        [Fact]
        public void ТипDate_WritesIsoDate_OrNothing()
        {
            Assert.Equal("2019-04-05", new ТипDate(new DateTime(2019, 4, 5)).ToString());
            // A default ТипDate writes an empty string rather than a minimum date.
            Assert.Equal("", new ТипDate().ToString());
            var fio = new FIO { Surname = "Ли", Name = "", Patronymic = null };
            // An empty Name and a null Patronymic are both skipped, so no trailing spaces remain.
            Assert.Equal("Ли", fio.ToString());
            Assert.Equal("Ли", fio.To_ТипФИО().Фамилия);
        }
    }
}
