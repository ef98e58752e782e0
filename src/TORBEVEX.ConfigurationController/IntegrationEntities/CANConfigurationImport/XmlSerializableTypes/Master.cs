/*
 * Maps the Master element of a configuration XML document for XmlSerializer, with its devices,
 * action lists, bus configuration and a Base64 configuration binary. After deserialization,
 * SetupContainerSignalForBoolSignal links every bool signal under each device's input and output
 * signals back to the signal that contains it.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using TORBEVEX.GeneratedDataModel.CetDtmInformation;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    [XmlRoot("Master")]
    public class Master
    {
        #region Fields

        [XmlAttribute("id", DataType = "string")]
        public string Id;

        [XmlAttribute("descriptor", DataType = "string")]
        public string Descriptor;

        [XmlAttribute("protocol", DataType = "string")]
        public string Protocol;

        /// <summary>
        /// base64Binary makes XmlSerializer decode the element text into bytes.
        /// </summary>
        [XmlElement("ConfigurationBinary", DataType = "base64Binary")]
        public byte[] ConfigurationBinary;

        [XmlElement("MasterTopologicalInformation")]
        public MasterTopologicalInformation TopologicalInfo;

        /// <summary>
        /// XmlElement on a list reads repeated ActionList elements directly under Master, whereas
        /// XmlArray on Devices expects them wrapped in a Devices element.
        /// </summary>
        [XmlElement("ActionList")]
        public List<ActionList> ActionLists { get; set; }

        [XmlElement("CxmBusConfiguration")]
        public CxmBusConfiguration CxmBusConfiguration;

        [XmlArray("Devices")]
        public Device[] Devices;

        #endregion

        #region Public methods

        public void SetupContainerSignalForBoolSignal()
        {
            if (Devices == null || Devices.Length <= 0)
            {
                return;
            }

            // Devices without Ios are skipped, and SetContainerSignal ignores a missing or empty
            // Input or Output array, null entries and signals without bool signals.
            foreach (Device device in Devices.Where(item => item.Ios != null))
            {
                this.SetContainerSignal(device.Ios.Input);
                this.SetContainerSignal(device.Ios.Output);
            }
        }
        #endregion

        #region Private methods

        private void SetContainerSignal(Signal[] signals)
        {
            if (signals == null || signals.Length <= 0)
            {
                return;
            }

            foreach (Signal signal in signals.Where(item => item != null && item.HasBoolSignal))
            {
                foreach (var boolSignal in signal.BoolSignals)
                {
                    boolSignal.ContainerSignal = signal;
                }
            }
        }

        #endregion
    }
}
