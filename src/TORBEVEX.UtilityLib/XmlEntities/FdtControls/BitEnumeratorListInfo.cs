using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The bits of a bit-enumerated control.
    /// </summary>
    public class BitEnumeratorListInfo
    {
        [XmlElement("BitEnumerator")]
        public List<BitEnumeratorInfo> BitEnumerators { get; set; } = new List<BitEnumeratorInfo>();
    }
}
