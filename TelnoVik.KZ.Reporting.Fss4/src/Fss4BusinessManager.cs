/*
 * Produces the 4-ФСС report for one enterprise in three forms: as data, as an XML file, or as an
 * opened Excel workbook. The constructor takes the year and month of the report end date and looks
 * up the enterprise by the main id. GenerateReportData lets a script module fill the data, then
 * overwrites title fields from the enterprise's reference variables. GenerateFuf and PrintReport
 * each work on a clone of the base class's ReportData. Each passes that clone, with a new address
 * parser script object, to Fss4ConverterToFuf or Fss4PrintForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ReportSerializer.ReportWriting;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using XMachineLib;

namespace TelnoVik.KZ.Reporting.Fss4
{
    public class Fss4BusinessManager : BusinessManagerBase<int, Fss4PersonData, EmptyPersonsSummary, Fss4ReportData>
    {
        private IEnterprise _enterprise;
        private IOptions _options;
        private usefulLib.IPrnTable _table;
        private IXMachine _xm;
        private IScriptService _scriptService;

        public int Year { get; private set; }         // год
        public int Quarter { get; private set; }      // квартал

        public Fss4BusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon) : base(managersCommon, reportCommon)
        {
            Year = ReportCommon.DateEnd.Year;
            // Quarter holds the end month, not a number from 1 to 4. A March end date gives 3,
            // which also sets IsFirstQuarter and appears as 03 in the file name.
            Quarter = ReportCommon.DateEnd.Month;

            var orgId = StringHelpers.Atoi(ReportCommon.MainId);
            // Left null when the id is not in the list. Every Var read below dereferences it, so
            // report generation needs a known id.
            _enterprise = ManagersCommon.EnterpriseList.ContainsKey(orgId) ? ManagersCommon.EnterpriseList[orgId] : null;
            _options = ManagersCommon.Options;
            _xm = ManagersCommon.XMachine;
            _table = ReportCommon.Table;
            _scriptService = ManagersCommon.ScriptService;
        }

        /// <summary>
        /// Both per-person hooks always throw InvalidOperationException; this manager builds no
        /// per-person data.
        /// </summary>
        public override bool ShouldAcceptPersonData(Fss4PersonData data)
        {
            throw new InvalidOperationException();
        }

        public override Fss4PersonData CreatePersonData()
        {
            throw new InvalidOperationException();
        }

        public override Fss4ReportData GenerateReportData()
        {
            var reportData = new Fss4ReportData { Title = { Year = Year, Quarter = Quarter }, Basis = { IsFirstQuarter = Quarter == 3 } };
            // The finally block unloads the module only if it was loaded here. A module already
            // loaded elsewhere stays in place, even if the script call throws.
            var isModuleLoaded = _xm.IsModuleLoaded(@"forms\fss4_new");
            if (!isModuleLoaded)
                _xm.LoadModule(@"forms\fss4_new");

            try
            {
                _xm.Call("Fss4FillReportData", _table, reportData);
            }
            finally
            {
                if (!isModuleLoaded)
                    _xm.UnloadModule(@"forms\fss4_new");
            }

            // Runs after the script so that reference values overwrite whatever the script put in
            // these title fields. The result is returned as a clone, not as the instance the
            // script filled.
            FillChangeFieldsTitleFromRef(reportData.Title);
            UpdateReportDataFromRef(reportData);
            return reportData.Clone();
        }

        private void FillChangeFieldsTitleFromRef(Fss4TitleData data)
        {
            data.Okved = _enterprise.Var("ОКВЭД");
            data.PhoneNumber  = _enterprise.Var("ТЕЛП");
            data.Address = _enterprise.Var("ADRES");
            data.FioIspolnitel = _enterprise.Var("ОТВНАЛ");
            // The executor's phone reads the same ТЕЛП variable as the organization phone.
            data.PhoneIspolnitel = _enterprise.Var("ТЕЛП");
            data.FioGlavBuh = _enterprise.Var("ГЛБУХ");
            data.FioRuk = _enterprise.Var("РУКП");
        }

        private void UpdateTitleFromRef(Fss4TitleData data)
        {
            data.RegistNum = _enterprise.Var("ФССНОМ");
            data.SubordinationCode = _enterprise.Var("КПОДЧ");
            data.INN = _enterprise.Var("ИНН");
            data.KPP = _enterprise.Var("КОДПОСУЧ");
            // An INN longer than ten characters takes the ОГРИП variable; a shorter or null INN
            // takes ОГРН.
            if (data.INN != null && data.INN.Length > 10)
                data.OGRN = _enterprise.Var("ОГРИП");
            else
                data.OGRN = _enterprise.Var("ОГРН");
            data.Organization = _enterprise.Var("ИМЯП");
        }

        private void UpdateDopOtchetFromRef(Fss4DopOtchet data)
        {
            data.FioGlavBuh = _enterprise.Var("ГЛБУХ");
            data.FioRuk = _enterprise.Var("РУКП");
        }

        public override void UpdateReportDataFromRef(Fss4ReportData data)
        {
            UpdateTitleFromRef(data.Title);
            // DopOtchet is optional; when present, its signer names are refreshed too.
            if (data.DopOtchet != null)
                UpdateDopOtchetFromRef(data.DopOtchet);
        }

        public override string[] GenerateFuf(string path, string strNumPack)
        {
            var reportData = ReportData.Clone();
            var title = reportData.Title;
            // The name joins registration number, year and two-digit quarter with underscores, so
            // quarter 6 is written as 06.
            var fileNameWithoutExt = string.Format("{0}_{1}_{2:00}", title.RegistNum, title.Year, title.Quarter);
            var fileName = fileNameWithoutExt + ".xml";
            // Without a path, the file goes to the current directory with a .tmp extension and the
            // full path is returned. With a path, only the bare .xml name is returned.
            var filePath = path != null
                               ? Path.Combine(path, fileName)
                               : Path.Combine(Directory.GetCurrentDirectory(), fileNameWithoutExt + ".tmp");

            var converter = new Fss4ConverterToFuf();
            var file = converter.Fss4FufReport(reportData, _options.CurrentDate, _scriptService.CreateScriptObject<usefulLib.IAdres>());
            var writer = KZReportSerializer.ReportWriter();

            using (var fileStream = new FileStream(filePath, FileMode.Create))
            using (var xmlWriter = XmlWriter.Create(fileStream, new XmlWriterSettings { Indent = true, Encoding = System.Text.Encoding.GetEncoding(1251) }))
            {
                // Written before the serializer output, so the instruction precedes the root
                // element. The document is encoded in Windows-1251.
                xmlWriter.WriteProcessingInstruction("F4FORM", "version=\"0.93\"");
                writer.Write(file, xmlWriter);
            }

            return path != null ? new[] { fileName } : new[] { filePath };
        }

        public override void PrintReport(object partData, IEnumerable<Fss4PersonData> persons, int personsCount)
        {
            var reportData = ReportData.Clone();

            var officeService = ManagersCommon.OfficeService;
            using (var disposableList = new DisposableList<IWorkbook>())
            {
                var tableName = Path.GetFullPath(ManagersCommon.Options.UpdatePath(@"TABLESN\fss4_new.xlt"));
                var workbook = officeService.OpenWorkbook(tableName);
                disposableList.Add(workbook);

                // With report params the caption reads "SubTitle (форма Title)"; otherwise it is
                // the fixed form name.
                workbook.Caption = ReportCommon.ReportParams != null ? ReportCommon.ReportParams.SubTitle + " (форма " + ReportCommon.ReportParams.Title + ")" : "форма 4-ФСС";
                var printForm = new Fss4PrintForm();
                printForm.Fss4Print(workbook, partData, reportData, _options.CurrentDate, _scriptService.CreateScriptObject<usefulLib.IAdres>());
                workbook.GetWorksheet(1).Activate();
                workbook.Visible = true;
                workbook.Detach();
            }
        }
    }
}
