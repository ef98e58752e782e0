/*
 * Exposes the EtherNet/IP PRM settings as a PrmGeneratorExtendParameter and writes them back. Two
 * parameter models are fetched once from the network settings. InitializePrmParameters registers
 * the parameters, which must happen before any getter or setter can find them. Reads and writes go
 * through each model's working copy, so a missing parameter or one of an unexpected type is
 * skipped and leaves the default value. The debug check flags are read from the shared settings
 * reader, which must already be assigned.
 */
using System.Collections.Generic;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationController.IntegrationEntities;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel;

using IPrmDataHelper = TORBEVEX.ConfigurationDataTypes.IPrmDataHelper;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.PrmExtendParameters;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;


namespace TORBEVEX.ConfigurationController.Cet
{
    public class PrmDataHelper : IPrmDataHelper
    {
        /// <summary>
        /// Holds the AssemblyIoSignature and CcotfCounter parameters; both the getter and
        /// SetPrmGeneratorParameter use it.
        /// </summary>
        private readonly PrmExtendParameterModel _prmExtendParameterModel;
        /// <summary>
        /// Holds FallbackStrategy, which this class adds, and is also the source of StartingMode.
        /// </summary>
        private readonly EthernetIoModel _ethernetIoModel;


        /// <summary>
        /// Both models come from parameterModel.EipNetworkSettings, so later lookups act on the
        /// same model objects the configuration model owns.
        /// </summary>
        public PrmDataHelper(ConfigurationParameterModel parameterModel)
        {
            _prmExtendParameterModel = parameterModel.EipNetworkSettings.GetPrmExtendParameterModel();
            _ethernetIoModel = parameterModel.EipNetworkSettings.GetEthernetIoModel();
        }

        /// <summary>
        /// Adds both unsigned parameters with a default of 0, then the three-entry fallback
        /// enumeration. The NLS tokens are empty apart from the fallback keys.
        /// </summary>
        public void InitializePrmParameters()
        {
            _prmExtendParameterModel.AddUIntParameter("AssemblyIoSignature", new ResourceToken(""), 0x0, new ResourceToken(""));
            _prmExtendParameterModel.AddUIntParameter("CcotfCounter", new ResourceToken(""), 0x0, new ResourceToken(""));

            var operationModeValues = new List<EnumerationEntry>
            {
                new EnumerationEntry(0, new ResourceToken("", "CONFIG_FALLBACK_MAINTAINED")),
                new EnumerationEntry(1, new ResourceToken("", "CONFIG_FALLBACK_RESET")),
                new EnumerationEntry(2, new ResourceToken("", "CONFIG_FALLBACK_STOP"))
            };
            // The default is operationModeValues[0], so a fresh model reports FallbackStrategy
            // value 0.
            _ethernetIoModel.AddEnumParameter("FallbackStrategy", new ResourceToken("","CONFIG_FALLBACK"), operationModeValues, operationModeValues[0], new ResourceToken(""));

        }
        /// <summary>
        /// Builds a fresh parameter object on each call. Any lookup that returns null, whether the
        /// parameter is absent or of another type, leaves that field at its default. StartingMode
        /// is not added by InitializePrmParameters, so OperationMode depends on something else
        /// registering it.
        /// </summary>
        public PrmGeneratorExtendParameter GetPrmGeneratorParameter()
        {
            var prmGeneratorParameter = new PrmGeneratorExtendParameter();
                        
            var prmParameter = _prmExtendParameterModel.GetWorkingCopy().ParameterAccess.GetParameter("AssemblyIoSignature") as UIntOfflineParameter;
            if (prmParameter != null)
            {
                // The uint value is narrowed to ushort, keeping only the low 16 bits; for example
                // 0x12345 becomes 0x2345.
                prmGeneratorParameter.AssemblyIoSignature = (ushort) prmParameter.Value;
            }

            prmParameter = _prmExtendParameterModel.GetWorkingCopy().ParameterAccess.GetParameter("CcotfCounter") as UIntOfflineParameter;
            if (prmParameter != null)
            {
                prmGeneratorParameter.CcotfCounter = prmParameter.Value;
            }

            var ethernetIoParameter = _ethernetIoModel.GetWorkingCopy().ParameterAccess.GetParameter("FallbackStrategy") as EnumerationOfflineParameter;
            if (ethernetIoParameter !=null)
            {
                // Enumeration values 0 to 2 fit in a byte unchanged.
                prmGeneratorParameter.FallbackStrategy = (byte)ethernetIoParameter.Value;
            }

            var operationModeParameter = _ethernetIoModel.GetWorkingCopy().ParameterAccess.GetParameter("StartingMode") as EnumerationOfflineParameter;
            if (operationModeParameter != null)
            {
                prmGeneratorParameter.OperationMode = (byte)operationModeParameter.Value;
            }

            // Each debug flag is true only when the setting text is exactly "1"; "true", "01" or a
            // missing value all give false.
            prmGeneratorParameter.HsbyStateCheck = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "HsbyStateCheck") == "1";
            prmGeneratorParameter.CcotfCounterCheck = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "CcotfCounterCheck") == "1";
            prmGeneratorParameter.EnableSignatureCheck = SettingFileAccess.SettingsReader.GetProperty("DebugSettings", "EnableSignatureCheck") == "1";

            return prmGeneratorParameter;
        }

        public void SetFallbackStrategy(byte fallbackStrategy)
        {
            // FallbackStrategy is in the Ethernet IO model, where InitializePrmParameters adds it;
            // it is set in the working copy, which GetPrmGeneratorParameter reads.
            var ethernetIpFallbackStrategy = _ethernetIoModel.GetWorkingCopy().ParameterAccess.GetParameter("FallbackStrategy") as EnumerationOfflineParameter;

            // If the parameter is missing, the call does nothing. Unlike SetPrmGeneratorParameter,
            // this method does not call CommitChanges.
            if (ethernetIpFallbackStrategy != null)
            {
                ethernetIpFallbackStrategy.Value = fallbackStrategy;
            }
        }

        /// <summary>
        /// Writes only the signature and the counter; FallbackStrategy, OperationMode and the debug
        /// flags in the argument are ignored.
        /// </summary>
        public void SetPrmGeneratorParameter(PrmGeneratorExtendParameter prmGeneratorExtendParameter)
        {
            var prmParameter = _prmExtendParameterModel.GetWorkingCopy().ParameterAccess.GetParameter("AssemblyIoSignature") as UIntOfflineParameter;
            if (prmParameter != null)
            {
                prmParameter.Value = prmGeneratorExtendParameter.AssemblyIoSignature;
            }

            prmParameter = _prmExtendParameterModel.GetWorkingCopy().ParameterAccess.GetParameter("CcotfCounter") as UIntOfflineParameter;
            if (prmParameter != null)
            {
                prmParameter.Value = prmGeneratorExtendParameter.CcotfCounter;
            }
            // Commits the PRM model's working copy after both writes; the Ethernet IO model is not
            // committed here.
            _prmExtendParameterModel.CommitChanges();
        }
    }
}
