using System.Collections.Generic;

namespace TORBEVEX.UtilityLib.ConfigModel
{
    /// <summary>
    /// The device list page's data, carried as XML in the view data's dataSource.
    /// </summary>
    public class SlaveDeviceList
    {
        public List<SlaveDevice> SlaveDevices { get; set; } = new List<SlaveDevice>();
    }
}
