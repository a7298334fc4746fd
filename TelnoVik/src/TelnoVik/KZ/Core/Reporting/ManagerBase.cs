using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>
    /// What the host drives: the report's persons, kept in key order, with the summary and the
    /// host's table following every add and removal, and the report data, file and print.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ManagerBase<TKey, TPersonData, TPersonsSummary, TReportData, TTableManager, TBusinessManager>
        : IPersonsAccessor<TPersonData>
        where TPersonData : IPersonData
        where TPersonsSummary : IPersonsSummary
        where TReportData : IReportData
        where TTableManager : TableManagerBase<TKey>
        where TBusinessManager : BusinessManagerBase<TKey, TPersonData, TPersonsSummary, TReportData>
    {
        public interface IObjectsFactory
        {
            IPersDataHelper<TKey, TPersonData> CreatePersDataHelper();
            IMergeReportPersIdsHelper<TKey> CreateMergeReportPersIdsHelper(int mergeId);
        }

        private readonly TTableManager _tableMgr;
        private readonly TBusinessManager _businessMgr;
        private readonly IObjectsFactory _objectsFactory;
        private readonly IPersDataHelper<TKey, TPersonData> _persDataHelper;
        private readonly SortedDictionary<TKey, TPersonData> _persons = new SortedDictionary<TKey, TPersonData>();

        public ManagerBase(TTableManager tableMgr, TBusinessManager businessMgr, IObjectsFactory objectsFactory,
            ManagerStoresPersonData storesPersonData, string fullDataName)
        {
            _tableMgr = tableMgr;
            _businessMgr = businessMgr;
            _objectsFactory = objectsFactory;
            _persDataHelper = objectsFactory.CreatePersDataHelper();
            StoresPersonData = storesPersonData;
            FullDataName = fullDataName;
            businessMgr.PersonsAccessor = this;
        }

        public ManagerStoresPersonData StoresPersonData { get; private set; }
        /// <summary>The name the host saves the report's data under.</summary>
        public string FullDataName { get; private set; }

        public int PersonsCount
        {
            get { return _persons.Count; }
        }

        public TReportData ReportData
        {
            get { return _businessMgr.ReportData; }
            set { _businessMgr.ReportData = value; }
        }

        public IEnumerable<TPersonData> EnumeratePersons()
        {
            return _persons.Values;
        }

        /// <summary>Forms the person of the account selected in the host and adds it if the report accepts it.</summary>
        public bool AddCurrentPerson()
        {
            var data = _businessMgr.CreatePersonData();
            if (!_businessMgr.ShouldAcceptPersonData(data))
                return false;
            AddPerson(data);
            return true;
        }

        /// <summary>Adds a person; one with the same key is replaced.</summary>
        public void AddPerson(TPersonData data)
        {
            AddPerson(_persDataHelper.GetKey(data), data);
        }

        public void RemovePerson(TKey key)
        {
            TPersonData data;
            if (!_persons.TryGetValue(key, out data))
                return;
            _persons.Remove(key);
            _businessMgr.SubtractPersonFromSummary(data);
            _tableMgr.RemoveRow(key);
        }

        public TPersonData GetPerson(TKey key)
        {
            TPersonData data;
            return _persons.TryGetValue(key, out data) ? data : default(TPersonData);
        }

        /// <summary>Adds the persons of the report mergeId under the keys they take in this one.</summary>
        public void MergeReport(int mergeId, IEnumerable<TPersonData> persons)
        {
            var mergeHelper = _objectsFactory.CreateMergeReportPersIdsHelper(mergeId);
            foreach (var data in persons)
                AddPerson(mergeHelper.GetKey(_persDataHelper.GetKey(data)), data);
        }

        public TReportData GenerateReportData()
        {
            ReportData = _businessMgr.GenerateReportData();
            return ReportData;
        }

        public void UpdateReportDataFromRef()
        {
            _businessMgr.UpdateReportDataFromRef(ReportData);
        }

        public string[] GenerateFuf(string path, string strNumPack)
        {
            return _businessMgr.GenerateFuf(path, strNumPack);
        }

        /// <summary>Prints all persons in key order; partData names a part of the report to print alone.</summary>
        public void PrintReport(object partData)
        {
            _businessMgr.PrintReport(partData, _persons.Values, _persons.Count);
        }

        private void AddPerson(TKey key, TPersonData data)
        {
            RemovePerson(key);
            if (StoresPersonData == ManagerStoresPersonData.OnlyCurrent)
                foreach (var other in new List<TKey>(_persons.Keys))
                    RemovePerson(other);
            _persons.Add(key, data);
            _businessMgr.AddPersonToSummary(data);
            _tableMgr.AddRow(key);
        }
    }
}
