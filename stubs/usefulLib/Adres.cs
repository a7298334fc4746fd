// Stand-in for the host program's address parser (usefulLib). It reads the host's address text
// "index,region,district,city,settlement,street,house,building,flat", where the last word of each
// named element is its type ("Москва г", "Ленина ул"). It has no national address register, so
// the GUIDs are empty. The one-line address ("АДР_ИН") leaves out the index, which GetIndex gives.
using System.Linq;

namespace usefulLib
{
    public class Adres : IAdres
    {
        private static readonly string[] Parts = { "ИНДЕКС", "РЕГИОН", "РАЙОН", "ГОРОД", "НПУНКТ", "УЛИЦА", "ДОМ", "КОРПУС", "КВ-РА" };
        private static readonly string[] TypedParts = { "РЕГИОН", "РАЙОН", "ГОРОД", "НПУНКТ", "УЛИЦА" };

        private string[] _elements = new string[Parts.Length];

        public TCodePage CodePage { get; set; }

        public void Initial(string address, int flags)
        {
            var split = (address ?? "").Split(',');
            _elements = Parts.Select((p, i) => i < split.Length ? split[i].Trim() : "").ToArray();
        }

        /// <summary>The postal index, 0 when there is none.</summary>
        public int GetIndex()
        {
            int index;
            return int.TryParse(Element("ИНДЕКС"), out index) ? index : 0;
        }

        public string GetRegion() { return Element("РЕГИОН"); }
        public string GetDistrict() { return Element("РАЙОН"); }
        public string GetCity() { return Element("ГОРОД"); }
        public string GetColony() { return Element("НПУНКТ"); }
        public string GetStreet() { return Element("УЛИЦА"); }
        public string GetHouse() { return Element("ДОМ"); }
        public string GetBuilding() { return Element("КОРПУС"); }
        public string GetFlat() { return Element("КВ-РА"); }

        /// <summary>
        /// kind "ЗНАЧ" gives the element's value and "ТИП" its type (the last word of a named
        /// element); part "АДР_ИН" with kind "ГНИ" gives the whole address on one line.
        /// </summary>
        public string GetAdres(string part, string kind)
        {
            if (part == "АДР_ИН")
                return string.Join(", ", _elements.Skip(1).Where(e => e != ""));
            var element = Element(part);
            var space = element.LastIndexOf(' ');
            if (!TypedParts.Contains(part) || space < 0)
                return kind == "ЗНАЧ" ? element : "";
            return kind == "ЗНАЧ" ? element.Substring(0, space) : element.Substring(space + 1);
        }

        public string GetHouseGUID() { return ""; }
        public string GetAOGUID() { return ""; }

        private string Element(string part)
        {
            return _elements[System.Array.IndexOf(Parts, part)];
        }
    }
}
