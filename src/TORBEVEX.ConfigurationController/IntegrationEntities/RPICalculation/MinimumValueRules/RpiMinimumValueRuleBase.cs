/*
 * Base for rules that enforce a minimum RPI. Derived classes implement AdjustRpiMinimumValue and
 * the warning, and use helpers that clamp an Rpi to its minimum or copy a result into the shared
 * CurrentRpi.
 */
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules
{
    public abstract class RpiMinimumValueRuleBase : IRpiMinimumValueRule
    {
        protected Rpi CurrentRpi;

        protected IDtmNotification DtmNotification;

        protected RpiMinimumValueRuleBase(Rpi currentRpi)
        {
            CurrentRpi = currentRpi;
        }

        public abstract void AdjustRpiMinimumValue(Rpi rpi);
        protected abstract void SendWarningMessage(bool isT2O, int rpiMinValue);

        /// <summary>
        /// Raises Value, DefaultValue and MaxValue to MinValue when they are below it: MinValue 10,
        /// Value 5, DefaultValue 8 and MaxValue 20 become 10, 10 and 20.
        /// </summary>
        protected void AdjustRpiValuesBasedOnMinValue(Rpi rpi)
        {
            if (rpi.Value < rpi.MinValue)
            {
                rpi.Value = rpi.MinValue;
            }

            if (rpi.DefaultValue < rpi.MinValue)
            {
                rpi.DefaultValue = rpi.MinValue;
            }

            if (rpi.MaxValue < rpi.MinValue)
            {
                rpi.MaxValue = rpi.MinValue;
            }
        }

        /// <summary>
        /// Copies field by field into the CurrentRpi object given at construction, so any holder of
        /// that object sees the new values.
        /// </summary>
        protected void UpdateCurrentRpi(Rpi newRpi)
        {
            CurrentRpi.Value = newRpi.Value;
            CurrentRpi.DefaultValue = newRpi.DefaultValue;
            CurrentRpi.MinValue = newRpi.MinValue;
            CurrentRpi.MaxValue = newRpi.MaxValue;
            CurrentRpi.IsT2O = newRpi.IsT2O;
        }
    }
}
