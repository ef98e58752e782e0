/*
 * Declares a rule that calculates one RPI for each direction, T2O and O2T.
 */
using TORBEVEX.ConfigurationDataTypes;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.ProfileRules
{
    public interface IRpiCalculationProfileRule
    {
        Rpi CalculateT2ORpi();
        Rpi CalculateO2TRpi();
    }
}
