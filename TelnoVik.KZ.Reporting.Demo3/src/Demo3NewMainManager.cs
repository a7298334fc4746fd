/*
 * Wires the Demo3 report into the shared manager framework. The main manager supplies a private
 * factory that builds the key helper, table manager, business manager, manager and person-data
 * helper, and both manager classes are exposed to COM through late-bound dispatch interfaces.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Demo3
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Demo3NewMainManager : MainManagerBase<int,
		Demo3NewPersonData, Demo3NewPersSummary, Demo3NewReportData,
		TableManagerBase<int>, Demo3NewBusinessManager, Demo3NewManager>
	{
		public Demo3NewMainManager(ManagersCommon managersCommon) : base(managersCommon)
		{
		}

		/// <summary>
		/// Each method creates a new instance on every call; nothing is cached.
		/// </summary>
		private class ObjFactory : IObjectsFactory
		{
			public IKeysHelper<int> CreateKeysHelper(IPrnTable table)
			{
				// Ignores the table argument and always builds the helper with "C_FIO".
				return new KeysHelperTN("C_FIO");
			}

			public TableManagerBase<int> CreateTableManager(ReportCommon repCommon, IKeysHelper<int> keysHelper)
			{
				return new TableManagerBase<int>(repCommon, keysHelper);
			}

			public Demo3NewBusinessManager CreateBusinessManager(ManagersCommon mgrsCommon, ReportCommon repCommon)
			{
				return new Demo3NewBusinessManager(mgrsCommon, repCommon);
			}

			public Demo3NewManager CreateManager(TableManagerBase<int> tableMgr, Demo3NewBusinessManager businessMgr,
				ManagerBase<int, Demo3NewPersonData, Demo3NewPersSummary, Demo3NewReportData, TableManagerBase<int>,
					Demo3NewBusinessManager>.IObjectsFactory objFactory)
			{
				return new Demo3NewManager(tableMgr, businessMgr, objFactory);
			}

			public IPersDataHelper<int, Demo3NewPersonData> CreatePersDataHelper()
			{
				return new PersDataWithTNHelper<Demo3NewPersonData>();
			}

			/// <summary>
			/// Merging reports is not supported here: any call throws NotSupportedException.
			/// </summary>
			public IMergeReportPersIdsHelper<int> CreateMergeReportPersIdsHelper(int mergeId)
			{
				throw new NotSupportedException();
			}
		}
		protected override IObjectsFactory CreateObjectsFactory()
		{
			return new ObjFactory();
		}
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Demo3NewManager : ManagerBase<
		int, Demo3NewPersonData, Demo3NewPersSummary, Demo3NewReportData, TableManagerBase<int>, Demo3NewBusinessManager>
	{
		public Demo3NewManager(TableManagerBase<int> tableMgr,
			Demo3NewBusinessManager businessMgr,
			ManagerBase<int, Demo3NewPersonData, Demo3NewPersSummary, Demo3NewReportData, TableManagerBase<int>,
				Demo3NewBusinessManager
				>.IObjectsFactory objectsFactory)
			: base(tableMgr, businessMgr, objectsFactory, ManagerStoresPersonData.Object, "Demo3NewFullData")
		{
		}
	}
}
