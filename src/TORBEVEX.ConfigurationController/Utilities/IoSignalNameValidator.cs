/*
 * Filters a page of I/O variables before they are added to a slave device. A name already used by
 * another variable drops the entry, and a valid name keeps it. An invalid name is replaced by a
 * corrected one when the naming handler can make one that is free. The kept entries replace the
 * page's Variables. The renamed, rejected and already-existing names are reported as three
 * comma-separated lists, either in a dialog or as an error notification, depending on the gateway
 * DTM info.
 */
using System;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.Interop.Interfaces;
using static TORBEVEX.ConfigurationController.LanguageProxy;
using TORBEVEX.UtilityLib;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.Utilities
{
    public class IoSignalNameValidator
    {
        private readonly IDtmInfoProvider _dtmInfoProvider;
        private readonly IUserDialogService _userDialogService;
        private readonly ICetControlIoNamingHandler _cetControlIoNamingHandler;
        private readonly IDtmNotification _dtmNotification;

        #region Constructors

        public IoSignalNameValidator(IDtmInfoProvider dtmInfoProvider, IUserDialogService userDialogService, ICetControlIoNamingHandler cetControlIoNamingHandler, IDtmNotification dtmNotification)
        {
            _dtmInfoProvider = dtmInfoProvider;
            _userDialogService = userDialogService;
            _cetControlIoNamingHandler = cetControlIoNamingHandler;
            _dtmNotification = dtmNotification;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Validates the name of IO signals. If the signal exists or cannot be added error messages will be showed,
        /// otherwise, return the list of new valid IO signals. Invalid names are replaced by a corrected name where possible.
        /// </summary>
        /// <param name="sourceVariablePageInfo">The source variable page information.</param>
        /// <param name="slaveDeviceModel">The slave device model.</param>
        /// <returns>new valid IO information</returns>
        public VariablePageInfo ValidateIoSignalNames(VariablePageInfo sourceVariablePageInfo, SlaveDeviceModel slaveDeviceModel)
        {

            string nameChangedString = "";
            string notAddedString = "";
            string existedNames = "";
            // Accepted corrected names are written into the VariableInfo objects of the source
            // page.
            VariablePageInfo variablePageInfo = sourceVariablePageInfo;
            var newVariableInfos = new System.Collections.Generic.List<VariableInfo>();

            
            foreach (var variableInfo in sourceVariablePageInfo.Variables)
            {
                // Names that another variable already has are dropped before any correction is tried.
                if (slaveDeviceModel.VariableEditorController.VariableNameExisted(variableInfo.Name, variableInfo.Id))
                {
                    // Each list gets a trailing comma after every name, which ShowErrorMessage
                    // later trims.
                    existedNames += variableInfo.Name + ",";
                    continue;
                }
               

                if (_cetControlIoNamingHandler.IsValidSubFieldName(variableInfo.Name))
                {
                    newVariableInfos.Add(variableInfo);
                }
                else
                {
                    var correctedName = _cetControlIoNamingHandler.CreateValidSubFieldName(variableInfo.Name);
                    // An empty result from CreateValidSubFieldName means no valid name could be
                    // made, so the entry is dropped and listed as not added.
                    if (correctedName == "")
                    {
                        notAddedString += (variableInfo.Name + ",");
                    }
                    // A corrected name is dropped like an original one when another variable, or
                    // a signal taken before it, already has it.
                    else if (slaveDeviceModel.VariableEditorController.VariableNameExisted(correctedName, variableInfo.Id) ||
                             newVariableInfos.Exists(newVariableInfo => newVariableInfo.Name == correctedName))
                    {
                        existedNames += correctedName + ",";
                    }
                    else
                    {
                        variableInfo.Name = correctedName;
                        nameChangedString += (variableInfo.Name + ",");
                        newVariableInfos.Add(variableInfo);
                    }
                }
            }
            
            // Messages are shown in the order renamed, not added, already existing, and only
            // non-empty lists produce one.
            ShowErrorMessages(nameChangedString, notAddedString, existedNames);
            variablePageInfo.Variables = newVariableInfos;
            return variablePageInfo;
        }

        #endregion

        #region Private methods

        private void ShowErrorMessage(GatewayDtmInfo gatewayDtmInfo, string signalNames, string promptString)
        {
            if (signalNames == "")
            {
                return;
            }

            // Removes the trailing comma: "Ab,Cd," becomes "Ab,Cd".
            signalNames = signalNames.Substring(0, signalNames.Length - 1);

            // IsPrivateDialogEnabled selects an information dialog with an empty title instead of
            // an error notification. Both carry the prompt and the names on separate lines.
            if (gatewayDtmInfo.IsPrivateDialogEnabled)
            {
                _userDialogService.ShowDialog(IconType.Information, "", promptString + Environment.NewLine + signalNames);
            }
            else
            {
               _dtmNotification.SignalError(promptString + Environment.NewLine + signalNames);
            }
           
        }

        private void ShowErrorMessages(string nameChangedString, string notAddedString, string existedNames)
        {
            string promptChanged = LanguageSupport.GetNlsString("NOTIFICATION_MESSAGE_IOSIGNAL_NAME_CHANGED");
            string promptNotAdded = LanguageSupport.GetNlsString("NOTIFICATION_MESSAGE_IOSIGNAL_CANTBEADDED");
            string promptExist = LanguageSupport.GetNlsString("NOTIFICATION_MESSAGE_IOSIGNAL_ALREADYEXISTS");
            // The gateway DTM info is deserialized from the provider's XML once per call and
            // shared by all three messages, even when every list is empty.
            var gatewayDtmInfo = (GatewayDtmInfo)FxmXmlSerializer.Deserialize(typeof(GatewayDtmInfo), _dtmInfoProvider.GetDtmInfo());
            ShowErrorMessage(gatewayDtmInfo, nameChangedString, promptChanged); 
            ShowErrorMessage(gatewayDtmInfo, notAddedString, promptNotAdded);
            ShowErrorMessage(gatewayDtmInfo, existedNames, promptExist);
        }

        #endregion
    }
}
