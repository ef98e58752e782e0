using System.Collections.Generic;
using System.Linq;
using TORBEVEX.ConfigurationController.Utilities;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Controller
{
    [Collection("Controller")]
    public class IoSignalNameValidatorTests
    {
        [Fact]
        public unsafe void RepairsAnInvalidNameAndDropsADuplicate()
        {
            var (controller, host) = ControllerFixture.Start();
            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(ControllerFixture.CanXml));
            var dialogs = new List<string>();
            // Each dialog's message is recorded and answered with OK, so validation goes on
            // without a user.
            host.Answer = (title, message, buttons, defaultButton) =>
            {
                dialogs.Add(message);
                return ResultButton.OK;
            };
            var validator = new IoSignalNameValidator(new DtmInfoProxy(IDtmInfoService.Create(host)), controller.UserDialogService,
                new CetControlIoNamingProxy(ICetControlFrameIONamingHandler.Create(host)), new DtmNotificationProxy(IDtmNotificationStub.Create(host)));
            var page = new VariablePageInfo
            {
                PageType = VariablePageType.Input,
                Variables = new List<VariableInfo>
                {
                    new VariableInfo { Name = "2nd speed" }, new VariableInfo { Name = "StatusWord" }, new VariableInfo { Name = "StatusWord!" },
                    new VariableInfo { Name = "2nd-speed" }
                }
            };

            var valid = validator.ValidateIoSignalNames(page, controller.ConfigurationModel.TopologyConfiguration.SlaveDevices.First());

            // Of the four names only one survives, repaired to _2nd_speed, and exactly two dialogs
            // were shown.
            Assert.Equal(new[] { "_2nd_speed" }, valid.Variables.Select(variable => variable.Name));
            Assert.Equal(2, dialogs.Count);
        }
    }
}
