/*
 * Declares the COM-visible top-level manager for the 2019 АДВ-1 report. Its generic arguments fix
 * the key as an int personnel number, the summary as empty, and the table, business and manager
 * types. The nested ObjFactory creates each collaborator the base class is parameterised with, so
 * the key helper, table manager, business manager, manager and helpers are all chosen in one
 * place.
 */
namespace TelnoVik.KZ.Reporting.Adv.Adv1
{
    using System.Runtime.InteropServices;
    using TelnoVik.KZ.Core.Reporting;
    using usefulLib;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Adv1v2019MainManager : MainManagerBase<
        int,
        Adv1v2019PersonData,
        EmptyPersonsSummary,
        Common.AdvReportData,
        TableManagerBase<int>,
        Adv1v2019BusinessManager,
        Adv1v2019Manager>
    {
        public Adv1v2019MainManager(ManagersCommon managersCommon)
            : base(managersCommon)
        {
        }

        protected override IObjectsFactory CreateObjectsFactory()
        {
            return new ObjFactory();
        }

        #region Nested Type: ObjFactory

        /// <summary>
        /// Implements IObjectsFactory, and each method returns a new instance on every call.
        /// </summary>
        private class ObjFactory : IObjectsFactory
        {
            #region IObjectsFactory

            public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
            {
                // The table argument is ignored, and keys are always personnel numbers built with
                // the "C_FIO" argument.
                return new KeysHelperTN("C_FIO");
            }

            public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
            {
                return new TableManagerBase<int>(repCommon, keysHelper);
            }

            public Adv1v2019BusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon)
            {
                return new Adv1v2019BusinessManager(mgrsCommon, repCommon);
            }

            public Adv1v2019Manager CreateManager(
                TableManagerBase<int> tableMgr,
                Adv1v2019BusinessManager businessMgr,
                ManagerBase<int, Adv1v2019PersonData, EmptyPersonsSummary, Common.AdvReportData, TableManagerBase<int>, Adv1v2019BusinessManager>.
                    IObjectsFactory objFactory)
            {
                // The manager is given the table and business managers together with the factory
                // it came from.
                return new Adv1v2019Manager(tableMgr, businessMgr, objFactory);
            }

            public IPersDataHelper<int, Adv1v2019PersonData> CreatePersDataHelper()
            {
                return new PersDataWithTNHelper<Adv1v2019PersonData>();
            }

            public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
            {
                // A new helper is created for each merge id passed in.
                return new MergeReportTnsHelper(mergeId);
            }

            #endregion
        }

        #endregion
    }
}
