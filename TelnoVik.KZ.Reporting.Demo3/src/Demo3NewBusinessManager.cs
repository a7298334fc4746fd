/*
 * Builds per-person data from the global personal-account record and keeps a running summary of
 * counts and per-code sums. It then produces the XML file and the spreadsheet printout from that
 * summary and the accepted persons. CreatePersonData nets signed sums over the report months, and
 * AddPersonToSummary and SubtractPersonFromSummary keep PersonsSummary in step as persons are
 * added or removed. GenerateReportData copies the summary totals and the enterprise ИНН into
 * report data. GenerateFuf and PrintReport both first run CheckCollectionsS over the persons, then
 * read ReportData and each person's Surname and Sum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.PF.Common;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using ReportSerializer;
using System.Xml;
using System.Linq;

namespace TelnoVik.KZ.Reporting.Demo3
{
	public class Demo3NewBusinessManager : BusinessManagerWithSummaryBase<int, Demo3NewPersonData, Demo3NewPersSummary, Demo3NewReportData>
	{
		public Demo3NewBusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon) : base(managersCommon, reportCommon)
		{
		}

		public override Demo3NewPersonData CreatePersonData()
		{
			var persData = new Demo3NewPersonData();
			var personInfo = ManagersCommon.LSList.GetGlobalLSData();
			persData.Tn = personInfo.Tn;
			persData.LsId = personInfo.Id;
			persData.Surname = personInfo.Kch(0).GetValue(KchNum.Фамилия).Value;
			// Both report dates become absolute month numbers, so only elements whose m lies in
			// the inclusive range are kept; elements with magnitude within Epsilon are dropped as
			// well.
			int minMonth = DateTimeHelpers.ToAbsMonth(ReportCommon.DateBegin);
			int maxMonth = DateTimeHelpers.ToAbsMonth(ReportCommon.DateEnd);
			var sums = personInfo.RowNUList.Where(row => row.CodeShortName != null).SelectMany(row => row.SumVect.Select(sum => new
				{
					Code = row.CodeShortName,
					IsNach = row.IsNach,
					SumElem = sum,
				})).Where(sum => minMonth <= sum.SumElem.m && sum.SumElem.m <= maxMonth).Where(sum => Math.Abs(sum.SumElem.Sum) > CommonConsts.Epsilon).ToList();
			// Rows with IsNach count positive and the rest negative: an accrued 100 and a
			// non-accrued 30 give Sum 70.
			persData.Sum = sums.Sum(s => (s.IsNach ? 1 : -1) * s.SumElem.Sum);
			foreach (var sum in sums)
			{
				double value = (sum.IsNach ? 1 : -1) * sum.SumElem.Sum;
				// CodeSums holds at most one entry per code; an entry that nets to within Epsilon
				// is removed, so a later element with that code starts a new entry.
				var codeSum = persData.CodeSums.FirstOrDefault(cs => cs.Code == sum.Code);
				if (codeSum != null)
				{
					codeSum.Sum += value;
					if (Math.Abs(codeSum.Sum) < CommonConsts.Epsilon)
						persData.CodeSums.Remove(codeSum);
				}
				else
				{
					persData.CodeSums.Add(new Demo3NewCodeSumm()
						{
							Code = sum.Code,
							Sum = value,
						});
				}
			}
			// CodeSumsMap gets the same signed totals per code but keeps entries that net to zero.
			foreach (var sum in sums)
			{
				double value = (sum.IsNach ? 1 : -1) * sum.SumElem.Sum;
				if (persData.CodeSumsMap.ContainsKey(sum.Code))
					persData.CodeSumsMap[sum.Code] += value;
				else
					persData.CodeSumsMap.Add(sum.Code, value);
			}
			return persData.Clone();
		}

		/// <summary>
		/// Persons whose net Sum is within Epsilon of zero are left out.
		/// </summary>
		public override bool ShouldAcceptPersonData(Demo3NewPersonData data)
		{
			return Math.Abs(data.Sum) > CommonConsts.Epsilon;
		}

		public override Demo3NewReportData GenerateReportData()
		{
			var reportData = new Demo3NewReportData()
				{
					PersCount = PersonsSummary.PersCount,
					TotalSum = PersonsSummary.TotalSum
				};
			// OrgInn must be filled before the clone is taken.
			UpdateReportDataFromRef(reportData);
			return reportData.Clone();
		}

		/// <summary>
		/// Looks up the enterprise by the report's MainId and reads its ИНН variable.
		/// </summary>
		public override void UpdateReportDataFromRef(Demo3NewReportData data)
		{
			var enterprise = ManagersCommon.EnterpriseList[ReportCommon.MainId.ToInt()];
			data.OrgInn = enterprise.Var("ИНН");
		}

		public override String[] GenerateFuf(String path, String strNumPack)
		{
			CheckCollectionsS(PersonsAccessor.EnumeratePersons());
			var reportData = ReportData;
			// The name is today's date from ToKDateString, an underscore and OrgInn, with .xml
			// appended.
			string fileName = String.Format("{0}_{1}.xml", DateTimeHelpers.ToKDateString(DateTime.Now), reportData.OrgInn);
			// Without a path the file goes into the current directory with .tmp appended after
			// .xml and the full path is returned; with a path only the bare file name is returned.
			string fullFileName = path != null
				? Path.Combine(path, fileName)
				: Path.Combine(Directory.GetCurrentDirectory(), fileName + ".tmp");
			var fuf = new Demo3Fuf()
				{
					ТИТУЛ = new ТИТУЛ()
						{
							ИНН = reportData.OrgInn,
						},
					ОТЧЕТ = new ОТЧЕТ()
						{
							КОЛИЧ = reportData.PersCount,
							СУМ = reportData.TotalSum,
						},
					СОТРУДНИК = PersonsAccessor.EnumeratePersons().Select(p => new СОТРУДНИК()
						{
							ФАМ = p.Surname,
							СУМ = p.Sum,
						}).ToArray(),
				};
			var reportWriter = KZReportSerializer.ReportWriter();
			using (var stream = new FileStream(fullFileName, FileMode.Create))
			{
				// Indented UTF-8 without a byte order mark.
				using (var writer = XmlWriter.Create(stream, new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) }))
					reportWriter.Write(fuf, writer);
			}
			return new string[] { path != null ? fileName : fullFileName };
		}

		/// <summary>
		/// Loads forms\demo3 only if it is not already loaded and unloads it in finally only in
		/// that case, so a module loaded elsewhere stays loaded even when a call throws. The list
		/// and dictionary go through the two Sum functions before and after every person is passed
		/// through ListToDict and DictToList.
		/// </summary>
		private void CheckCollectionsS(IEnumerable<Demo3NewPersonData> persons)
		{
			var moduleLoaded = ManagersCommon.XMachine.IsModuleLoaded("forms\\demo3");
			try
			{
				if (!moduleLoaded)
					ManagersCommon.XMachine.LoadModule("forms\\demo3");
				var csList = new CodeSumListS();
				var csDict = new CodeToSumDictionaryS();
				ManagersCommon.XMachine.Call("Demo3New_SumList", csList);
				ManagersCommon.XMachine.Call("Demo3New_SumDict", csDict);
				foreach (var persData in persons)
				{
					ManagersCommon.XMachine.Call("Demo3New_ListToDict", persData, csDict);
					ManagersCommon.XMachine.Call("Demo3New_DictToList", persData, csList);
				}
				ManagersCommon.XMachine.Call("Demo3New_SumList", csList);
				ManagersCommon.XMachine.Call("Demo3New_SumDict", csDict);
			}
			finally
			{
				if (!moduleLoaded)
					ManagersCommon.XMachine.UnloadModule("forms\\demo3");
			}
		}

		public override void PrintReport(object partData, IEnumerable<Demo3NewPersonData> persons, int personsCount)
		{
			CheckCollectionsS(persons);
			var office = ManagersCommon.OfficeService;
			using (var openDocs = new DisposableList<IWorkbook>())
			{
				string path = Path.GetFullPath(ManagersCommon.Options.UpdatePath(@"T_PFOND\demo3.xlt"));
				var workbook = office.OpenWorkbook(path);
				openDocs.Add(workbook);
				workbook.Caption = ReportCommon.ReportParams == null
					? "форма 3-ДЕМО"
					: String.Format("{0} ({1} {2})", ReportCommon.ReportParams.SubTitle, "форма", ReportCommon.ReportParams.Title);
				// One progress step for the summary sheet plus one per person; if Increment
				// returns true the method returns early, before the template is hidden and the
				// workbook is shown and detached.
				using (var progress = new Progress((uint)(personsCount + 1), "Печать отчета"))
				{
					var summSheet = workbook.GetWorksheet(1);
					summSheet.Range("E5:N5").FillWith(ReportData.OrgInn, '-', PrintHelpers.Alignment.Center);
					summSheet.Range("S8").Value = ReportData.PersCount;
					summSheet.Range("S10").Value = ReportData.TotalSum;
					if (progress.Increment())
						return;
					foreach (var persData in persons)
					{
						string sheetName = String.Format("{0}", persData.Tn);
						// Sheet 2 is the per-person template; each copy is named by Tn and
						// appended after the last sheet.
						var sheet = workbook.GetWorksheet(2).CopyTo(sheetName, workbook.WorksheetsCount + 1);
						sheet.Range("D4").Value = persData.Surname;
						sheet.Range("D6").Value = persData.Sum;
						if (progress.Increment())
							return;
					}
				}
				// The template is hidden only after all copies have been made from it.
				workbook.GetWorksheet(2).Visible = false;
				workbook.GetWorksheet(1).Activate();
				workbook.Visible = true;
				workbook.Detach();
			}
		}

		/// <summary>
		/// Follows the same rules as CreatePersonData: CodeSums entries netting to within Epsilon
		/// are removed, and near-zero CodeSumsMap entries of the person are skipped.
		/// </summary>
		public override void AddPersonToSummary(Demo3NewPersonData data)
		{
			PersonsSummary.PersCount += 1;
			PersonsSummary.TotalSum += data.Sum;
			foreach (var persCodeSumm in data.CodeSums)
			{
				var codeSum = PersonsSummary.CodeSums.FirstOrDefault(cs => cs.Code == persCodeSumm.Code);
				if (codeSum != null)
				{
					codeSum.Sum += persCodeSumm.Sum;
					if (Math.Abs(codeSum.Sum) < CommonConsts.Epsilon)
						PersonsSummary.CodeSums.Remove(codeSum);
				}
				else
				{
					PersonsSummary.CodeSums.Add(new Demo3NewCodeSumm()
						{
							Code = persCodeSumm.Code,
							Sum = persCodeSumm.Sum,
						});
				}
			}
			foreach (var codeKey in data.CodeSumsMap.Keys.ToList())
			{
				if (Math.Abs(data.CodeSumsMap[codeKey]) < CommonConsts.Epsilon)
					continue;
				if (PersonsSummary.CodeSumsMap.ContainsKey(codeKey))
				{
					// A summary value of 50 plus a person's -50 gives 0, so the key is removed
					// rather than stored as zero.
					double sum = PersonsSummary.CodeSumsMap[codeKey] + data.CodeSumsMap[codeKey];
					if (Math.Abs(sum) < CommonConsts.Epsilon)
						PersonsSummary.CodeSumsMap.Remove(codeKey);
					else
						PersonsSummary.CodeSumsMap[codeKey] = sum;
				}
				else
					PersonsSummary.CodeSumsMap.Add(codeKey, data.CodeSumsMap[codeKey]);
			}
		}

		/// <summary>
		/// Inverse of AddPersonToSummary; a code missing from the summary is added with the negated
		/// value, so removing a person with 40 under a new code gives -40.
		/// </summary>
		public override void SubtractPersonFromSummary(Demo3NewPersonData data)
		{
			PersonsSummary.PersCount -= 1;
			PersonsSummary.TotalSum -= data.Sum;
			foreach (var persCodeSumm in data.CodeSums)
			{
				var codeSum = PersonsSummary.CodeSums.FirstOrDefault(cs => cs.Code == persCodeSumm.Code);
				if (codeSum != null)
				{
					codeSum.Sum -= persCodeSumm.Sum;
					if (Math.Abs(codeSum.Sum) < CommonConsts.Epsilon)
						PersonsSummary.CodeSums.Remove(codeSum);
				}
				else
				{
					PersonsSummary.CodeSums.Add(new Demo3NewCodeSumm()
						{
							Code = persCodeSumm.Code,
							Sum = -persCodeSumm.Sum,
						});
				}
			}
			foreach (var codeKey in data.CodeSumsMap.Keys.ToList())
			{
				if (Math.Abs(data.CodeSumsMap[codeKey]) < CommonConsts.Epsilon)
					continue;
				if (PersonsSummary.CodeSumsMap.ContainsKey(codeKey))
				{
					double sum = PersonsSummary.CodeSumsMap[codeKey] - data.CodeSumsMap[codeKey];
					if (Math.Abs(sum) < CommonConsts.Epsilon)
						PersonsSummary.CodeSumsMap.Remove(codeKey);
					else
						PersonsSummary.CodeSumsMap[codeKey] = sum;
				}
				else
					PersonsSummary.CodeSumsMap.Add(codeKey, -1 * data.CodeSumsMap[codeKey]);
			}
		}

		protected override Demo3NewPersSummary CreatePersonsSummary()
		{
			return new Demo3NewPersSummary();
		}
	}
}
