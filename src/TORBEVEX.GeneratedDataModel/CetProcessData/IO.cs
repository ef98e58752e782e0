/*
 * Models an XML-serialized I/O block with id, tag and signalType as attributes, and Signal child
 * elements gathered into a list that starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetProcessData
{
    /// <summary>
    /// An input or output block of signals.
    /// </summary>
    public class IO
    {
        [XmlAttribute]
        public string id { get; set; }

        [XmlAttribute]
        public string tag { get; set; }

        [XmlAttribute]
        public IOSignalType signalType { get; set; }

        /// <summary>
        /// Each Signal element sits directly under IO, with no wrapper element.
        /// </summary>
        [XmlElement("Signal")]
        public List<Signal> Signal { get; set; } = new List<Signal>();
    }
}
