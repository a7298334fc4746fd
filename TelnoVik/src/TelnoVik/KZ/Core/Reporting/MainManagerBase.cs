/*
 * Builds a report's manager from a factory that the derived report supplies. CreateManager gets
 * the factory and creates the key helper from the report's table. It then creates the table
 * manager from the report data and that helper, and the business manager from the host services
 * and report data. Last it creates the manager from both managers and the same factory, whose
 * interface extends the manager's own factory interface so the manager can keep using it.
 */
using System.Runtime.InteropServices;
using usefulLib;

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>A report's start: the host creates it with its services and asks it for the report's manager.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public abstract class MainManagerBase<TKey, TPersonData, TPersonsSummary, TReportData, TTableManager, TBusinessManager, TManager>
        where TPersonData : IPersonData
        where TPersonsSummary : IPersonsSummary
        where TReportData : IReportData
        where TTableManager : TableManagerBase<TKey>
        where TBusinessManager : BusinessManagerBase<TKey, TPersonData, TPersonsSummary, TReportData>
        where TManager : ManagerBase<TKey, TPersonData, TPersonsSummary, TReportData, TTableManager, TBusinessManager>
    {
        public interface IObjectsFactory
            : ManagerBase<TKey, TPersonData, TPersonsSummary, TReportData, TTableManager, TBusinessManager>.IObjectsFactory
        {
            IKeysHelper<TKey> CreateKeysHelper(IPrnTable table);
            TTableManager CreateTableManager(ReportCommon repCommon, IKeysHelper<TKey> keysHelper);
            TBusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon);
            TManager CreateManager(TTableManager tableMgr, TBusinessManager businessMgr,
                ManagerBase<TKey, TPersonData, TPersonsSummary, TReportData, TTableManager, TBusinessManager>.IObjectsFactory objFactory);
        }

        protected MainManagerBase(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; private set; }

        protected abstract IObjectsFactory CreateObjectsFactory();

        /// <summary>
        /// Each call creates a new factory and a new set of objects, so managers from two calls
        /// share only what they were given, such as ManagersCommon.
        /// </summary>
        public TManager CreateManager(ReportCommon reportCommon)
        {
            var factory = CreateObjectsFactory();
            // The key helper is created first because the table manager takes it.
            var keysHelper = factory.CreateKeysHelper(reportCommon.Table);
            var tableMgr = factory.CreateTableManager(reportCommon, keysHelper);
            var businessMgr = factory.CreateBusinessManager(ManagersCommon, reportCommon);
            return factory.CreateManager(tableMgr, businessMgr, factory);
        }
    }
}
