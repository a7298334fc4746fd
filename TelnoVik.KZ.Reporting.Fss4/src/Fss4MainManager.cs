using System;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// Exposed to COM with late-bound dispatch so the host framework can drive it; the generic
    /// arguments fix the person key as an int personnel number.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Fss4MainManager : MainManagerBase<int, Fss4PersonData, EmptyPersonsSummary, Fss4ReportData, TableManagerBase<int>, Fss4BusinessManager, Fss4Manager>
    {
        #region Factory

        /// <summary>
        /// Supplies the concrete parts the base manager assembles; each call returns a new
        /// instance, none are cached.
        /// </summary>
        private class ObjFactory : IObjectsFactory
        {
            public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
            {
                // Keys people by the "C_FIO" column, the same field Fss4PersonData.Tn reads and
                // writes; the two must stay in step.
                return new KeysHelperTN("C_FIO");
            }

            public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
            {
                return new TableManagerBase<int>(repCommon, keysHelper);
            }

            public Fss4BusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon)
            {
                return new Fss4BusinessManager(mgrsCommon, repCommon);
            }

            public Fss4Manager CreateManager(TableManagerBase<int> tableMgr, Fss4BusinessManager businessMgr, ManagerBase<int, Fss4PersonData, EmptyPersonsSummary, Fss4ReportData, TableManagerBase<int>, Fss4BusinessManager>.IObjectsFactory objFactory)
            {
                return new Fss4Manager(tableMgr, businessMgr, objFactory);
            }

            public IPersDataHelper<int, Fss4PersonData> CreatePersDataHelper()
            {
                return new PersDataWithTNHelper<Fss4PersonData>();
            }

            public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
            {
                // Merging reports is not offered for this report; any merge path reaching here
                // throws.
                throw new NotSupportedException();
            }
        }

        #endregion

        public Fss4MainManager(ManagersCommon managersCommon) : base(managersCommon)
        {
        }

        /// <summary>
        /// Called by the base class to obtain the factory; returns a fresh factory each time.
        /// </summary>
        protected override IObjectsFactory CreateObjectsFactory()
        {
            return new ObjFactory();
        }
    }
}
