// Stand-in for the host program's usefulLib type library: the interfaces the reports call.
namespace usefulLib
{
    /// <summary>Code page of the texts the address parser is given.</summary>
    public enum TCodePage
    {
        cp866,
        CP_Windows
    }

    /// <summary>The host's report table: rows of named text fields, rows numbered from 0.</summary>
    public interface IPrnTable
    {
        int RowsCount { get; }
        int AddRow();
        void DeleteRow(int row);
        string GetField(int row, string name);
        void SetField(int row, string name, string value);
    }

    /// <summary>The host's address parser.</summary>
    public interface IAdres
    {
        TCodePage CodePage { get; set; }
        void Initial(string address, int flags);
        int GetIndex();
        string GetRegion();
        string GetDistrict();
        string GetCity();
        string GetColony();
        string GetStreet();
        string GetHouse();
        string GetBuilding();
        string GetFlat();
        string GetAdres(string part, string kind);
        string GetHouseGUID();
        string GetAOGUID();
    }

    /// <summary>The host's text splitter: a text into lines of a limited width.</summary>
    public interface IParamFuncRW
    {
        void IInitialW(string text, int width, int maxLines, string separators);
        uint Count();
        string Get(uint index);
    }
}
