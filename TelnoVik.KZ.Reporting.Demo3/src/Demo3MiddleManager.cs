/*
 * Ties the table and business managers for Demo3 into ManagerBase. It stores person data by
 * reference under the name "Demo3MiddleFullData" and adds no behaviour of its own.
 */
namespace TelnoVik.KZ.Reporting.Demo3
{
    using System.Runtime.InteropServices;

    using TelnoVik.KZ.Core.Reporting;
    using TelnoVik.KZ.Reporting.Demo3;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3MiddleManager :
        ManagerBase
            <int, Demo3MiddlePersonData, EmptyPersonsSummary, Demo3MiddleReportData, TableManagerBase<int>,
                Demo3MiddleBusinessManager>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Passes ManagerStoresPersonData.ReferenceStorage and the storage name
        /// "Demo3MiddleFullData" through to the base constructor.
        /// </summary>
        public Demo3MiddleManager(
            TableManagerBase<int> tableMgr, Demo3MiddleBusinessManager businessMgr,
            IObjectsFactory objectsFactory)
            : base(
                tableMgr, businessMgr, objectsFactory, ManagerStoresPersonData.ReferenceStorage,
                "Demo3MiddleFullData")
        {
        }

        #endregion
    }
}
