using TORBEVEX.ConfigurationController.IntegrationEntities.RPICalculation;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.ConfigurationModel.Common;
using Xunit;

namespace Tests.Controller
{
    [Collection("Controller")]
    public class RpiCalculatorTests
    {
        [Fact]
        public void GivesTheTaskRpiPerProfileAndWarnsWhenRaisingItToTheMinimum()
        {
            var host = new RecordingHost();
            ControllerFixture.Start(host);
            var periodic = new PlcTask { Name = "MAST", Period = 20, WatchDog = 250 };
            var cyclic = new PlcTask { Name = "MAST", IsCyclic = true, WatchDog = 4, RpiO2T = new Rpi { Value = 5 } };

            var calculator = new RpiCalculator(periodic, 1, new Rpi(), ControllerFixture.Notification(host));
            Assert.Equal((10, 22), (calculator.CalculateT2ORpi(DtmProfileType.CIMR).Value, calculator.CalculateO2TRpi(DtmProfileType.CIMR).Value));
            Assert.Equal((40, 40), (calculator.CalculateT2ORpi(DtmProfileType.DIMR).Value, calculator.CalculateO2TRpi(DtmProfileType.DIMR).Value));
            Assert.Empty(host.Errors);

            var raised = new RpiCalculator(cyclic, 1, new Rpi { Value = 63, IsT2O = true }, ControllerFixture.Notification(host)).CalculateT2ORpi(DtmProfileType.CIMR);

            Assert.Equal(2, raised.Value);
            Assert.Equal("##T2ORPI_MIN_VALUE_NOT_SATISFIED_DEFAULT_RULE_DIALOG_MESSAGE", Assert.Single(host.Errors));
        }
    }
}
