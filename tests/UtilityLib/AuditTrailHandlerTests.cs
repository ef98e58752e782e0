/*
 * Checks that AuditTrailHandler keeps variable changes until it is signalled, then hands them to
 * the audit trail service once and in the order they were added.
 */
using System.Collections.Generic;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib.AuditTrail;
using Xunit;

namespace Tests.UtilityLib
{
    public class AuditTrailHandlerTests
    {
        /// <summary>
        /// Records each change as "name:old-&gt;new", so both the order and the count can be
        /// checked.
        /// </summary>
        private sealed class RecordingAuditTrail : IAuditTrailService
        {
            public List<string> Records { get; } = new List<string>();

            public void RecordVariableChange(string name, string oldValue, string newValue)
            {
                Records.Add(name + ":" + oldValue + "->" + newValue);
            }
        }

        [Fact]
        public void EventsAreHandedOnOnceWhenSignalled()
        {
            var auditTrail = new RecordingAuditTrail();
            var handler = new AuditTrailHandler(auditTrail);

            handler.AddVariableEvent("Ftp", "Disabled", "Enabled");
            handler.AddVariableEvent("PollingPeriod", "20", "30");
            // Adding events only stores them. Nothing reaches the service before the handler is
            // signalled.
            Assert.Empty(auditTrail.Records);

            handler.SignalAuditTrailEvent();
            // The second signal adds no records, because the events were already handed on.
            handler.SignalAuditTrailEvent();

            Assert.Equal(new[] { "Ftp:Disabled->Enabled", "PollingPeriod:20->30" }, auditTrail.Records);
        }
    }
}
