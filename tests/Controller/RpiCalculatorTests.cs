/*
 * Checks the RPIs that RpiCalculator gives for a task, a connection count and a given RPI. A
 * periodic task yields fixed values for the CIMR and DIMR profiles without errors. Cyclic tasks
 * get a T2O RPI of 2, with one error notification when the given value is replaced.
 */
using System.Linq;
using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Controller
{
    [Collection("Controller")]
    public class RpiCalculatorTests
    {
        [Fact]
        public unsafe void GivesTheTaskRpiPerProfileAndWarnsWhenRaisingItToTheMinimum()
        {
            var host = ControllerFixture.Start().Host;
            var notification = new DtmNotificationProxy(IDtmNotificationStub.Create(host));
            var periodic = new PlcTask { Name = "MAST", Period = 20, WatchDog = 250 };
            var cyclic = new PlcTask { Name = "MAST", IsCyclic = true, WatchDog = 4, RpiO2T = new Rpi { Value = 5 } };

            var calculator = new RpiCalculator(periodic, 1, new Rpi(), notification);
            Assert.Equal((10, 22), (calculator.CalculateT2ORpi(DtmProfileType.CIMR).Value, calculator.CalculateO2TRpi(DtmProfileType.CIMR).Value));
            Assert.Equal((40, 40), (calculator.CalculateT2ORpi(DtmProfileType.DIMR).Value, calculator.CalculateO2TRpi(DtmProfileType.DIMR).Value));
            // None of host.Notifications may start with "error: " yet, so the single one asserted
            // below comes from the cyclic calculation.
            Assert.DoesNotContain(host.Notifications, n => n.StartsWith("error: "));

            var raised = new RpiCalculator(cyclic, 1, new Rpi { Value = 63, IsT2O = true }, notification).CalculateT2ORpi(DtmProfileType.CIMR);

            // The given 63 is not kept: the cyclic task with watchdog 4 gets 2, and exactly one
            // error notification carries the minimum-value message key.
            Assert.Equal(2, raised.Value);
            Assert.Equal("error: ##T2ORPI_MIN_VALUE_NOT_SATISFIED_DEFAULT_RULE_DIALOG_MESSAGE", Assert.Single(host.Notifications, n => n.StartsWith("error: ")));

            // O2T at 1 ms with three connections exceeds 2000 packets per second whatever the T2O RPI is.
            var saturated = new PlcTask { Name = "MAST", IsCyclic = true, WatchDog = 4, RpiO2T = new Rpi { Value = 1 } };
            Assert.Equal(2, new RpiCalculator(saturated, 3, new Rpi { Value = 2, IsT2O = true }, notification).CalculateT2ORpi(DtmProfileType.CIMR).Value);
        }
    }
}
