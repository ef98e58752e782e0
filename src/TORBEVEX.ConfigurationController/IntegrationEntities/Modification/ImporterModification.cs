/*
 * Compares an imported master configuration (its configuration binary, its devices and its CAN
 * baud rate) with the current configuration model. It turns the differences into a set of
 * modification flags and asks the modification manager to validate them. Once they are validated,
 * it writes the import into the dataset and topology. ValidateModification with a Master stores
 * the Base64 binary, the device IO infos and the master in fields. DetermineModificationType,
 * ApplyChangesToDataset and the later ApplyModification call all read those fields, so that call
 * comes first. The overloads taking deleted device ids instead size the process images from the
 * current slaves minus those ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORBEVEX.ConfigurationController.Cet;
using TORBEVEX.CipDatatypes;
using TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport;
using TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI.UiConnector;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.HeadBus;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel.CetModificationNotification;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.Modification
{
    public class ImporterModification
    {
        /// <summary>
        /// Names of the two process image entries built by GenerateProcessImageList, one for input
        /// and one for output.
        /// </summary>
        private const string InputDataRealsizeinByte = "InputDataRealsizeinByte";
        private const string OutputDataRealsizeinByte = "OutputDataRealsizeinByte";
        private readonly ConfigurationParameterModel _configurationParameterModel;
        private readonly ITopology _topology;
        private readonly IUiUpdateService _uiUpdateService;
        private readonly ICetControlIoNamingHandler _cetControlIoNamingHandler;
        /// <summary>
        /// Base64 text of the imported binary, or empty when none was imported. It is compared
        /// with, and later written to, the model's BinaryConfiguration string.
        /// </summary>
        private String _importedConfigurationBinary;
        /// <summary>
        /// Built from the imported devices by ValidateModification. It is read when detecting
        /// device changes, when building temporary slave models and when updating the topology.
        /// </summary>
        private IList<DeviceIoInfo> _importedDeviceIoInfos;
        private readonly ModificationManager _modificationManager;
        private Master _importedMaster;
        private readonly ActionState _actionState;

        /// <summary>
        /// The topology is captured once here, while GetProcessImageList reads
        /// TopologyConfiguration from the model again on each call.
        /// </summary>
        public ImporterModification(ConfigurationParameterModel configurationParameterModel, IUiUpdateService uiUpdateService, ICetControlIoNamingHandler cetControlIoNamingHandler, ModificationManager modificationManager, ActionState actionState)
        {
            _configurationParameterModel = configurationParameterModel;
            _topology = configurationParameterModel.TopologyConfiguration;
            _uiUpdateService = uiUpdateService;
            _cetControlIoNamingHandler = cetControlIoNamingHandler;
            _modificationManager = modificationManager;
            _actionState = actionState;
        }

        /// <summary>
        /// Removal is wrapped in the start and stop modification UI events, with the action state
        /// set to Import, so listeners treat it as one import change. An exception from the
        /// topology propagates before the stop event and the reset to Default.
        /// </summary>
        public void RemoveSlaves(IEnumerable<string> slaveIds)
        {
            _uiUpdateService.OnUpdateUi(UpdateUiEvent.StartModificationModel, "");
            _actionState.SetActionState(ActionStates.Import);
            _topology.RemoveSlaves(slaveIds);
            _uiUpdateService.OnUpdateUi(UpdateUiEvent.StopModificationModel, "");
            _actionState.SetActionState(ActionStates.Default);
        }

        /// <summary>
        /// When no flag is detected, the manager is not asked, but the dataset is still rewritten
        /// if the topology differs from the imported IO infos. Otherwise the dataset is changed
        /// only if the manager accepts the flags. The dataset is therefore updated here, and
        /// ApplyModification afterwards only reports to the manager.
        /// </summary>
        public bool ValidateModification(Master importedMaster, out ModificationTypeEnum modificationType,
            out String modificationNotificationXml)
        {
            modificationNotificationXml = "";
            bool result = true;
            // These three fields are set before DetermineModificationType because every check it
            // runs reads them.
            _importedConfigurationBinary = GetConfigurationBinary(importedMaster.ConfigurationBinary);
            _importedDeviceIoInfos = GetDeviceIoInfos(importedMaster.Devices);
            _importedMaster = importedMaster;

            modificationType = DetermineModificationType();
            if (modificationType == ModificationTypeEnum.None)
            {
                if (_topology.IsDifferentFromCurrentTopology(_importedDeviceIoInfos))
                    ApplyChangesToDataset();
            }
            else
            {
                result = RequestToValidateModification(modificationType, out modificationNotificationXml);
                if (result)
                    ApplyChangesToDataset();
            }

            return result;
        }

        /// <summary>
        /// A deletion is always reported as layout, process image size and configuration parameter
        /// changes. The process images describe the slaves that would remain, and no import fields
        /// are touched.
        /// </summary>
        public bool ValidateModification(List<string> deletedDeviceIds, out ModificationTypeEnum modificationType, out string modificationNotificationXml)
        {
            var processImages = GetProcessImageList(deletedDeviceIds);
            modificationType = ModificationTypeEnum.IoVariableLayoutChange | ModificationTypeEnum.ProcessImageSizeChange |
                               ModificationTypeEnum.ConfigurationParameters;
            return _modificationManager.ValidateModification(modificationType, processImages, false, out modificationNotificationXml);
        }

        /// <summary>
        /// When the size flag is set, the process images are rebuilt from the IO infos stored by
        /// the last ValidateModification(Master, ...) call.
        /// </summary>
        public bool ApplyModification(ModificationTypeEnum modificationType, string modificationNotificationXml)
        {
            return RequestToApplyModification(modificationType, modificationNotificationXml);
        }

        /// <summary>
        /// The process images are recomputed from the current topology, so they match those sent
        /// during validation only if the slaves did not change in between.
        /// </summary>
        public void ApplyModification(List<string> deletedDeviceIds, ModificationTypeEnum modificationType, string modificationNotificationXml)
        {
            _modificationManager.ApplyModification(modificationType, GetProcessImageList(deletedDeviceIds), false,
                modificationNotificationXml);
        }

        /// <summary>
        /// Example: with slaves A, B and C and deleted ids [B], the images are computed over A and
        /// C. Ids that match no slave have no effect.
        /// </summary>
        private List<ProcessImage> GetProcessImageList(List<string> deletedDeviceIds)
        {
            var slaveDevices = _configurationParameterModel.TopologyConfiguration.SlaveDevices.ToList();
            var filteredSlaveDevices =
                slaveDevices.Where(device => !deletedDeviceIds.Contains(device.DeviceInfo.Id)).ToList();
            return GenerateProcessImageList(filteredSlaveDevices);
        }

        /// <summary>
        /// A null or empty array gives an empty string, as does any exception during conversion,
        /// which is logged.
        /// </summary>
        private string GetConfigurationBinary(byte[] importedConfigurationBinary)
        {
            if (importedConfigurationBinary == null || importedConfigurationBinary.Length == 0)
                return string.Empty;

            var configurationBinary = String.Empty;
            try
            {
                configurationBinary = Convert.ToBase64String(importedConfigurationBinary);
            }
            catch (Exception e)
            {
                FxmExceptionHandler.LogSystemException(e);
            }

            return configurationBinary;
        }

        /// <summary>
        /// No devices gives an empty list, which makes every existing slave count as removed in
        /// DetermineModificationTypeOfDevices.
        /// </summary>
        private IList<DeviceIoInfo> GetDeviceIoInfos(Device[] importedDevices)
        {
            if (importedDevices == null || importedDevices.Length == 0)
                return new List<DeviceIoInfo>();

            var topologyAndSlaveIoCreator = new TopologyAndSlaveIoCreator();
            return topologyAndSlaveIoCreator.CreateTopologyAndSlaveIos(importedDevices);
        }

        /// <summary>
        /// The three checks are independent and their flags are ORed, so the result is None only
        /// when none of them finds a difference.
        /// </summary>
        private ModificationTypeEnum DetermineModificationType()
        {
            ModificationTypeEnum modificationType = ModificationTypeEnum.None;
            modificationType |= DetermineModificationTypeOfConfigurationBinary();
            modificationType |= DetermineModificationTypeOfDevices();
            modificationType |= DetermineModificationTypeMasterSettings();

            return modificationType;
        }

        /// <summary>
        /// The baud rate text is read as a prefix "BaudRate_" followed by a number, so
        /// "BaudRate_500" gives 500. A differing value adds ConfigurationParameters. A shorter
        /// string makes Substring throw, and a non-numeric suffix or one above 65535 makes
        /// Convert.ToUInt16 throw.
        /// </summary>
        private ModificationTypeEnum DetermineModificationTypeMasterSettings()
        {
            ModificationTypeEnum modificationTypeEnum = ModificationTypeEnum.None;
            var prmDataHelper = new PrmDataHelper(_configurationParameterModel);
            if (_importedMaster.CxmBusConfiguration != null &&
                _importedMaster.CxmBusConfiguration.BaudRate != null)
            {
                ushort baudRate =
                    Convert.ToUInt16(
                        _importedMaster.CxmBusConfiguration.BaudRate.Substring("BaudRate_".Length));
                if (baudRate != _configurationParameterModel.HeadBusAndSlavesConfiguration.BaudRate)
                    modificationTypeEnum |= ModificationTypeEnum.ConfigurationParameters;
            }

            return modificationTypeEnum;
        }

        private ModificationTypeEnum DetermineModificationTypeOfConfigurationBinary()
        {
            if (IsConfigurationBinaryChanged() == false)
                return ModificationTypeEnum.None;

            return ModificationTypeEnum.ConfigurationParameters;
        }

        /// <summary>
        /// Plain string equality on the Base64 text, so any byte difference counts as a change.
        /// </summary>
        private bool IsConfigurationBinaryChanged()
        {
            string currentConfigurationBinary = _configurationParameterModel.HeadBusAndSlavesConfiguration.BinaryConfiguration;

            return _importedConfigurationBinary != currentConfigurationBinary;
        }

        /// <summary>
        /// Imported devices are matched to existing slaves by Id. A matched device is compared in
        /// detail. An unmatched one is new and sets the layout, size and configuration flags. Every
        /// imported Id is collected so that slaves missing from the import can be found afterwards.
        /// </summary>
        private ModificationTypeEnum DetermineModificationTypeOfDevices()
        {
            ModificationTypeEnum modificationType = ModificationTypeEnum.None;
            var deviceIdsInImport = new List<string>();

            // The slave collection is reused when it already is a list, and otherwise materialized
            // once, because it is scanned for every imported device.
            IList<SlaveDeviceModel> existingDevices = _topology.SlaveDevices as IList<SlaveDeviceModel> ??
                                                      _topology.SlaveDevices.ToList();
            foreach (DeviceIoInfo importedDevice in _importedDeviceIoInfos)
            {
                SlaveDeviceModel existingDevice = FindExistingSlaveDevice(importedDevice, existingDevices);

                if (existingDevice != null)
                {
                    deviceIdsInImport.Add(importedDevice.DeviceInfo.Id);
                    ValidateDeviceInfo(importedDevice, existingDevice, ref modificationType);
                }
                else
                {
                    // A new device whose name is not a valid variable name gets the smallest
                    // numeric suffix that makes it valid. Example: "Drive" and "Drive1" invalid
                    // but "Drive2" valid gives the suffix "2".
                    if (!_cetControlIoNamingHandler.IsValidVariableName(importedDevice.DeviceInfo.DeviceName))
                    {
                        uint counter = 1;
                        // If no counter below uint.MaxValue gives a valid name, the loop ends
                        // without setting a suffix.
                        do
                        {
                            if (_cetControlIoNamingHandler.IsValidVariableName(
                                    importedDevice.DeviceInfo.DeviceName + counter))
                            {
                                importedDevice.DeviceInfo.VariableNameSuffixNumber = counter.ToString();
                                break;
                            }

                            counter++;
                        } while (counter < uint.MaxValue);
                    }

                    AddIoVariableLayoutChangeFlag(ref modificationType);
                    AddProcessImageSizeChangeFlag(ref modificationType);
                    AddConfigurationParameterChangeFlag(ref modificationType);
                    deviceIdsInImport.Add(importedDevice.DeviceInfo.Id);
                }
            }

            // Existing slaves that are absent from the import are removed devices, whatever flags
            // the other devices set.
            if (existingDevices.Any(slaveDevice => !deviceIdsInImport.Contains(slaveDevice.DeviceInfo.Id)))
            {
                AddIoVariableLayoutChangeFlag(ref modificationType);
                AddProcessImageSizeChangeFlag(ref modificationType);
                AddConfigurationParameterChangeFlag(ref modificationType);
            }

            return modificationType;
        }

        private SlaveDeviceModel FindExistingSlaveDevice(DeviceIoInfo importedDevice,
            IEnumerable<SlaveDeviceModel> slaveDevices)
        {
            return slaveDevices.FirstOrDefault(slaveDevice => slaveDevice.DeviceInfo.Id == importedDevice.DeviceInfo.Id);
        }

        /// <summary>
        /// Both name checks run first, then the page and variable counts, then per-variable offset
        /// and type, all adding to the same flag set.
        /// </summary>
        private void ValidateDeviceInfo(DeviceIoInfo importedDevice, SlaveDeviceModel slaveDevice,
            ref ModificationTypeEnum modificationType)
        {
            ValidateDeviceName(slaveDevice, importedDevice, ref modificationType);
            ValidateVariableName(slaveDevice, importedDevice, ref modificationType);
            ValidateDeviceVariableCount(importedDevice, slaveDevice, ref modificationType);
            ValidateDeviceVariableInfo(importedDevice, slaveDevice, ref modificationType);
        }

        /// <summary>
        /// A changed device name clears NotifiedSystemModifiedVariableName on the IO model and adds
        /// both rename flags.
        /// </summary>
        private void ValidateDeviceName(SlaveDeviceModel slaveDevice, DeviceIoInfo importedDevice, ref ModificationTypeEnum modificationType)
        {
            if (slaveDevice.DeviceInfo.DeviceName != importedDevice.DeviceInfo.DeviceName)
            {
                slaveDevice.IoModel.NotifiedSystemModifiedVariableName = false;
                AddIoVariableTagRenameFlag(ref modificationType);
            }
        }

        /// <summary>
        /// Reads the stored variable name parameter, keyed by "ParameterVariableName" plus the IO
        /// model Id, from the working copy. Static Equals tolerates a null value, which then counts
        /// as different from a non-null device name.
        /// </summary>
        private void ValidateVariableName(SlaveDeviceModel slaveDevice, DeviceIoInfo importedDevice,
            ref ModificationTypeEnum modificationType)
        {
            var deviceName = UtilityLib.ParameterProvider.Instance.GetValue(slaveDevice.IoModel.GetWorkingCopy().ParameterAccess,
                "ParameterVariableName" + slaveDevice.IoModel.Id);
            if (!Equals(deviceName, importedDevice.DeviceInfo.DeviceName))
            {
                AddIoVariableTagRenameFlag(ref modificationType);
                slaveDevice.IoModel.NotifiedSystemModifiedVariableName = false;
            }
        }

        /// <summary>
        /// A layout change is flagged when the number of pages differs or when any of the four
        /// 8-bit and 16-bit input and output page types holds a different number of variables.
        /// </summary>
        private void ValidateDeviceVariableCount(DeviceIoInfo importedDevice, SlaveDeviceModel slaveDevice,
            ref ModificationTypeEnum modificationType)
        {
            if (importedDevice.VariablePageInfos.Count !=
                slaveDevice.VariableEditorController.GetPagesInfo().Count() ||
                IsDeviceVariableCountChanged(importedDevice, slaveDevice, VariablePageType.Output8Bit) ||
                IsDeviceVariableCountChanged(importedDevice, slaveDevice, VariablePageType.Output16Bit) ||
                IsDeviceVariableCountChanged(importedDevice, slaveDevice, VariablePageType.Input8Bit) ||
                IsDeviceVariableCountChanged(importedDevice, slaveDevice, VariablePageType.Input16Bit))
            {
                AddIoVariableLayoutChangeFlag(ref modificationType);
            }
        }

        /// <summary>
        /// Before counting, the controller's page gets its Variables refreshed from
        /// GetVariablesInfo. A missing page or null variable list counts as zero, so a page type
        /// absent on both sides compares as unchanged.
        /// </summary>
        private bool IsDeviceVariableCountChanged(DeviceIoInfo importedDevice, SlaveDeviceModel slaveDevice,
            VariablePageType pageType)
        {
            var importedPageInfo =
                importedDevice.VariablePageInfos.FirstOrDefault(pageInfo => pageInfo.PageType == pageType);
            var pageInfoController = slaveDevice.VariableEditorController.GetPagesInfo().FirstOrDefault(pageInfo => pageInfo.PageType == pageType);
            if (pageInfoController != null)
                pageInfoController.Variables = slaveDevice.VariableEditorController.GetVariablesInfo(pageType).Variables;

            int variableCountImportedPage = 0;
            int variableCountExistingPage = 0;

            if (importedPageInfo != null && importedPageInfo.Variables != null)
                variableCountImportedPage = importedPageInfo.Variables.Count();

            if (pageInfoController != null && pageInfoController.Variables != null)
                variableCountExistingPage = pageInfoController.Variables.Count();

            return variableCountImportedPage != variableCountExistingPage;
        }

        /// <summary>
        /// Each imported page is compared with the existing page of the same type. A missing
        /// existing page sets layout and size flags and stops checking the remaining pages. A
        /// differing TotalSize sets the size flag. When the variable counts match, variables are
        /// compared position by position on Offset and Type. An existing page without variables
        /// gets only the size check.
        /// </summary>
        private void ValidateDeviceVariableInfo(DeviceIoInfo importedDevice, SlaveDeviceModel slaveDevice,
            ref ModificationTypeEnum modificationType)
        {
            foreach (var pageInfoImported in importedDevice.VariablePageInfos)
            {

                VariablePageInfo pageInfoExisting =
                    slaveDevice.VariableEditorController.GetVariablesInfo(pageInfoImported.PageType);

                if (pageInfoExisting == null)
                {
                    AddIoVariableLayoutChangeFlag(ref modificationType);
                    AddProcessImageSizeChangeFlag(ref modificationType);
                    break;
                }

                if (pageInfoExisting.TotalSize != pageInfoImported.TotalSize)
                {
                    AddProcessImageSizeChangeFlag(ref modificationType);
                }

                if (pageInfoExisting.Variables != null && pageInfoExisting.Variables.Any())
                {
                    if (pageInfoExisting.Variables.Count != pageInfoImported.Variables.Count)
                    {
                        AddIoVariableLayoutChangeFlag(ref modificationType);
                    }
                    else
                    {
                        for (int i = 0; i < pageInfoExisting.Variables.Count; i++)
                        {
                            var existingVariableInfo = pageInfoExisting.Variables[i];
                            var importedVariableInfo = pageInfoImported.Variables[i];

                            if (existingVariableInfo.Offset != importedVariableInfo.Offset)
                            {
                                AddIoVariableLayoutChangeFlag(ref modificationType);
                                break;
                            }

                            if (existingVariableInfo.Type != importedVariableInfo.Type)
                            {
                                AddIoVariableLayoutChangeFlag(ref modificationType);
                                break;
                            }

                            // If the layout flag is already set, including by an earlier page, the
                            // loop stops after the first variable, since further checks cannot add
                            // anything.
                            if ((modificationType & ModificationTypeEnum.IoVariableLayoutChange) != 0)
                                break;
                        }
                    }
                }
            }
        }

        private void AddProcessImageSizeChangeFlag(ref ModificationTypeEnum modificationType)
        {
            modificationType |= ModificationTypeEnum.ProcessImageSizeChange;
        }

        private void AddIoVariableLayoutChangeFlag(ref ModificationTypeEnum modificationType)
        {
            modificationType |= ModificationTypeEnum.IoVariableLayoutChange;
        }

        private void AddIoVariableTagRenameFlag(ref ModificationTypeEnum modificationType)
        {
            modificationType |= ModificationTypeEnum.IoVariableRename |
                                ModificationTypeEnum.IoVariableTagRename;
        }

        private void AddConfigurationParameterChangeFlag(ref ModificationTypeEnum modificationType)
        {
            modificationType |= ModificationTypeEnum.ConfigurationParameters;
        }

        /// <summary>
        /// CIP assemblies are created for the given slaves, and their DataBitSize values are summed
        /// separately for input and output. Integer division turns bits into whole bytes, so 20
        /// bits becomes 2 bytes.
        /// </summary>
        private List<ProcessImage> GenerateProcessImageList(IList<SlaveDeviceModel> slaveDevices)
        {
            var assemblyCreator = new CipAssemblyCreator(_configurationParameterModel);
            List<FxmAssembly> assemblies = assemblyCreator.CreateAssemblies(slaveDevices);

            long outputDataBitSize = 0;
            long inputDataBitSize = 0;

            foreach (
                FxmAssembly assembly in
                assemblies)
            {
                if (assembly.IsInputAssembly)
                    inputDataBitSize += assembly.DataBitSize;
                else
                    outputDataBitSize += assembly.DataBitSize;
            }

            return new List<ProcessImage>()
            {
                new ProcessImage()
                {
                    name = InputDataRealsizeinByte,
                    size = inputDataBitSize / 8
                },
                new ProcessImage()
                {
                    name = OutputDataRealsizeinByte,
                    size = outputDataBitSize / 8
                }
            };
        }

        /// <summary>
        /// Builds temporary CAN slave models, each with a new GUID, from the imported IO infos only
        /// to size the process images. They are not added to the topology. Sort uses
        /// SlaveDeviceModel's own ordering.
        /// </summary>
        private IList<SlaveDeviceModel> GenerateSlaveDevices()
        {
            var slaveDevices = new List<SlaveDeviceModel>();

            CanSlaveDeviceModel canSlaveDeviceModel;

            foreach (DeviceIoInfo deviceIoInfo in _importedDeviceIoInfos)
            {
                canSlaveDeviceModel = new CanSlaveDeviceModel(Guid.NewGuid().ToString());
                canSlaveDeviceModel.Initialize();
                canSlaveDeviceModel.DeviceInfo.Load(deviceIoInfo.DeviceInfo);
                canSlaveDeviceModel.VariableEditorController.Initialize(deviceIoInfo.VariablePageInfos);
                slaveDevices.Add(canSlaveDeviceModel);
            }

            slaveDevices.Sort();

            return slaveDevices;
        }

        /// <summary>
        /// The binary and EIP network settings are applied before the topology update, which runs
        /// inside the start and stop events with the action state set to Import. Validations are
        /// then added to the updated topology through a connector built with two null arguments.
        /// </summary>
        private void ApplyChangesToDataset()
        {
            _configurationParameterModel.HeadBusAndSlavesConfiguration.BinaryConfiguration = _importedConfigurationBinary;
            _configurationParameterModel.EipNetworkSettings.Apply();
            _uiUpdateService.OnUpdateUi(UpdateUiEvent.StartModificationModel, "");
            _actionState.SetActionState(ActionStates.Import);

            _topology.UpdateTopology(_importedDeviceIoInfos, true);

            var slaveDeviceIoUiConnector = new SlaveDeviceIoUiConnector(null, null, _cetControlIoNamingHandler,
                _actionState, _modificationManager);
            slaveDeviceIoUiConnector.AddValidations(_topology);

            _uiUpdateService.OnUpdateUi(UpdateUiEvent.StopModificationModel, "");
            _actionState.SetActionState(ActionStates.Default);
        }

        /// <summary>
        /// Process images are built only when the size flag is set. Otherwise the manager overload
        /// without images is used.
        /// </summary>
        private bool RequestToValidateModification(ModificationTypeEnum modificationType, out string modificationNotificationXml)
        {

            return (modificationType & ModificationTypeEnum.ProcessImageSizeChange) != 0
                    ? _modificationManager.ValidateModification(modificationType,
                        GenerateProcessImageList(GenerateSlaveDevices()), false, out modificationNotificationXml)
                    : _modificationManager.ValidateModification(modificationType, false,
                        out modificationNotificationXml);
        }

        /// <summary>
        /// Mirrors RequestToValidateModification, so the manager receives process images in the
        /// apply step under the same condition as in validation.
        /// </summary>
        private bool RequestToApplyModification(ModificationTypeEnum modificationType, string modificationNotificationXml)
        {

            return (modificationType & ModificationTypeEnum.ProcessImageSizeChange) != 0
                    ? _modificationManager.ApplyModification(modificationType,
                        GenerateProcessImageList(GenerateSlaveDevices()), false,
                        modificationNotificationXml)
                    : _modificationManager.ApplyModification(modificationType, false,
                        modificationNotificationXml);
        }
    }
}
