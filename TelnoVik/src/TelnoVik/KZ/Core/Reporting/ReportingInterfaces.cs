using System.Collections.Generic;
using System.Runtime.InteropServices;
using usefulLib;

namespace TelnoVik.KZ.Core.Reporting
{
    public interface IReportData
    {
    }

    public interface IPersonsSummary
    {
    }

    public interface IPersonData
    {
    }

    public interface IPersonDataWithTN : IPersonData
    {
        int Tn { get; set; }
    }

    public interface ICloneableTyped<T>
    {
        T Clone();
    }

    /// <summary>A report without a summary of its persons.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class EmptyPersonsSummary : IPersonsSummary
    {
    }

    /// <summary>How the host keeps a report's persons when it saves the report.</summary>
    public enum ManagerStoresPersonData
    {
        ReportData,
        OnlyCurrent,
        ReferenceStorage,
        Object,
        Inner,
        FileOnly,
        StorePersonsSummary
    }

    public interface IPersonsAccessor<TPersonData>
    {
        IEnumerable<TPersonData> EnumeratePersons();
    }

    /// <summary>The key of a person's row in the host's report table.</summary>
    public interface IKeysHelper<TKey>
    {
        TKey GetKey(IPrnTable table, int row);
        void SetKey(IPrnTable table, int row, TKey key);
    }

    /// <summary>The key of a person's data.</summary>
    public interface IPersDataHelper<TKey, TPersonData>
    {
        TKey GetKey(TPersonData data);
    }

    /// <summary>The key a person of the merged report MergeId takes in this report.</summary>
    public interface IMergeReportPersIdsHelper<TKey>
    {
        int MergeId { get; }
        TKey GetKey(TKey mergedKey);
    }

    /// <summary>Rows are keyed by the personnel number in the column tnFieldName.</summary>
    public class KeysHelperTN : IKeysHelper<int>
    {
        private readonly string _tnFieldName;

        public KeysHelperTN(string tnFieldName)
        {
            _tnFieldName = tnFieldName;
        }

        public int GetKey(IPrnTable table, int row)
        {
            return Common.StringHelpers.ToInt(table.GetField(row, _tnFieldName));
        }

        public void SetKey(IPrnTable table, int row, int key)
        {
            table.SetField(row, _tnFieldName, key.ToString());
        }
    }

    public class PersDataWithTNHelper<TPersonData> : IPersDataHelper<int, TPersonData>
        where TPersonData : IPersonDataWithTN
    {
        public int GetKey(TPersonData data)
        {
            return data.Tn;
        }
    }

    /// <summary>People of the merged report keep their personnel number: the same number is the same person.</summary>
    public class MergeReportTnsHelper : IMergeReportPersIdsHelper<int>
    {
        public MergeReportTnsHelper(int mergeId)
        {
            MergeId = mergeId;
        }

        public int MergeId { get; private set; }

        public int GetKey(int mergedKey)
        {
            return mergedKey;
        }
    }
}
