/*
 * Serializable element of a modification notice: one flag element per kind of change, plus dtmId
 * and an optional unknownImpact attribute. Each flag starts non-null, so every flag is written,
 * false unless set.
 */
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetModificationNotification
{
    /// <summary>
    /// The kinds of change a notice reports, one flag element each, for the DTM dtmId.
    /// </summary>
    public class ModificationType
    {
        public ModificationFlag IoVariableTagRename { get; set; } = new ModificationFlag();

        public ModificationFlag IoVariableLayoutChange { get; set; } = new ModificationFlag();

        /// <summary>
        /// Unlike the other flags, this one also carries the list of new process image sizes.
        /// </summary>
        public ProcessImagesizeChange ProcessImagesizeChange { get; set; } = new ProcessImagesizeChange();

        public ModificationFlag ProcessImageLayoutChange { get; set; } = new ModificationFlag();

        public ModificationFlag ConfigurationParameterChange { get; set; } = new ModificationFlag();

        public ModificationFlag InternalParameterChange { get; set; } = new ModificationFlag();

        public ModificationFlag EthernetParametersChange { get; set; } = new ModificationFlag();

        public ModificationFlag EthernetServicesChange { get; set; } = new ModificationFlag();

        public ModificationFlag LocalSlaveChange { get; set; } = new ModificationFlag();

        [XmlAttribute]
        public string dtmId { get; set; }

        [XmlAttribute]
        public bool unknownImpact { get; set; }

        /// <summary>
        /// XmlSerializer writes unknownImpact only when this is true, and sets it when reading
        /// finds the attribute.
        /// </summary>
        [XmlIgnore]
        public bool unknownImpactSpecified { get; set; }
    }
}
