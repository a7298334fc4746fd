/*
 * Reads a free-text address through a parser and exposes its parts as trimmed strings plus a
 * comma-joined full form. The constructor sets the parser's code page and hands it the address
 * once. After that, each property calls the parser again on every read, and MakeAddressFull reads
 * each part twice: once to test it and once to append it.
 */
using usefulLib;

namespace TelnoVik.KZ.Reporting.Fss4
{
    public class Fss4Address
    {
        private IAdres AddressParser { get; set; }

        public Fss4Address(IAdres addressParser, string address)
        {
            AddressParser = addressParser;
            // Set before Initial so the text is parsed under the Windows code page. A null or
            // empty address skips Initial, so the getters return whatever the parser already
            // holds.
            AddressParser.CodePage = TCodePage.CP_Windows;
            if (!string.IsNullOrEmpty(address))
                AddressParser.Initial(address, 0);
        }

        public string AdresIndex
        {
            get { return AddressParser.GetIndex().ToString().Trim(); }
        }

        public string AdresRegion
        {
            get { return AddressParser.GetRegion().Trim(); }
        }

        public string AdresDistrict
        {
            get { return AddressParser.GetDistrict().Trim(); }
        }

        public string AdresCity
        {
            get { return AddressParser.GetCity().Trim(); }
        }

        public string AdresColony
        {
            get { return AddressParser.GetColony().Trim(); }
        }

        public string AdresStreet
        {
            get { return AddressParser.GetStreet().Trim(); }
        }

        public string AdresHouse
        {
            get { return AddressParser.GetHouse().Trim(); }
        }

        public string AdresKorpus
        {
            get { return AddressParser.GetBuilding().Trim(); }
        }

        public string AdresFlat
        {
            get { return AddressParser.GetFlat().Trim(); }
        }

        public string AddressFull
        {
            get { return MakeAddressFull(); }
        }

        private string MakeAddressFull()
        {
            var result = "";

            if (!string.IsNullOrEmpty(AdresIndex))
                result += AdresIndex + ",";

            if (!string.IsNullOrEmpty(AdresRegion))
                result += AdresRegion + ",";

            if (!string.IsNullOrEmpty(AdresDistrict))
                result += AdresDistrict + ",";

            if (!string.IsNullOrEmpty(AdresCity))
                result += AdresCity + ",";

            if (!string.IsNullOrEmpty(AdresColony))
                result += AdresColony + ",";

            if (!string.IsNullOrEmpty(AdresStreet))
                result += AdresStreet + ",";

            // House, building and flat get Russian labels; the other parts go in bare. Each part
            // is followed by a comma.
            if (!string.IsNullOrEmpty(AdresHouse))
                result += "дом " + AdresHouse + ",";

            if (!string.IsNullOrEmpty(AdresKorpus))
                result += "корпус (строение) " + AdresKorpus + ",";

            if (!string.IsNullOrEmpty(AdresFlat))
                result += "квартира (офис) " + AdresFlat + ",";

            if (result.Length == 0)
                return result;

            // Every part is trimmed and ends in a comma, so this just drops the last comma. Index
            // 123456, city X and house 5 give "123456,X,дом 5".
            return (result.Trim()).Substring(0, result.Length - 1);
        }

    }
}
