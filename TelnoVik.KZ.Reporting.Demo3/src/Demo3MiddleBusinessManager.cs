/*
 * Computes each person's net sum for the report period, filters out zero totals, and rolls the
 * accepted persons into a report-level count and total. The organisation INN is then attached from
 * the enterprise list. Both the XML output (GenerateFuf) and the spreadsheet output (PrintReport)
 * first rebuild ReportData through GenerateReportData, so their header figures always match the
 * persons enumerated at that moment. PersonsAccessor supplies the persons, and ReportCommon
 * supplies the period and the main enterprise id.
 */
namespace TelnoVik.KZ.Reporting.Demo3
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;

    using ReportSerializer.ReportWriting;

    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Common.Utilities;
    using TelnoVik.KZ.Core;
    using TelnoVik.KZ.Core.Reporting;
    using TelnoVik.KZ.OfficeInterop;
    using TelnoVik.KZ.Reporting.PF.Common;

    using usefulLib;

    public class Demo3MiddleBusinessManager : BusinessManagerBase<int, Demo3MiddlePersonData, EmptyPersonsSummary, Demo3MiddleReportData>
    {
        #region Constructors and Destructors

        public Demo3MiddleBusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon)
            : base(managersCommon, reportCommon)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Builds the record for the person held as the current global LS data, so it must be
        /// called after the LS list has been positioned on that person.
        /// </summary>
        public override Demo3MiddlePersonData CreatePersonData()
        {
            var data = new Demo3MiddlePersonData();
            ILSData lsData = this.ManagersCommon.LSList.GetGlobalLSData();
            data.Tn = lsData.Tn;
            data.LsId = lsData.Id;
            data.Surname = lsData.Kch(0).GetValue(KchNum.Фамилия).Value;
            // Converting both ends to absolute month numbers lets the filter below compare months
            // across year boundaries; both ends are inclusive.
            int minMonth = this.ReportCommon.DateBegin.ToAbsMonth();
            int maxMonth = this.ReportCommon.DateEnd.ToAbsMonth();
            // Rows with a null CodeShortName are skipped entirely, and each remaining row is
            // flattened into its monthly sum elements, keeping the row's IsNach flag.
            var sums =
                lsData.RowNUList.Where(row => row.CodeShortName != null)
                      .SelectMany(row => row.SumVect.Select(sum => new {IsNach = row.IsNach, SumElem = sum}))
                      .Where(sum => minMonth <= sum.SumElem.m && sum.SumElem.m <= maxMonth)
                      .ToList();
            // Rows with IsNach true add and the others subtract; for example, 100 with IsNach and
            // 30 without, both in range, give 70.
            data.Sum = sums.Sum(sum => (sum.IsNach ? 1 : -1) * sum.SumElem.Sum);
            return data.Clone();
        }

        public override bool ShouldAcceptPersonData(Demo3MiddlePersonData data)
        {
            // A person whose net sum lies within Epsilon of zero, positive or negative, is left
            // out of the report.
            return Math.Abs(data.Sum) > CommonConsts.Epsilon;
        }

        public override Demo3MiddleReportData GenerateReportData()
        {
            // GenerateCount carries on from the previous ReportData, so the first generation
            // yields 1 and each rebuild adds one.
            int generateCount = (this.ReportData == null ? 0 : this.ReportData.GenerateCount) + 1;
            var rep = new Demo3MiddleReportData{PersCount = 0, TotalSum = 0, GenerateCount = generateCount};
            // PersCount and TotalSum cover only the persons the accessor enumerates now, which are
            // the ones ShouldAcceptPersonData let through.
            foreach(Demo3MiddlePersonData data in this.PersonsAccessor.EnumeratePersons())
            {
                rep.PersCount++;
                rep.TotalSum += data.Sum;
            }

            // Fills OrgInn before cloning, so callers always get a report with the INN set.
            this.UpdateReportDataFromRef(rep);
            return rep.Clone();
        }

        public override void UpdateReportDataFromRef(Demo3MiddleReportData data)
        {
            // Looks the enterprise up by ReportCommon.MainId converted to int and reads its "ИНН"
            // variable.
            IEnterprise enterpriseInfo = this.ManagersCommon.EnterpriseList[this.ReportCommon.MainId.ToInt()];
            data.OrgInn = enterpriseInfo.Var("ИНН");
        }

        public override string[] GenerateFuf(string path, string strNumPack)
        {
            this.ReportData = this.GenerateReportData();
            Demo3MiddleReportData data = this.ReportData;
            // The file name joins the date string from ToKDateString with OrgInn, so it relies on
            // GenerateReportData having just filled OrgInn.
            string fileName = string.Format("{0}_{1}.xml", DateTime.Now.ToKDateString(), data.OrgInn);
            // With no target path, the file goes to the current directory with an extra .tmp
            // suffix.
            string file = path == null
                              ? Path.Combine(Directory.GetCurrentDirectory(), string.Format("{0}.tmp", fileName))
                              : Path.Combine(path, fileName);
            var fuf = new Demo3Fuf
                {
                    ТИТУЛ = new ТИТУЛ {ИНН = data.OrgInn},
                    ОТЧЕТ = new ОТЧЕТ {КОЛИЧ = data.PersCount, СУМ = data.TotalSum},
                    СОТРУДНИК =
                        this.PersonsAccessor.EnumeratePersons().Select(
                            p => new СОТРУДНИК {ФАМ = p.Surname, СУМ = p.Sum}).ToArray()
                };

            IReportWriter reportWriter = KZReportSerializer.ReportWriter();
            using(var xmlFile = new FileStream(file, FileMode.Create))
            {
                // UTF-8 is created without a byte order mark, and the output is indented.
                var settings = new XmlWriterSettings {Indent = true, Encoding = new System.Text.UTF8Encoding(false)};
                using(XmlWriter xmlWriter = XmlWriter.Create(xmlFile, settings))
                {
                    reportWriter.Write(fuf, xmlWriter);
                }
            }

            // Returns the full temporary path when no path was given, and otherwise only the bare
            // file name relative to path.
            return new[] {(path == null ? file : fileName)};
        }

        public override void PrintReport(
            object partData, IEnumerable<Demo3MiddlePersonData> persons, int personsCount)
        {
            this.ReportData = this.GenerateReportData();

            IOfficeService os = this.ManagersCommon.OfficeService;
            using(var wbs = new DisposableList<IWorkbook>())
            {
                // The template path goes through Options.UpdatePath and is then made absolute
                // before the workbook is opened.
                string template = Path.GetFullPath(this.ManagersCommon.Options.UpdatePath(@"T_PFOND\demo3.xlt"));
                IWorkbook wb = os.OpenWorkbook(template);
                wbs.Add(wb);
                wb.Caption = this.ReportCommon.ReportParams == null
                                 ? "форма 3-ДЕМО"
                                 : this.ReportCommon.ReportParams.SubTitle + " (форма "
                                   + this.ReportCommon.ReportParams.Title + ")";

                // The progress range is personsCount + 1: one step for the header sheet plus one
                // per person.
                using(var progress = new Progress((uint)(personsCount + 1), "Печать отчета"))
                {
                    IWorksheet onlyHeader = wb.GetWorksheet(1);
                    PrintHelpers.FillWith(
                        onlyHeader.Range("E5:N5"), this.ReportData.OrgInn, '-', PrintHelpers.Alignment.Center);
                    onlyHeader.Range("S8").Value = this.ReportData.PersCount;
                    onlyHeader.Range("S10").Value = this.ReportData.TotalSum;
                    // When Increment returns true, the method returns at once, leaving the using
                    // blocks without hiding the template sheet, activating the header or calling
                    // Detach.
                    if(progress.Increment())
                    {
                        return;
                    }

                    foreach(Demo3MiddlePersonData data in persons)
                    {
                        string name = string.Format("{0}", data.Tn);
                        // Sheet 2 is the per-person template, copied to the end of the workbook
                        // under the person's Tn as the sheet name.
                        IWorksheet personSheet = wb.GetWorksheet(2).CopyTo(name, wb.WorksheetsCount + 1);
                        personSheet.Range("D4").Value = data.Surname;
                        personSheet.Range("D6").Value = data.Sum;
                        if(progress.Increment())
                        {
                            return;
                        }
                    }
                }

                // The template sheet is hidden after copying, so only the header and the
                // per-person copies show.
                wb.GetWorksheet(2).Visible = false;
                wb.GetWorksheet(1).Activate();
                wb.Visible = true;
                // Detach is the last call inside the DisposableList block, after the workbook has
                // been made visible.
                wb.Detach();
            }
        }

        #endregion
    }
}
