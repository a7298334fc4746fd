/*
 * Wires the ЗППВ report into the generic manager framework as COM-visible classes. ZppvMainManager
 * returns ObjFactory, whose methods create the int-keyed table manager, the ZppvBusinessManager
 * and the ZppvManager. They also create the Tn-based person and merge helpers. ZppvManager passes
 * its storage mode and data name to its base.
 */
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;

namespace TelnoVik.KZ.Reporting.PF.Zppv
{
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class ZppvMainManager : MainManagerBase<int, ZppvPersonData, EmptyPersonsSummary, ZppvReportData,
		TableManagerBase<int>, ZppvBusinessManager, ZppvManager>
	{
		public ZppvMainManager(ManagersCommon managersCommon)
			: base(managersCommon)
		{
		}

		protected override IObjectsFactory CreateObjectsFactory()
		{
			return new ObjFactory();
		}

		private class ObjFactory : IObjectsFactory
		{
			public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
			{
				// Person keys are always read from the C_FIO column; the table argument is not
				// consulted.
				return new KeysHelperTN("C_FIO");
			}

			public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
			{
				return new TableManagerBase<int>(repCommon, keysHelper);
			}

			public ZppvBusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon)
			{
				return new ZppvBusinessManager(mgrsCommon, repCommon);
			}

			public ZppvManager CreateManager(TableManagerBase<int> tableMgr, ZppvBusinessManager businessMgr,
				ManagerBase<int, ZppvPersonData, EmptyPersonsSummary, ZppvReportData, TableManagerBase<int>, ZppvBusinessManager>.IObjectsFactory
					objFactory)
			{
				return new ZppvManager(tableMgr, businessMgr, objFactory);
			}

			public IPersDataHelper<int, ZppvPersonData> CreatePersDataHelper()
			{
				// The person helper and the merge helper are both Tn-based, which matches the int
				// key and IPersonDataWithTN.
				return new PersDataWithTNHelper<ZppvPersonData>();
			}

			public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
			{
				return new MergeReportTnsHelper(mergeId);
			}
		}
	}

	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class ZppvManager : ManagerBase<int, ZppvPersonData, EmptyPersonsSummary, ZppvReportData, TableManagerBase<int>, ZppvBusinessManager>
	{
		public ZppvManager(TableManagerBase<int> tableMgr, ZppvBusinessManager businessMgr,
			IObjectsFactory objectsFactory)
			: base(tableMgr, businessMgr, objectsFactory, ManagerStoresPersonData.FileOnly, "ZppvFullData")
		{
		}
	}
}
