// Stand-in for the office program the host prints through. Its workbooks are SpreadsheetML 2003
// XML files: a template is read into sheets of cells with row heights and visibility, and a
// workbook that is shown and detached for the user is written to the output folder, named after
// its caption. A workbook disposed without Detach is dropped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.OfficeInterop;

namespace KZHost
{
    public class SpreadsheetOffice : IOfficeService
    {
        private readonly string _outputFolder;

        public SpreadsheetOffice(string outputFolder)
        {
            _outputFolder = outputFolder;
            WrittenFiles = new List<string>();
        }

        public OfficeKind SelectedOffice
        {
            get { return OfficeKind.Excel; }
        }

        /// <summary>The workbooks written so far, in order.</summary>
        public List<string> WrittenFiles { get; private set; }

        public IWorkbook OpenWorkbook(string path)
        {
            return new SpreadsheetWorkbook(this, XDocument.Load(path));
        }

        internal void Save(SpreadsheetWorkbook workbook)
        {
            var name = string.Concat(workbook.Caption.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            var path = Path.Combine(_outputFolder, name + ".xml");
            for (var n = 2; WrittenFiles.Contains(path); n++)
                path = Path.Combine(_outputFolder, string.Format("{0} ({1}).xml", name, n));
            Directory.CreateDirectory(_outputFolder);
            workbook.ToXml().Save(path);
            WrittenFiles.Add(path);
        }
    }

    public class SpreadsheetWorkbook : IWorkbook
    {
        public static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";
        public static readonly XNamespace X = "urn:schemas-microsoft-com:office:excel";

        private readonly SpreadsheetOffice _office;
        private bool _detached;

        internal SpreadsheetWorkbook(SpreadsheetOffice office, XDocument template)
        {
            _office = office;
            Sheets = template.Root.Elements(Ss + "Worksheet").Select(w => new SpreadsheetWorksheet(this, w)).ToList();
        }

        public List<SpreadsheetWorksheet> Sheets { get; private set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }

        public int WorksheetsCount
        {
            get { return Sheets.Count; }
        }

        public IWorksheet GetWorksheet(int index)
        {
            return Sheets[index - 1];
        }

        public void DeleteWorksheet(int index)
        {
            Sheets.RemoveAt(index - 1);
        }

        /// <summary>Hands the workbook to the user: a visible one is written to the output folder.</summary>
        public void Detach()
        {
            _detached = true;
            if (Visible)
                _office.Save(this);
        }

        public void Dispose()
        {
            if (!_detached)
                Sheets.Clear();
        }

        internal XDocument ToXml()
        {
            return new XDocument(
                new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(Ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", Ss),
                    Sheets.Select(s => s.ToXml())));
        }
    }

    public class SpreadsheetWorksheet : IWorksheet
    {
        internal const int MaxColumn = 16384;
        private const double DefaultRowHeight = 15;

        private readonly SpreadsheetWorkbook _workbook;

        internal SpreadsheetWorksheet(SpreadsheetWorkbook workbook, XElement worksheet)
        {
            _workbook = workbook;
            Cells = new Dictionary<Tuple<int, int>, object>();
            Heights = new Dictionary<int, double>();
            if (worksheet == null)
                return;
            Name = (string)worksheet.Attribute(SpreadsheetWorkbook.Ss + "Name");
            Visible = (string)worksheet.Descendants(SpreadsheetWorkbook.X + "Visible").FirstOrDefault() != "SheetHidden";
            var row = 0;
            foreach (var r in worksheet.Descendants(SpreadsheetWorkbook.Ss + "Row"))
            {
                row = (int?)r.Attribute(SpreadsheetWorkbook.Ss + "Index") ?? row + 1;
                var height = (double?)r.Attribute(SpreadsheetWorkbook.Ss + "Height");
                if (height.HasValue)
                    Heights[row] = height.Value;
                var column = 0;
                foreach (var c in r.Elements(SpreadsheetWorkbook.Ss + "Cell"))
                {
                    column = (int?)c.Attribute(SpreadsheetWorkbook.Ss + "Index") ?? column + 1;
                    var data = c.Element(SpreadsheetWorkbook.Ss + "Data");
                    if (data != null)
                        Cells[Key(row, column)] = (string)data.Attribute(SpreadsheetWorkbook.Ss + "Type") == "Number"
                            ? (object)double.Parse(data.Value, CultureInfo.InvariantCulture)
                            : data.Value;
                }
            }
        }

        public string Name { get; private set; }
        public bool Visible { get; set; }
        public Dictionary<Tuple<int, int>, object> Cells { get; private set; }
        public Dictionary<int, double> Heights { get; private set; }

        /// <summary>The value of a cell, null when it is empty.</summary>
        public object this[int row, int column]
        {
            get
            {
                object value;
                return Cells.TryGetValue(Key(row, column), out value) ? value : null;
            }
            set
            {
                if (value == null)
                    Cells.Remove(Key(row, column));
                else
                    Cells[Key(row, column)] = value;
            }
        }

        internal double GetHeight(int row)
        {
            double height;
            return Heights.TryGetValue(row, out height) ? height : DefaultRowHeight;
        }

        public IRange Range(string a1Address)
        {
            var corners = a1Address.Split(':').Select(ParseA1).ToList();
            return new SpreadsheetRange(this, corners[0].Item1, corners[0].Item2, corners.Last().Item1, corners.Last().Item2);
        }

        public IRange Cell(int row, int column)
        {
            return new SpreadsheetRange(this, row, column, row, column);
        }

        public IRange Row(int row)
        {
            return new SpreadsheetRange(this, row, 1, row, MaxColumn);
        }

