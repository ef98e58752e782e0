// Stand-in for the CET interfaces handler library's CetDtmActiveXHandler (SE.Cet.InterfacesHandler), which can't be
// had here: the CET property and event exchange of a DTM window.
using System;
using System.Collections.Generic;
using System.Linq;
using ZallanexInterface;

namespace SE.Cet.InterfacesHandler
{
    /// <summary>
    /// Answers CET property reads from the window, applies CET events to it and tells subscribers of the changes.
    /// Properties: <see cref="IsDirtyProperty"/> (read only, asked of the window) and the settable
    /// <see cref="EnabledProperty"/>, <see cref="ActionAreaVisibleProperty"/>, <see cref="IdentificationVisibleProperty"/>
    /// and <see cref="StatusBarVisibleProperty"/>, which are also the event ids that set them. Values are "true"/"false".
    /// </summary>
    public class CetDtmActiveXHandler
    {
        public const int Ok = 0;
        /// <summary>Unknown property, event or subscription.</summary>
        public const int UnknownId = 1;
        /// <summary>An event value that is not a boolean, or a subscription without a target.</summary>
        public const int InvalidValue = 2;

        public const string IsDirtyProperty = "IsDirty";
        public const string EnabledProperty = "Enabled";
        public const string ActionAreaVisibleProperty = "ActionAreaVisible";
        public const string IdentificationVisibleProperty = "IdentificationVisible";
        public const string StatusBarVisibleProperty = "StatusBarVisible";

        private readonly IUiServiceForCetInterfaces _ui;
        private readonly Dictionary<string, Action<bool>> _setters;
        // The settable properties as last applied; the window starts enabled with every area shown.
        private readonly Dictionary<string, bool> _states;
        private readonly Dictionary<(string TargetId, string ProgId), ICetEventable> _subscriptions =
            new Dictionary<(string TargetId, string ProgId), ICetEventable>();

        public CetDtmActiveXHandler(IUiServiceForCetInterfaces ui)
        {
            _ui = ui ?? throw new ArgumentNullException(nameof(ui));
            _setters = new Dictionary<string, Action<bool>>
            {
                [EnabledProperty] = ui.EnableUi,
                [ActionAreaVisibleProperty] = ui.SetActionAreaVisibleState,
                [IdentificationVisibleProperty] = ui.SetIdentificationVisibleState,
                [StatusBarVisibleProperty] = ui.SetStatusBarVisibleState,
            };
            _states = _setters.Keys.ToDictionary(id => id, id => true);
        }

        /// <summary>
        /// Applies event <paramref name="eventId"/> (a settable property id) with the boolean <paramref name="value"/> to
        /// the window; when the property changes, every subscriber other than <paramref name="sourceId"/> gets the event,
        /// sent from the ProgId it subscribed to.
        /// </summary>
        public int Event(string sourceId, string eventId, string value)
        {
            if (eventId == null || !_setters.TryGetValue(eventId, out Action<bool> setter))
            {
                return UnknownId;
            }
            if (!bool.TryParse(value, out bool state))
            {
                return InvalidValue;
            }
            setter(state);
            if (_states[eventId] != state)
            {
                _states[eventId] = state;
                // A copy: a subscriber may unsubscribe while it is told.
                foreach (KeyValuePair<(string TargetId, string ProgId), ICetEventable> subscription in _subscriptions.ToList())
                {
                    if (subscription.Key.TargetId != sourceId)
                    {
                        subscription.Value.Event(subscription.Key.ProgId, eventId, ToText(state));
                    }
                }
            }
            return Ok;
        }

        public int GetProperty(string propId, out string value)
        {
            value = null;
            if (propId == IsDirtyProperty)
            {
                value = ToText(_ui.IsDirty());
            }
            else if (propId != null && _states.TryGetValue(propId, out bool state))
            {
                value = ToText(state);
            }
            return value == null ? UnknownId : Ok;
        }

        /// <summary>Tells <paramref name="target"/> of every property change; a second call for the same ids replaces the target.</summary>
        public int Subscribe(string targetId, string progId, ICetEventable target)
        {
            if (target == null)
            {
                return InvalidValue;
            }
            _subscriptions[(targetId, progId)] = target;
            return Ok;
        }

        public int Unsubscribe(string targetId, string progId)
        {
            return _subscriptions.Remove((targetId, progId)) ? Ok : UnknownId;
        }

        private static string ToText(bool state)
        {
            return state ? "true" : "false";
        }
    }
}
