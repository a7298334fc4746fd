/*
 * Older Demo3 manager that only configures ManagerBase: it passes the table manager, business
 * manager and factory through, picks StorePersonsSummary as the storage mode, and names its data
 * "Demo3OldFullData".
 */
using TelnoVik.KZ.Core.Reporting;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Demo3
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3OldManager : ManagerBase<int, Demo3OldPersonData, EmptyPersonsSummary, Demo3OldFakeReportData,
                                            TableManagerBase<int>, Demo3OldBusinessManager>
    {
        public Demo3OldManager(TableManagerBase<int> tableMgr, Demo3OldBusinessManager businessMgr,
                               IObjectsFactory objectsFactory)
            : base(tableMgr, businessMgr, objectsFactory, ManagerStoresPersonData.StorePersonsSummary,
                   "Demo3OldFullData")
        {
        }
    }
}
