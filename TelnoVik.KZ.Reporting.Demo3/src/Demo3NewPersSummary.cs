/*
 * Holds a persons summary for the newer Demo3 report: a person count, a total sum, and code sums
 * kept both as a list of code/sum pairs and as a keyed map, all marked for XML serialization.
 * Clone copies by serializing and deserializing.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Demo3
{
    public class Demo3NewPersSummary : IPersonsSummary
    {
        /// <summary>
        /// Both collections start empty but not null.
        /// </summary>
        public Demo3NewPersSummary()
        {
            CodeSums = new CodeSumListS();
            CodeSumsMap = new CodeToSumDictionaryS();
        }

        [XmlAttribute]
        public int PersCount { get; set; }

        [XmlAttribute]
        public double TotalSum { get; set; }

        [XmlElement("CodeSum")]
        public CodeSumListS CodeSums { get; set; }

        [XmlElement("CodeSumsM")]
        public CodeToSumDictionaryS CodeSumsMap { get; set; }

        #region ICloneableTyped<Demo3NewPersSummary> Members

        public Demo3NewPersSummary Clone()
        {
            // The copy holds only what the serialize/deserialize round trip carries.
            return GenericSerializer<Demo3NewPersSummary>.Deserialize(GenericSerializer<Demo3NewPersSummary>.Serialize(this));
        }


        #endregion
    }
}
