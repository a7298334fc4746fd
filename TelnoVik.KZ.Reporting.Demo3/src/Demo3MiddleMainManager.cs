/*
 * Wires the Demo3 report into the generic main-manager framework. A private factory supplies the
 * concrete pieces: a TN keys helper over the "C_FIO" column, a plain table manager,
 * Demo3MiddleBusinessManager, Demo3MiddleManager and a TN-based person-data helper. Merging
 * reports is not supported.
 */
namespace TelnoVik.KZ.Reporting.Demo3
{
    using System;
    using System.Runtime.InteropServices;

    using TelnoVik.KZ.Core.Reporting;

    using usefulLib;

    /// <summary>
    /// COM-visible with an AutoDispatch class interface, so late-bound COM clients can create and
    /// call it.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3MiddleMainManager :
        MainManagerBase
            <
                int, Demo3MiddlePersonData, EmptyPersonsSummary, Demo3MiddleReportData, TableManagerBase<int>,
                Demo3MiddleBusinessManager, Demo3MiddleManager>
    {
        #region Constructors and Destructors

        public Demo3MiddleMainManager(ManagersCommon managersCommon)
            : base(managersCommon)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base class asks this override for the factory that produces the other managers.
        /// </summary>
        protected override IObjectsFactory CreateObjectsFactory()
        {
            return new ObjFactory();
        }

        #endregion

        private class ObjFactory : IObjectsFactory
        {
            #region Public Methods and Operators

            public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
            {
                // Person keys are read from the "C_FIO" column, the same field name
                // Demo3MiddlePersonData uses for Tn.
                return new KeysHelperTN("C_FIO");
            }

            public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
            {
                return new TableManagerBase<int>(repCommon, keysHelper);
            }

            public Demo3MiddleBusinessManager CreateBusinessManager(
                ManagersCommon mgrsCommon, ReportCommon repCommon)
            {
                return new Demo3MiddleBusinessManager(mgrsCommon, repCommon);
            }

            public Demo3MiddleManager CreateManager(
                TableManagerBase<int> tableMgr, Demo3MiddleBusinessManager businessMgr,
                ManagerBase
                    <int, Demo3MiddlePersonData, EmptyPersonsSummary, Demo3MiddleReportData, TableManagerBase<int>,
                        Demo3MiddleBusinessManager>.IObjectsFactory objFactory)
            {
                return new Demo3MiddleManager(tableMgr, businessMgr, objFactory);
            }

            public IPersDataHelper<int, Demo3MiddlePersonData> CreatePersDataHelper()
            {
                // Person data is handled through the helper for records that implement
                // IPersonDataWithTN.
                return new PersDataWithTNHelper
                       <Demo3MiddlePersonData>();
            }

            public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
            {
                // Any request for a merge helper throws NotSupportedException, whatever mergeId
                // is.
                throw new NotSupportedException();
            }

            #endregion
        }
    }
}
