/*
 * Reads the NTP client settings from the model given at construction and returns them as one
 * NtpClientConfigurationParameters object. Each value is fetched through ParameterProvider from
 * the model's working copy at the time of the call, using the value property index.
 */
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.NtpClientConfiguration;
using TORBEVEX.UtilityLib;
using System;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UiModelHandler
{
    public class NtpClientConfigurationModelHandler
    {
        /// <summary>
        /// Property index passed to GetProperty to read the parameter's value.
        /// </summary>
        private const ushort PROP_VALUE = (ushort)ParameterPropertyId.Value;

        private readonly NtpClientConfigurationModel _ntpClientConfigurationModel;

        public NtpClientConfigurationModelHandler(
            NtpClientConfigurationModel ntpClientConfigurationModel)
        {
            this._ntpClientConfigurationModel = ntpClientConfigurationModel;
        }

        /// <summary>
        /// Reads the NTP client settings from the model's working copy. Convert.ToUInt16 throws if
        /// the polling period is outside 0..65535.
        /// </summary>
        public NtpClientConfigurationParameters GetNtpClientConfigurationParameters()
        {
            // Each of the four values comes from its own GetParameterValue call, so GetWorkingCopy
            // is called once per value.
            NtpClientConfigurationParameters ntpClientConfigurationParameters = new NtpClientConfigurationParameters()
            {
                EnabledNtp = Convert.ToBoolean(this.GetParameterValue("NTPSetting")),
                PrimaryServer = Convert.ToString(this.GetParameterValue("PrimaryNtpSvrIpAddress")),
                SecondaryServer = Convert.ToString(this.GetParameterValue("SecondaryNtpSvrIpAddress")),
                PollingPeriod = Convert.ToUInt16(this.GetParameterValue("PollingPeriod"))
            };

            return ntpClientConfigurationParameters;
        }
        /// <summary>
        /// Looks up the parameter by its string id in the working copy's parameter access and
        /// returns the raw value object; callers convert it to the needed type.
        /// </summary>
        private object GetParameterValue(string parameterId)
        {
            return ParameterProvider.Instance.GetProperty(this._ntpClientConfigurationModel.GetWorkingCopy().ParameterAccess, parameterId, PROP_VALUE);
        }
    }
}
