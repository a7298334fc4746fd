/*
 * Person record for ADV-1 that adds only a typed deep copy to the fields it inherits from
 * AdvPersonDataBase.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Reporting.Adv.Common;

namespace TelnoVik.KZ.Reporting.Adv.Adv1
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Adv1v2019PersonData : AdvPersonDataBase, ICloneableTyped<Adv1v2019PersonData>
    {
        /// <summary>
        /// Deep-copies by serializing this instance and deserializing the result, so the copy holds
        /// only what GenericSerializer writes and reads back, and it shares no references with the
        /// source.
        /// </summary>
        public Adv1v2019PersonData Clone()
        {
            return GenericSerializer<Adv1v2019PersonData>.Deserialize(GenericSerializer<Adv1v2019PersonData>.Serialize(this));
        }
    }
}
