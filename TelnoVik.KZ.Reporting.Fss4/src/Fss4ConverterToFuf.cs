/*
 * Translates Fss4ReportData into the Fss4File tree that is written out as XML. Fss4FufReport
 * always builds TITLE and F4INFO, and adds the F4DECODE and F4DOGOV arrays only when their tables
 * have rows. F4INFOtoFuf hands each section to its own mapper and skips null sections, leaving
 * their fields at default values. Values are copied unchanged with two exceptions: risk tariffs
 * are written with one decimal in invariant culture, and dates are written as yyyy-MM-dd or as an
 * empty string.
 */
using System.Globalization;
using System.Linq;
using TelnoVik.KZ.Core;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Fss4
{
    public class Fss4ConverterToFuf
    {
        /// <summary>
        /// The address parser is used only once, for the title address.
        /// </summary>
        public Fss4File Fss4FufReport(Fss4ReportData reportData, System.DateTime curDate, IAdres addressParser)
        {
            var file = new Fss4File
            {
                TITLE = TITLEtoFuf(reportData.Title, curDate, addressParser),
                F4INFO = F4INFOtoFuf(reportData),
            };
            // A null or empty table leaves the array null. Cast requires every row to be an
            // Fss4SkeRow and otherwise throws InvalidCastException.
            if (reportData.Ske != null && reportData.Ske.Rows.Count > 0)
                file.F4DECODE = reportData.Ske.Rows.Cast<Fss4SkeRow>().Select(c => F4DECODEtoFuf(c)).ToArray();
            // Same rule for the host organization table, whose rows must be Fss4HostOrgRow.
            if (reportData.HostOrgTable != null && reportData.HostOrgTable.Rows.Count > 0)
                file.F4DOGOV = reportData.HostOrgTable.Rows.Cast<Fss4HostOrgRow>().Select(c => F4DOGOVtoFuf(c)).ToArray();
            return file;
        }

        public TITLEClass TITLEtoFuf(Fss4TitleData titleData, System.DateTime curDate, IAdres addressParser)
        {
            // Most title values are copied straight from the title data; only the quarter, flags,
            // CEO, creation date and address are derived.
            var TITLE = new TITLEClass
                {
                    REG_NUM = titleData.RegistNum,
                    KPS_NUM = titleData.SubordinationCode,
                    YEAR_NUM = titleData.Year.ToString(),
                    QUART_NUM = string.Format("{0:00}", titleData.Quarter),
                    NumCorr = titleData.CorrNum,
                    NumDot = titleData.NumberSubsidy,
                    LIKV = titleData.WorkingFinish ? 1 : 0,
                    NAME = titleData.Organization,
                    INN = titleData.INN,
                    KPP = titleData.KPP,
                    OGRN = titleData.OGRN,
                    PHONE = titleData.PhoneNumber,
                    OKVED = titleData.Okved,
                    T1R1C2 = titleData.Ssch,
                    T1R4C2 = titleData.ChEmployeesInvalid,
                    T1R6C2 = titleData.ChEmployeesHarmful,
                    Upoln = (int)titleData.InsurantRepresentAssignee,
                    CEO = !string.IsNullOrEmpty(titleData.FioIspolnitel) ? titleData.FioIspolnitel : titleData.FioRuk,
                    CRE_DATE = FormatDate(curDate),
                    UpolnDoc = titleData.RepresentativeDoc,
                    BO_IF = titleData.BudgetCode
                };
            // Constructing Fss4Address sets the parser's code page and parses the address. A null
            // or empty address skips parsing, and an empty assembled address makes
            // ShouldSerializeCADDR return false.
            var fss4Address = new Fss4Address(addressParser, titleData.Address);
            TITLE.CADDR = fss4Address.AddressFull;
            return TITLE;
        }

        private F4INFOClass F4INFOtoFuf(Fss4ReportData reportData)
        {
            var F4INFO = new F4INFOClass();
            BasisToFuf(F4INFO, reportData.Basis);
            // IS_BUDJET is set to 1 only when Ske is present and flagged as budget; otherwise it
            // keeps its default.
            if (reportData.Ske != null && reportData.Ske.IsBudjet)
                F4INFO.IS_BUDJET = 1;
            if (reportData.TaxCalculation != null)
                TaxCalculationToFuf(F4INFO, reportData.TaxCalculation);
            if (reportData.Costs != null)
                CostsToFuf(F4INFO, reportData.Costs);
            if (reportData.Injured != null)
                InjuredToFuf(F4INFO, reportData.Injured);
            if (reportData.AttestRm != null)
                AttestRmToFuf(F4INFO, reportData.AttestRm);
            return F4INFO;
        }

        /// <summary>
        /// Basis itself is read without a null check, so it must be present. Each income block is
        /// optional and maps a year total plus three monthly values.
        /// </summary>
        private void BasisToFuf(F4INFOClass F4INFO, Fss4Basis basis)
        {
            if (basis.UntaxedIncome != null)
            {
                F4INFO.NC = basis.UntaxedIncome.Year;
                F4INFO.NC1 = basis.UntaxedIncome.FirstMonth;
                F4INFO.NC2 = basis.UntaxedIncome.SecondMonth;
                F4INFO.NC3 = basis.UntaxedIncome.ThirdMonth;
            }
            if (basis.TaxedIncome != null)
            {
                F4INFO.T1R3C2 = basis.TaxedIncome.Year;
                F4INFO.C1 = basis.TaxedIncome.FirstMonth;
                F4INFO.C2 = basis.TaxedIncome.SecondMonth;
                F4INFO.C3 = basis.TaxedIncome.ThirdMonth;
            }
            if (basis.InvIncome != null)
            {
                F4INFO.T1R5C2 = basis.InvIncome.Year;
                F4INFO.I1 = basis.InvIncome.FirstMonth;
                F4INFO.I2 = basis.InvIncome.SecondMonth;
                F4INFO.I3 = basis.InvIncome.ThirdMonth;
            }
            // Tariff text always has one decimal and a dot, whatever the current culture: 2
            // becomes "2.0".
            F4INFO.RATE_MIS = OneAccuracy(basis.ClassRiskTarif);
            F4INFO.RATE_DEC = basis.Discount;
            F4INFO.RATE_INC = basis.Increase;
            // An invalid increase date becomes an empty INC_DATE.
            F4INFO.INC_DATE = FormatDate(basis.IncreaseDate);
        }

        private void TaxCalculationToFuf(F4INFOClass F4INFO, Fss4TaxCalculation taxCalculation)
        {
            F4INFO.IS_INV = taxCalculation.IsInv ? 1 : 0;
            F4INFO.T7R1C1 = taxCalculation.OrgDebt;
            F4INFO.T7R41C1 = taxCalculation.ReorgDebt;
            // Tax, Costs and Pays each map a before-quarter value and three monthly values. A null
            // block leaves its four fields at default.
            if (taxCalculation.Tax != null)
            {
                F4INFO.T7R3C1 = taxCalculation.Tax.BeforeQuarter;
                F4INFO.T7R5C1 = taxCalculation.Tax.FirstMonth;
                F4INFO.T7R6C1 = taxCalculation.Tax.SecondMonth;
                F4INFO.T7R7C1 = taxCalculation.Tax.ThirdMonth;
            }
            F4INFO.T7R9C1 = taxCalculation.InspectResultTax;
            F4INFO.T7R13C1 = taxCalculation.NotAcceptedCosts;
            F4INFO.T7R11C1 = taxCalculation.PastPeriodTax;
            F4INFO.T7R16C1 = taxCalculation.ReceivedFromFss;
            F4INFO.T7R17C61 = taxCalculation.SetOffTax;
            F4INFO.T7R18C1 = taxCalculation.FssDebtEndPeriod; //Задолженность перед ФСС конец периода итого
            F4INFO.T7R39C1 = taxCalculation.OverpayFssDebtEndPeriod; //Переплата перед ФСС конец периода итого

            F4INFO.T7R19C1 = taxCalculation.FssDebt;                 // Задолженность перед ФСС на начало года
            F4INFO.T7R40C1 = taxCalculation.OverpayTaxFssDebt;       // Переплата перед ФСС на начало года

            F4INFO.T7R42C1 = taxCalculation.FssToReorgDebt;
            if (taxCalculation.Costs != null)
            {
                F4INFO.T7R21C1 = taxCalculation.Costs.BeforeQuarter;
                F4INFO.T7R23C1 = taxCalculation.Costs.FirstMonth;
                F4INFO.T7R24C1 = taxCalculation.Costs.SecondMonth;
                F4INFO.T7R25C1 = taxCalculation.Costs.ThirdMonth;
            }
            if (taxCalculation.Pays != null)
            {
                F4INFO.T7R27C1 = taxCalculation.Pays.BeforeQuarter;
                F4INFO.T7R29C1 = taxCalculation.Pays.FirstMonth;
                F4INFO.T7R30C1 = taxCalculation.Pays.SecondMonth;
                F4INFO.T7R31C1 = taxCalculation.Pays.ThirdMonth;
            }
            F4INFO.T7R38C1 = taxCalculation.WrittenOffDebt;
            F4INFO.T7R34C1 = taxCalculation.OrgDebtEndPeriod;
            F4INFO.T7R35C1 = taxCalculation.OrgDebtEndPeriodArrears;
            // Orders must be non-null, and only a non-empty list fills PAYM_ORDER. Each order
            // becomes one entry, with its date formatted like every other date here.
            if (taxCalculation.Orders.Count > 0)
                F4INFO.PAYM_ORDER = taxCalculation.Orders.Cast<Fss4PaymentOrder>().Select(c => new PAYM_ORDERClass
                    {
                        NUM = c.Number,
                        DT = FormatDate(c.Date),
                        SUM = c.Sum
                    }).ToArray();
        }

        /// <summary>
        /// Rows come in pairs: column 1 takes the day count and column 2 the sum. The prevention
        /// and unpaid rows carry a sum only.
        /// </summary>
        private void CostsToFuf(F4INFOClass F4INFO, Fss4Costs costs)
        {
            F4INFO.T6R3C1 = costs.TravmaDays;
            F4INFO.T6R3C2 = costs.TravmaSum;
            F4INFO.T6R13C1 = costs.SovmTravmaDays;
            F4INFO.T6R13C2 = costs.SovmTravmaSum;
            F4INFO.T6R4C1 = costs.OtherOrgTravmaDays;
            F4INFO.T6R4C2 = costs.OtherOrgTravmaSum;
            F4INFO.T6R8C1 = costs.ProfDays;
            F4INFO.T6R8C2 = costs.ProfSum;
            F4INFO.T6R14C1 = costs.SovmProfDays;
            F4INFO.T6R14C2 = costs.SovmProfSum;
            F4INFO.T6R9C1 = costs.OtherOrgProfDays;
            F4INFO.T6R9C2 = costs.OtherOrgProfSum;
            F4INFO.T6R5C1 = costs.ResortDays;
            F4INFO.T6R5C2 = costs.ResortSum;
            F4INFO.T6R6C1 = costs.OtherOrgResortDays;
            F4INFO.T6R6C2 = costs.OtherOrgResortSum;
            F4INFO.T6R10C2 = costs.PreventActionSum;
            F4INFO.T6R11C2 = costs.UnpaidSum;
        }

        /// <summary>
        /// Copies the four injury counters one to one.
        /// </summary>
        private void InjuredToFuf(F4INFOClass F4INFO, Fss4Injured injured)
        {
            F4INFO.M1 = injured.Accidents;
            F4INFO.M2 = injured.DeathCase;
            F4INFO.M3 = injured.ProfCase;
            F4INFO.M5 = injured.TempDisable;
        }

        /// <summary>
        /// Attestation and inspection counts are copied one to one.
        /// </summary>
        private void AttestRmToFuf(F4INFOClass F4INFO, Fss4AttestRm attestRm)
        {
            F4INFO.ATT_C1 = attestRm.WorkPlaces;
            F4INFO.ATT_C2 = attestRm.AttestTotal;
            F4INFO.ATT_CL3 = attestRm.AttestThirdClass;
            F4INFO.ATT_CL4 = attestRm.AttestFourthClass;
            F4INFO.MED_C1 = attestRm.HarmCondWorkers;
            F4INFO.MED_C2 = attestRm.InspectedHarmCondWorkers;
        }

        /// <summary>
        /// Maps one Ske row. Unlike the report basis, untaxed income and costs arrive as single
        /// values. Taxed and Inv income, when present, are split into a year total and three
        /// months.
        /// </summary>
        private F4DECODEClass F4DECODEtoFuf(Fss4SkeRow c)
        {
            var decode = new F4DECODEClass
                {
                    OKVED = c.Okved,
                    ID_RISC = c.ClassRisk,
                    RATE_MIS = OneAccuracy(c.ClassRiskTarif),
                    RATE_DEC = c.Discount,
                    RATE_INC = c.Increase,
                    NC = c.UntaxedIncome,
                    RECKON = c.Costs
                };
            if (c.TaxedIncome != null)
            {
                decode.FOT = c.TaxedIncome.Year;
                decode.C1 = c.TaxedIncome.FirstMonth;
                decode.C2 = c.TaxedIncome.SecondMonth;
                decode.C3 = c.TaxedIncome.ThirdMonth;
            }
            if (c.InvIncome != null)
            {
                decode.FOTINV = c.InvIncome.Year;
                decode.I1 = c.InvIncome.FirstMonth;
                decode.I2 = c.InvIncome.SecondMonth;
                decode.I3 = c.InvIncome.ThirdMonth;
            }
            return decode;
        }

        /// <summary>
        /// Maps one host organization row the same way, with the tariff in one-decimal form and the
        /// income blocks optional.
        /// </summary>
        private F4DOGOVClass F4DOGOVtoFuf(Fss4HostOrgRow c)
        {
            var dogov = new F4DOGOVClass
                {
                    REG_NUM_P = c.FssRegNomHostOrg,
                    INN_P = c.InnHostOrg,
                    OKVED_P = c.OkvedHostOrg,
                    WRK_P = c.CountWorkers,
                    RATE_MIS_P = OneAccuracy(c.ClassRiskTarif),
                    MIS_ALL_P = c.Tarif
                };
            if (c.TaxedIncome != null)
            {
                dogov.FOT_P = c.TaxedIncome.Year;
                dogov.C1 = c.TaxedIncome.FirstMonth;
                dogov.C2 = c.TaxedIncome.SecondMonth;
                dogov.C3 = c.TaxedIncome.ThirdMonth;
            }
            if (c.InvIncome != null)
            {
                dogov.FOTINV_P = c.InvIncome.Year;
                dogov.I1 = c.InvIncome.FirstMonth;
                dogov.I2 = c.InvIncome.SecondMonth;
                dogov.I3 = c.InvIncome.ThirdMonth;
            }
            return dogov;
        }

        private string OneAccuracy(double value)
        {
            return value.ToString("F1", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Dates that DateTimeHelpers.IsValid rejects give an empty string. Valid ones are written
        /// as four-digit year, month and day joined by hyphens.
        /// </summary>
        private string FormatDate(System.DateTime date)
        {
            if (!TelnoVik.KZ.Core.DateTimeHelpers.IsValid(date))
                return "";
            return string.Format("{0:yyyy-MM-dd}", date);
        }
    }
}
