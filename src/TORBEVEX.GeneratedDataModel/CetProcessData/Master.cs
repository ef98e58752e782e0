/*
 * Models an XML-serialized master module with byteOrder, descriptor, id and tag as attributes, and
 * Connection child elements gathered into a list that starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// The module in the process image with its connections.
    /// </summary>
    public class Master
    {
        /// <summary>
        /// MOTOROLA_LITTLE is the only value MasterByteOrder allows.
        /// </summary>
        [XmlAttribute]
        public MasterByteOrder byteOrder { get; set; }

        [XmlAttribute]
        public string descriptor { get; set; }

        [XmlAttribute]
        public string id { get; set; }

        [XmlAttribute]
        public string tag { get; set; }

        [XmlElement("Connection")]
        public List<Connection> Connection { get; set; } = new List<Connection>();
    }
}
