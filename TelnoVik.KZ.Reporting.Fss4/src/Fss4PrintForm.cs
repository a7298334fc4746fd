/*
 * Fills a workbook template with the contents of a Fss4ReportData. Fss4Print goes through the
 * worksheets in a fixed order: title, Basis, HostOrgTable, TaxCalculation, Costs with Injured,
 * AttestRm, then DopOtchet on sheet 7. It passes each section to its own Print method, which
 * writes the values into fixed cell addresses. partData only chooses which section to print, by
 * its type; the values always come from reportData, and the sheets of sections that are not chosen
 * are hidden. The title sheet is written on every call, and a progress indicator advances once per
 * sheet group.
 */
using System;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.PF.Common;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// Holds no fields, so one instance can print any number of workbooks; every method works only
    /// through its parameters.
    /// </summary>
    class Fss4PrintForm
    {
        #region Fss4Print
        /// <summary>
        /// Prints every section when partData is null, otherwise only the section whose type
        /// matches partData. Worksheets are addressed 1-based, and sheets 1 to 7 must be laid out
        /// as the Print methods expect.
        /// </summary>
        public void Fss4Print(IWorkbook book, object partData, Fss4ReportData reportData, DateTime curDate, IAdres addressParser)
        {
            var printAll = partData == null;
            // The progress total is the workbook's sheet count, while seven increments are made
            // below. The using block disposes of the indicator when printing ends or throws.
            using (Progress pr = new Progress((uint) book.WorksheetsCount, "Печать отчета", ProgressFlags.RunNewThread, null))
            {
                // Filled on every call, whatever partData is; only the DopOtchet branch below may
                // hide this sheet afterwards.
                PrintTitle(
                        book.GetWorksheet(1),
                        reportData.Title,
                        curDate,
                        addressParser
                    );
                pr.Increment();

                // Each section follows the same pattern: print its sheet when it is chosen,
                // otherwise hide the sheet. A partial print therefore leaves the title and the
                // chosen sheet visible, except for DopOtchet, which is handled below.
                if (printAll || partData is Fss4Basis)
                    PrintBasis(
                            book.GetWorksheet(2),
                            reportData.Basis
                        );
                else
                    book.GetWorksheet(2).Visible = false;
                pr.Increment();

                if (printAll || partData is Fss4HostOrgTable)
                    PrintHostOrgTable(
                            book.GetWorksheet(3),
                            reportData.HostOrgTable
                        );
                else
                    book.GetWorksheet(3).Visible = false;
                pr.Increment();

                if (printAll || partData is Fss4TaxCalculation)
                    PrintTaxCalculation(
                            book.GetWorksheet(4),
                            reportData.TaxCalculation
                        );
                else
                    book.GetWorksheet(4).Visible = false;
                pr.Increment();

                // Costs and Injured share sheet 5, so each one is printed on its own test. The
                // sheet is hidden only when partData is neither type, and with partData of
                // Fss4Costs the Injured cells stay empty.
                if (printAll || partData is Fss4Costs)
                    PrintCosts(
                            book.GetWorksheet(5),
                            reportData.Costs
                        );
                if (printAll || partData is Fss4Injured)
                    PrintInjured(
                            book.GetWorksheet(5),
                            reportData.Injured
                        );
                if (!printAll && !(partData is Fss4Costs) && !(partData is Fss4Injured))
                    book.GetWorksheet(5).Visible = false;
                pr.Increment();

                if (printAll || partData is Fss4AttestRm)
                    PrintAttestRm(
                            book.GetWorksheet(6),
                            reportData.AttestRm
                        );
                else
                    book.GetWorksheet(6).Visible = false;
                pr.Increment();

                // Sheet 7 is shown in a full print only when DopOtchet exists, and always when
                // partData is Fss4DopOtchet. In that single-section case the title sheet is
                // hidden, because PrintDopOtchet writes the title details it uses. If
                // reportData.DopOtchet is null at that point, sheet 7 stays visible but unfilled.
                if ((printAll && reportData.DopOtchet != null) || partData is Fss4DopOtchet)
                {
                    if (!printAll)
                        book.GetWorksheet(1).Visible = false;

                    if (reportData.DopOtchet != null)
                        PrintDopOtchet(
                                book.GetWorksheet(7),
                                reportData.DopOtchet,
                                reportData.Title,
                                curDate
                            );
                }
                else
                    book.GetWorksheet(7).Visible = false;
                pr.Increment();
            }
        }
        #endregion

        #region Fss4PrintTitle
        /// <summary>
        /// Writes titleData onto the title sheet. Numeric codes are zero-padded before filling:
        /// CorrNum 5 becomes "005", Quarter 3 becomes "03" and Ssch 42 becomes "000042". Optional
        /// values (NumberSubsidy, the employee counts, BudgetCode and the insurant type) are
        /// written only when they differ from zero or their none value; otherwise their cells keep
        /// the template content.
        /// </summary>
        private void PrintTitle(IWorksheet sh, Fss4TitleData titleData, DateTime curDate, IAdres addressParser)
        {
            // Space is the filler for most ranges; the few ranges that need '-' pass it directly.
            char c_filler = ' ';
            sh.Range("AC10:BF10").FillWith(titleData.RegistNum, 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("AC12:AQ12").FillWith(titleData.SubordinationCode, 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("Z19:AH19").FillWith(string.Format("{0:000}", titleData.CorrNum), 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("BR19:BW19").FillWith(string.Format("{0:00}", titleData.Quarter), 3, c_filler, PrintHelpers.Alignment.Right);
            if (titleData.NumberSubsidy != 0)
                sh.Range("CA19:CF19").FillWith(string.Format("{0}", titleData.NumberSubsidy), 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("DB19:DM19").FillWith(string.Format("{0}", titleData.Year), 3, c_filler, PrintHelpers.Alignment.Right);
            // The mark is written only when the flag is true; otherwise DJ21 keeps its template
            // content.
            if (titleData.WorkingFinish)
                sh.Range("DJ21").Value = "Л";
            sh.Range("A23").Value = titleData.Organization;
            sh.Range("V26:BE26").FillWith(titleData.INN, 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("CM26:DJ26").FillWith(titleData.Okved, 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("V28:AV28").FillWith(titleData.KPP, 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("V30:BN30").FillWith(titleData.OGRN, 3, c_filler, PrintHelpers.Alignment.Right);
            sh.Range("V32:BN32").FillWith(titleData.PhoneNumber, 3, c_filler, PrintHelpers.Alignment.Right);
            if (titleData.BudgetCode != Fss4TitleData.BudgetCodeNone)
                sh.Range("DH30").Value = titleData.BudgetCode;
            // Fss4Address derives the address parts from titleData.Address using addressParser,
            // and the lines below write those parts.
            var addr = new Fss4Address(addressParser, titleData.Address);
            sh.Range("P35").Value = addr.AdresIndex;
            sh.Range("P37").Value = addr.AdresRegion;
            sh.Range("P39").Value = addr.AdresDistrict;
            // AdresColony is used when AdresCity is null or empty.
            sh.Range("P41").Value = !string.IsNullOrEmpty(addr.AdresCity) ? addr.AdresCity : addr.AdresColony;
            sh.Range("P43").Value = addr.AdresStreet;
            sh.Range("P45").Value = addr.AdresHouse;
            sh.Range("BE45").Value = addr.AdresKorpus;
            sh.Range("CS45").Value = addr.AdresFlat;
            sh.Range("AK47:BB47").FillWith(string.Format("{0:000000}", titleData.Ssch), 3, c_filler, PrintHelpers.Alignment.Right);
            // These counts use '-' as filler instead of a space. They are skipped entirely at
            // zero, so the row stays blank.
            if (titleData.ChEmployeesInvalid != 0)
                sh.Range("AK49:BB49").FillWith(string.Format("{0:000000}", titleData.ChEmployeesInvalid), 3, '-', PrintHelpers.Alignment.Right);
            if (titleData.ChEmployeesHarmful != 0)
                sh.Range("AK51:BB51").FillWith(string.Format("{0:000000}", titleData.ChEmployeesHarmful), 3, '-', PrintHelpers.Alignment.Right);
            sh.Range("CX47:DF47").FillWith("006", 3, c_filler, PrintHelpers.Alignment.Right);
            if (titleData.InsurantRepresentAssignee != InsurantTypes.NotDefined)
                sh.Range("O57").Value = titleData.InsurantRepresentAssignee;
            // FioIspolnitel is preferred; FioRuk is used when it is null or empty.
            sh.Range("A60").Value = !string.IsNullOrEmpty(titleData.FioIspolnitel) ? titleData.FioIspolnitel : titleData.FioRuk;
            // curDate, not any date held in titleData, fills this range, formatted as two-digit
            // day, two-digit month and four-digit year.
            sh.Range("AB64:BE64").FillWith(string.Format("{0:dd.MM.yyyy}", curDate), 3, '-', PrintHelpers.Alignment.Right);
            sh.Range("A67").Value = titleData.RepresentativeDoc;
        }
        #endregion

        #region Fss4PrintBasis
        /// <summary>
        /// basis is dereferenced without a null check, unlike the later sections, so it must not be
        /// null; the Fss4ReportData constructor creates one. Rows 16 to 19 hold four income lines,
        /// each with the year in BC and the three months in BQ, CE and CS. A null income line
        /// leaves its row untouched.
        /// </summary>
        public void PrintBasis(IWorksheet sh, Fss4Basis basis)
        {
            sh.Range("CX2:DF2").FillWith("002", 3, '-', PrintHelpers.Alignment.Right);
            if (basis.FullIncome != null)
            {
                sh.Range("BC16").Value = basis.FullIncome.Year;
                sh.Range("BQ16").Value = basis.FullIncome.FirstMonth;
                sh.Range("CE16").Value = basis.FullIncome.SecondMonth;
                sh.Range("CS16").Value = basis.FullIncome.ThirdMonth;
            }
            if (basis.UntaxedIncome != null)
            {
                sh.Range("BC17").Value = basis.UntaxedIncome.Year;
                sh.Range("BQ17").Value = basis.UntaxedIncome.FirstMonth;
                sh.Range("CE17").Value = basis.UntaxedIncome.SecondMonth;
                sh.Range("CS17").Value = basis.UntaxedIncome.ThirdMonth;
            }
            if (basis.TaxedIncome != null)
            {
                sh.Range("BC18").Value = basis.TaxedIncome.Year;
                sh.Range("BQ18").Value = basis.TaxedIncome.FirstMonth;
                sh.Range("CE18").Value = basis.TaxedIncome.SecondMonth;
                sh.Range("CS18").Value = basis.TaxedIncome.ThirdMonth;
            }
            if (basis.InvIncome != null)
            {
                sh.Range("BC19").Value = basis.InvIncome.Year;
                sh.Range("BQ19").Value = basis.InvIncome.FirstMonth;
                sh.Range("CE19").Value = basis.InvIncome.SecondMonth;
                sh.Range("CS19").Value = basis.InvIncome.ThirdMonth;
            }
            sh.Range("BC20").Value = basis.ClassRiskTarif;
            sh.Range("BC21").Value = basis.Discount;
            sh.Range("BC22").Value = basis.Increase;
            // The date is written only when IsValid accepts it, so an unset date leaves BC23
            // blank.
            if (basis.IncreaseDate.IsValid())
                sh.Range("BC23").Value = string.Format("{0:dd.MM.yyyy}", basis.IncreaseDate);
            sh.Range("BC24").Value = basis.Tarif;
        }
        #endregion

        #region Fss4PrintHostOrgTable
        /// <summary>
        /// Each host organisation takes one row, starting at row 17 and numbered from 1 in column
        /// A. The year and three month values of TaxedIncome and InvIncome alternate across the
        /// columns.
        /// </summary>
        public void PrintHostOrgTable(IWorksheet sh, Fss4HostOrgTable hostOrgTable)
        {
            // Written before the null check, so a missing table still produces a numbered, empty
            // sheet.
            sh.Range("FC2:FK2").FillWith("003", 3, '-', PrintHelpers.Alignment.Right);
            if (hostOrgTable == null) return;
            int r = 17, cnt = 1;
            foreach (Fss4HostOrgRow hostOrg in hostOrgTable.Rows)
            {
                sh.Range(string.Format("A{0}", r)).Value = cnt;
                sh.Range(string.Format("F{0}", r)).Value = hostOrg.FssRegNomHostOrg;
                sh.Range(string.Format("S{0}", r)).Value = hostOrg.InnHostOrg;
                sh.Range(string.Format("AF{0}", r)).Value = hostOrg.OkvedHostOrg;
                sh.Range(string.Format("AS{0}", r)).Value = hostOrg.CountWorkers;
                sh.Range(string.Format("BD{0}", r)).Value = hostOrg.TaxedIncome.Year;
                sh.Range(string.Format("BO{0}", r)).Value = hostOrg.InvIncome.Year;
                sh.Range(string.Format("BZ{0}", r)).Value = hostOrg.TaxedIncome.FirstMonth;
                sh.Range(string.Format("CJ{0}", r)).Value = hostOrg.InvIncome.FirstMonth;
                sh.Range(string.Format("CT{0}", r)).Value = hostOrg.TaxedIncome.SecondMonth;
                sh.Range(string.Format("DD{0}", r)).Value = hostOrg.InvIncome.SecondMonth;
                sh.Range(string.Format("DN{0}", r)).Value = hostOrg.TaxedIncome.ThirdMonth;
                sh.Range(string.Format("DX{0}", r)).Value = hostOrg.InvIncome.ThirdMonth;
                sh.Range(string.Format("EH{0}", r)).Value = hostOrg.ClassRiskTarif;
                sh.Range(string.Format("EV{0}", r)).Value = hostOrg.Tarif;
                r++; cnt++;

                // Rows 17 to 24 are filled in place. Once r reaches 25 and entries remain, a row
                // is inserted at r and row r-1 is copied into it, so the next entry gets the same
                // layout. With 10 entries: after entry 8, r=25 and cnt=9 ≤ 10, so a row is
                // inserted; after entry 9, r=26 and cnt=10, so another is inserted; after entry
                // 10, cnt=11 > 10, so nothing is added.
                if (r >= 25 && cnt <= hostOrgTable.Rows.Count)
                {
                    sh.InsertRows(r, 1);
                    sh.Row(r - 1).CopyTo(sh.Row(r));
                }
            }
        }
        #endregion

        #region Fss4PrintTaxCalculation
        /// <summary>
        /// Tax, Costs and Pays each fill a block of five consecutive rows: BeforeQuarter, Quarter,
        /// then the three months. Their Year goes in the column to the right, one row above the
        /// block. For example, Tax fills AA22 to AA26 and puts Year in AQ21. The other totals are
        /// single cells in columns AQ and CU, and a null taxCalculation leaves only the sheet
        /// number.
        /// </summary>
        public void PrintTaxCalculation(IWorksheet sh, Fss4TaxCalculation taxCalculation)
        {
            sh.Range("CX2:DF2").FillWith("004", 3, '-', PrintHelpers.Alignment.Right);
            if (taxCalculation == null) return;
            sh.Range("AQ12").Value = taxCalculation.OrgDebt;
            sh.Range("AQ17").Value = taxCalculation.ReorgDebt;
            if (taxCalculation.Tax != null)
            {
                sh.Range("AA22").Value = taxCalculation.Tax.BeforeQuarter;
                sh.Range("AA23").Value = taxCalculation.Tax.Quarter;
                sh.Range("AA24").Value = taxCalculation.Tax.FirstMonth;
                sh.Range("AA25").Value = taxCalculation.Tax.SecondMonth;
                sh.Range("AA26").Value = taxCalculation.Tax.ThirdMonth;
                sh.Range("AQ21").Value = taxCalculation.Tax.Year;
            }
            sh.Range("AQ27").Value = taxCalculation.InspectResultTax;
            sh.Range("AQ28").Value = taxCalculation.NotAcceptedCosts;
            sh.Range("AQ29").Value = taxCalculation.PastPeriodTax;
            sh.Range("AQ31").Value = taxCalculation.ReceivedFromFss;
            sh.Range("AQ34").Value = taxCalculation.SetOffTax;
            sh.Range("AQ35").Value = taxCalculation.TotalTax;
            sh.Range("AQ36").Value = taxCalculation.FssDebtEndPeriod;
            sh.Range("AQ37").Value = taxCalculation.ExceedCostsFssDebtEndPeriod;
            sh.Range("AQ38").Value = taxCalculation.OverpayFssDebtEndPeriod;
            sh.Range("CU12").Value = taxCalculation.FssDebt;
            sh.Range("CU14").Value = taxCalculation.ExceedCostsFssDebt;
            sh.Range("CU15").Value = taxCalculation.OverpayTaxFssDebt;
            sh.Range("CU17").Value = taxCalculation.FssToReorgDebt;
            if (taxCalculation.Costs != null)
            {
                sh.Range("CE22").Value = taxCalculation.Costs.BeforeQuarter;
                sh.Range("CE23").Value = taxCalculation.Costs.Quarter;
                sh.Range("CE24").Value = taxCalculation.Costs.FirstMonth;
                sh.Range("CE25").Value = taxCalculation.Costs.SecondMonth;
                sh.Range("CE26").Value = taxCalculation.Costs.ThirdMonth;
                sh.Range("CU21").Value = taxCalculation.Costs.Year;
            }
            if (taxCalculation.Pays != null)
            {
                sh.Range("CE28").Value = taxCalculation.Pays.BeforeQuarter;
                sh.Range("CE29").Value = taxCalculation.Pays.Quarter;
                sh.Range("CE30").Value = taxCalculation.Pays.FirstMonth;
                sh.Range("CE31").Value = taxCalculation.Pays.SecondMonth;
                sh.Range("CE32").Value = taxCalculation.Pays.ThirdMonth;
                sh.Range("CU27").Value = taxCalculation.Pays.Year;
            }
            sh.Range("CU33").Value = taxCalculation.WrittenOffDebt;
            sh.Range("CU34").Value = taxCalculation.TotalCosts;
            sh.Range("CU35").Value = taxCalculation.OrgDebtEndPeriod;
            sh.Range("CU36").Value = taxCalculation.OrgDebtEndPeriodArrears;
        }
        #endregion

        #region Fss4PrintCosts
        /// <summary>
        /// Most rows pair a day count in BM with a sum in CI; rows 23 to 25 hold sums only. A null
        /// costs leaves only the sheet number.
        /// </summary>
        public void PrintCosts(IWorksheet sh, Fss4Costs costs)
        {
            sh.Range("CX2:DF2").FillWith("005", 3, '-', PrintHelpers.Alignment.Right);
            if (costs == null) return;
            sh.Range("BM12").Value = costs.TravmaDays;
            sh.Range("CI12").Value = costs.TravmaSum;
            sh.Range("BM13").Value = costs.SovmTravmaDays;
            sh.Range("CI13").Value = costs.SovmTravmaSum;
            sh.Range("BM15").Value = costs.OtherOrgTravmaDays;
            sh.Range("CI15").Value = costs.OtherOrgTravmaSum;

            sh.Range("BM16").Value = costs.ProfDays;
            sh.Range("CI16").Value = costs.ProfSum;
            sh.Range("BM18").Value = costs.SovmProfDays;
            sh.Range("CI18").Value = costs.SovmProfSum;
            sh.Range("BM19").Value = costs.OtherOrgProfDays;
            sh.Range("CI19").Value = costs.OtherOrgProfSum;
            sh.Range("BM20").Value = costs.ResortDays;
            sh.Range("CI20").Value = costs.ResortSum;
            sh.Range("BM21").Value = costs.OtherOrgResortDays;
            sh.Range("CI21").Value = costs.OtherOrgResortSum;

            sh.Range("CI23").Value = costs.PreventActionSum;
            sh.Range("CI24").Value = costs.TotalSum;
            sh.Range("CI25").Value = costs.UnpaidSum;
        }
        #endregion

        #region Fss4PrintInjured
        /// <summary>
        /// Writes the same sheet number as PrintCosts, so either section printed alone still labels
        /// sheet 5. Its values sit in rows 33 to 38, below the Costs block.
        /// </summary>
        public void PrintInjured(IWorksheet sh, Fss4Injured injured)
        {
            sh.Range("CX2:DF2").FillWith("005", 3, '-', PrintHelpers.Alignment.Right);
            if (injured == null) return;
            sh.Range("BM33").Value = injured.Accidents;
            sh.Range("BM35").Value = injured.DeathCase;
            sh.Range("BM36").Value = injured.ProfCase;
            sh.Range("BM37").Value = injured.Total;
            sh.Range("BM38").Value = injured.TempDisable;
        }
        #endregion

        #region Fss4PrintAttestRm
        /// <summary>
        /// A null attestRm leaves only the sheet number; otherwise six counts go into rows 16 and
        /// 17.
        /// </summary>
        public void PrintAttestRm(IWorksheet sh, Fss4AttestRm attestRm)
        {
            sh.Range("CX2:DF2").FillWith("006", 3, '-', PrintHelpers.Alignment.Right);
            if (attestRm == null) return;
            sh.Range("AA16").Value = attestRm.WorkPlaces;
            sh.Range("AN16").Value = attestRm.AttestTotal;
            sh.Range("AY16").Value = attestRm.AttestThirdClass;
            sh.Range("BJ16").Value = attestRm.AttestFourthClass;
            sh.Range("BU17").Value = attestRm.HarmCondWorkers;
            sh.Range("CN17").Value = attestRm.InspectedHarmCondWorkers;
        }
        #endregion

        #region Fss4PrintDopOtchet
        /// <summary>
        /// dopOtchet must not be null; Fss4Print calls this method only when it exists.
        /// titleData.Quarter values 3, 6, 9 and 12 each select a period name, and any other value
        /// leaves CM12 empty.
        /// </summary>
        public void PrintDopOtchet(IWorksheet sh, Fss4DopOtchet dopOtchet, Fss4TitleData titleData, DateTime curDate)
        {
            string periodName = "";
            switch (titleData.Quarter)
            {
                case 3: periodName = "I квартал"; break;
                case 6: periodName = "полугодие"; break;
                case 9: periodName = "9 месяцев"; break;
                case 12: periodName = "год"; break;
            }
            sh.Range("CM12").Value = periodName;
            sh.Range("DM12").Value = titleData.Year;
            // The title fields are joined with ", " into one cell. A null field becomes an empty
            // piece, because string concatenation treats null as empty.
            sh.Range("A16").Value = titleData.Organization + ", " + titleData.Address + ", " + titleData.RegistNum + ", " + titleData.Okved;

            // Either block may be missing; the names and date below are written in any case.
            if (dopOtchet.Costs != null) PrintDopOtchetCosts(sh, dopOtchet.Costs);
            if (dopOtchet.Count != null) PrintDopOtchetCount(sh, dopOtchet.Count);

            sh.Range("AO33").Value = dopOtchet.FioGlavBuh;
            sh.Range("EC33").Value = dopOtchet.FioRuk;
            sh.Range("AB37").Value = dopOtchet.FioIspolnitel;
            sh.Range("BS37").Value = dopOtchet.PhoneIspolnitel;
            // The date is split over three cells: the day number, the month name from
            // GetMonthNameGenitive, and the year.
            sh.Range("C35").Value = curDate.Day;
            sh.Range("I35").Value = curDate.GetMonthNameGenitive(false);
            sh.Range("AD35").Value = curDate.Year;
        }
        /// <summary>
        /// Row 23 holds a plan and fact pair for each item, plan first, and ends with the totals in
        /// GI and GO.
        /// </summary>
        private void PrintDopOtchetCosts(IWorksheet sh, Fss4DopOtchetCosts dCosts)
        {
            sh.Range("A23").Value = dCosts.EstimatePlan;
            sh.Range("I23").Value = dCosts.EstimateFact;
            sh.Range("Q23").Value = dCosts.EventsPlan;
            sh.Range("Y23").Value = dCosts.EventsFact;
            sh.Range("AG23").Value = dCosts.TrainingPlan;
            sh.Range("AO23").Value = dCosts.TrainingFact;
            sh.Range("AW23").Value = dCosts.OverallsPlan;
            sh.Range("BF23").Value = dCosts.OverallsFact;
            sh.Range("BO23").Value = dCosts.ResortPlan;
            sh.Range("BW23").Value = dCosts.ResortFact;
            sh.Range("CE23").Value = dCosts.InspectionPlan;
            sh.Range("CM23").Value = dCosts.InspectionFact;
            sh.Range("CU23").Value = dCosts.FoodPlan;
            sh.Range("DC23").Value = dCosts.FoodFact;
            sh.Range("DK23").Value = dCosts.AlcotesterPlan;
            sh.Range("DS23").Value = dCosts.AlcotesterFact;
            sh.Range("EA23").Value = dCosts.TachographPlan;
            sh.Range("EI23").Value = dCosts.TachographFact;
            sh.Range("EQ23").Value = dCosts.FirstaidkitPlan;
            sh.Range("EZ23").Value = dCosts.FirstaidkitFact;
            sh.Range("FI23").Value = dCosts.UndergroundPlan;
            sh.Range("FO23").Value = dCosts.UndergroundFact;
            sh.Range("FV23").Value = dCosts.MountainPlan;
            sh.Range("GB23").Value = dCosts.MountainFact;
            sh.Range("GI23").Value = dCosts.TotalPlan;
            sh.Range("GO23").Value = dCosts.TotalFact;
        }
        /// <summary>
        /// Row 31 holds one count per field, from left to right.
        /// </summary>
        private void PrintDopOtchetCount(IWorksheet sh, Fss4DopOtchetCount dCount)
        {
            sh.Range("A31").Value = dCount.InsuredTotal;
            sh.Range("G31").Value = dCount.HarmfulWorkPlaces;
            sh.Range("L31").Value = dCount.EstimateTotal;
            sh.Range("U31").Value = dCount.EstimateDone;
            sh.Range("AD31").Value = dCount.HarmfulTotal;
            sh.Range("AM31").Value = dCount.HarmfulAlignment;
            sh.Range("AX31").Value = dCount.Trainging;
            sh.Range("BH31").Value = dCount.OverallsTotal;
            sh.Range("BR31").Value = dCount.InsuredOverallsTotal;
            sh.Range("CA31").Value = dCount.InsuredOverallsDisease;
            sh.Range("CJ31").Value = dCount.InsuredOverallsTravma;
            sh.Range("CS31").Value = dCount.ResortTotal;
            sh.Range("DB31").Value = dCount.ResortDisease;
            sh.Range("DK31").Value = dCount.InspectionTotal;
            sh.Range("DV31").Value = dCount.InspectionDone;
            sh.Range("EG31").Value = dCount.InsuredFood;
            sh.Range("EQ31").Value = dCount.Alcotester;
            sh.Range("FB31").Value = dCount.Tachograph;
            sh.Range("FL31").Value = dCount.FirstAidKit;
            sh.Range("FV31").Value = dCount.Underground;
            sh.Range("GE31").Value = dCount.Mountain;
        }
        #endregion
    }
}
