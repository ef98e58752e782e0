using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    /// <summary>
    /// class for read out i/o info from Node IosItems
    /// </summary>
    public class Ios
    {
        #region Fields

        /// <summary>
        /// Each array is serialized inside its own wrapper element named after the field.
        /// </summary>
        [XmlArray("Input")]
        public Signal[] Input;

        [XmlArray("Output")]
        public Signal[] Output;

        #endregion
    }
}
