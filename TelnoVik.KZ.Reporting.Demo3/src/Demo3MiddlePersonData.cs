/*
 * Holds one person's report values as strings in a single field dictionary, with typed properties
 * that convert on each access. Only Fields is serialized, so the field-name constants define the
 * stored layout and cloning is a serialize–deserialize round trip.
 */
namespace TelnoVik.KZ.Reporting.Demo3
{
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Common.Utilities;
    using TelnoVik.KZ.Common.XmlSerialization;
    using TelnoVik.KZ.Core;
    using TelnoVik.KZ.Core.Reporting;
    using TelnoVik.KZ.Core.Utilities;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3MiddlePersonData : IPersonDataWithTN, ICloneableTyped<Demo3MiddlePersonData>
    {
        #region Constants

        /// <summary>
        /// Tn is stored under "C_FIO", the key column that the keys helper in the main manager
        /// uses.
        /// </summary>
        public const string TnFldName = "C_FIO";
        public const string LsIdFldName = "LS_ID";
        public const string SurnameFldName = "F";
        public const string SumFldName = "Sum";

        #endregion

        #region Constructors and Destructors

        public Demo3MiddlePersonData()
        {
            this.Fields = new StrDictionaryS();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A missing LS_ID entry is read as "0" before conversion to PersonId.
        /// </summary>
        [XmlIgnore]
        public PersonId LsId
        {
            get
            {
                string val;
                return (this.Fields.TryGetValue(LsIdFldName, out val) ? val : "0").ToPersonId();
            }
            set
            {
                this.Fields[LsIdFldName] = value.ToString();
            }
        }

        [XmlIgnore]
        public int Tn
        {
            get
            {
                string val;
                // A missing Tn entry gives 0, and a present one is parsed with ToInt.
                return !this.Fields.TryGetValue(TnFldName, out val) ? default(int) : val.ToInt();
            }
            set
            {
                this.Fields[TnFldName] = value.ToString();
            }
        }

        [XmlIgnore]
        public string Surname
        {
            get
            {
                string str;
                return !this.Fields.TryGetValue(SurnameFldName, out str) ? string.Empty : str;
            }
            set
            {
                this.Fields[SurnameFldName] = value;
            }
        }

        [XmlIgnore]
        public double Sum
        {
            get
            {
                string val;
                return !this.Fields.TryGetValue(SumFldName, out val) ? 0.0 : val.ToDouble();
            }
            set
            {
                this.Fields[SumFldName] = value.ToStringF2();
            }
        }

        /// <summary>
        /// Being the only public property without XmlIgnore, this dictionary carries all the
        /// record's data in serialization.
        /// </summary>
        public StrDictionaryS Fields
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Produces an independent copy by serializing and then deserializing, so later changes to
        /// either object do not reach the other.
        /// </summary>
        public Demo3MiddlePersonData Clone()
        {
            return GenericSerializer<Demo3MiddlePersonData>.Deserialize(
                GenericSerializer<Demo3MiddlePersonData>.Serialize(this));
        }

        #endregion
    }
}
