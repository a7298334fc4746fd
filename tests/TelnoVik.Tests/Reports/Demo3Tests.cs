/*
 * Tests the Old, Middle and New variants of the Demo3 report. Full runs through host.Run are
 * checked by AssertFuf on files[0] (the XML) and AssertPrint on files[1] (the workbook). Other
 * tests call the manager or the business manager directly to check person selection, generation
 * counts and summary arithmetic. The New variant calls script functions of module forms\demo3
 * through host.XMachine, and two tests check that a run leaves that module loaded only if the test
 * loaded it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using KZHost;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Reporting.Demo3;
using Xunit;

namespace TelnoVik.Tests.Reports
{
    public class Demo3Tests
    {
        /// <summary>
        /// The expected file name is built once, from the date at the moment the type is
        /// initialised.
        /// </summary>
        private static readonly string FufName = DateTime.Now.ToKDateString() + "_7701234567.xml";

        /// <summary>
        /// Attribute values are compared as the text the writer produced, and employees are
        /// compared in order as "SURNAME SUM". Sums carry no trailing zeros: 1740 + 2000.5 + 1500
        /// is written as "5240.5".
        /// </summary>
        private static void AssertFuf(string file, string count, string sum, params string[] employees)
        {
            Assert.Equal(FufName, Path.GetFileName(file));
            var root = XDocument.Load(file).Root;
            Assert.Equal("ДЕМО3", root.Name.LocalName);
            Assert.Equal("7701234567", (string)root.Element("ТИТУЛ").Attribute("ИНН"));
            Assert.Equal(count, (string)root.Element("ОТЧЕТ").Attribute("КОЛИЧ"));
            Assert.Equal(sum, (string)root.Element("ОТЧЕТ").Attribute("СУМ"));
            Assert.Equal(employees, root.Elements("СОТРУДНИК").Select(e => e.Attribute("ФАМ").Value + " " + e.Attribute("СУМ").Value));
        }

        private static void AssertPrint(string book, string count, string sum, params string[] sheets)
        {
            var summary = HostHelper.Sheet(book, 1);
            // E5 and N5 hold the first and last characters of the 10-digit INN "7701234567", one
            // character per cell.
            Assert.Equal("7", HostHelper.Cell(summary, "E5"));
            Assert.Equal("7", HostHelper.Cell(summary, "N5"));
            Assert.Equal(count, HostHelper.Cell(summary, "S8"));
            Assert.Equal(sum, HostHelper.Cell(summary, "S10"));
            // The second sheet is the template, kept but hidden through an x:Visible value of
            // SheetHidden. Person sheets start at the third, each described as "name D4 D6".
            var template = XDocument.Load(book).Root.Elements().ElementAt(1);
            Assert.Equal("SheetHidden", template.Descendants(SpreadsheetWorkbook.X + "Visible").Single().Value);
            Assert.Equal(sheets, XDocument.Load(book).Root.Elements().Skip(2).Select(s => HostHelper.SheetName(s) + " " + HostHelper.Cell(s, "D4") + " " + HostHelper.Cell(s, "D6")));
        }

        [Fact]
        public void Old_TakesTheEnteredRows_WritesTheFile_AndPrints()
        {
            var folder = HostHelper.NewFolder();
            var files = HostHelper.Create(folder).Run("Demo3OldMainManager", folder);
            // Only three of the four example persons appear: Tn 3 has no entered rows.
            AssertFuf(files[0], "3", "5240.5", "ИВАНОВ 1740", "ПЕТРОВА 2000.5", "КИМ 1500");
            AssertPrint(files[1], "3", "5240.5", "1 Иванов 1740", "2 Петрова 2000.5", "4 Ким 1500");
        }

        [Fact]
        public void Old_CountsGenerations_AndPrintsOnlyThePersonsPassed()
        {
            var folder = HostHelper.NewFolder();
            var host = HostHelper.Create(folder);
            Demo3OldManager manager = new Demo3OldMainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            host.FormPersons("Demo3OldMainManager", manager);
            Assert.Equal(3, host.Table.RowsCount);
            // Each generation increments GenerateCount. GenerateFuf generates again, so the count
            // goes from 1 to 2.
            Assert.Equal(1, manager.GenerateReportData().GenerateCount);
            manager.GenerateFuf(folder, "1");
            Assert.Equal(2, manager.ReportData.GenerateCount);

            // PrintReport reads the report data through PersonsAccessor, so it must be set before
            // printing.
            var business = new Demo3OldBusinessManager(host.ManagersCommon, host.ReportCommon) { PersonsAccessor = manager };
            // Persons are passed as 4 then 1, yet the sheets come out as "1", "4". The summary
            // count stays "3", taken from the report data rather than from the passed list.
            business.PrintReport(null, new[] { manager.GetPerson(4), manager.GetPerson(1) }, 2);
            var book = host.Office.WrittenFiles.Single();
            Assert.Equal("3", HostHelper.Cell(HostHelper.Sheet(book, 1), "S8"));
            Assert.Equal(new[] { "1", "4" }, XDocument.Load(book).Root.Elements().Skip(2).Select(HostHelper.SheetName));
        }

        [Fact]
        public void Middle_FormsSumsOverThePeriod_WritesTheFile_AndPrints()
        {
            var folder = HostHelper.NewFolder();
            var host = HostHelper.Create(folder, d => d.Element("Enterprise").SetAttributeValue("ИНН", "77012345"));
            var files = host.Run("Demo3MiddleMainManager", folder);

            var root = XDocument.Load(files[0]).Root;
            Assert.Equal(new[] { "ИВАНОВ 1740", "ПЕТРОВА 2000.5", "КИМ 1500" }, root.Elements("СОТРУДНИК").Select(e => e.Attribute("ФАМ").Value + " " + e.Attribute("СУМ").Value));
            Assert.Equal("3", (string)root.Element("ОТЧЕТ").Attribute("КОЛИЧ"));
            var summary = HostHelper.Sheet(files[1], 1);
            // The ten cells E5 to N5 take one character each. The 8-character INN fills the middle
            // eight, with "-" in the first and last cell, so the concatenation is "-77012345-".
            Assert.Equal("-77012345-", string.Concat("EFGHIJKLMN".Select(c => HostHelper.Cell(summary, c + "5"))));
            Assert.Equal("5240.5", HostHelper.Cell(summary, "S10"));
        }

        [Fact]
        public void Middle_CountsOnlyCodedRowsInsideThePeriod_AndRefusesAZeroSum()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            Demo3MiddleManager manager = new Demo3MiddleMainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            host.LSList.Selected = 1;
            // AddCurrentPerson returns whether the person was accepted. Tn 1 is accepted with a
            // sum of 1740, and Tn 3 is refused.
            Assert.True(manager.AddCurrentPerson());
            Assert.Equal(1740, manager.GetPerson(1).Sum);
            host.LSList.Selected = 3;
            Assert.False(manager.AddCurrentPerson());
            // Each call to GenerateReportData increments GenerateCount, even with no change in
            // between.
            Assert.Equal(1, manager.GenerateReportData().GenerateCount);
            Assert.Equal(2, manager.GenerateReportData().GenerateCount);
            Assert.Equal("7701234567", manager.ReportData.OrgInn);
        }

        [Fact]
        public void New_KeepsTheSummary_RunsTheScriptChecks_WritesAndPrints()
        {
            var folder = HostHelper.NewFolder();
            var host = HostHelper.Create(folder);
            var calls = new List<string>();
            // The registered handlers only record their name and return null. The copy into
            // function keeps each lambda bound to its own name.
            foreach (var name in new[] { "Demo3New_SumList", "Demo3New_SumDict", "Demo3New_ListToDict", "Demo3New_DictToList" })
            {
                var function = name;
                host.XMachine.Register(@"forms\demo3", function, args => { calls.Add(function); return null; });
            }
            var files = host.Run("Demo3NewMainManager", folder);

            AssertFuf(files[0], "3", "5240.5", "ИВАНОВ 1740", "ПЕТРОВА 2000.5", "КИМ 1500");
            AssertPrint(files[1], "3", "5240.5", "1 Иванов 1740", "2 Петрова 2000.5", "4 Ким 1500");
            // One generation calls SumList and SumDict, then ListToDict and DictToList once for
            // each of the three persons, then SumList and SumDict again.
            var once = new[] { "Demo3New_SumList", "Demo3New_SumDict" }
                .Concat(Enumerable.Repeat(new[] { "Demo3New_ListToDict", "Demo3New_DictToList" }, 3).SelectMany(x => x))
                .Concat(new[] { "Demo3New_SumList", "Demo3New_SumDict" });
            // The run generates twice, once for the report data and once for the file, so the
            // sequence appears twice.
            Assert.Equal(once.Concat(once), calls);
            // The run loaded the module itself, so it unloads it at the end.
            Assert.False(host.XMachine.IsModuleLoaded(@"forms\demo3"));
        }

        [Fact]
        public void New_ScriptFunctionsMoveTheCodeSums_AndAModuleLoadedByOthersStaysLoaded()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            Demo3NewManager manager = new Demo3NewMainManager(host.ManagersCommon).CreateManager(host.ReportCommon);
            host.FormPersons("Demo3NewMainManager", manager);
            manager.GenerateReportData();
            host.XMachine.LoadModule(@"forms\demo3");
            manager.GenerateFuf(HostHelper.NewFolder(), "1");
            // The module was loaded before GenerateFuf, so it is still loaded afterwards.
            Assert.True(host.XMachine.IsModuleLoaded(@"forms\demo3"));

            var list = new CodeSumListS();
            var dict = new CodeToSumDictionaryS();
            foreach (var person in manager.EnumeratePersons())
            {
                host.XMachine.Call("Demo3New_ListToDict", person, dict);
                host.XMachine.Call("Demo3New_DictToList", person, list);
            }
            // Dictionary keys join the Tn and the code, as in "1/ОКЛ".
            Assert.Equal(2000.0, dict["1/ОКЛ"]);
            Assert.Equal(-260.0, dict["1/НДФЛ"]);
            Assert.Equal(5240.5, (double)host.XMachine.Call("Demo3New_SumList", list), 6);
            Assert.Equal(5240.5, (double)host.XMachine.Call("Demo3New_SumDict", dict), 6);
            host.XMachine.UnloadModule(@"forms\demo3");
            // Once the module is unloaded, calling its function throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => host.XMachine.Call("Demo3New_SumList", list));

            manager.RemovePerson(2);
            var data = manager.GenerateReportData();
            // Removing Tn 2 (2000.5) leaves two persons and 5240.5 − 2000.5 = 3240.
            Assert.Equal(2, data.PersCount);
            Assert.Equal(3240.0, data.TotalSum, 6);
        }

        [Fact]
        public void New_ACodeWhoseSumsCancelLeavesTheList_AndTheSummaryIsUndone()
        {
            var host = HostHelper.Create(HostHelper.NewFolder());
            var business = new Demo3NewBusinessManager(host.ManagersCommon, host.ReportCommon);
            host.LSList.Selected = 3;
            var sidorov = business.CreatePersonData();
            // The person with Tn 3 has a code whose sums cancel out. That code is absent from
            // CodeSums but stays in CodeSumsMap as 0, and the person is not accepted.
            Assert.Empty(sidorov.CodeSums);
            Assert.Equal(0.0, sidorov.CodeSumsMap["ПРЕМ"]);
            Assert.False(business.ShouldAcceptPersonData(sidorov));

            host.LSList.Selected = 1;
            var ivanov = business.CreatePersonData();
            // 2000 + (−260) = 1740, the total this person shows in the report.
            Assert.Equal(new[] { "ОКЛ 2000", "НДФЛ -260" }, ivanov.CodeSums.Select(c => c.Code + " " + c.Sum));
            host.LSList.Selected = 2;
            var petrova = business.CreatePersonData();
            business.AddPersonToSummary(ivanov);
            var before = business.PersonsSummary.Clone();
            business.AddPersonToSummary(petrova);
            Assert.Equal(2, business.PersonsSummary.PersCount);
            // The ОКЛ sums of the two persons add up: 2000 + 2000.5 = 4000.5.
            Assert.Equal(4000.5, business.PersonsSummary.CodeSumsMap["ОКЛ"]);
            // Subtracting restores the count, the total, the code list and the map to their state
            // before the second person was added.
            business.SubtractPersonFromSummary(petrova);
            Assert.Equal(before.PersCount, business.PersonsSummary.PersCount);
            Assert.Equal(before.TotalSum, business.PersonsSummary.TotalSum);
            Assert.Equal(before.CodeSums.Select(c => c.Code + c.Sum), business.PersonsSummary.CodeSums.Select(c => c.Code + c.Sum));
            Assert.Equal(before.CodeSumsMap, business.PersonsSummary.CodeSumsMap);
            // Once the last person is subtracted, the summary map drops its zeroed codes, unlike
            // the per-person map above.
            business.SubtractPersonFromSummary(ivanov);
            Assert.Empty(business.PersonsSummary.CodeSums);
            Assert.Empty(business.PersonsSummary.CodeSumsMap);
        }
    }
}
