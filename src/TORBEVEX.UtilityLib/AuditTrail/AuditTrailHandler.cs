using System;
using System.Collections.Generic;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.UtilityLib.AuditTrail
{
    /// <summary>
    /// Collects variable changes and hands them to the frame's audit trail when signalled.
    /// </summary>
    public class AuditTrailHandler
    {
        private readonly IAuditTrailService _auditTrailService;
        private readonly List<Tuple<string, string, string>> _events = new List<Tuple<string, string, string>>();

        public AuditTrailHandler(IAuditTrailService auditTrailService)
        {
            _auditTrailService = auditTrailService;
        }

        public void AddVariableEvent(string name, string from, string to)
        {
            _events.Add(Tuple.Create(name, from, to));
        }

        /// <summary>
        /// Records each collected event once, in the order added, and clears the collection.
        /// </summary>
        public void SignalAuditTrailEvent()
        {
            var events = _events.ToArray();
            _events.Clear();
            foreach (var variableEvent in events)
            {
                _auditTrailService.RecordVariableChange(variableEvent.Item1, variableEvent.Item2, variableEvent.Item3);
            }
        }
    }
}
