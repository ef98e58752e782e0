/*
 * Checks that a parameter factory builds a parameter from its type name. Also checks that a group
 * nested in the working copy and its parameter can be found from the model root, by id or by
 * alias.
 */
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Types;
using Xunit;

namespace Tests.Parameter
{
    public class ParameterAccessTests
    {
        [Fact]
        public void FactoryBuildsTheNamedType()
        {
            // The type is named by its plain class name string, and the factory builds that type
            // with the given id.
            var parameter = new ParameterModel().GetWorkingCopy().ParameterAccess.AddParameter("Mode", typeof(EnumerationOfflineParameter).Name);

            Assert.IsType<EnumerationOfflineParameter>(parameter);
            Assert.Equal("Mode", parameter.Id);
        }

        [Fact]
        public void NestedGroupAndItsParameterAreFoundFromTheRoot()
        {
            var model = new ParameterModel();
            model.CreateGroup("GroupTask", new ResourceToken("GroupTask"));
            // Creates the group "PlcTask" under the group "GroupTask" in the working copy.
            var task = model.GetWorkingCopy().GroupAccess.CreateGroup("GroupTask", "PlcTask");
            var rpi = (IntOfflineParameter)task.ParameterAccess.AddParameter("ParameterRpiT2OPlcTask", typeof(IntOfflineParameter).Name);
            rpi.Alias = "ParameterRpiT2O";

            // The root finds the nested group and its parameter without being given the path.
            Assert.Same(task, model.GetGroup("PlcTask"));
            Assert.Same(rpi, model.GetParameter("ParameterRpiT2OPlcTask"));
            // Within its group, the parameter can also be found by its alias.
            Assert.Same(rpi, task.ParameterAccess.GetParameter("ParameterRpiT2O"));
        }
    }
}
