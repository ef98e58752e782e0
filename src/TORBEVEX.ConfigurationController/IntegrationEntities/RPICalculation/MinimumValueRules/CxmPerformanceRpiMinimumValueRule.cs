/*
 * Raises the minimum RPI of one direction until the combined packet rate of a PLC task's
 * connections stays within 2000 packets per second. AdjustRpiMinimumValue loops while the rate is
 * too high, growing MinValue by 10 % and letting the base class re-adjust the RPI. It then signals
 * a warning through DtmNotification if the value moved, and passes the result to UpdateCurrentRpi.
 * The rate pairs the given RPI with the task's RPI for the opposite direction and multiplies by
 * the connection count.
 */
using System;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation.MinimumValueRules
{
    public class CxmPerformanceRpiMinimumValueRule : RpiMinimumValueRuleBase
    {
        /// <summary>
        /// Upper bound, in packets per second, on the total across all connections.
        /// </summary>
        private const int MaxPacketPerSecond = 2000;
        private readonly PlcTask _plcTask;
        /// <summary>
        /// Multiplier applied to the rounded per-connection packet rate.
        /// </summary>
        private readonly int _cipConnectionNumber;
        
        public CxmPerformanceRpiMinimumValueRule(PlcTask plcTask, int cipConnectionNumber, Rpi currentRpi, IDtmNotification dtmNotification) : base(currentRpi)
        {
            _plcTask = plcTask;
            _cipConnectionNumber = cipConnectionNumber;
            DtmNotification = dtmNotification;
        }

        public override void AdjustRpiMinimumValue(Rpi rpi)
        {
            bool loopNotEntered = true;

            // Each pass raises MinValue by 10 % and re-adjusts the RPI. For example, 10 becomes
            // 11, then 13, until the rate fits. It is not raised when even the largest RPI would
            // not make it fit, because the other direction alone exceeds the limit.
            while (IsPacketRateExceeded(rpi) && !IsPacketRateExceeded(new Rpi { Value = int.MaxValue, IsT2O = rpi.IsT2O }))
            {
                IncreaseRpiMinValue(rpi);
                
                AdjustRpiValuesBasedOnMinValue(rpi);
                
                loopNotEntered = false;
            }

            //compare the flags because rpi.Value changes
            
            if (!loopNotEntered && (rpi.Value != CurrentRpi.Value))
            {
                SendWarningMessage(rpi.IsT2O, rpi.MinValue);
            }

            UpdateCurrentRpi(rpi);            
        }

        protected override void SendWarningMessage(bool isT2O, int rpiMinValue)
        {
            // Without a notification target, no warning is produced.
            if (DtmNotification == null)
            {
                return;
            }

            var rpiMinValueNotSatisfied = isT2O ? 
                LanguageProxy.LanguageSupport.GetNlsString("T2ORPI_MIN_VALUE_NOT_SATISFIED_PACKET_RATE_DIALOG_MESSAGE") :
                LanguageProxy.LanguageSupport.GetNlsString("O2TRPI_MIN_VALUE_NOT_SATISFIED_PACKET_RATE_DIALOG_MESSAGE");
            
            // Fills the localized message with the 2000 limit and the raised minimum, in that
            // order.
            var errorMsg = string.Format(rpiMinValueNotSatisfied, MaxPacketPerSecond, rpiMinValue);
            DtmNotification.SignalError(errorMsg);
        }

        private bool IsPacketRateExceeded(Rpi rpi)
        {
            try
            {
                decimal packetRate;
                decimal plcPacketRate;

                // A T2O RPI is paired with the task's O2T RPI, and an O2T RPI with the task's T2O
                // RPI.
                if (rpi.IsT2O)
                {
                    packetRate = 1000 / (decimal)_plcTask.RpiO2T.Value;
                    plcPacketRate = 1000 / (decimal)rpi.Value;
                }
                else
                {
                    packetRate = 1000 / (decimal)rpi.Value;
                    plcPacketRate = 1000 / (decimal)_plcTask.RpiT2O.Value;
                }

                // The sum is rounded up before the multiply. Example: RPIs of 10 and 20 ms give
                // 100 + 50 = 150 packets per second; with 10 connections that is 1500, within the
                // limit, and with 20 it is 3000, over it.
                int totalPacketRate = (int) Math.Ceiling(packetRate + plcPacketRate) * _cipConnectionNumber;

                return (totalPacketRate > MaxPacketPerSecond);
            }
            catch (Exception)
            {
                // Any failure, such as a zero RPI dividing by zero, counts as not exceeded, which
                // also ends the adjustment loop.
                return false;
            }
        }

        private void IncreaseRpiMinValue(Rpi rpi)
        {
            rpi.MinValue = (int)Math.Ceiling(1.1m * rpi.MinValue);
        }
    }
}
