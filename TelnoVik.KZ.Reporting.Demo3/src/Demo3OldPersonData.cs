/*
 * Person record for the older Demo3 report, with every value held as a string in the Fields map
 * and cloned through an XML round trip.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Core.Utilities;
using usefulLib;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Demo3
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3OldPersonData : IPersonDataWithTN
    {
        public Demo3OldPersonData()
        {
            Fields = new StrDictionaryS();
        }

        [XmlAttribute]
        public int Tn
        {
            // Tn is a typed view of the C_FIO field. A missing field reads as 0, and setting 42
            // stores "42".
            get
            {
                string tn;
                return Fields.TryGetValue("C_FIO", out tn) ? tn.ToInt() : 0;
            }
            set { Fields["C_FIO"] = value.ToString(); }
        }

        #region ICloneableTyped<Demo3OldPersonData> Members

        public Demo3OldPersonData Clone()
        {
            return GenericSerializer<Demo3OldPersonData>.Deserialize(GenericSerializer<Demo3OldPersonData>.Serialize(this));
        }

        #endregion

        #region IPersonData Members

        public StrDictionaryS Fields { get; set; }

        #endregion
    }
}
