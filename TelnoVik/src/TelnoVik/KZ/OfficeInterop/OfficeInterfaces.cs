using System;

namespace TelnoVik.KZ.OfficeInterop
{
    public enum OfficeKind
    {
        Excel,
        OpenOffice
    }

    /// <summary>The office program the host prints through.</summary>
    public interface IOfficeService
    {
        OfficeKind SelectedOffice { get; }
        IWorkbook OpenWorkbook(string path);
    }

    /// <summary>An open workbook; Dispose closes it unless it was detached for the user.</summary>
    public interface IWorkbook : IDisposable
    {
        string Caption { get; set; }
        bool Visible { get; set; }
        int WorksheetsCount { get; }
        /// <summary>Sheets are numbered from 1.</summary>
        IWorksheet GetWorksheet(int index);
        void DeleteWorksheet(int index);
        void Detach();
    }

    public interface IWorksheet
    {
        /// <summary>A cell or a block of cells by its A1 address, e.g. "C8" or "E5:N5".</summary>
        IRange Range(string a1Address);
        IRange Cell(int row, int column);
        IRange Row(int row);
        /// <summary>Copies the sheet under the name to the position (from 1) and returns the copy.</summary>
        IWorksheet CopyTo(string name, int position);
        bool Visible { get; set; }
        void Activate();
        void InsertRows(int row, int count);
        void DeleteRows(int row, int count);
    }

    public interface IRange
    {
        object Value { get; set; }
        double RowHeight { get; set; }
        int ColumnsCount { get; }
        /// <summary>A cell of the range, numbered from 1 within it.</summary>
        IRange Cell(int row, int column);
        void Activate();
        /// <summary>Copies the cells, with their rows' heights, to the destination's top-left cell on.</summary>
        void CopyTo(IRange destination);
    }
}
