/*
 * Plugs the older Demo3 report into the generic main-manager framework, using int keys,
 * Demo3OldPersonData persons, an empty summary and Demo3OldFakeReportData. The nested factory
 * supplies the parts the base class assembles: a keys helper, a plain table manager, the Demo3
 * business manager and manager, and a TN-based person-data helper. Merge reports are not
 * supported.
 */
using TelnoVik.KZ.Core.Reporting;
using System;
using usefulLib;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Demo3
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3OldMainManager : MainManagerBase<int, Demo3OldPersonData, EmptyPersonsSummary, Demo3OldFakeReportData,
                                                TableManagerBase<int>, Demo3OldBusinessManager, Demo3OldManager>
    {
        public Demo3OldMainManager(ManagersCommon managersCommon)
            : base(managersCommon)
        {
        }

        protected override
            MainManagerBase<int, Demo3OldPersonData, EmptyPersonsSummary, Demo3OldFakeReportData,
            TableManagerBase<int>, Demo3OldBusinessManager, Demo3OldManager>.IObjectsFactory
            CreateObjectsFactory()
        {
            return new ObjFactory();
        }

        private class ObjFactory : IObjectsFactory
        {
            #region IObjectsFactory Members

            /// <summary>
            /// The table argument is ignored. Keys always come from the C_FIO column, the same
            /// field Demo3OldPersonData.Tn reads and writes.
            /// </summary>
            public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
            {
                return new KeysHelperTN("C_FIO");
            }

            public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
            {
                return new TableManagerBase<int>(repCommon, keysHelper);
            }

            public Demo3OldBusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon)
            {
                return new Demo3OldBusinessManager(mgrsCommon, repCommon);
            }

            /// <summary>
            /// The manager receives the same factory that built it.
            /// </summary>
            public Demo3OldManager CreateManager(TableManagerBase<int> tableMgr,
                                                 Demo3OldBusinessManager businessMgr,
                                                 ManagerBase<int, Demo3OldPersonData, EmptyPersonsSummary,
                                                     Demo3OldFakeReportData, TableManagerBase<int>,
                                                     Demo3OldBusinessManager>.IObjectsFactory objFactory)
            {
                return new Demo3OldManager(tableMgr, businessMgr, objFactory);
            }

            public IPersDataHelper<int, Demo3OldPersonData> CreatePersDataHelper()
            {
                return new PersDataWithTNHelper<Demo3OldPersonData>();
            }

            /// <summary>
            /// Throws for every merge id, so any merge path on this report fails.
            /// </summary>
            public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
            {
                throw new NotSupportedException();
            }

            #endregion
        }
    }
}
