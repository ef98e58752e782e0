/*
 * Decides whether a serialized CET control input parameter document asks for an incremental build
 * by deserializing it and comparing its build type with the offline incremental-build constant; a
 * failure to deserialize is logged and reported as not incremental.
 */
using System;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel.CetControlInParameter;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.Cet
{
    /// <summary>
    /// IncrementalModificationHandlerBase
    /// </summary>
    public class IncrementalModificationHandlerBase
    {
        /// <summary>
        /// Validates whether it has incremental modification or not
        /// </summary>
        /// <param name="inParametersXmlDocument"></param>
        /// <returns></returns>
        protected bool IsIncrementalModification(string inParametersXmlDocument)
        {
            // Null or empty input returns false without deserializing or logging anything.
            if (string.IsNullOrEmpty(inParametersXmlDocument))
            {
                return false;
            }

            bool isIncrementalModification = false;
            try
            {
                var cetInParameters = (CetControlInParameter)FxmXmlSerializer.Deserialize(typeof(CetControlInParameter), inParametersXmlDocument);
                if (cetInParameters.BuildType.value == CetControlOfflineParameter.INCREMENTAL_BUILD)
                {
                    isIncrementalModification = true;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so callers get the default false and
                // cannot tell malformed XML from a non-incremental build.
                var ex = new FxmException("Failed to deserialize the input parameter xml for GetConfiguration call.", e);
                FxmExceptionHandler.LogException(ex);
            }
            return isIncrementalModification;
        }
    }
}
