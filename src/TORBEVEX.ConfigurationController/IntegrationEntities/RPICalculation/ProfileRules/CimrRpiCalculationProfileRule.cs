/*
 * Works out default CIP request intervals for the CIMR profile from the PLC task period: the
 * target-to-originator RPI is half the period rounded down, and the originator-to-target RPI is
 * 110 percent of the period rounded up.
 */
using TORBEVEX.ConfigurationDataTypes;
using System;
using System.Collections.Generic;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules;
using TORBEVEX.ConfigurationModel.Common;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.ProfileRules
{
    public class CimrRpiCalculationProfileRule: RpiCalculationProfileRuleBase
    {
        public CimrRpiCalculationProfileRule(PlcTask plcTask,
            IEnumerable<IRpiMinimumValueRule> minimumValueRules)
        {
            this.ProfileType = DtmProfileType.CIMR;
            this.PlcTask = plcTask;
            this.MinimumValueRules = minimumValueRules;
        }

        protected override void CheckPlcTaskType()
        {
                
        }

        protected override Rpi CalculateT2ORpiForPeriodicTask()
        {
            // Period 15 gives 7.5, floored to 7, for both Value and DefaultValue. The lower bound
            // is 2 and the upper bound comes from GetRpiMaxValue.
            return new Rpi
            {
                Value = (int)Math.Floor((decimal)this.PlcTask.Period/ 2m),
                DefaultValue = (int)Math.Floor((decimal)this.PlcTask.Period / 2m),
                MinValue = 2,
                MaxValue = GetRpiMaxValue(this.PlcTask),
                IsT2O = true
            };
        }

        protected override Rpi CalculateO2TRpiForPeriodicTask()
        {
            // Period 15 gives 16.5, rounded up to 17. The decimal math avoids binary rounding of
            // 1.1, and the lower bound is 5.
            return new Rpi
            {
                Value =
                    (int) Math.Ceiling(1.1m * (decimal) this.PlcTask.Period),
                DefaultValue =
                    (int) Math.Ceiling(1.1m * (decimal) this.PlcTask.Period),
                MinValue = 5,
                MaxValue = GetRpiMaxValue(this.PlcTask),
                IsT2O = false
            };
        }
    }
}
