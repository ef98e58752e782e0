/*
 * Keeps the head bus's slave models and the XML of the last created assemblies.
 * IsDifferentFromCurrentTopology checks incoming device IO data against the slaves by count and by
 * a text description of each device. UpdateTopology merges that data into the slaves, commits it
 * and sorts them by address, then id. ToXml and Load write and read the whole state; Load keeps
 * the element order and does not sort.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel
{
    /// <summary>
    /// The slaves of the module's head bus, ordered by address, and the assemblies last created from them (XML).
    /// </summary>
    public class Topology : ITopology
    {
        private readonly List<SlaveDeviceModel> _slaveDevices = new List<SlaveDeviceModel>();

        public IEnumerable<SlaveDeviceModel> SlaveDevices => _slaveDevices;

        /// <summary>The XML of the assemblies the last IO export created, or null before the first export.</summary>
        public string LastCreatedAssemblies { get; set; }

        public void RemoveSlaves(IEnumerable<string> deviceIds)
        {
            // Copied once so the id list is not re-enumerated for every slave checked by Contains.
            var ids = deviceIds.ToList();
            _slaveDevices.RemoveAll(slave => ids.Contains(slave.DeviceInfo.Id));
        }

        public bool IsDifferentFromCurrentTopology(IList<DeviceIoInfo> deviceIoInfos)
        {
            // A count mismatch decides at once, e.g. 3 inputs against 2 slaves; otherwise every
            // input must match a slave.
            return deviceIoInfos.Count != _slaveDevices.Count || deviceIoInfos.Any(deviceIoInfo =>
            {
                var slave = Find(deviceIoInfo.DeviceInfo.Id);
                // The input counts as different if its id is unknown or any device field, page
                // type, page size or variable field differs.
                return slave == null
                    || Describe(deviceIoInfo.DeviceInfo, deviceIoInfo.VariablePageInfos) != Describe(slave.DeviceInfo, slave.VariableEditorController.GetPagesInfo());
            });
        }

        public void UpdateTopology(IList<DeviceIoInfo> deviceIoInfos, bool removeOtherSlaves)
        {
            // When false, slaves missing from the input stay as they are.
            if (removeOtherSlaves)
            {
                RemoveSlaves(_slaveDevices.Select(slave => slave.DeviceInfo.Id).Except(deviceIoInfos.Select(deviceIoInfo => deviceIoInfo.DeviceInfo.Id)).ToList());
            }

            foreach (var deviceIoInfo in deviceIoInfos)
            {
                var slave = Find(deviceIoInfo.DeviceInfo.Id);
                if (slave == null)
                {
                    slave = new CanSlaveDeviceModel(deviceIoInfo.DeviceInfo.Id);
                    // Initialize must run before the loads below, because it creates DeviceInfo
                    // and the editor they use.
                    slave.Initialize();
                    _slaveDevices.Add(slave);
                }

                slave.DeviceInfo.Load(deviceIoInfo.DeviceInfo);
                slave.VariableEditorController.Initialize(deviceIoInfo.VariablePageInfos);
                // Commits the imported data, so a later Cancel returns to it rather than to the
                // state before the update.
                slave.Apply();
            }

            // New slaves are appended above, so sorting restores address-then-id order.
            _slaveDevices.Sort();
        }

        internal XElement ToXml()
        {
            return new XElement(
                "Topology",
                LastCreatedAssemblies == null ? null : new XElement("LastCreatedAssemblies", LastCreatedAssemblies),
                _slaveDevices.Select(slave => slave.ToXml()));
        }

        /// <summary>Replaces the slaves and the last created assemblies by those of the data set.</summary>
        internal void Load(XElement element)
        {
            // A missing element casts to null, restoring the "no export yet" state.
            LastCreatedAssemblies = (string)element.Element("LastCreatedAssemblies");
            _slaveDevices.Clear();
            _slaveDevices.AddRange(element.Elements("SlaveDevice").Select(SlaveDeviceModel.FromXml));
        }

        /// <summary>The device data and variables of a device, without the ids the model gives variables.</summary>
        private static string Describe(DeviceInfo deviceInfo, IEnumerable<VariablePageInfo> pages)
        {
            // Pages are ordered by type, so their source order does not matter. Null variable
            // lists count as empty. A page of type 1, size 8 and no variables adds "|1:8".
            return deviceInfo.ToXml() + string.Concat(pages.OrderBy(page => page.PageType).Select(page =>
                $"|{(int)page.PageType}:{page.TotalSize}" + string.Concat((page.Variables ?? new List<VariableInfo>()).Select(variable => "/" + string.Join(
                    ";", variable.Name, variable.Comment, variable.Descriptor, variable.Unit, (int)variable.Type, variable.Offset, variable.ArrayCount,
                    variable.BitOffset, variable.BitSize, (int)variable.FdtCipDataType, (variable as BitVariableInfo)?.Position)))));
        }

        private SlaveDeviceModel Find(string deviceId)
        {
            // Returns the first slave with this exact id, or null.
            return _slaveDevices.FirstOrDefault(slave => slave.DeviceInfo.Id == deviceId);
        }
    }
}
