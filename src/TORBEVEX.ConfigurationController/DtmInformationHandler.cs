/*
 * Keeps four hidden string parameters (tag, system tag, descriptor and protocol) in the CET DTM
 * information model, and reads and writes them through the model's working copy.
 * InitializeDtmInformationParameters creates them with empty defaults. The getters copy their
 * values out, and the setters write them and commit. Setting the tag is the one path that may
 * validate and apply a configuration modification, push CIP connections to the CET control
 * interface and ask for a save.
 */
using SydaRio.DtmManager.Globalization;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.CetDtmInformation;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.ConfigurationController
{
    public class DtmInformationHandler
    {
        private readonly ConfigurationController _configurationController;
        /// <summary>
        /// Fetched once in the constructor, so every method works on the same model instance.
        /// </summary>
        private readonly CetDtmInformationModel _dtmInformationModel;
        private readonly IDtmNotification _dtmNotification;

        #region Constructors

        public DtmInformationHandler(ConfigurationController configurationController, IDtmNotification dtmNotification)
        {
            _configurationController = configurationController;
            _dtmNotification = dtmNotification;
            _dtmInformationModel = _configurationController.ConfigurationModel.EipNetworkSettings.GetCetDtmInfoModel();
        }

        #endregion

        public void InitializeDtmInformationParameters()
        {
            // Each parameter is added with an empty default and hidden.
            // ApplyDefaultParameterValues is called once all four exist, so each one gets its
            // default.
            var tagParam = _dtmInformationModel.AddStringParameter("DtmTag", new ResourceToken(""), "", new ResourceToken(""), false);
            tagParam.Visible = false;

            var sysTagParam = _dtmInformationModel.AddStringParameter("DtmSystemTag", new ResourceToken(""), "", new ResourceToken(""), false);
            sysTagParam.Visible = false;

            var descParam = _dtmInformationModel.AddStringParameter("DtmDescriptor", new ResourceToken(""), "", new ResourceToken(""), false);
            descParam.Visible = false;

            var protocolParam = _dtmInformationModel.AddStringParameter("DtmProtocol", new ResourceToken(""), "", new ResourceToken(""), false);
            protocolParam.Visible = false;

            _dtmInformationModel.ApplyDefaultParameterValues();
        }
        public string GetDtmTag()
        {
            var modifiableParameter =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmTag") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            // A missing parameter, or one that is not a StringOfflineParameter, gives an empty
            // string rather than null.
            return (modifiableParameter != null) ? modifiableParameter.Value : "";
        }

        public DtmInformation GetDtmInfo()
        {
            // Any field whose parameter is absent or of another type is left as the new
            // DtmInformation holds it.
            var dtmInfo = new DtmInformation();

            var tagParam =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmTag") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;
            if (tagParam != null)
            {
                dtmInfo.SetTag(tagParam.Value);
            }

            var sysTagParam =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmSystemTag") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            if (sysTagParam != null)
            {
                dtmInfo.SetId(sysTagParam.Value);
            }

            var descParam =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmDescriptor") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            if (descParam != null)
            {
                dtmInfo.SetDescriptor(descParam.Value);
            }

            var protocolParam =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmProtocol") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            if (protocolParam != null)
            {
                dtmInfo.SetProtocol(protocolParam.Value);
            }

            return dtmInfo;
        }

        public bool SetTag(string tag)
        {
            SydaRio.DtmManager.Parameter.Types.StringOfflineParameter modifiableParameter =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmTag") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            // Without the parameter nothing is written and false is returned.
            if (modifiableParameter == null)
            {
                return false;
            }

            // Compared before SetValue, because afterwards the old value is gone.
            bool tagChanged = tag != modifiableParameter.Value;

            modifiableParameter.SetValue(tag);
            
            bool processDataCalled = _configurationController.CetControlInterfaceHandler.GetProcessImageHandler().IsGetProcessDataCalled;

            // The tag is committed and propagated only when it actually changed and either process
            // data has already been requested or the DTM is loading from persistence. Otherwise
            // true is returned and the new value stays uncommitted in the working copy.
            if (tagChanged && (processDataCalled || _configurationController.IsDtmLoadFromPersistence))
            {
                string message;
                // Validation runs before CommitChanges so a rejected change can still be reverted
                // with UndoChanges. The message it returns is passed on to ApplyModification at
                // the end.
                bool successfullyValidated = _configurationController.ModificationManager.ValidateModification(ModificationTypeEnum.ConfigurationModification, false, out message);
            
                if (!successfullyValidated)
                {
                    _dtmInformationModel.UndoChanges();
                    return false;
                }

                // The CXM parameters are flagged as changed and the existing CIP connections are
                // sent to the CET control interface again, before the change is committed and a
                // save is requested.
                _configurationController.ProcessData.CxmParametersChanged = true;

                _configurationController.CetControlInterfaceHandler.SetCipConnections(_configurationController.ProcessData.CipConnections);

                _dtmInformationModel.CommitChanges();

                _dtmNotification.SignalSaveRequestToPersistenceManager(true);

                _configurationController.ModificationManager.ApplyModification(ModificationTypeEnum.ConfigurationModification, false, message);
            }

            return true;
        }

        public void SetSystemTag(string systemTag)
        {
            SydaRio.DtmManager.Parameter.Types.StringOfflineParameter modifiableParameter =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmSystemTag") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            if (modifiableParameter != null)
                modifiableParameter.SetValue(systemTag);

            // CommitChanges runs even when the parameter was not found. Unlike SetTag, there is no
            // validation, notification or save request.
            _dtmInformationModel.CommitChanges();
        }

        public void SetDescriptor(string descriptor)
        {
            SydaRio.DtmManager.Parameter.Types.StringOfflineParameter modifiableParameter =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmDescriptor") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            if (modifiableParameter != null)
                modifiableParameter.SetValue(descriptor);

            // Same pattern as SetSystemTag: write the value if the parameter is found, then commit
            // in every case.
            _dtmInformationModel.CommitChanges();
        }

        public void SetProtocol(string protocol)
        {
            SydaRio.DtmManager.Parameter.Types.StringOfflineParameter modifiableParameter =
                _dtmInformationModel.GetWorkingCopy().ParameterAccess.GetParameter("DtmProtocol") as
                    SydaRio.DtmManager.Parameter.Types.StringOfflineParameter;

            if (modifiableParameter != null)
                modifiableParameter.SetValue(protocol);

            _dtmInformationModel.CommitChanges();
        }
    }
}
