/*
 * Builds XML view data for a slave device list. Each SlaveDeviceModel's device info is copied into
 * a serializable SlaveDevice entry, the list is serialized, and ViewDataBuilder wraps it as the
 * ParameterDeviceList view. SlaveDevices must be assigned before GetViewData is called.
 */
using System;
using System.Collections.Generic;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.ConfigModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector
{
    /// <summary>
    /// Device list ui connector.
    /// </summary>
    public class DeviceListUiConnector
    {
        /// <summary>
        /// Gets or sets the slave devices.
        /// </summary>
        public IEnumerable<SlaveDeviceModel> SlaveDevices { get; set; }

        /// <summary>
        /// Gets view data in xml format.
        /// </summary>
        /// <returns>xml.</returns>
        public string GetViewData()
        {
            var slaveDeviceList = new SlaveDeviceList();
            // A null SlaveDevices throws here because foreach dereferences it; an empty sequence
            // gives an empty list.
            foreach (var deviceInfo in SlaveDevices)
            {
                // DeviceName is filled from the part number; the other fields copy over one to
                // one.
                var slaveDevice = new SlaveDevice()
                {
                    Address = deviceInfo.DeviceInfo.Address,
                    DeviceName = deviceInfo.DeviceInfo.PartNumber,
                    DeviceType = deviceInfo.DeviceInfo.DeviceType,
                    Vendor = deviceInfo.DeviceInfo.Vendor,
                    Version = deviceInfo.DeviceInfo.Version
                };
                slaveDeviceList.SlaveDevices.Add(slaveDevice);
            }

            var viewDataBuilder = new ViewDataBuilder(LanguageProxy.LanguageSupport);
            var viewData = viewDataBuilder.GetViewData("ParameterDeviceList", FxmXmlSerializer.Serialize(slaveDeviceList), false, false);

            return viewData;
        }
    }
}
