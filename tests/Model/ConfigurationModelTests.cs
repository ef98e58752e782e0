/*
 * Checks the configuration model behind a started controller: the default task, task selection,
 * invalid I/O variable names and a save-and-load round trip. Each test starts its own controller
 * through ControllerFixture. TwoTasks supplies a second task "FAST" through the CET control
 * interface.
 */
using System.Linq;
using SydaRio.DtmManager.Parameter.Types;
using Tests.Controller;
using TORBEVEX.ConfigurationController;
using Xunit;

namespace Tests.Model
{
    /// <summary>
    /// The tests of the "Controller" collection run one after another, because xUnit never runs
    /// tests of one collection in parallel.
    /// </summary>
    [Collection("Controller")]
    public class ConfigurationModelTests
    {
        /// <summary>
        /// Two task groups: the cyclic PlcTask with period 20 and watchdog 250, and the non-cyclic
        /// FAST with period 5 and watchdog 100.
        /// </summary>
        private const string TwoTasks = @"<CetControlParameters>
  <ParameterGroup id='Task' value='PlcTask'><Parameter id='IsCyclic' value='True'/><Parameter id='Period' value='20'/><Parameter id='Watchdog' value='250'/></ParameterGroup>
  <ParameterGroup id='Task' value='FAST'><Parameter id='IsCyclic' value='False'/><Parameter id='Period' value='5'/><Parameter id='Watchdog' value='100'/></ParameterGroup>
</CetControlParameters>";

        private static ConfigurationController WithFastTask()
        {
            var controller = ControllerFixture.Start().Controller;
            Assert.True(controller.CetControlInterfaceHandler.SetControlParameters(TwoTasks));
            return controller;
        }

        [Fact]
        public void InitializeGivesTheDefaultCyclicPlcTask()
        {
            var controller = ControllerFixture.Start().Controller;
            var taskHandler = controller.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetTaskHandler();

            var task = taskHandler.GetCurrentTask();

            // Right after startup the task list holds only PlcTask.
            Assert.Equal("PlcTask", Assert.Single(taskHandler.GetAvailableTasks()).value);
            Assert.Equal(("PlcTask", true, 20, 250), (task.Name, task.IsCyclic, (int)task.Period, (int)task.WatchDog));
            Assert.Equal(63, task.RpiT2O.Value);
            Assert.Equal("192.168.0.12", controller.ConfigurationModel.EipNetworkSettings.GetIpDhcpModel().GetParameter("IPAddress").GetProperty<string>((ushort)ParameterPropertyId.Value));
        }

        [Fact]
        public void ActualPeriodFollowsTheSelectedTask()
        {
            var ethernetIo = WithFastTask().ConfigurationModel.EipNetworkSettings.GetEthernetIoModel();
            var taskParameter = (EnumerationOfflineParameter)ethernetIo.GetParameter("ParameterTask");

            // Entries are found by their Tag, the task name, and the parameter takes the entry's
            // Value.
            taskParameter.Value = taskParameter.Entries.Single(entry => (string)entry.Tag == "FAST").Value;

            // The actual Period follows the selected task: 5 for FAST, then 20 again for PlcTask.
            Assert.Equal(5, ((IntOfflineParameter)ethernetIo.GetActualParameter("Period")).Value);
            taskParameter.Value = taskParameter.Entries.Single(entry => (string)entry.Tag == "PlcTask").Value;
            Assert.Equal(20, ((IntOfflineParameter)ethernetIo.GetActualParameter("Period")).Value);
        }

        [Fact]
        public void ATaskListWithoutTheSelectedTaskSelectsItsFirstTask()
        {
            var controller = ControllerFixture.Start().Controller;

            // Renaming PlcTask to SLOW removes the selected task from the list, so the first task
            // in the list, SLOW, becomes current.
            Assert.True(controller.CetControlInterfaceHandler.SetControlParameters(TwoTasks.Replace("value='PlcTask'", "value='SLOW'")));

            Assert.Equal("SLOW", controller.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetTaskHandler().GetCurrentTask().Name);
        }

        [Fact]
        public void AnInvalidIoVariableNameIsMarkedAlsoAfterAFailedLoad()
        {
            var controller = ControllerFixture.Start().Controller;
            Assert.True(controller.CanConfigurationImporter.ImportConfigurationXml(ControllerFixture.CanXml));
            // The XML is cut off on purpose, so this load fails after a successful CAN import.
            controller.LoadFromXml("<ConfigurationModel");

            // "1 bad" starts with a digit and contains a space. The view must mark it with the
            // invalid-name token even after the failed load.
            controller.UiConnectorProxy.SetEngineeringValue("ViewDeviceIoSlave_2", "ParameterVariableNameViewDeviceIoSlave_2", "1 bad");

            Assert.Contains("##ERROR_CONFIG_IO_VARIABLE_NAME_INVALID", controller.UiConnectorProxy.GetViewData("ViewDeviceIoSlave_2"));
        }

        [Fact]
        public void SaveThenLoadGivesTheSameValuesTasksAndSlaves()
        {
            var source = WithFastTask();
            Assert.True(source.CanConfigurationImporter.ImportConfigurationXml(ControllerFixture.CanXml));
            source.ConfigurationModel.EipNetworkSettings.SetParameterValue("ViewEthernetIo", "ParameterHoldUpTime", "800");
            // Apply is called before Save, so the hold-up time of 800 goes into the saved XML.
            source.ConfigurationModel.EipNetworkSettings.Apply();
            var xml = source.ConfigurationModel.Save();

            var loaded = ControllerFixture.Start().Controller.ConfigurationModel;
            loaded.Load(xml);

            Assert.Equal(new[] { "PlcTask", "FAST" }, loaded.EipNetworkSettings.GetEthernetIoModel().GetGroup("GroupTask").GroupAccess.GetGroups().Select(group => group.Id));
            Assert.Equal(800, ((IntOfflineParameter)loaded.EipNetworkSettings.GetEthernetIoModel().GetActualParameter("ParameterHoldUpTime")).Value);
            Assert.Equal(new[] { "Drive_1", "IoBlock_1" }, loaded.TopologyConfiguration.SlaveDevices.Select(slave => slave.DeviceInfo.DeviceName));
            // Saving the loaded model gives exactly the same XML, so nothing is lost or reordered
            // in the round trip.
            Assert.Equal(xml, loaded.Save());
        }
    }
}
