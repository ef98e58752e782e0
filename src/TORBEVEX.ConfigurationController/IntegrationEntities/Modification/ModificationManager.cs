/*
 * Coordinates validating and applying configuration modifications through a frame-side validator,
 * and keeps incremental CET XML in the ModificationManagement passed to the constructor. The
 * public Validate, Apply and ValidateAndApply overloads split on ProcessImageSizeChange: the
 * overloads without process images reject that flag, and the others require it together with a
 * non-empty image list. Validation builds a notification XML from the flags, the process images,
 * the DTM system tag and the unknown-impact flag, then sends it to the validator. On success it
 * commits the pending changes and saves the inputs so GetLastModification can rebuild the
 * notification; on failure it undoes them. Apply only forwards a notification XML, so it relies on
 * an earlier validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TORBEVEX.ConfigurationController.Cet.ProcessData;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel.CetModificationNotification;
using TORBEVEX.GeneratedDataModel.CetProcessData;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using static TORBEVEX.ConfigurationController.SettingFileAccess;
using System.IO;
using System.Text;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.Modification
{
    public class ModificationManager
    {
        #region Fields

        /// <summary>
        /// Receives every notification XML, both to judge it and to apply it.
        /// </summary>
        private readonly IFrameModificationValidator _frameModificationValidator;
        /// <summary>
        /// Written into dtmId of each generated notification; it stays empty until SetDtmSystemTag
        /// is called.
        /// </summary>
        private string _dtmSystemTag;
        /// <summary>
        /// Built once in the constructor and reused for every notification serialization.
        /// </summary>
        private XmlSerializerNamespaces _modificationNotificationXmlNamespaces;
        private readonly IDtmNotification _dtmNotification;

        //this field only provides the reference to the last modification which is provided in the constructor and must not be changed!!!
        private readonly ModificationManagement _lastModification;
        /// <summary>
        /// Source of the current incremental control parameters and process image XML.
        /// </summary>
        private readonly ConfigurationController _configurationController;
        #endregion

        #region Constructor


        public ModificationManager(ModificationManagement lastModification, IFrameModificationValidator frameModificationValidator, ConfigurationController configurationController, IDtmNotification dtmNotification)
        {
            _lastModification = lastModification;
            _frameModificationValidator = frameModificationValidator;
            _configurationController = configurationController;
            _dtmNotification = dtmNotification;
            _dtmSystemTag = string.Empty;
            // Must run in the constructor, because every notification serialization uses these
            // namespaces.
            SetupXmlNamespaces();
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Round-trips the stored incremental process image: deserializes it, empties its action
        /// list and serializes it back. The flag only decides whether storing the result marks the
        /// model dirty.
        /// </summary>
        public void RemoveActionListsFromProcessImage(bool setDirtyFlagToModel)
        {
            string incModification = _lastModification.GetIncrementalModificationXml(IncrementalModificationSource.CetProcessImage);
            var processData = (ProcessData) FxmXmlSerializer.Deserialize(typeof(ProcessData), incModification);
            if (processData == null) return; // no process image was told to the CET yet: no action list to remove
            processData.ActionList.Clear();
            string modifProcessImageXml = FxmXmlSerializer.Serialize(processData);

            if (setDirtyFlagToModel)
            {
                _lastModification.SetIncrementalModificationXml(IncrementalModificationSource.CetProcessImage, modifProcessImageXml);
            }
            else
            {
                _lastModification.SetIncrementalModificationXmlWithoutSettingDirtyFlag(IncrementalModificationSource.CetProcessImage, modifProcessImageXml);
            }
        }

        /// <summary>
        /// The source is a flag set: each set bit pulls fresh XML from its handler and stores it,
        /// marking the model dirty. Both bits refresh both entries, and a value with neither bit
        /// does nothing.
        /// </summary>
        public void InternalNotifyCetDataChanged(IncrementalModificationSource incrementalModificationSource)
        {
            if ((incrementalModificationSource & IncrementalModificationSource.CetControlParameters) != 0)
            {
                string incModificationXml = _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetIncrementalControlParameters();
                _lastModification.SetIncrementalModificationXml(IncrementalModificationSource.CetControlParameters, incModificationXml);
            }

            if ((incrementalModificationSource & IncrementalModificationSource.CetProcessImage) != 0)
            {
                IncrementalProcessImageHandler incProcImageHandler = _configurationController.CetControlInterfaceHandler.GetProcessImageHandler().IncrementalProcessImageHandler;
                string incProcImageXml = incProcImageHandler.GetIncrementalProcessImage();
                _lastModification.SetIncrementalModificationXml(IncrementalModificationSource.CetProcessImage, incProcImageXml);
            }
        }

        public string GetIncrementalModificationData(IncrementalModificationSource incrementalModificationSource)
        {
            return _lastModification.GetIncrementalModificationXml(incrementalModificationSource);
        }

        /// <summary>
        /// For modifications without a process-image size change. On success the out XML is
        /// regenerated from the same inputs after the modification has been saved.
        /// </summary>
        public bool ValidateModification(ModificationTypeEnum modificationTypes, bool unknownImpact, out string modificationNotificationXml)
        {
            modificationNotificationXml = "";

            // check if processImagesizeChange flag is set
            if ((modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) != 0)
            {
                throw new FxmException("ProcessImagesizeChange was specified without corresponding process images! Please use correct method to validate modification.");
            }

            // A null image list means the notification carries no ProcessImageList entries.
            return DoValidateModification(modificationTypes, null, unknownImpact, out modificationNotificationXml);
        }

        /// <summary>
        /// Requires the size-change flag and at least one image; the images go into the
        /// notification's ProcessImagesizeChange list.
        /// </summary>
        public bool ValidateModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact, out string modificationNotificationXml)
        {
            if ((modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) == 0)
            {
                throw new FxmException("ProcessImagesizeChange was not specified!");
            }

            if (processImages == null || !processImages.Any())
            {
                throw new FxmException("No process image specified!");
            }

            return DoValidateModification(modificationTypes, processImages, unknownImpact, out modificationNotificationXml);
        }

        /// <summary>
        /// Forwards only the notification XML, normally the one returned by ValidateModification.
        /// The flags are checked for the size-change rule and are not otherwise used.
        /// </summary>
        public bool ApplyModification(ModificationTypeEnum modificationTypes, bool unknownImpact, string modificationNotificationXml)
        {
            // check if processImagesizeChange flag is set
            if ((modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) != 0)
            {
                throw new FxmException("ProcessImagesizeChange was specified without corresponding process images! Please use correct method to apply modification.");
            }

            return DoApplyModification(modificationTypes, null, unknownImpact, modificationNotificationXml);
        }

        public bool ApplyModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact, string modificationNotificationXml)
        {
            if ((modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) == 0)
            {
                throw new FxmException("ProcessImagesizeChange was not specified!");
            }

            if (processImages == null || !processImages.Any())
            {
                throw new FxmException("No process image specified!");
            }

            return DoApplyModification(modificationTypes, processImages, unknownImpact, modificationNotificationXml);
        }

        /// <summary>
        /// The callback receives the validation result before apply runs; the return value is the
        /// apply result, or false when validation fails.
        /// </summary>
        public bool ValidateAndApplyModification(ModificationTypeEnum modificationTypes, bool unknownImpact, Action<bool> processValidationResult)
        {
            // check if processImagesizeChange flag is set
            if ((modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) != 0)
            {
                throw new FxmException("ProcessImagesizeChange was specified without corresponding process images!");
            }

            return DoValidateAndApplyModification(modificationTypes, null, unknownImpact, processValidationResult);
        }

        public bool ValidateAndApplyModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact, Action<bool> processValidationResult)
        {
            if ((modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) == 0)
            {
                throw new FxmException("ProcessImagesizeChange was not specified!");
            }

            if (processImages == null || !processImages.Any())
            {
                throw new FxmException("No process image specified!");
            }

            return DoValidateAndApplyModification(modificationTypes, processImages, unknownImpact, processValidationResult);
        }

        /// <summary>
        /// Rebuilds the notification from the values saved by the last successful validation, but
        /// uses the current _dtmSystemTag, so a tag changed since then shows up in the result.
        /// </summary>
        public string GetLastModification()
        {
            return GenerateModificationNotificationXml(_lastModification.LastModificationTypes,
                                                       _lastModification.LastProcessImages,
                                                       _lastModification.LastUnknownImpact);
        }
        
        public void SetDtmSystemTag(string dtmSystemTag)
        {
            _dtmSystemTag = dtmSystemTag;
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Adds the xsi prefix for the schema-instance namespace, plus a prefix named
        /// noNamespaceSchemaLocation that maps to the schema file name.
        /// </summary>
        private void SetupXmlNamespaces()
        {
            _modificationNotificationXmlNamespaces = new XmlSerializerNamespaces();
            _modificationNotificationXmlNamespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            _modificationNotificationXmlNamespaces.Add("noNamespaceSchemaLocation", "CetControlModificationNotification.xsd");
        }

        private bool DoValidateModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact, out string modificationNotificationXml)
        {
            modificationNotificationXml = GenerateModificationNotificationXml(modificationTypes, processImages, unknownImpact);

            // Written before validation, so a debug file exists even when the validator rejects
            // the notification or throws.
            DebugModificationNotificationXml(modificationNotificationXml);

            bool validated = _frameModificationValidator.ValidateModification(modificationNotificationXml);

            // undo/commit pending modification
            if (!validated)
            {
                // Discards the pending changes held in _lastModification.
                _lastModification.UndoChanges();
            }
            else
            {
                _lastModification.CommitChanges();

                // Saved only after a successful commit, so GetLastModification keeps reflecting
                // the last accepted modification.
                SaveLastModification(modificationTypes, processImages, unknownImpact);
                modificationNotificationXml = GenerateModificationNotificationXml(modificationTypes, processImages, unknownImpact);
            }
            return validated;
        }

        private void DebugModificationNotificationXml(string modNotifXml)
        {
            try
            {
                // if the following property in setting file is set, write modification notification to .xml file for debugging
                // purposes into the log directory of the Out Of The Box DTM
                string debugWriteModificationNotificationXml = SettingsReader.GetProperty("DebugSettings", "DebugModificationNotificationXmlFile");
                // Only the exact value "1" enables writing; a missing or other value skips it.
                if (debugWriteModificationNotificationXml == "1")
                {
                    string logOutputFolder = SettingsReader.GetLogOutputFolder();
                    // The timestamp has one-second resolution, so two writes within the same
                    // second share a name and the later one overwrites the earlier.
                    string filename = Path.Combine(logOutputFolder, ("ModifNotification_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml"));
                    File.WriteAllText(filename, modNotifXml, new UTF8Encoding());
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a debug write can never stop
                // validation.
                var e = new FxmException("Failed to write modification notification xml debug file to disk", ex);
                FxmExceptionHandler.LogException(e);
            }
        }

        /// <summary>
        /// Passes only the XML to the validator; the other parameters do not affect the result.
        /// </summary>
        private bool DoApplyModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact, string modificationNotificationXml)
        {
            return _frameModificationValidator.ApplyModification(modificationNotificationXml);
        }

        private bool DoValidateAndApplyModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact, Action<bool> processValidationResult)
        {
            string modificationNotificationXml = "";

            // Checked before validation, so a null callback leaves the pending changes neither
            // committed nor undone.
            if (processValidationResult == null)
            {
                throw new FxmException("The specified delegate used to process validation result is null!");
            }

            bool validated = DoValidateModification(modificationTypes, processImages, unknownImpact, out modificationNotificationXml);
            // Runs after commit or undo has already happened and before any apply.
            processValidationResult(validated);

            if (validated)
            {
                // A false apply result does not undo the changes that validation already
                // committed.
                return DoApplyModification(modificationTypes, processImages, unknownImpact, modificationNotificationXml);
            }

            // if not validated => undo modification
            _lastModification.UndoChanges();

            return false;
        }

        /// <summary>
        /// Wraps a single ModificationType in the notification root and serializes it with the
        /// shared namespaces.
        /// </summary>
        private string GenerateModificationNotificationXml(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact)
        {
            var cetControlModificationNotification = new CetControlModificationNotification
            {
                ModificationType = GenerateModificationType(modificationTypes, processImages, unknownImpact)
            };
            return FxmXmlSerializer.Serialize(cetControlModificationNotification, _modificationNotificationXmlNamespaces);
        }

        private ModificationType GenerateModificationType(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact)
        {
            // Each enum flag maps to one boolean child; e.g. IoVariableTagRename |
            // LocalSlaveChange sets those two true and the rest false. The nested initializers
            // assign value on child objects that already exist, so those children must be non-null
            // after construction. unknownImpactSpecified is set so that unknownImpact is
            // serialized even when it is false.
            var modificationType = new ModificationType
                {
                    IoVariableTagRename = {value = (modificationTypes & ModificationTypeEnum.IoVariableTagRename) != 0},
                    IoVariableLayoutChange = {value = (modificationTypes & ModificationTypeEnum.IoVariableLayoutChange) != 0},
                    ProcessImagesizeChange = {value = (modificationTypes & ModificationTypeEnum.ProcessImageSizeChange) != 0},
                    ProcessImageLayoutChange = {value = (modificationTypes & ModificationTypeEnum.ProcessImageLayoutChange) != 0},
                    ConfigurationParameterChange = {value = (modificationTypes & ModificationTypeEnum.ConfigurationParameterChange) != 0},
                    InternalParameterChange = {value = (modificationTypes & ModificationTypeEnum.InternalParameterChange) != 0},
                    EthernetParametersChange = {value = (modificationTypes & ModificationTypeEnum.EthernetParametersChange) != 0},
                    EthernetServicesChange = {value = (modificationTypes & ModificationTypeEnum.EthernetServicesChange) != 0},
                    LocalSlaveChange = {value = (modificationTypes & ModificationTypeEnum.LocalSlaveChange) != 0},
                    dtmId = _dtmSystemTag,
                    unknownImpact = unknownImpact,
                    unknownImpactSpecified = true,
                };

            // Images are appended to the existing list only when present; otherwise the list stays
            // as constructed.
            if (processImages != null && processImages.Any())
            {
                modificationType.ProcessImagesizeChange.ProcessImageList.AddRange(processImages);
            }

            return modificationType;
        }

        /// <summary>
        /// Clearing the list first stops images from an earlier modification from lingering; null
        /// or empty input leaves it empty.
        /// </summary>
        private void SaveLastModification(ModificationTypeEnum modificationTypes, IList<ProcessImage> processImages, bool unknownImpact)
        {
            _lastModification.LastModificationTypes = modificationTypes;

            _lastModification.LastProcessImages.Clear();
            if (processImages != null && processImages.Any())
            {
                _lastModification.LastProcessImages.AddRange(processImages);
            }

            _lastModification.LastUnknownImpact = unknownImpact;
        }

        #endregion
    }
}
