/*
 * Template for profile-specific RPI calculation. CalculateT2ORpi and CalculateO2TRpi first let the
 * subclass check the PLC task type, then choose the cyclic or the periodic calculation. They run
 * the minimum-value rules for cyclic tasks and for the BmeChilledWater profile. ProfileType,
 * PlcTask and MinimumValueRules are only read here, so they must be set before either method is
 * called.
 */
using System.Collections.Generic;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.Common;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.ProfileRules
{
    public abstract class RpiCalculationProfileRuleBase : IRpiCalculationProfileRule
    {
        #region Fields

        /// <summary>
        /// Upper RPI bounds per task type: 255 for Mast and Fast, 2550 for every other type.
        /// </summary>
        protected const int MastTaskMaxPeriod = 255;
        protected const int FastTaskMaxPeriod = 255;
        protected const int AuxTaskMaxPeriod = 2550;

        protected DtmProfileType ProfileType;
        protected PlcTask PlcTask;
        protected IEnumerable<IRpiMinimumValueRule> MinimumValueRules;

        #endregion

        #region Protected Methods

        protected abstract void CheckPlcTaskType();

        protected abstract Rpi CalculateT2ORpiForPeriodicTask();

        protected abstract Rpi CalculateO2TRpiForPeriodicTask();

        #endregion

        #region Public Methods

        public Rpi CalculateT2ORpi()
        {
            CheckPlcTaskType();

            // PlcTask must be non-null here; IsCyclic picks the virtual cyclic calculation or the
            // abstract periodic one.
            Rpi rpi = PlcTask.IsCyclic ? CalculateT2ORpiForCyclicTask() : CalculateT2ORpiForPeriodicTask();

            // Periodic tasks on any profile other than BmeChilledWater skip the minimum-value
            // rules.
            if (ProfileType == DtmProfileType.BmeChilledWater || PlcTask.IsCyclic)
            {
                ApplyMinimumValueRules(rpi);
            }
            return rpi;
        }


        public Rpi CalculateO2TRpi()
        {
            CheckPlcTaskType();

            Rpi rpi = PlcTask.IsCyclic ? CalculateO2TRpiForCyclicTask() : CalculateO2TRpiForPeriodicTask();

            if (ProfileType == DtmProfileType.BmeChilledWater || PlcTask.IsCyclic)
            {
                ApplyMinimumValueRules(rpi);
            }

            return rpi;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Value is a quarter of the watchdog rounded up, computed in decimal to avoid integer
        /// truncation; e.g. WatchDog 250 gives 62.5, rounded to 63. It is not clamped to MinValue 2
        /// or MaxValue here.
        /// </summary>
        protected virtual Rpi CalculateT2ORpiForCyclicTask()
        {
            return new Rpi
                {
                    Value = (int) decimal.Ceiling((decimal) PlcTask.WatchDog/4),
                    DefaultValue = (int) decimal.Ceiling((decimal) PlcTask.WatchDog/4),
                    MinValue = 2,
                    MaxValue = GetRpiMaxValue(PlcTask),
                    IsT2O = true
                };
        }

        /// <summary>
        /// Same quarter-watchdog value as T2O, but with a minimum of 5 and IsT2O false.
        /// </summary>
        protected virtual Rpi CalculateO2TRpiForCyclicTask()
        {
            return new Rpi
                {
                    Value = (int) decimal.Ceiling((decimal) PlcTask.WatchDog/4),
                    DefaultValue = (int) decimal.Ceiling((decimal) PlcTask.WatchDog/4),
                    MinValue = 5,
                    MaxValue = GetRpiMaxValue(PlcTask),
                    IsT2O = false
                };
        }

        protected int GetRpiMaxValue(PlcTask plcTask)
        {
            int maxValue;

            // The default branch covers every type other than Mast and Fast.
            switch (plcTask.Type)
            {
                case PlcTaskType.Mast:
                    maxValue = MastTaskMaxPeriod;
                    break;
                case PlcTaskType.Fast:
                    maxValue = FastTaskMaxPeriod;
                    break;
                default:
                    maxValue = AuxTaskMaxPeriod;
                    break;
            }

            return maxValue;
        }

        #endregion

        #region Private Methods

        private void ApplyMinimumValueRules(Rpi rpi)
        {
            // A null collection means no rules. Otherwise each rule adjusts the same Rpi in
            // enumeration order, so later rules see the earlier rules' changes.
            if (MinimumValueRules == null) return;

            foreach (IRpiMinimumValueRule rpiMinimumValueRule in MinimumValueRules)
            {
                rpiMinimumValueRule.AdjustRpiMinimumValue(rpi);
            }
        }

        #endregion
    }
}
