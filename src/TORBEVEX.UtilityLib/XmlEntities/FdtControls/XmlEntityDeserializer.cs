/*
 * Turns layout, view-data and DTM status XML strings into object trees; all three readers share
 * one generic helper that builds an XmlSerializer for the requested root type.
 */
using System.IO;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Reads the layout, view-data and DTM status XML; bad XML gives an InvalidOperationException.
    /// </summary>
    public class XmlEntityDeserializer
    {
        public ViewDataInfo ReadViewDataInfo(string xml)
        {
            return Read<ViewDataInfo>(xml);
        }

        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            return Read<UiLayoutDescriptionInfo>(xml);
        }

        public DtmInfo ReadDtmStatusInfo(string xml)
        {
            return Read<DtmInfo>(xml);
        }

        private static T Read<T>(string xml)
        {
            // Null input is read as an empty document, so it fails with the same
            // InvalidOperationException as malformed XML.
            using (var reader = new StringReader(xml ?? string.Empty))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
