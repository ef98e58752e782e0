/*
 * Checks the working copy of a ParameterModel. An edit stays in the working copy and marks it
 * dirty until it is committed, undo returns to the last committed value, and a value outside the
 * limits is invalid.
 */
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Types;
using Xunit;

namespace Tests.Parameter
{
    public class WorkingCopyTests
    {
        /// <summary>
        /// Adds Period with the value 20 and limits 1..3600, then initializes the model. The
        /// working copy and the committed model both start at 20.
        /// </summary>
        private static IntOfflineParameter AddPeriod(ParameterModel model)
        {
            var period = (IntOfflineParameter)model.GetWorkingCopy().ParameterAccess.AddParameter("Period", typeof(IntOfflineParameter).Name);
            period.Value = 20;
            period.MinimumValue = 1;
            period.MaximumValue = 3600;
            model.Initialize();
            return period;
        }

        [Fact]
        public void EditIsDirtyUntilCommitAndUndoRestoresCommittedValue()
        {
            var model = new ParameterModel();
            var period = AddPeriod(model);

            period.Value = 50;
            Assert.True(period.IsDirty);
            Assert.True(model.IsDirty);
            // Before the commit, the committed parameters still hold 20 while the working copy
            // holds 50.
            Assert.Equal(20, model.ParameterAccess.GetParameter("Period").GetProperty<int>((ushort)ParameterPropertyId.Value));

            model.CommitChanges();
            Assert.False(model.IsDirty);
            Assert.Equal(50, model.ParameterAccess.GetParameter("Period").GetProperty<int>((ushort)ParameterPropertyId.Value));

            period.Value = 70;
            // After the undo, the working copy is back at the committed 50, and the parameter is
            // still the same instance.
            model.UndoChanges();
            Assert.Equal(50, period.Value);
            Assert.False(period.IsDirty);
            Assert.Same(period, model.GetParameter("Period"));
        }

        [Fact]
        public void ValueOutsideLimitsIsInvalid()
        {
            var model = new ParameterModel();
            var period = AddPeriod(model);

            // 4000 lies above the maximum of 3600, so the parameter is invalid and so is the set
            // of modified parameters.
            period.Value = 4000;

            Assert.False(period.IsValid);
            Assert.False(model.AllModifiedParametersValid);
        }
    }
}
