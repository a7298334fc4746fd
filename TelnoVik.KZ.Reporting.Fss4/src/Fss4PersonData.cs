using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Core.Utilities;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Reporting.Fss4
{
    /// <summary>
    /// Per-employee record; all values live as strings in Fields, and Tn is a typed view over one
    /// of them.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Fss4PersonData : IPersonDataWithTN, ICloneableTyped<Fss4PersonData>
    {
        #region ICloneableTyped<Fss4PersonData> Members

        /// <summary>
        /// Deep copy by an XML round trip, so the clone shares no dictionary with the original, but
        /// anything not serialized is not copied.
        /// </summary>
        public Fss4PersonData Clone()
        {
            return Common.XmlSerialization.GenericSerializer<Fss4PersonData>.Deserialize(
                                          Common.XmlSerialization.GenericSerializer<Fss4PersonData>.Serialize(this));
        }

        #endregion

        public Fss4PersonData()
        {
            Fields = new StrDictionaryS();
        }

        #region IPersonDataWithTN Members
        [XmlAttribute]
        public int Tn
        {
            // A missing "C_FIO" entry yields 0; a present value is converted with
            // StringHelpers.ToInt.
            get
            {
                string res;
                return Fields.TryGetValue("C_FIO", out res) ? StringHelpers.ToInt(res) : 0;
            }

            // Stores the number as text, e.g. 125 becomes "125", overwriting any existing entry.
            set { Fields["C_FIO"] = value.ToString(); }
        }

        #endregion

        #region IPersonData Members
        [XmlElement("Flds")]
        public StrDictionaryS Fields { get; set; }

        #endregion
    }
}
