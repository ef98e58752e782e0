/*
 * Computes the T2O and O2T RPI for the DIMR or CIMR profile and then clamps the result into its
 * own range. The constructor builds one shared list of minimum-value rules and hands the same list
 * to both profile rules. Each public method dispatches on the profile type to the matching rule
 * and rejects any other profile with an FxmException. The clamp tolerates a null result, which
 * occurs when a profile has no RPI in that direction.
 */
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.ProfileRules;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.Exceptions;
using TORBEVEX.Interop.Interfaces;
using System.Collections.Generic;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation
{
    public class RpiCalculator
    {
        /// <summary>
        /// Both profile rules receive the same minValueRules list, so the two share the same rule
        /// instances and the same current RPI.
        /// </summary>
        private readonly CimrRpiCalculationProfileRule _cimrRule;
        private readonly DimrRpiCalculationProfileRule _dimrRule;

        /// <summary>
        /// The rule list holds the default floor rule first and the CxM performance rule second.
        /// Each rule gets the task, the connection number and the current RPI needed for its
        /// adjustment.
        /// </summary>
        public RpiCalculator(PlcTask plcTask, int cipConnectionNumber, Rpi currentRpi, IDtmNotification dtmNotification)
        {
            var minValueRules = new List<IRpiMinimumValueRule>
            {
                new DefaultRpiMinimumValueRule(currentRpi, dtmNotification),
                new CxmPerformanceRpiMinimumValueRule(plcTask, cipConnectionNumber, currentRpi, dtmNotification)
            };

            _cimrRule = new CimrRpiCalculationProfileRule(plcTask, minValueRules);
            _dimrRule = new DimrRpiCalculationProfileRule(plcTask, minValueRules);
        }

        /// <summary>
        ///     Calculates the T2O RPI value and adjusts all input values (different RPIs) so that the calculated values are
        ///     valid
        /// </summary>
        /// <param name="profileType">The supported profile type</param>
        /// <returns>The new T2O RPI</returns>
        public Rpi CalculateT2ORpi(DtmProfileType profileType)
        {
            Rpi newT2ORpi;
            switch (profileType)
            {
                case DtmProfileType.DIMR:
                    newT2ORpi = CalculateT2ORpiForDimr();
                    break;

                case DtmProfileType.CIMR:
                    newT2ORpi = CalculateT2ORpiForCimr();
                    break;

                // Any profile other than DIMR or CIMR throws before any clamping happens;
                // CalculateO2TRpi behaves the same way.
                default:
                    throw new FxmException("Not supported profile type by RpiCalculator: " + profileType);
            }

            // The profile rule's result may still be out of range, so it is clamped before it is
            // returned.
            EnsureRpiValuesInRange(newT2ORpi);
            return newT2ORpi;
        }

        /// <summary>
        ///     Calculates the O2T RPI value and adjusts all input values (different RPIs) so that the calculated values are
        ///     valid
        /// </summary>
        /// <param name="profileType">The supported profile type</param>
        /// <returns>The new O2T RPI</returns>
        public Rpi CalculateO2TRpi(DtmProfileType profileType)
        {
            Rpi newO2TRpi;
            switch (profileType)
            {
                case DtmProfileType.DIMR:
                    newO2TRpi = CalculateO2TRpiForDimr();
                    break;

                case DtmProfileType.CIMR:
                    newO2TRpi = CalculateO2TRpiForCimr();
                    break;

                default:
                    throw new FxmException("Not supported profile type by RpiCalculator: " + profileType);
            }

            EnsureRpiValuesInRange(newO2TRpi);
            return newO2TRpi;
        }

        private Rpi CalculateT2ORpiForCimr()
        {
            return _cimrRule.CalculateT2ORpi();
        }

        private Rpi CalculateT2ORpiForDimr()
        {
            return _dimrRule.CalculateT2ORpi();
        }

        private Rpi CalculateO2TRpiForCimr()
        {
            return _cimrRule.CalculateO2TRpi();
        }

        private Rpi CalculateO2TRpiForDimr()
        {
            return _dimrRule.CalculateO2TRpi();
        }

        /// <summary>
        /// Clamps in a fixed order: the minimum is pulled down to the maximum first, so that
        /// default and value can then fit between them. For example, Min 10, Max 8, Default 5 and
        /// Value 20 become Min 8, Default 8 and Value 8.
        /// </summary>
        private void EnsureRpiValuesInRange(Rpi rpi)
        {
            if (rpi == null)
            {
                //RPI does not exist (e.g. O2T RPI on CIMR)
                return;
            }

            if (rpi.MinValue > rpi.MaxValue)
            {
                rpi.MinValue = rpi.MaxValue;
            }

            if (rpi.DefaultValue < rpi.MinValue)
            {
                rpi.DefaultValue = rpi.MinValue;
            }

            if (rpi.DefaultValue > rpi.MaxValue)
            {
                rpi.DefaultValue = rpi.MaxValue;
            }

            if (rpi.Value < rpi.MinValue)
            {
                rpi.Value = rpi.MinValue;
            }

            if (rpi.Value > rpi.MaxValue)
            {
                rpi.Value = rpi.MaxValue;
            }
        }
    }
}
