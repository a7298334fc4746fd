using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>A report's own rules: how a person is formed and accepted, the report data, the file and the print.</summary>
    public abstract class BusinessManagerBase<TKey, TPersonData, TPersonsSummary, TReportData>
        where TPersonData : IPersonData
        where TPersonsSummary : IPersonsSummary
        where TReportData : IReportData
    {
        protected BusinessManagerBase(ManagersCommon managersCommon, ReportCommon reportCommon)
        {
            ManagersCommon = managersCommon;
            ReportCommon = reportCommon;
        }

        public ManagersCommon ManagersCommon { get; private set; }
        public ReportCommon ReportCommon { get; private set; }
        public TReportData ReportData { get; set; }
        /// <summary>The report's persons, handed in by its manager.</summary>
        public IPersonsAccessor<TPersonData> PersonsAccessor { get; set; }

        /// <summary>The person of the personal account selected in the host.</summary>
        public abstract TPersonData CreatePersonData();
        public abstract bool ShouldAcceptPersonData(TPersonData data);
        public abstract TReportData GenerateReportData();
        public abstract void UpdateReportDataFromRef(TReportData data);
        /// <summary>Writes the electronic files and returns their names.</summary>
        public abstract string[] GenerateFuf(string path, string strNumPack);
        public abstract void PrintReport(object partData, IEnumerable<TPersonData> persons, int personsCount);

        public virtual void AddPersonToSummary(TPersonData data)
        {
        }

        public virtual void SubtractPersonFromSummary(TPersonData data)
        {
        }
    }

    /// <summary>A report that keeps a summary of its persons, following every add and removal.</summary>
    public abstract class BusinessManagerWithSummaryBase<TKey, TPersonData, TPersonsSummary, TReportData>
        : BusinessManagerBase<TKey, TPersonData, TPersonsSummary, TReportData>
        where TPersonData : IPersonData
        where TPersonsSummary : IPersonsSummary
        where TReportData : IReportData
    {
        private TPersonsSummary _personsSummary;
        private bool _hasSummary;

        protected BusinessManagerWithSummaryBase(ManagersCommon managersCommon, ReportCommon reportCommon)
            : base(managersCommon, reportCommon)
        {
        }

        public TPersonsSummary PersonsSummary
        {
            get
            {
                if (!_hasSummary)
                {
                    _personsSummary = CreatePersonsSummary();
                    _hasSummary = true;
                }
                return _personsSummary;
            }
        }

        protected abstract TPersonsSummary CreatePersonsSummary();

        public abstract override void AddPersonToSummary(TPersonData data);

        public abstract override void SubtractPersonFromSummary(TPersonData data);
    }
}
