/*
 * Wires the ADV-2 report into the generic manager framework, with personnel numbers (int) as
 * record keys. Adv2v2019MainManager supplies a private factory that the base class uses to create
 * the keys helper, table manager, business manager, per-report manager and the helpers for person
 * data and merged reports. Adv2v2019Manager only passes its parts and fixed settings to
 * ManagerBase. Neither class adds behaviour of its own beyond this construction.
 */
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Reporting.Adv.Common;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Adv.Adv2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Adv2v2019MainManager : MainManagerBase<int, Adv2v2019PersonData, EmptyPersonsSummary, AdvReportData, TableManagerBase<int>, Adv2v2019BusinessManager, Adv2v2019Manager>
    {
        public Adv2v2019MainManager(ManagersCommon managersCommon) : base(managersCommon)
        {
        }

        /// <summary>
        /// Each call returns a new factory that holds no state.
        /// </summary>
        protected override IObjectsFactory CreateObjectsFactory()
        {
            return new ObjFactory();
        }

        private class ObjFactory : IObjectsFactory
        {
            /// <summary>
            /// The table argument is ignored; keys are always built around the "C_FIO" column name.
            /// </summary>
            public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
            {
                return new KeysHelperTN("C_FIO");
            }

            /// <summary>
            /// The plain base table manager is used, with no ADV-2 specific subclass.
            /// </summary>
            public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
            {
                return new TableManagerBase<int>(repCommon, keysHelper);
            }

            public Adv2v2019BusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon)
            {
                return new Adv2v2019BusinessManager(mgrsCommon, repCommon);
            }

            public Adv2v2019Manager CreateManager(TableManagerBase<int> tableMgr, Adv2v2019BusinessManager businessMgr, ManagerBase<int, Adv2v2019PersonData, EmptyPersonsSummary, AdvReportData, TableManagerBase<int>, Adv2v2019BusinessManager>.IObjectsFactory objFactory)
            {
                return new Adv2v2019Manager(tableMgr, businessMgr, objFactory);
            }

            /// <summary>
            /// Person data is handled by the helper for records keyed by personnel number, matching
            /// the Tn check in Adv2v2019BusinessManager.
            /// </summary>
            public IPersDataHelper<int, Adv2v2019PersonData> CreatePersDataHelper()
            {
                return new PersDataWithTNHelper<Adv2v2019PersonData>();
            }

            /// <summary>
            /// The merge id is passed through unchanged to the helper.
            /// </summary>
            public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
            {
                return new MergeReportTnsHelper(mergeId);
            }
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Adv2v2019Manager : ManagerBase<int, Adv2v2019PersonData, EmptyPersonsSummary, AdvReportData, TableManagerBase<int>, Adv2v2019BusinessManager>
    {
        /// <summary>
        /// Passes ManagerStoresPersonData.OnlyCurrent and the name "Adv2v2019FullData" to the base
        /// constructor; both are fixed for this report.
        /// </summary>
        public Adv2v2019Manager(TableManagerBase<int> tableMgr, Adv2v2019BusinessManager businessMgr, IObjectsFactory objectsFactory)
            : base(tableMgr, businessMgr, objectsFactory, ManagerStoresPersonData.OnlyCurrent, "Adv2v2019FullData")
        {
        }
    }
}
