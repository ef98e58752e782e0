/*
 * Enforces fixed lower bounds on an RPI's minimum and warns the user when this moves the
 * configured value. AdjustRpiMinimumValue raises the minimum, relies on the base class to realign
 * the values, and then updates the base's current RPI. A warning is sent only if the notification
 * service is present.
 */
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules
{
    public class DefaultRpiMinimumValueRule : RpiMinimumValueRuleBase
    {
        /// <summary>
        /// Minimum floors: 2 for T2O and 5 for O2T.
        /// </summary>
        public const int T2OMinValue = 2;
        public const int O2TMinValue = 5;

        public DefaultRpiMinimumValueRule(Rpi currentRpi, IDtmNotification dtmNotification)
            : base(currentRpi)
        {
            DtmNotification = dtmNotification;
        }

        /// <summary>
        /// Raises MinValue only if it is below the floor. For example, an O2T RPI with MinValue 3
        /// and Value 4 gets MinValue 5; Value 4 is now out of range, so if the base adjustment
        /// changes Value away from CurrentRpi.Value, the user is warned with minimum 5.
        /// </summary>
        public override void AdjustRpiMinimumValue(Rpi rpi)
        {
            if (rpi.IsT2O)
            {
                if (rpi.MinValue < T2OMinValue)
                {
                    rpi.MinValue = T2OMinValue;
                }
            }
            else
            {
                if (rpi.MinValue < O2TMinValue)
                {
                    rpi.MinValue = O2TMinValue;
                }
            }

            // Captured before the base adjustment, so the check reflects the value the caller
            // supplied.
            bool valueInRangeBeforeAdjustingRpiValues = rpi.Value >= rpi.MinValue;

            AdjustRpiValuesBasedOnMinValue(rpi);

            if (!valueInRangeBeforeAdjustingRpiValues && rpi.Value != CurrentRpi.Value)
            {
                SendWarningMessage(rpi.IsT2O, rpi.MinValue);
            }

            UpdateCurrentRpi(rpi);
        }

        /// <summary>
        /// Without a notification service the warning is silently dropped. The NLS text is
        /// formatted with the minimum as argument 0.
        /// </summary>
        protected override void SendWarningMessage(bool isT2O, int rpiMinValue)
        {
            if (DtmNotification == null)
            {
                return;
            }

            string message;

            if (isT2O)
            {
                message = LanguageProxy.LanguageSupport.GetNlsString("T2ORPI_MIN_VALUE_NOT_SATISFIED_DEFAULT_RULE_DIALOG_MESSAGE");
            }
            else
            {
                message = LanguageProxy.LanguageSupport.GetNlsString("O2TRPI_MIN_VALUE_NOT_SATISFIED_DEFAULT_RULE_DIALOG_MESSAGE");
            }
            
            string dialogMessage = string.Format(message, rpiMinValue);

            DtmNotification.SignalError(dialogMessage);
        }
    }
}
