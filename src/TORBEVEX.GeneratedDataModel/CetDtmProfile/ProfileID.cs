using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmProfile
{
    /// <summary>
    /// Profile ids, written as their numbers: 0x02, 0x08, 0x10 are DIxR profiles, 0x04, 0x20, 0x40 CIxR profiles.
    /// </summary>
    public enum ProfileID
    {
        [XmlEnum("2")]
        Item2 = 2,
        [XmlEnum("4")]
        Item4 = 4,
        [XmlEnum("8")]
        Item8 = 8,
        [XmlEnum("16")]
        Item16 = 16,
        [XmlEnum("32")]
        Item32 = 32,
        [XmlEnum("64")]
        Item64 = 64
    }
}
