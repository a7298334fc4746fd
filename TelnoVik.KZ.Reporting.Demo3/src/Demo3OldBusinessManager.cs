/*
 * Builds the older Demo3 report output from person records whose values sit in string field maps.
 * CreateFufData is the shared core, and GenerateReportData, GenerateFuf and PrintReport each call
 * it on every person from PersonsAccessor. GenerateFuf writes the result as an XML file, and
 * PrintReport fills an office workbook template. Creating or accepting person data and updating
 * report data throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ReportSerializer.ReportWriting;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.PF.Common;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Demo3
{
    public class Demo3OldBusinessManager : BusinessManagerBase<int, Demo3OldPersonData, EmptyPersonsSummary, Demo3OldFakeReportData>
    {
        /// <summary>
        /// Keys into Demo3OldPersonData.Fields for the surname and sum text read in CreateFufData.
        /// </summary>
        private const string SurnameFldName = "F";
        private const string SumFldName = "Sum";

        public Demo3OldBusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon)
            : base(managersCommon, reportCommon)
        {
        }

        public override Demo3OldPersonData CreatePersonData()
        {
            throw new NotSupportedException();
        }

        public override bool ShouldAcceptPersonData(Demo3OldPersonData data)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The built data are discarded. The call still bumps GenerateCount on any current
        /// ReportData, while the returned object starts at 1.
        /// </summary>
        public override Demo3OldFakeReportData GenerateReportData()
        {
            CreateFufData(PersonsAccessor.EnumeratePersons());
            return new Demo3OldFakeReportData {GenerateCount = 1};
        }

        public override void UpdateReportDataFromRef(Demo3OldFakeReportData data)
        {
            throw new NotSupportedException();
        }

        private Demo3Fuf CreateFufData(IEnumerable<Demo3OldPersonData> persons)
        {
            if (ReportData != null)
                ReportData.GenerateCount++;
            // The ИНН comes from the EnterpriseList entry at the main id converted to int.
            var inn = ManagersCommon.EnterpriseList[ReportCommon.MainId.ToInt()].Var("ИНН");
            // Employees keep the order in which persons are enumerated; the sum text is parsed
            // with Atof.
            var res = new Demo3Fuf
                {
                    ТИТУЛ = new ТИТУЛ {ИНН = inn},
                    ОТЧЕТ = new ОТЧЕТ(),
                    СОТРУДНИК = persons.Select(p => new СОТРУДНИК
                        {
                            TN = p.Tn,
                            ФАМ = p.Fields[SurnameFldName],
                            СУМ = p.Fields[SumFldName].Atof()
                        }).ToArray()
                };
            // Count and total come from the built array. For example, sums 100.5 and 200 give
            // КОЛИЧ 2 and СУМ 300.5, and with no persons both are 0.
            res.ОТЧЕТ.КОЛИЧ = res.СОТРУДНИК.Length;
            res.ОТЧЕТ.СУМ = res.СОТРУДНИК.Select(p => p.СУМ).Sum();
            return res;
        }

        public override string[] GenerateFuf(string path, string strNumPack)
        {
            var data = CreateFufData(PersonsAccessor.EnumeratePersons());
            var fufFileName =
                string.Format("{0}_{1}.xml", DateTime.Now.ToKDateString(), data.ТИТУЛ.ИНН);
            // With a path, the file goes there and only the bare name is returned. With a null
            // path, it goes to the current directory with a .tmp suffix and the full path is
            // returned.
            var fufFilePath = null != path ? Path.Combine(path, fufFileName) : Path.Combine(Directory.GetCurrentDirectory(), fufFileName + ".tmp");
            IReportWriter serializer = KZReportSerializer.ReportWriter();
            // FileMode.Create overwrites any existing file of that name.
            using (var fs = new FileStream(fufFilePath, FileMode.Create))
            {
                using (
                    XmlWriter wr = XmlWriter.Create(fs,
                                                    new XmlWriterSettings
                                                        {Indent = true, Encoding = new UTF8Encoding(false)}))
                {
                    serializer.Write(data, wr);
                }
            }
            return new[] { null != path ? fufFileName : fufFilePath};
        }

        public override void PrintReport(object partData, IEnumerable<Demo3OldPersonData> persons, int personsCount)
        {
            var repData = CreateFufData(PersonsAccessor.EnumeratePersons());
            var tns = persons.Select(p => p.Tn).ToList();
            // Data are built for all persons, so the summary sheet covers the whole report, then
            // СОТРУДНИК is narrowed to the given TNs. The join emits one entry per matching TN, so
            // a repeated TN repeats that employee.
            repData.СОТРУДНИК = repData.СОТРУДНИК.Join(tns, s => s.TN, tn => tn, (s, tn) => s).ToArray();

            IOfficeService officeService = ManagersCommon.OfficeService;
            string templatePath = Path.GetFullPath(ManagersCommon.Options.UpdatePath(@"T_PFOND\demo3.xlt"));
            using (var wbs = new DisposableList<IWorkbook>())
            {
                IWorkbook wb = officeService.OpenWorkbook(templatePath);
                wbs.Add(wb);
                wb.Caption = "форма 3-ДЕМО";

                // There is one step for the summary sheet plus personsCount steps. When Increment
                // returns true, the method returns at once, skipping the hiding, activation and
                // Detach below.
                using (var progress = new Progress((uint) (personsCount + 1), "Печать отчета"))
                {
                    IWorksheet summWs = wb.GetWorksheet(1);
                    summWs.Range("E5:N5").FillWith(repData.ТИТУЛ.ИНН);
                    summWs.Range("S8").Value = repData.ОТЧЕТ.КОЛИЧ;
                    summWs.Range("S10").Value = repData.ОТЧЕТ.СУМ;
                    if (progress.Increment()) return;
                    foreach (СОТРУДНИК s in repData.СОТРУДНИК)
                    {
                        string wsName = string.Format("{0}", s.TN);
                        // Each employee gets a copy of sheet 2, appended last and named by TN.
                        IWorksheet ws = wb.GetWorksheet(2).CopyTo(wsName, wb.WorksheetsCount + 1);
                        ws.Range("D4").Value = s.ФАМ;
                        ws.Range("D6").Value = s.СУМ;
                        if (progress.Increment()) return;
                    }
                }
                // The template sheet is hidden only after all copies exist.
                wb.GetWorksheet(2).Visible = false;
                wb.GetWorksheet(1).Activate();
                wb.Visible = true;
                wb.Detach();
            }
        }
    }
}
