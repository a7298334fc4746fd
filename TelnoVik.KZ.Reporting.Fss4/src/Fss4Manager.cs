using TelnoVik.KZ.Core.Reporting;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Fss4
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Fss4Manager : ManagerBase<int, Fss4PersonData, EmptyPersonsSummary, Fss4ReportData,
                                              TableManagerBase<int>, Fss4BusinessManager>
    {
        /// <summary>
        /// Person data is kept inside the manager; "Fss4FullData" is the name passed to the base
        /// for the full data set.
        /// </summary>
        public Fss4Manager(TableManagerBase<int> tableMgr, Fss4BusinessManager businessMgr, IObjectsFactory objFactory)
            : base(tableMgr, businessMgr, objFactory, ManagerStoresPersonData.Inner, "Fss4FullData")
        {
        }

    }
}
