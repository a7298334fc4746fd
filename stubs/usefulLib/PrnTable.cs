// Stand-in for the host program's report table (usefulLib): rows of named text fields in memory.
using System.Collections.Generic;

namespace usefulLib
{
    public class PrnTable : IPrnTable
    {
        private readonly List<Dictionary<string, string>> _rows = new List<Dictionary<string, string>>();

        public int RowsCount
        {
            get { return _rows.Count; }
        }

        public int AddRow()
        {
            _rows.Add(new Dictionary<string, string>());
            return _rows.Count - 1;
        }

        public void DeleteRow(int row)
        {
            _rows.RemoveAt(row);
        }

        /// <summary>"" for a field the row does not have.</summary>
        public string GetField(int row, string name)
        {
            string value;
            return _rows[row].TryGetValue(name, out value) ? value : "";
        }

        public void SetField(int row, string name, string value)
        {
            _rows[row][name] = value;
        }
    }
}
