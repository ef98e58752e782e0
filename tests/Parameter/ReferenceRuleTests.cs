/*
 * Checks parameter reference rules, which recompute a target property whenever a source parameter
 * changes. A rule must be called once for one change, with the changed source, the list of all
 * sources for the target, and the state it was registered with. Nothing must run once reference
 * rules are disabled.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter.Types;
using Xunit;

namespace Tests.Parameter
{
    public class ReferenceRuleTests
    {
        [Fact]
        public void RuleRunsWithAllSourcesAndStateUntilItsCategoryIsDisabled()
        {
            var model = new ParameterModel();
            var access = model.GetWorkingCopy().ParameterAccess;
            var period = (IntOfflineParameter)access.AddParameter("Period", typeof(IntOfflineParameter).Name);
            var watchdog = (IntOfflineParameter)access.AddParameter("Watchdog", typeof(IntOfflineParameter).Name);
            var holdUp = (IntOfflineParameter)access.AddParameter("HoldUp", typeof(IntOfflineParameter).Name);
            var value = (ushort)ParameterPropertyId.Value;
            var calls = new List<(IParameter Source, IList<IParameter> Sources, object State)>();
            // Records each call and sets HoldUp to four times the watchdog.
            ParameterReferenceRuleHandler handler = (info, sources, target, targetPropertyId, state) =>
            {
                calls.Add((info.Parameter, sources, state));
                target.SetProperty(targetPropertyId, 4 * watchdog.Value);
            };
            // Both rules share one target and one handler. This is why the handler is passed both
            // sources in the order they were added.
            model.AddParameterReferenceRule("Period", value, "HoldUp", value, handler, "state");
            model.AddParameterReferenceRule("Watchdog", value, "HoldUp", value, handler, "state");
            model.Initialize();

            // Only the watchdog changes, so exactly one call follows, and it sets HoldUp to 4 ×
            // 250 = 1000.
            watchdog.Value = 250;

            var call = Assert.Single(calls);
            Assert.Same(watchdog, call.Source);
            Assert.Equal(new IParameter[] { period, watchdog }, call.Sources);
            Assert.Equal("state", call.State);
            Assert.Equal(1000, holdUp.Value);

            // XOR clears only the ReferenceRules bit from All, so every other kind of rule stays
            // enabled.
            model.EnableRules(EnableRulesFlags.All ^ EnableRulesFlags.ReferenceRules);
            period.Value = 10;
            // Period changes, but the count of calls stays at one, because the disabled rule is
            // not called.
            Assert.Single(calls);
        }
    }
}
