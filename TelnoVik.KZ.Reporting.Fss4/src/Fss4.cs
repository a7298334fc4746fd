/*
 * Defines the data model of a quarterly contributions report that is written to and read from XML
 * with XmlSerializer and exposed to COM clients through late-bound dispatch interfaces. Most
 * members are plain attribute values or nested YearQuarterMonthSum period totals, while XmlIgnore
 * properties compute tariffs, totals and end-of-period balances from them on each read. An
 * IsFirstQuarter flag set on a container is pushed down to every YearQuarterMonthSum it owns and,
 * for row tables, to the rows already present. Dates are held as DateTime but stored as strings
 * through the ToKDateString and ToKDate extensions.
 */
namespace TelnoVik.KZ.Reporting.Fss4
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Xml.Serialization;
  using System.Xml;

  using TelnoVik.KZ.Core;

  /// <summary>
  /// Income base and rate inputs for the main section; the three period sums are owned here and
  /// kept in step by IsFirstQuarter.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4Basis
  {
    /// <summary>
    /// Allocates the period sums so that IsFirstQuarter and TaxedIncome can be read on a fresh
    /// instance without a null reference.
    /// </summary>
    public Fss4Basis()
    {
      FullIncome = new YearQuarterMonthSum();
      UntaxedIncome = new YearQuarterMonthSum();
      InvIncome = new YearQuarterMonthSum();
    }

    /// <summary>
    /// The getter reads only FullIncome, so the three sums agree only when the flag is changed
    /// through this setter and not on each sum directly.
    /// </summary>
    [XmlIgnore]
    public bool IsFirstQuarter
    {
      get { return FullIncome.IsFirstQuarter; }
      set
      {
        FullIncome.IsFirstQuarter = value;
        UntaxedIncome.IsFirstQuarter = value;
        InvIncome.IsFirstQuarter = value;
      }
    }

    public YearQuarterMonthSum FullIncome { get; set; }
    public YearQuarterMonthSum UntaxedIncome { get; set; }

    [XmlIgnore]
    public YearQuarterMonthSum TaxedIncome
    {
      // Computed on each read with the subtraction operator of YearQuarterMonthSum and not
      // serialized, so it always reflects the current FullIncome and UntaxedIncome.
      get { return FullIncome - UntaxedIncome; }
    }
    public YearQuarterMonthSum InvIncome { get; set; }
    [XmlAttribute]
    public double ClassRiskTarif { get; set; }
    [XmlAttribute]
    public int Discount { get; set; }
    [XmlAttribute]
    public int Increase { get; set; }
    /// <summary>
    /// Hidden from COM and from XML; both reach the date through IncreaseDateStr.
    /// </summary>
    [ComVisible(false), XmlIgnore]
    public DateTime IncreaseDate { get; set; }
    /// <summary>
    /// Carries IncreaseDate in the XML attribute named IncreaseDate, converting in both directions
    /// with the core date string helpers.
    /// </summary>
    [XmlAttribute("IncreaseDate")]
    public string IncreaseDateStr
    {
      get { return IncreaseDate.ToKDateString(); }
      set { IncreaseDate = value.ToKDate(); }
    }

    /// <summary>
    /// Base rate adjusted by Discount and Increase taken as percentages of the base.
    /// </summary>
    [XmlIgnore]
    public double Tarif
    {
      // Each product is a double before division by 100, so no integer truncation occurs; for
      // ClassRiskTarif 0.2, Discount 10 and Increase 0 the result is 0.2 - 0.02 + 0 = 0.18.
      get { return ClassRiskTarif - ClassRiskTarif * Discount / 100 + ClassRiskTarif * Increase / 100; }
    }
  }

  /// <summary>
  /// Untyped list of host organization rows with a table-wide first-quarter flag.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4HostOrgTable
  {
    /// <summary>
    /// Not serialized, so after deserialization it reads false until set again.
    /// </summary>
    private bool _isFirstQuarter;
    public Fss4HostOrgTable()
    {
      Rows = new ArrayList();
    }
    [XmlIgnore]
    public bool IsFirstQuarter
    {
      get { return _isFirstQuarter; }
      set
      {
        _isFirstQuarter = value;
        // Cast requires every item of Rows to be a Fss4HostOrgRow, otherwise enumeration throws
        // InvalidCastException; rows added later do not receive the flag unless created by
        // NewHostOrgRow or set by hand.
        Rows.Cast<Fss4HostOrgRow>().ForEach(r => r.IsFirstQuarter = value);
      }
    }
    /// <summary>
    /// Writes each row as a repeated child element with no wrapper element and tells the serializer
    /// the item type of the untyped ArrayList.
    /// </summary>
    [XmlElement(Type = typeof(Fss4HostOrgRow))]
    public ArrayList Rows { get; set; }
    /// <summary>
    /// Factory for COM callers that copies the current flag into the new row; the row is not added
    /// to Rows, so the caller must add it.
    /// </summary>
    public Fss4HostOrgRow NewHostOrgRow()
    {
      return new Fss4HostOrgRow { IsFirstQuarter = IsFirstQuarter };
    }
  }

  /// <summary>
  /// One host organization line with its own taxed and disabled-worker income sums.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4HostOrgRow
  {
    /// <summary>
    /// Not written to XML here, unlike NumberRow in Fss4SkeRow.
    /// </summary>
    [XmlIgnore]
    public int NumberRow { get; set; }
    public Fss4HostOrgRow()
    {
      TaxedIncome = new YearQuarterMonthSum();
      InvIncome = new YearQuarterMonthSum();
    }
    [XmlIgnore]
    public bool IsFirstQuarter
    {
      get { return TaxedIncome.IsFirstQuarter; }
      set
      {
        TaxedIncome.IsFirstQuarter = value;
        InvIncome.IsFirstQuarter = value;
      }
    }
    [XmlAttribute]
    public string FssRegNomHostOrg { get; set; }
    [XmlAttribute]
    public string InnHostOrg { get; set; }
    [XmlAttribute]
    public string OkvedHostOrg { get; set; }
    [XmlAttribute]
    public int CountWorkers { get; set; }
    public YearQuarterMonthSum TaxedIncome { get; set; }
    public YearQuarterMonthSum InvIncome { get; set; }
    [XmlAttribute]
    public double ClassRiskTarif { get; set; }
    /// <summary>
    /// Stored as given rather than derived from ClassRiskTarif, unlike Fss4Basis.Tarif.
    /// </summary>
    [XmlAttribute]
    public double Tarif { get; set; }
  }

  /// <summary>
  /// One payment order, with the date carried through DateStr for XML and COM.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4PaymentOrder
  {
    [ComVisible(false), XmlIgnore]
    public DateTime Date { get; set;}
    [XmlAttribute("Date")]
    public string DateStr { get { return Date.ToKDateString(); } set { Date = value.ToKDate(); } }
    [XmlAttribute]
    public string Number { get; set;}
    [XmlAttribute]
    public double Sum { get; set;}
  }

  /// <summary>
  /// Settlement section that sums charged amounts and covered amounts and derives the closing
  /// balances from their difference.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4TaxCalculation
  {
    /// <summary>
    /// Tolerance for comparing double balances, so that rounding residue below 0.001 does not count
    /// as a debt or an overpayment.
    /// </summary>
    private double _eps = 0.001;
    public Fss4TaxCalculation()
    {
      Tax = new YearQuarterMonthSum();
      Costs = new YearQuarterMonthSum();
      Pays = new YearQuarterMonthSum();
      Orders = new ArrayList();
    }
    [XmlAttribute]
    public bool IsInv { get; set; }
    [XmlIgnore]
    public bool IsFirstQuarter
    {
      get { return Tax.IsFirstQuarter; }
      // Keeps the three period sums in step; Orders are not affected.
      set
      {
        Tax.IsFirstQuarter = value;
        Costs.IsFirstQuarter = value;
        Pays.IsFirstQuarter = value;
      }
    }
    [XmlAttribute]
    public double OrgDebt { get; set; }
    [XmlAttribute]
    public double ReorgDebt { get; set; }
    public YearQuarterMonthSum Tax { get; set; }
    [XmlAttribute]
    public double InspectResultTax { get; set; }
    [XmlAttribute]
    public double NotAcceptedCosts { get; set; }
    [XmlAttribute]
    public double PastPeriodTax { get; set; }
    [XmlAttribute]
    public double ReceivedFromFss { get; set; }
    [XmlAttribute]
    public double SetOffTax { get; set; }
    [XmlIgnore]
    public double TotalTax { get { return OrgDebt + ReorgDebt + Tax.Year + InspectResultTax + NotAcceptedCosts + PastPeriodTax + ReceivedFromFss + SetOffTax; } }
    [XmlAttribute]
    public double ExceedCostsFssDebt { get; set; }
    [XmlAttribute]
    public double OverpayTaxFssDebt { get; set; }
    /// <summary>
    /// Opening amount owed to the organization, split into its two stored parts.
    /// </summary>
    [XmlIgnore]
    public double FssDebt { get { return ExceedCostsFssDebt + OverpayTaxFssDebt; } }
    [XmlAttribute]
    public double FssToReorgDebt { get; set; }
    public YearQuarterMonthSum Costs { get; set; }
    public YearQuarterMonthSum Pays { get; set; }
    [XmlElement(Type = typeof(Fss4PaymentOrder))]
    public ArrayList Orders { get; set; }
    /// <summary>
    /// Returns an empty order that is not added to Orders; the caller adds it.
    /// </summary>
    public Fss4PaymentOrder NewPaymentOrder()
    {
      return new Fss4PaymentOrder();
    }
    [XmlAttribute]
    public double WrittenOffDebt { get; set; }
    /// <summary>
    /// Covered side of the settlement: opening debt owed to the organization, reorganization
    /// transfer, yearly costs and payments, and written-off debt.
    /// </summary>
    [XmlIgnore]
    public double TotalCosts {
        get { return FssDebt + FssToReorgDebt + Costs.Year + Pays.Year + WrittenOffDebt; } }
    [XmlIgnore]
    public double OrgDebtEndPeriod {
      get { return TotalCosts - TotalTax > _eps ? 0 : TotalTax - TotalCosts; } }
    [XmlAttribute]
    public double OrgDebtEndPeriodArrears{ get; set; }
    [XmlIgnore]
    public double FssDebtEndPeriod {
      get { return TotalTax - TotalCosts > _eps ? 0 : TotalCosts - TotalTax; } }
    /// <summary>
    /// Part of the closing amount owed to the organization that comes from overpayment rather than
    /// from excess costs.
    /// </summary>
    [XmlIgnore]
    public double OverpayFssDebtEndPeriod
    {
      get
      {
        // Removes the excess-costs opening debt and yearly costs from TotalCosts, leaving
        // OverpayTaxFssDebt, FssToReorgDebt, Pays.Year and WrittenOffDebt against TotalTax; with
        // OverpayTaxFssDebt 50, Pays.Year 30 and TotalTax 60 it gives 20.
        var overpayFssDebtEndPeriod = TotalCosts - ExceedCostsFssDebt - Costs.Year - TotalTax;
        return overpayFssDebtEndPeriod > _eps ? overpayFssDebtEndPeriod : 0;
      }
    }

    /// <summary>
    /// Remainder of FssDebtEndPeriod after the overpay part; continuing the example with
    /// ExceedCostsFssDebt 100, TotalCosts is 180, FssDebtEndPeriod is 120 and this is 120 - 20 =
    /// 100.
    /// </summary>
    [XmlIgnore]
    public double ExceedCostsFssDebtEndPeriod
    {
      get { return FssDebtEndPeriod - OverpayFssDebtEndPeriod; }
    }
  }

  /// <summary>
  /// Day counts and sums of expenses by kind, with separate figures for part-time staff and other
  /// organizations.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4Costs
  {
    [XmlAttribute]
    public int TravmaDays { get; set; }
    [XmlAttribute]
    public double TravmaSum { get; set; }
    [XmlAttribute]
    public int SovmTravmaDays { get; set; }
    [XmlAttribute]
    public double SovmTravmaSum { get; set; }
    [XmlAttribute]
    public int OtherOrgTravmaDays { get; set; }
    [XmlAttribute]
    public double OtherOrgTravmaSum { get; set; }
    [XmlAttribute]
    public int ProfDays { get; set; }
    [XmlAttribute]
    public double ProfSum { get; set; }
    [XmlAttribute]
    public int SovmProfDays { get; set; }
    [XmlAttribute]
    public double SovmProfSum { get; set; }
    [XmlAttribute]
    public int OtherOrgProfDays { get; set; }
    [XmlAttribute]
    public double OtherOrgProfSum { get; set; }
    [XmlAttribute]
    public int ResortDays { get; set; }
    [XmlAttribute]
    public double ResortSum { get; set; }
    [XmlAttribute]
    public int OtherOrgResortDays { get; set; }
    [XmlAttribute]
    public double OtherOrgResortSum { get; set; }
    [XmlAttribute]
    public double PreventActionSum { get; set; }
    /// <summary>
    /// Adds only the four main sums; the Sovm and OtherOrg sums and UnpaidSum are not part of it.
    /// </summary>
    [XmlIgnore]
    public double TotalSum { get { return TravmaSum + ProfSum + ResortSum + PreventActionSum; } }
    [XmlAttribute]
    public double UnpaidSum { get; set; }
  }

  /// <summary>
  /// Counts of insured cases for the period.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4Injured
  {
    [XmlAttribute]
    public int Accidents { get; set; }
    [XmlAttribute]
    public int DeathCase { get; set; }
    [XmlAttribute]
    public int ProfCase { get; set; }
    /// <summary>
    /// Counts accidents and occupational cases only; DeathCase and TempDisable are not added.
    /// </summary>
    [XmlIgnore]
    public int Total { get { return Accidents + ProfCase; } }
    [XmlAttribute]
    public int TempDisable { get; set; }
  }

  /// <summary>
  /// Plain counters of workplaces and workers, with no derived values.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4AttestRm
  {
    [XmlAttribute]
    public int WorkPlaces { get; set; }
    [XmlAttribute]
    public int AttestTotal { get; set; }
    [XmlAttribute]
    public int AttestThirdClass { get; set; }
    [XmlAttribute]
    public int AttestFourthClass { get; set; }
    [XmlAttribute]
    public int HarmCondWorkers { get; set; }
    [XmlAttribute]
    public int InspectedHarmCondWorkers { get; set; }
  }

  /// <summary>
  /// Untyped list of rows keyed by activity code, with the same flag propagation as
  /// Fss4HostOrgTable.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4Ske
  {
    private bool _isFirstQuarter;
    public Fss4Ske()
    {
      Rows = new ArrayList();
    }
    [XmlIgnore]
    public bool IsFirstQuarter
    {
      get { return _isFirstQuarter; }
      set
      {
        _isFirstQuarter = value;
        // Every item must be a Fss4SkeRow, or the cast throws during enumeration.
        Rows.Cast<Fss4SkeRow>().ForEach(r => r.IsFirstQuarter = value);
      }
    }
    [XmlAttribute]
    public bool IsManyOkved { get; set; }
    [XmlAttribute]
    public bool IsBudjet { get; set; }
    [XmlElement(Type = typeof(Fss4SkeRow))]
    public ArrayList Rows { get; set; }
    public Fss4SkeRow NewSkeRow()
    {
      // Copies the table flag into the new row without adding it to Rows.
      return new Fss4SkeRow{IsFirstQuarter = IsFirstQuarter};
    }
  }

  /// <summary>
  /// One activity code line; unlike the host row its NumberRow is stored in XML, and UntaxedIncome
  /// and Costs are single values rather than period sums.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4SkeRow
  {
    public Fss4SkeRow()
    {
      TaxedIncome = new YearQuarterMonthSum();
      InvIncome = new YearQuarterMonthSum();
    }
    [XmlIgnore]
    public bool IsFirstQuarter
    {
      get { return TaxedIncome.IsFirstQuarter; }
      set
      {
        TaxedIncome.IsFirstQuarter = value;
        InvIncome.IsFirstQuarter = value;
      }
    }
    [XmlAttribute]
    public int NumberRow { get; set; }
    [XmlAttribute]
    public string Okved { get; set; }
    [XmlAttribute]
    public int ClassRisk { get; set; }
    [XmlAttribute]
    public double ClassRiskTarif { get; set; }
    [XmlAttribute]
    public int Discount { get; set; }
    [XmlAttribute]
    public int Increase { get; set; }
    public YearQuarterMonthSum TaxedIncome { get; set; }
    public YearQuarterMonthSum InvIncome { get; set; }
    [XmlAttribute]
    public double UntaxedIncome { get; set; }
    [XmlAttribute]
    public double Costs { get; set; }
  }

  /// <summary>
  /// Supplementary report holding signatories and two nested blocks, both allocated by the
  /// constructor so they are never null on a new instance.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4DopOtchet
  {
    public Fss4DopOtchet()
    {
      Costs = new Fss4DopOtchetCosts();
      Count = new Fss4DopOtchetCount();
    }
    [XmlAttribute]
    public string FioGlavBuh { get; set; }
    [XmlAttribute]
    public string FioRuk { get; set; }
    [XmlAttribute]
    public string FioIspolnitel { get; set; }
    [XmlAttribute]
    public string PhoneIspolnitel { get; set; }
    public Fss4DopOtchetCosts Costs { get; set; }
    public Fss4DopOtchetCount Count { get; set; }
  }

  /// <summary>
  /// Plan and actual amounts for twelve kinds of spending, each kind stored as a Plan and Fact
  /// pair.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4DopOtchetCosts
  {
    [XmlAttribute]
    public double EstimatePlan { get; set; }
    [XmlAttribute]
    public double EstimateFact { get; set; }
    [XmlAttribute]
    public double EventsPlan { get; set; }
    [XmlAttribute]
    public double EventsFact { get; set; }
    [XmlAttribute]
    public double TrainingPlan { get; set; }
    [XmlAttribute]
    public double TrainingFact { get; set; }
    [XmlAttribute]
    public double OverallsPlan { get; set; }
    [XmlAttribute]
    public double OverallsFact { get; set; }
    [XmlAttribute]
    public double ResortPlan { get; set; }
    [XmlAttribute]
    public double ResortFact { get; set; }
    [XmlAttribute]
    public double InspectionPlan { get; set; }
    [XmlAttribute]
    public double InspectionFact { get; set; }
    [XmlAttribute]
    public double FoodPlan { get; set; }
    [XmlAttribute]
    public double FoodFact { get; set; }
    [XmlAttribute]
    public double AlcotesterPlan { get; set; }
    [XmlAttribute]
    public double AlcotesterFact { get; set; }
    [XmlAttribute]
    public double TachographPlan { get; set; }
    [XmlAttribute]
    public double TachographFact { get; set; }
    [XmlAttribute]
    public double FirstaidkitPlan { get; set; }
    [XmlAttribute]
    public double FirstaidkitFact { get; set; }
    [XmlAttribute]
    public double UndergroundPlan { get; set; }
    [XmlAttribute]
    public double UndergroundFact { get; set; }
    [XmlAttribute]
    public double MountainPlan { get; set; }
    [XmlAttribute]
    public double MountainFact { get; set; }
    /// <summary>
    /// Adds all twelve Plan values; a new spending kind must be added here and to TotalFact to be
    /// counted.
    /// </summary>
    [XmlIgnore]
    public double TotalPlan { get {
      return EstimatePlan + EventsPlan + TrainingPlan +
      OverallsPlan + ResortPlan + InspectionPlan + FoodPlan +
      AlcotesterPlan + TachographPlan + FirstaidkitPlan +
      UndergroundPlan + MountainPlan; } }
    [XmlIgnore]
    public double TotalFact { get {
      return EstimateFact + EventsFact + TrainingFact +
      OverallsFact + ResortFact + InspectionFact + FoodFact +
      AlcotesterFact + TachographFact + FirstaidkitFact +
      UndergroundFact + MountainFact; } }
  }

  /// <summary>
  /// Headcounts matching the spending kinds of Fss4DopOtchetCosts, with no derived totals.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4DopOtchetCount
  {
    [XmlAttribute]
    public int InsuredTotal { get; set; }
    [XmlAttribute]
    public int HarmfulWorkPlaces { get; set; }
    [XmlAttribute]
    public int EstimateTotal { get; set; }
    [XmlAttribute]
    public int EstimateDone { get; set; }
    [XmlAttribute]
    public int HarmfulTotal { get; set; }
    [XmlAttribute]
    public int HarmfulAlignment { get; set; }
    [XmlAttribute]
    public int Trainging { get; set; }
    [XmlAttribute]
    public int OverallsTotal { get; set; }
    [XmlAttribute]
    public int InsuredOverallsTotal { get; set; }
    [XmlAttribute]
    public int InsuredOverallsDisease { get; set; }
    [XmlAttribute]
    public int InsuredOverallsTravma { get; set; }
    [XmlAttribute]
    public int ResortTotal { get; set; }
    [XmlAttribute]
    public int ResortDisease { get; set; }
    [XmlAttribute]
    public int InspectionTotal { get; set; }
    [XmlAttribute]
    public int InspectionDone { get; set; }
    [XmlAttribute]
    public int InsuredFood { get; set; }
    [XmlAttribute]
    public int Alcotester { get; set; }
    [XmlAttribute]
    public int Tachograph { get; set; }
    [XmlAttribute]
    public int FirstAidKit { get; set; }
    [XmlAttribute]
    public int Underground { get; set; }
    [XmlAttribute]
    public int Mountain { get; set; }
  }

  /// <summary>
  /// Title page data; the Description texts give each field's label and can be read through the
  /// component model.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class Fss4TitleData
  {
    /// <summary>
    /// Equals the default of BudgetCode, so a new instance starts with no funding source set.
    /// </summary>
    public const int BudgetCodeNone = 0;
    [XmlAttribute]
    public string INN {get; set;}
    [XmlAttribute]
    public string KPP {get; set;}
    [XmlAttribute, Description("Регистрационный номер страхователя")]
    public string RegistNum {get; set;}
    [XmlAttribute, Description("Код подчиненности")]
    public string SubordinationCode {get; set;}
    [XmlAttribute, Description("Номер корректировки")]
    public int CorrNum { get; set; }
    [XmlAttribute]
    public int Year { get; set; }
    [XmlAttribute]
    public int Quarter {get; set; }
    [XmlAttribute, Description("Код периода")]
    public int CodPeriod {get; set;}
    [XmlAttribute, Description("Номер обращения за выделением средств на выплату страхового обеспечения)")]
    public int NumberSubsidy { get; set; }
    [XmlAttribute, Description("Прекращение деятельности")]
    public bool WorkingFinish {get; set;}
    [XmlAttribute, Description("Полное наименование организации")]
    public string Organization {get; set;}
    [XmlAttribute, Description("ОГРН (ОГРНИП)")]
    public string OGRN { get; set; }
    [XmlAttribute, Description("ОКВЭД")]
    public string Okved { get; set; }
    [XmlAttribute, Description("Номер контактного телефона")]
    public string PhoneNumber { get; set; }
    [XmlAttribute, Description("Источник финансирования бюджетной организации")]
    public int BudgetCode { get; set; }
    [XmlAttribute]
    public string Address { get; set; }
    [XmlAttribute, Description("Среднесписочная численность работников")]
    public int Ssch { get; set; }
    [XmlAttribute, Description("Численность работающих инвалидов")]
    public int ChEmployeesInvalid { get; set; }
    [XmlAttribute, Description("Численность работников, занятых на работах с вредными и (или) опасными производственными факторами")]
    public int ChEmployeesHarmful { get; set; }
    /// <summary>
    /// Stored in XML as the enum member name; the default is NotDefined.
    /// </summary>
    [XmlAttribute, Description("Страхователь/Представитель/Правопреемник")]
    public InsurantTypes InsurantRepresentAssignee {get; set;}
    [XmlAttribute, Description("ФИО плательщика")]
    public string Fio {get; set;}
    [XmlAttribute, Description("Наименование документа, подтверждающего полномочия представителя")]
    public string RepresentativeDoc { get; set; }
    [XmlAttribute, Description("ФИО Главного бухгалтера")]
    public string FioGlavBuh { get; set; }
    [XmlAttribute, Description("ФИО Руководителя")]
    public string FioRuk { get; set; }
    [XmlAttribute, Description("ФИО Исполнителя")]
    public string FioIspolnitel { get; set; }
    [XmlAttribute, Description("Телефон Исполнителя")]
    public string PhoneIspolnitel { get; set; }
  }

  /// <summary>
  /// NotDefined is the zero value, so it is what an unset field or a missing XML attribute yields.
  /// </summary>
  public enum InsurantTypes
  {
    NotDefined,
    Insurant,
    RepresentativeInsurant,
    Assignee
  }

  public enum Fss4Fld
  {
    C_FIO,EDAT,ENDKVL,FNAME1,FNAME2,FFIRST,ABDAT,AEDAT,POL
  }
}
