/*
 * Models one person of the newer Demo3 report, plus the COM-visible code/sum types it uses. A
 * person carries an identifier, a TN, a surname, a sum, and code sums held both as a list of
 * code/sum pairs and as a string-to-double map. Clone copies through an XML round trip, so only
 * serialized members reach the copy.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Core.Utilities;
using usefulLib;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Reporting.Demo3
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3NewPersonData : IPersonDataWithTN
    {
        public Demo3NewPersonData()
        {
            CodeSums = new CodeSumListS();
            CodeSumsMap = new CodeToSumDictionaryS();
        }

        /// <summary>
        /// LsId is kept out of XML, and LsIdStr carries it instead. On write it is LsId.ToString();
        /// on read it is rebuilt through the PersonId string constructor.
        /// </summary>
        [XmlIgnore]
        public PersonId LsId { get; set; }

        [XmlAttribute]
        public string LsIdStr
        {
            get { return LsId.ToString(); }
            set { LsId = new PersonId(value); }
        }

        [XmlAttribute]
        public int Tn { get; set; }

        [XmlAttribute]
        public string Surname { get; set; }

        [XmlAttribute]
        public double Sum { get; set; }

        [XmlArrayItem(ElementName = "CodeSum")]
        public CodeSumListS CodeSums { get; set; }

        /// <summary>
        /// Only builds a pair and does not add it to CodeSums, so callers add it themselves. With
        /// no arguments it gives a null code and sum 0.
        /// </summary>
        public Demo3NewCodeSumm NewCodeSum(string code = null, double sum = 0)
        {
            return new Demo3NewCodeSumm {Code = code, Sum = sum};
        }

        [XmlElement("CodeSums2")]
        public CodeToSumDictionaryS CodeSumsMap { get; set; }

        #region ICloneableTyped<Demo3NewPersonData> Members

        public Demo3NewPersonData Clone()
        {
            return
                GenericSerializer<Demo3NewPersonData>.Deserialize(
                    GenericSerializer<Demo3NewPersonData>.Serialize(this));
        }

        #endregion
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Demo3NewCodeSumm
    {
        [XmlAttribute]
        public string Code { get; set; }

        [XmlAttribute]
        public double Sum { get; set; }
    }

    /// <summary>
    /// A non-generic subclass gives COM clients a concrete list type. ClassInterfaceType.None
    /// suppresses the generated class interface, so clients see it through IListS.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (IListS))]
    public class CodeSumListS : ListS<Demo3NewCodeSumm>
    {
    }

    /// <summary>
    /// Same pattern as CodeSumListS, exposing a string-to-double map through IDictionaryS.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDictionaryS))]
    public class CodeToSumDictionaryS : DictionaryS<string, double>
    {
    }
}
