using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// A signal of an I/O block, with its bit signals. BitLength and FxmAssemblyMemberPosition only help build the image.
    /// </summary>
    public class Signal
    {
        [XmlAttribute]
        public string id { get; set; }

        [XmlAttribute]
        public string tag { get; set; }

        [XmlAttribute]
        public string descriptor { get; set; }

        [XmlAttribute]
        public string defaultValue { get; set; }

        [XmlAttribute]
        public uint bitOffset { get; set; }

        [XmlIgnore]
        public bool bitOffsetSpecified { get; set; }

        [XmlAttribute]
        public SignalIecDataType iecDataType { get; set; }

        [XmlIgnore]
        public bool iecDataTypeSpecified { get; set; }

        [XmlElement("Signals")]
        public Signals Signals { get; set; } = new Signals();

        [XmlIgnore]
        public uint BitLength { get; set; }

        [XmlIgnore]
        public uint FxmAssemblyMemberPosition { get; set; }
    }
}
