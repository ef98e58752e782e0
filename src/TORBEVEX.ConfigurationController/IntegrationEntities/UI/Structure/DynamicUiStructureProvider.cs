using System;
using System.Collections.Generic;
using System.Text;
using static TORBEVEX.ConfigurationController.LanguageProxy;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.UtilityLib;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.Structure
{
    /// <summary>
    /// Builds navigation and page descriptions from the live topology, with one set of pages per
    /// slave device. The ids used here must match across the navigation, tab and page entries.
    /// </summary>
    internal class DynamicUiStructureProvider
    {
        private readonly ITopology _topology;

        public DynamicUiStructureProvider(ITopology topology)
        {
            _topology = topology;
        }

        /**
         * <summary>
         * builds navigation area structure of dtm internal ui
         * </summary>
         * <remarks>
         * contrary to static ui structure, which is defined by hardcoded specification, the dynamic approach enables 
         * flexible creation of structure until runtime. Hence content is based upon plc configuration, rather than static description
         * </remarks>
         * <param name="layoutDescriptionBuilder"></param>
         */
        public void AddNavigationArea(ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // The "ViewDevices" URL must equal the container id opened in AddDeviceList.
            var rootEntry = layoutDescriptionBuilder.AddNavigationAreaEntry(
                LanguageSupport.GetNlsString("CONFIG_NAVIGATION_DEVICES"),
                "ViewDevices");

            foreach (var deviceEntry in _topology.SlaveDevices)
            {
                var slaveNavigationTitleBuilder = new StringBuilder();
                // The title takes the form address "part number", with the part number in double
                // quotes.
                slaveNavigationTitleBuilder.AppendFormat(@"{0} ""{1}""", deviceEntry.DeviceInfo.Address, deviceEntry.DeviceInfo.PartNumber);
                var slaveNavigationEntryUrlBuilder = new StringBuilder();
                // This URL equals the tab container id built in AddIoStructureNaming, for example
                // "ViewDeviceIo.<IoModel.Id>Tab". Both strings must change together.
                slaveNavigationEntryUrlBuilder.AppendFormat(@"{0}{1}{2}{3}", "ViewDeviceIo", '.', deviceEntry.IoModel.Id, "Tab");
                var slaveVariableParentEntry = layoutDescriptionBuilder.AddNavigationAreaSlaveEntry(
                    ref rootEntry,
                    slaveNavigationTitleBuilder.ToString(),
                    slaveNavigationEntryUrlBuilder.ToString());

                // A variable entry is added only for devices that have I/O. It points at the
                // variable editor id, which AddVariablePage uses as its view id.
                if (DeviceHasIOs(deviceEntry))
                {
                    layoutDescriptionBuilder.AddNavigationAreaSlaveEntry(
                        ref slaveVariableParentEntry,
                        LanguageSupport.GetNlsString("CONFIG_NAVIGATION_VARIABLE"),
                        deviceEntry.VariableEditorController.Id);
                }
            }
        }

        public void AddApplicationArea(ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // The device list is added first, and then each device gets its naming tab and either
            // a variable page or an empty page, matching the navigation entries.
            AddDeviceList(ref layoutDescriptionBuilder);
            foreach (var deviceEntry in _topology.SlaveDevices)
            {
                AddIoStructureNaming(ref layoutDescriptionBuilder, deviceEntry);
                if (DeviceHasIOs(deviceEntry))
                {
                    AddVariablePage(ref layoutDescriptionBuilder, deviceEntry);
                }
                else
                {
                    AddEmptyPage(ref layoutDescriptionBuilder, deviceEntry);
                }
            }
        }

        /**
         * <summary>
         * builds ui structure for data model of device list of dtm internal ui
         * </summary>
         * <remarks>
         * contrary to static ui structure, which is defined by hardcoded specification, the dynamic approach enables 
         * flexible creation of structure until runtime. Hence content is based upon plc configuration, rather than static description
         * </remarks>
         * <param name="layoutDescriptionBuilder"></param>
         */
        private void AddDeviceList(ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            var deviceListTabsInfo = layoutDescriptionBuilder.BeginTabbedContainer("ViewDevices", "ViewDevices");
            var deviceListGenericViewInfo = layoutDescriptionBuilder.AddGenericView(ref deviceListTabsInfo,
                "ViewDeviceList", LanguageSupport.GetNlsString("CONFIG_DEVICE_LIST"),
                LayoutManager.Absolute);
            // Help context id "6" is formatted with the invariant culture so the string does not
            // depend on locale; the same id is used on every page here.
            deviceListGenericViewInfo.HelpContextId = 6.ToString(System.Globalization.CultureInfo.InvariantCulture);

            layoutDescriptionBuilder.AddSeDeviceListControl(ref deviceListGenericViewInfo, "ParameterDeviceList", "ParameterDeviceList", 30, 30);
        }

        /**
         * <summary>
         * builds an empty page for data model of ui structure of dtm internal ui
         * </summary>
         * <remarks>
         * ={@link LayoutDescriptionBuilder} for adding an empty page is not available, thus an empty generic view is created
         * </remarks>
         * <param name="layoutDescriptionBuilder"></param>
         */
        private void AddEmptyPage(ref LayoutDescriptionBuilder layoutDescriptionBuilder, SlaveDeviceModel device)
        {
            // The view is opened with an empty first argument and then left empty.
            layoutDescriptionBuilder.BeginGenericView(string.Empty, @"ViewDeviceIoVariable" + '.' + device.DeviceInfo.Address, LayoutManager.Relative);
        }

        /**
         * <param name="layoutDescriptionBuilder"></param>
         * <param name="device"></param>
         * <remarks>
         * the variable editor is provided a dedicated id, which has to match with the name provided to ={@link LayoutDescriptionBuilder} for building
         * this ui structure - referenced by left pane entry ui declared above
         * </remarks>
         */
        private void AddVariablePage(ref LayoutDescriptionBuilder layoutDescriptionBuilder, SlaveDeviceModel device)
        {
            var genericViewInfo = layoutDescriptionBuilder.BeginGenericView(device.VariableEditorController.Id,
                "", LayoutManager.Absolute);
            genericViewInfo.HelpContextId = 6.ToString(System.Globalization.CultureInfo.InvariantCulture);

            IEnumerable<VariablePageInfo> infoItems = device.VariableEditorController.GetPagesInfo();

            // Page types not listed in the switch are ignored, and a missing page type leaves its
            // size at 0. If a type appears more than once, the last item wins.
            uint inputSizeSupportedByte = 0;
            uint inputSizeSupportedBit = 0;
            uint outputSizeSupportedByte = 0;
            uint outputSizeSupportedBit = 0;
            foreach (var item in infoItems)
            {
                switch (item.PageType)
                {
                    case VariablePageType.InputByte:
                        inputSizeSupportedByte = item.TotalSize;
                        break;
                    case VariablePageType.InputBit:
                        inputSizeSupportedBit = item.TotalSize;
                        break;
                    case VariablePageType.OutputByte:
                        outputSizeSupportedByte = item.TotalSize;
                        break;
                    case VariablePageType.OutputBit:
                        outputSizeSupportedBit = item.TotalSize;
                        break;
                }
            }

            layoutDescriptionBuilder.AddSeIoListControl(ref genericViewInfo, "IO",
                device.VariableEditorController.Id, inputSizeSupportedByte, inputSizeSupportedBit, outputSizeSupportedByte, outputSizeSupportedBit, 0, 0);
        }


        /**
         * <summary>
         * builds io structure naming but as part of cet separated dtm
         * </summary>
         * <param name="layoutDescriptionBuilder"></param>
         * <param name="device"></param>
         */
        private void AddIoStructureNaming(ref LayoutDescriptionBuilder layoutDescriptionBuilder, SlaveDeviceModel device)
        {
            var deviceTabIdentifier = new StringBuilder();
            deviceTabIdentifier.AppendFormat(@"{0}{1}{2}{3}", "ViewDeviceIo", '.', device.IoModel.Id, "Tab");

            var tabbedViewInfo = layoutDescriptionBuilder.BeginTabbedContainer(
                deviceTabIdentifier.ToString(),
                device.DeviceInfo.Address + " " + device.DeviceInfo.DeviceName);
            tabbedViewInfo.HelpContextId = 6.ToString(System.Globalization.CultureInfo.InvariantCulture);

            var genericViewInfo = layoutDescriptionBuilder.AddGenericView(ref tabbedViewInfo,
                device.IoModel.Id, LanguageSupport.GetNlsString("CONFIG_TITLE_IO"),
                LayoutManager.Absolute);
            genericViewInfo.HelpContextId = 6.ToString(System.Globalization.CultureInfo.InvariantCulture);

            layoutDescriptionBuilder.AddFdtCaptionControl(ref genericViewInfo,
                T("CONFIG_IO_STRUCTURE_GROUP_NAME"),
                "GroupIoStructure", 10, 10);

            var structureNameTextControlInfo = layoutDescriptionBuilder.AddSeTextControl(
                ref genericViewInfo, T("CONFIG_IO_STRUCTURE_NAME"),
                "ParameterStructureName" + device.IoModel.Id, 10, 40);
            // Structure and variable names are limited to 32 characters.
            structureNameTextControlInfo.StringLength = 32;

            var variableNameTextControlInfo = layoutDescriptionBuilder.AddSeTextControl(
                ref genericViewInfo, T("CONFIG_IO_VARIABLE_NAME"),
                "ParameterVariableName" + device.IoModel.Id, 10, 70);
            variableNameTextControlInfo.StringLength = 32;

            layoutDescriptionBuilder.AddFdtButtonControl(ref genericViewInfo,
                T("CONFIG_IO_DEFAULT_NAME"), "ParameterDefaultName" + device.IoModel.Id, 0,
                "", 410, 68);

            layoutDescriptionBuilder.AddFdtCaptionControl(ref genericViewInfo,
                T("CONFIG_IO_VARIABLE_MANAGEMENT"), "GroupIoVariable", 10, 100);

            layoutDescriptionBuilder.AddSeComboBoxControl(ref genericViewInfo,
                T("CONFIG_IO_IMPORT_MODE"), "ParameterImportMode" + device.IoModel.Id,
                10, 130);
        }

        private bool DeviceHasIOs(SlaveDeviceModel device)
        {
            // A device counts as having I/O when either size is non-zero.
            return device.DeviceInfo.InputSize > 0 || device.DeviceInfo.OutputSize != 0;
        }

        /// <summary>
        /// Translate language key to cet platform language values
        /// </summary>
        /// <param name="nlsKey"></param>
        /// <returns></returns>
        private String T(string nlsKey)
        {
            return LanguageSupport.GetNlsString(nlsKey);
        }
    }
}
