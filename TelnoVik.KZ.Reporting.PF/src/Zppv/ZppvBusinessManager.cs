/*
 * Supplies the ЗППВ steps of the generic reporting pipeline. It builds one person record from the
 * current global LS data and fills the report title from the enterprise selected by
 * ReportCommon.MainId. It then writes the XML file and prints a workbook from a template through
 * IOfficeService. Person records reach both outputs through PersonsAccessor or the persons
 * argument, and the title through ReportData. Both GenerateFuf and PrintReport read
 * ReportData.Title, so a title must have been generated or loaded before either is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using TelnoVik.KZ;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.PF.Common;
using usefulLib;

namespace TelnoVik.KZ.Reporting.PF.Zppv
{
	public class ZppvBusinessManager : BusinessManagerBase<int, ZppvPersonData, EmptyPersonsSummary, ZppvReportData>
	{
		public ZppvBusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon)
			: base(managersCommon, reportCommon)
		{
		}

		public override ZppvPersonData CreatePersonData()
		{
			ZppvPersonData pData = new ZppvPersonData();
			ILSData ls = ManagersCommon.LSList.GetGlobalLSData();
			pData.Tn = ls.Tn;
			pData.LsId = ls.Id;
			// Name, СНИЛС and birth date all come from the Kch record at index 0.
			IKch kch = ls.Kch(0);
			pData.FIO = new FIO
			{
				Surname = kch.GetValue(KchNum.Фамилия).Value,
				Name = kch.GetValue(KchNum.Имя).Value,
				Patronymic = kch.GetValue(KchNum.Отчество).Value,
			};
			pData.SNILS = kch.GetValue(KchNum.СтраховойНомерПФР).Value; 
			pData.BirthDay = DateTimeHelpers.ToKDate(kch.GetValue(KchNum.ДатаРождения).Value); 

			return pData.Clone();
		}

		public override bool ShouldAcceptPersonData(ZppvPersonData data)
		{
			// Keeps only records with a positive Tn. A new ZppvPersonData has Tn 0, so it is
			// rejected until a number is set.
			return data.Tn > 0;
		}

		public override ZppvReportData GenerateReportData()
		{
			ZppvReportData reportData = new ZppvReportData();
			UpdateReportDataFromRef(reportData);
			// A new report always starts with request number 1, dated with the current options
			// date. The caller receives a clone, not reportData itself.
			reportData.Title.Number = 1;
			reportData.Title.Date = ManagersCommon.Options.CurrentDate;
			return reportData.Clone();
		}

		public override void UpdateReportDataFromRef(ZppvReportData data)
		{
			IEnterprise enterprise = ManagersCommon.EnterpriseList[ReportCommon.MainId.ToInt()];

            ZppvTitleData reportDataTitle = data.Title;

            reportDataTitle.INN = enterprise.Var("ИНН");
            reportDataTitle.KPP = enterprise.Var("КОДПОСУЧ");
            reportDataTitle.Organization = enterprise.Var("ИМЯП");
            reportDataTitle.PfrRegNum = enterprise.Var("ПЕНСНОМ");

			// The signer name falls back to the ОТВНАЛ variable when РУКПП is null or empty. If
			// both are empty, CreateFromString receives the empty value.
			string dirFio = enterprise.Var("РУКПП");
			if (string.IsNullOrEmpty(dirFio))
			{
				dirFio = enterprise.Var("ОТВНАЛ");
			}
			reportDataTitle.DirectorFIO = FIO.CreateFromString(dirFio);
		}

		public override string[] GenerateFuf(string path, string strNumPack)
		{
			// One GUID feeds both the file name and the GUID element in СлужебнаяИнформация, so
			// the name and the content identify the same document.
			var guid = Guid.NewGuid();
			string fileName = GenerateFileName(guid);
			// With no target path, the file goes to the current directory with an extra .tmp
			// suffix, and the full path is returned. With a path, only the bare file name is
			// returned.
			string fullFilePath = path != null
				? Path.Combine(path, fileName)
				: Path.Combine(Directory.GetCurrentDirectory(), fileName + ".tmp");

			ZppvFuf fuf = GenerateZppvFuf(guid);

			ReportSerializer.ReportWriting.IReportWriter reportWriter = KZReportSerializer.ReportWriter();

			using (MemoryStream mem = new MemoryStream())
			{
				// Disposing the XmlWriter flushes its output into mem before the document is read
				// back. UTF8Encoding(false) writes no byte-order mark.
				using (XmlWriter xmlWriter = XmlWriter.Create(mem, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
				{
					reportWriter.Write(fuf, xmlWriter);
				}

				var xmlDoc = new XmlDocument();
				mem.Position = 0;
				// The serialized XML is parsed again so that NameSpacesPFHelper can rewrite its
				// prefixes with the ЗППВ table before the final bytes are produced.
				xmlDoc.Load(mem);

				NameSpacesPFHelper.ReplaceNamespacesPrefixes(xmlDoc, NS_ЗППВ_2018_10_19.Prefixes);

				// Load leaves mem positioned at its end. Truncating to zero also moves the
				// position to 0, so Save overwrites the first output instead of appending after
				// it.
				mem.SetLength(0);
				xmlDoc.Save(mem);

				using (FileStream fileStream = new FileStream(fullFilePath, FileMode.Create))
				{
					mem.WriteTo(fileStream);
				}
			}
			return new[] { path != null ? fileName : fullFilePath };
		}

		private string GenerateFileName(Guid guid)
		{
			ZppvTitleData title = ReportData.Clone().Title;
			// PfrRegNum must not be null, because Replace is called on it. The name joins the
			// number with spaces stripped, the SafeSubstring(0, 7) slice with dashes stripped, the
			// options date as an int, and the GUID.
			return string.Format("ПФР_{0}_{1}_ЗППВ_{2}_{3}.xml",
				title.PfrRegNum.Replace(" ", ""),
				StringHelpers.SafeSubstring(title.PfrRegNum, 0, 7).Replace("-", ""),
				ManagersCommon.Options.CurrentDate.ToInt(),
				guid);
		}

		private ZppvFuf GenerateZppvFuf(Guid guid)
		{
			ZppvTitleData title = ReportData.Title;
			// Орган is always written as 3. There is one Гражданин per enumerated person, and no
			// persons give an empty array. ДатаВремя is UTC in the "s" pattern, which carries no
			// time-zone suffix.
			return new ZppvFuf()
			{
				ЗППВ = new ТипЗППВ()
				{
					Орган = 3,
					НаименованиеОрганизации = title.Organization,
					Дата = new ТипDate(title.Date),
					Номер = title.Number.ToString(),
					Гражданин = PersonsAccessor.EnumeratePersons().Select(p => new ТипГражданин()
					{
						ФИО = p.FIO.To_ТипФИО(),
						ДатаРождения = new ТипDate(p.BirthDay),
						СНИЛС = p.SNILS,
					}).ToArray(),
					Подписант = title.DirectorFIO.To_ТипФИО()
				},
				СлужебнаяИнформация = new ТипСлужебнаяИнформация()
				{
					GUID = guid.ToString(),
					ДатаВремя = DateTime.UtcNow.ToString("s")
				},
			};
		}

		public override void PrintReport(object partData, IEnumerable<ZppvPersonData> persons, int personsCount)
		{
			IOfficeService officeService = ManagersCommon.OfficeService;
			using (var wbStore = new DisposableList<IWorkbook>())
			{
				string path = Path.GetFullPath(ManagersCommon.Options.UpdatePath("T_PFOND\\zppv.xlt"));
				IWorkbook workbook = officeService.OpenWorkbook(path);
				wbStore.Add(workbook);
				workbook.Caption = ReportCommon.ReportParams != null
					? ReportCommon.ReportParams.SubTitle + " (форма " + ReportCommon.ReportParams.Title + ")"
					: "форма ЗППВ";

				// Progress has personsCount + 1 steps: one for the title and one per person. When
				// Increment returns true, the method returns before the workbook is made visible
				// or detached.
				using (var progress = new Progress((uint)(personsCount + 1), "Печать отчета", ProgressFlags.AllowCancel))
				{
					IWorksheet sheet = workbook.GetWorksheet(1);
					// The title is written before any person rows are inserted, so row 18 is
					// addressed at its template position. Each inserted row later shifts it down.
					PrintTitle(sheet, ReportData.Title);
					if (progress.Increment())
						return;

					// Row 14 is the template person row. Each pass inserts a row below, copies the
					// current row into it, then fills the current row, so an unfilled copy always
					// follows the last person.
					int row = 14;
					int counter = 1;
					foreach (ZppvPersonData person in persons)
					{
						sheet.InsertRows(row + 1, 1);
						sheet.Row(row).CopyTo(sheet.Row(row + 1));
						sheet.Range(string.Format("A{0}", row)).Value = string.Format("{0}.", counter);
						sheet.Range(string.Format("J{0}", row)).Value = person.FIO.ToString();
						sheet.Range(string.Format("BM{0}", row)).Value = person.SNILS;
						sheet.Range(string.Format("CI{0}", row)).Value = person.BirthDayStr;

						counter++;
						row++;
						if (progress.Increment())
							return;
					}

					// Removes the unfilled copy and the row after it. With two persons, rows 14
					// and 15 are filled and rows 16–17 are deleted; with none, rows 14–15 are
					// deleted.
					sheet.DeleteRows(row, 2);
					sheet.Cell(1, 1).Activate();
				}

				workbook.Visible = true;
				workbook.Detach();
			}
		}

		private void PrintTitle(IWorksheet sheet, ZppvTitleData title)
		{
			int row = 18;
			sheet.Range(string.Format("A{0}", row)).Value = title.Organization;
			string dirFio = title.DirectorFIO.ToString();
			sheet.Range(string.Format("BM{0}", row)).Value = dirFio;

			// Row 18 is made tall enough for the organization name in 60-character lines or the
			// signer name in 40-character lines, whichever needs more. A 130-character
			// organization name gives 130 / 60 + 1 = 3, which triples the height.
			int needCountRow = CalcNeedCountRow(title.Organization, 60, 1);
			needCountRow = CalcNeedCountRow(dirFio, 40, needCountRow);
			if (needCountRow > 1)
			{
				sheet.Row(row).RowHeight = sheet.Row(row).RowHeight * needCountRow;
			}

			// Writes the request line from the day, the genitive month name, the year and the
			// number.
			sheet.Range("A10").Value = string.Format("от «{0}» {1} {2}г. № {3}",
				title.Date.Day,
				DateTimeHelpers.GetMonthNameGenitive(title.Date, false),
				title.Date.Year,
				title.Number);
		}

		private int CalcNeedCountRow(string str, int maxLen, int needCountRow)
		{
			// The count is raised only for a string longer than maxLen, and it is never lowered.
			// str must not be null. For example, 120 characters at 60 per line gives 120 / 60 + 1
			// = 3.
			if (maxLen > 0 && str.Length > maxLen)
			{
				needCountRow = Math.Max((str.Length / maxLen) + 1, needCountRow);
			}
			return needCountRow;
		}
	}
}
