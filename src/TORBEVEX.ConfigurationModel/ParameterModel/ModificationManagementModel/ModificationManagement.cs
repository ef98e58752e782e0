using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TORBEVEX.GeneratedDataModel.CetModificationNotification;

namespace TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel
{
    /// <summary>
    /// The last modification told to the CET: the incremental XML per source, with a commit/undo point for the
    /// frame's answer, and the kinds, process images and impact of the last accepted notice.
    /// </summary>
    public class ModificationManagement
    {
        private Dictionary<IncrementalModificationSource, string> _xml = new Dictionary<IncrementalModificationSource, string>();
        private Dictionary<IncrementalModificationSource, string> _committedXml = new Dictionary<IncrementalModificationSource, string>();

        public ModificationTypeEnum LastModificationTypes { get; set; }

        public List<ProcessImage> LastProcessImages { get; } = new List<ProcessImage>();

        public bool LastUnknownImpact { get; set; }

        /// <summary>True when an incremental XML was set that the data set must store.</summary>
        internal bool IsDirty { get; set; }

        /// <summary>The current XML of the source, or null when none was set.</summary>
        public string GetIncrementalModificationXml(IncrementalModificationSource source)
        {
            _xml.TryGetValue(source, out var xml);
            return xml;
        }

        public void SetIncrementalModificationXml(IncrementalModificationSource source, string xml)
        {
            SetIncrementalModificationXmlWithoutSettingDirtyFlag(source, xml);
            IsDirty = true;
        }

        public void SetIncrementalModificationXmlWithoutSettingDirtyFlag(IncrementalModificationSource source, string xml)
        {
            _xml[source] = xml;
        }

        public void CommitChanges()
        {
            _committedXml = new Dictionary<IncrementalModificationSource, string>(_xml);
        }

        /// <summary>Puts back the XML of the last commit.</summary>
        public void UndoChanges()
        {
            _xml = new Dictionary<IncrementalModificationSource, string>(_committedXml);
        }

        internal XElement ToXml(bool withIncrementalXml)
        {
            return new XElement(
                "LastModification",
                new XAttribute("types", (int)LastModificationTypes),
                new XAttribute("unknownImpact", LastUnknownImpact),
                LastProcessImages.Select(image => new XElement("ProcessImage", new XAttribute("name", image.name ?? string.Empty), new XAttribute("size", image.size))),
                withIncrementalXml ? _xml.Select(entry => new XElement("IncrementalXml", new XAttribute("source", (int)entry.Key), entry.Value)) : null);
        }

        internal void Load(XElement element)
        {
            LastModificationTypes = (ModificationTypeEnum)(int)element.Attribute("types");
            LastUnknownImpact = (bool)element.Attribute("unknownImpact");
            LastProcessImages.Clear();
            LastProcessImages.AddRange(element.Elements("ProcessImage").Select(image => new ProcessImage { name = (string)image.Attribute("name"), size = (long)image.Attribute("size") }));
            _xml = element.Elements("IncrementalXml").ToDictionary(xml => (IncrementalModificationSource)(int)xml.Attribute("source"), xml => xml.Value);
            CommitChanges();
            IsDirty = false;
        }
    }
}
