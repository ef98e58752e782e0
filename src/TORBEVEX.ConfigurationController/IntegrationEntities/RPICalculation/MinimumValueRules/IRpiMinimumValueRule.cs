/*
 * Declares a rule that takes an RPI and adjusts its minimum value.
 */
using TORBEVEX.ConfigurationDataTypes;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules
{
    public interface IRpiMinimumValueRule
    {
        void AdjustRpiMinimumValue(Rpi rpi);
    }
}
