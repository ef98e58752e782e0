using System.Collections.Generic;

using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.Exceptions;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.ProfileRules
{
    /// <summary>
    /// Calculation logic for a DIMR device.
    /// In case of a DIMR device the rpi maximum values are fixed at 1500 ms.
    /// </summary>
    public class DimrRpiCalculationProfileRule : RpiCalculationProfileRuleBase
    {
        /// <summary>
        /// Upper bound for the T2O RPI, independent of the PLC task period.
        /// </summary>
        private const int T2ORpiMaxValue = 1500;
        private const int O2TRpiMaxValue = 1500;

        public DimrRpiCalculationProfileRule(PlcTask plcTask, IEnumerable<IRpiMinimumValueRule> minimumValueRules)
        {
            ProfileType = DtmProfileType.Dimr;
            PlcTask = plcTask;
            MinimumValueRules = minimumValueRules;
        }

        #region Protected methods

        /// <summary>
        /// Only periodic tasks of type Task are accepted; any other type aborts the calculation
        /// with an exception.
        /// </summary>
        protected override void CheckPlcTaskType()
        {
            if (PlcTask.Type != PlcTaskType.Task)
            {
                throw new FxmException("Invalid PLC task type for DIRM! Only MAST task is allowed for DIMR!");
            }
        }

        /// <summary>
        /// Calculates T2O RPI in case of a PLC task of type TASK.
        /// This is a base for min and max calculation in order to keep readability.
        /// These values are required as base in further calculation of min and max values
        /// </summary>
        /// <returns>T2O rpi</returns>
        protected override Rpi CalculateT2ORpiForPeriodicTask()
        {
            // Default is twice the task period and the minimum is half of it, rounded up. Example:
            // period 15 gives value 30 and minimum 8.
            return new Rpi
            {
                Value = PlcTask.Period * 2,
                DefaultValue = PlcTask.Period * 2,
                MinValue = (int)decimal.Ceiling(PlcTask.Period / 2M),
                MaxValue = T2ORpiMaxValue,
                IsT2O = true
            };
        }

        /// <summary>
        /// Calculates O2T RPI in case of a PLC task of type TASK.
        /// This is a base for min and max calculation in order to keep readability.
        /// These values are required as base in further calculation of min and max values
        /// </summary>
        /// <returns>O2T rpi</returns>
        protected override Rpi CalculateO2TRpiForPeriodicTask()
        {
            // The O2T minimum is 1.1 times the period, rounded up, so it never falls below the
            // period itself. Example: period 15 gives minimum 17 and value 30.
            return new Rpi
            {
                Value = PlcTask.Period * 2,
                DefaultValue = PlcTask.Period * 2,
                MinValue = (int)decimal.Ceiling(PlcTask.Period * 1.1M),
                MaxValue = O2TRpiMaxValue,
                IsT2O = false
            };
        }

        #endregion

    }
}