        public IWorksheet CopyTo(string name, int position)
        {
            var copy = new SpreadsheetWorksheet(_workbook, null) { Name = name, Visible = Visible };
            foreach (var cell in Cells)
                copy.Cells[cell.Key] = cell.Value;
            foreach (var height in Heights)
                copy.Heights[height.Key] = height.Value;
            _workbook.Sheets.Insert(position - 1, copy);
            return copy;
        }

        /// <summary>The stand-in has no window to bring forward.</summary>
        public void Activate()
        {
        }

        public void InsertRows(int row, int count)
        {
            ShiftRows(row, count);
        }

        public void DeleteRows(int row, int count)
        {
            foreach (var key in Cells.Keys.Where(k => k.Item1 >= row && k.Item1 < row + count).ToList())
                Cells.Remove(key);
            foreach (var key in Heights.Keys.Where(r => r >= row && r < row + count).ToList())
                Heights.Remove(key);
            ShiftRows(row + count, -count);
        }

        private void ShiftRows(int fromRow, int by)
        {
            var cells = Cells.Where(c => c.Key.Item1 >= fromRow).ToList();
            var heights = Heights.Where(h => h.Key >= fromRow).ToList();
            cells.ForEach(c => Cells.Remove(c.Key));
            heights.ForEach(h => Heights.Remove(h.Key));
            cells.ForEach(c => Cells[Key(c.Key.Item1 + by, c.Key.Item2)] = c.Value);
            heights.ForEach(h => Heights[h.Key + by] = h.Value);
        }

        internal XElement ToXml()
        {
            var ss = SpreadsheetWorkbook.Ss;
            var rows = Cells.Keys.Select(k => k.Item1).Concat(Heights.Keys).Distinct().OrderBy(r => r);
            return new XElement(ss + "Worksheet", new XAttribute(ss + "Name", Name),
                new XElement(ss + "Table", rows.Select(r => new XElement(ss + "Row",
                    new XAttribute(ss + "Index", r),
                    Heights.ContainsKey(r) ? new XAttribute(ss + "Height", GetHeight(r)) : null,
                    Cells.Where(c => c.Key.Item1 == r).OrderBy(c => c.Key.Item2).Select(c => new XElement(ss + "Cell",
                        new XAttribute(ss + "Index", c.Key.Item2),
                        CellData(c.Value)))))),
                Visible ? null : new XElement(SpreadsheetWorkbook.X + "WorksheetOptions", new XElement(SpreadsheetWorkbook.X + "Visible", "SheetHidden")));
        }

        private static XElement CellData(object value)
        {
            var ss = SpreadsheetWorkbook.Ss;
            var isNumber = value is int || value is long || value is double || value is float || value is decimal || value is Enum;
            return new XElement(ss + "Data", new XAttribute(ss + "Type", isNumber ? "Number" : "String"),
                value is Enum ? Convert.ToInt64(value).ToString() : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>The (row, column) of an A1 address.</summary>
        public static Tuple<int, int> ParseA1(string a1)
        {
            var letters = new string(a1.TakeWhile(char.IsLetter).ToArray());
            var column = letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            return Key(int.Parse(a1.Substring(letters.Length)), column);
        }

        private static Tuple<int, int> Key(int row, int column)
        {
            return Tuple.Create(row, column);
        }
    }

    public class SpreadsheetRange : IRange
    {
        private readonly SpreadsheetWorksheet _sheet;
        private readonly int _row1, _column1, _row2, _column2;

        internal SpreadsheetRange(SpreadsheetWorksheet sheet, int row1, int column1, int row2, int column2)
        {
            _sheet = sheet;
            _row1 = row1;
            _column1 = column1;
            _row2 = row2;
            _column2 = column2;
        }

        /// <summary>The top-left cell's value; setting writes every cell of the range.</summary>
        public object Value
        {
            // Excel returns a two-dimensional array of values when a range covers several cells.
            // Here only the top-left cell's value comes back, so reading a multi-cell range never
            // shows the other cells.
            get { return _sheet[_row1, _column1]; }
            set
            {
                for (var r = _row1; r <= _row2; r++)
                    for (var c = _column1; c <= _column2; c++)
                        _sheet[r, c] = value;
            }
        }

        public double RowHeight
        {
            get { return _sheet.GetHeight(_row1); }
            set
            {
                for (var r = _row1; r <= _row2; r++)
                    _sheet.Heights[r] = value;
            }
        }

        public int ColumnsCount
        {
            get { return _column2 - _column1 + 1; }
        }

        public IRange Cell(int row, int column)
        {
            var r = _row1 + row - 1;
            var c = _column1 + column - 1;
            return new SpreadsheetRange(_sheet, r, c, r, c);
        }

        public void Activate()
        {
        }

        /// <summary>
        /// Only values and row heights are copied. Excel's copy also carries cell formats, which
        /// this workbook neither reads from the template nor writes to its output.
        /// </summary>
        public void CopyTo(IRange destination)
        {
            var target = (SpreadsheetRange)destination;
            var cells = _sheet.Cells.Where(c => c.Key.Item1 >= _row1 && c.Key.Item1 <= _row2 && c.Key.Item2 >= _column1 && c.Key.Item2 <= _column2).ToList();
            foreach (var cell in cells)
                target._sheet[target._row1 + cell.Key.Item1 - _row1, target._column1 + cell.Key.Item2 - _column1] = cell.Value;
            for (var r = _row1; r <= _row2; r++)
                if (_sheet.Heights.ContainsKey(r))
                    target._sheet.Heights[target._row1 + r - _row1] = _sheet.Heights[r];
        }
    }
}
