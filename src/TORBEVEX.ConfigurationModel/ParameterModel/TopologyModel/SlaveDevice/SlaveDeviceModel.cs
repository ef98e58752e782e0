using System;
using System.Linq;
using System.Xml.Linq;
using TORBEVEX.VariableEditor;
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEX.VariableEditor.Model;

namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice
{
    /// <summary>
    /// A slave device of the head bus: its device data, its IO naming page and its variables. Slaves order by
    /// address, then id. A new device name gives the IO naming page new default names.
    /// </summary>
    public abstract class SlaveDeviceModel : IComparable<SlaveDeviceModel>, IDeviceNameUpdater
    {
        private readonly string _id;

        protected SlaveDeviceModel(string id)
        {
            _id = id;
        }

        public DeviceInfo DeviceInfo { get; private set; }

        public IoModel IoModel { get; private set; }

        public VariableEditorController VariableEditorController { get; private set; }

        /// <summary>Creates the device data (id only), the IO naming page and an editor without pages.</summary>
        public void Initialize()
        {
            DeviceInfo = new DeviceInfo(this) { Id = _id };
            IoModel = new IoModel("ViewDeviceIo" + _id);
            VariableEditorController = new VariableEditorController("ViewVariableEditor" + _id);
        }

        /// <summary>Commits the IO naming page and the variables.</summary>
        public void Apply()
        {
            IoModel.CommitChanges();
            VariableEditorController.VariablesModel.CommitChanges();
        }

        /// <summary>Returns the IO naming page and the variables to their committed state.</summary>
        public void Cancel()
        {
            IoModel.UndoChanges();
            VariableEditorController.VariablesModel.UndoChanges();
        }

        public int CompareTo(SlaveDeviceModel other)
        {
            return other == null ? 1
                : DeviceInfo.Address != other.DeviceInfo.Address ? DeviceInfo.Address.CompareTo(other.DeviceInfo.Address)
                : string.CompareOrdinal(DeviceInfo.Id, other.DeviceInfo.Id);
        }

        void IDeviceNameUpdater.UpdateDeviceName(DeviceInfo deviceInfo)
        {
            IoModel?.SetDefaultNames(deviceInfo.DeviceName + deviceInfo.VariableNameSuffixNumber);
        }

        /// <summary>The committed state of the slave.</summary>
        internal XElement ToXml()
        {
            var ioModel = ParameterModelXml.Save(IoModel, "IoModel");
            ioModel.Add(new XAttribute("notifiedSystemModifiedVariableName", IoModel.NotifiedSystemModifiedVariableName));
            return new XElement(
                "SlaveDevice",
                new XAttribute("id", _id),
                DeviceInfo.ToXml(),
                ioModel,
                VariableEditorController.VariablesModel.VariablesModels.Values.OrderBy(page => page.PageType).Select(page => new XElement(
                    "Page",
                    new XAttribute("type", (int)page.PageType),
                    new XAttribute("totalSize", page.TotalSize),
                    ParameterModelXml.Save(page, "Variables"))));
        }

        internal static SlaveDeviceModel FromXml(XElement element)
        {
            var slave = new CanSlaveDeviceModel((string)element.Attribute("id"));
            slave.Initialize();
            slave.DeviceInfo.Load(new DeviceInfo(element.Element("DeviceInfo")));
            foreach (var pageElement in element.Elements("Page"))
            {
                var page = new VariablesModel((VariablePageType)(int)pageElement.Attribute("type"), (uint)pageElement.Attribute("totalSize"));
                ParameterModelXml.Load(page, pageElement.Element("Variables"));
                slave.VariableEditorController.VariablesModel.VariablesModels[page.PageType] = page;
            }

            var ioModel = element.Element("IoModel");
            ParameterModelXml.Load(slave.IoModel, ioModel);
            slave.IoModel.NotifiedSystemModifiedVariableName = (bool)ioModel.Attribute("notifiedSystemModifiedVariableName");
            return slave;
        }
    }
}
