using System.Xml.Serialization;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The I/O variable editor of one slave; Tag is the slave's variable editor id.
    /// </summary>
    public class SeVariableEditorXmlEntity : FdtControlInfo
    {
        [XmlAttribute("dataSource")]
        public string DataSource { get; set; }

        /// <summary>
        /// Page sizes as "Input:n,InputBit:n,Output:n,OutputBit:n".
        /// </summary>
        [XmlAttribute("totalSize")]
        public string TotalSize { get; set; }
    }
}
