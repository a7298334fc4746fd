/*
 * COM-visible manager for the 2019 АДВ-1 report, adding no members of its own. Its constructor
 * forwards the collaborators to ManagerBase, choosing ManagerStoresPersonData.ReportData and the
 * "Adv1v2019FullData" name.
 */
namespace TelnoVik.KZ.Reporting.Adv.Adv1
{
    using System.Runtime.InteropServices;
    using TelnoVik.KZ.Core.Reporting;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Adv1v2019Manager :
        ManagerBase<int, Adv1v2019PersonData, EmptyPersonsSummary, Common.AdvReportData, TableManagerBase<int>, Adv1v2019BusinessManager>
    {
        public Adv1v2019Manager(
            TableManagerBase<int> tableMgr,
            Adv1v2019BusinessManager businessMgr,
            IObjectsFactory objectsFactory)
            : base(tableMgr, businessMgr, objectsFactory, ManagerStoresPersonData.ReportData, "Adv1v2019FullData")
        {
        }
    }
}
