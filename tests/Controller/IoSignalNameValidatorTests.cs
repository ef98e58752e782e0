using System.Collections.Generic;
using System.Linq;
using TORBEVEX.ConfigurationController.Utilities;
using TORBEVEX.VariableEditor.DataModel;
using Xunit;

namespace Tests.Controller
{
    [Collection("Controller")]
    public class IoSignalNameValidatorTests
    {
        [Fact]
        public unsafe void RepairsAnInvalidNameAndDropsADuplicate()
        {
            var host = new RecordingHost();
            var controller = ControllerFixture.Start(host);
            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(ControllerFixture.CanXml));
            var validator = new IoSignalNameValidator(new TORBEVEXInterop.DtmInfoProxy(IDtmInfoService.Create(host)),
                new TORBEVEXInterop.UserDialogProxy(IUserDialogStub.Create(host)),
                new TORBEVEXInterop.CetControlIoNamingProxy(ICetControlFrameIONamingHandler.Create(host)), ControllerFixture.Notification(host));
            var page = new VariablePageInfo
            {
                PageType = VariablePageType.Input,
                Variables = new List<VariableInfo> { new VariableInfo { Name = "2nd speed" }, new VariableInfo { Name = "Speed" } }
            };

            var valid = validator.ValidateIoSignalNames(page, controller.ConfigurationModel.TopologyConfiguration.SlaveDevices.First());

            Assert.Equal(new[] { "_2nd_speed" }, valid.Variables.Select(variable => variable.Name));
            Assert.Equal(2, host.Errors.Count);
        }
    }
}
