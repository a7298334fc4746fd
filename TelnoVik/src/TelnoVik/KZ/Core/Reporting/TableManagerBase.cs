/*
 * Keeps the host's report table in step with the manager's persons. AddRow appends a row and
 * writes the key into it through the keys helper, and RemoveRow deletes the row that holds the
 * key. Both find rows by scanning every row from the top and comparing each row's key with the
 * default equality comparer.
 */
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>Keeps one row per person in the host's report table.</summary>
    public class TableManagerBase<TKey>
    {
        private readonly ReportCommon _reportCommon;
        private readonly IKeysHelper<TKey> _keysHelper;

        public TableManagerBase(ReportCommon reportCommon, IKeysHelper<TKey> keysHelper)
        {
            _reportCommon = reportCommon;
            _keysHelper = keysHelper;
        }

        public void AddRow(TKey key)
        {
            // A key that is already in the table leaves it unchanged, so no key gets a second row.
            if (FindRow(key) >= 0)
                return;
            var table = _reportCommon.Table;
            _keysHelper.SetKey(table, table.AddRow(), key);
        }

        public void RemoveRow(TKey key)
        {
            var row = FindRow(key);
            if (row >= 0)
                _reportCommon.Table.DeleteRow(row);
        }

        private int FindRow(TKey key)
        {
            var table = _reportCommon.Table;
            for (var row = 0; row < table.RowsCount; row++)
                if (EqualityComparer<TKey>.Default.Equals(_keysHelper.GetKey(table, row), key))
                    return row;
            return -1;
        }
    }
}
