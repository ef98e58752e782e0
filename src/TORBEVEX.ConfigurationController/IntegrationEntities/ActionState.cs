/*
 * Holds one ActionStates value, Default until set, which callers read and replace through the two
 * methods with no checks.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities
{
    public class ActionState
    {
        private ActionStates _actionStates;

        public ActionState()
        {
            _actionStates = ActionStates.Default;
        }

        public ActionStates GetActionState()
        {
            return _actionStates;
        }

        public void SetActionState(ActionStates actionState)
        {
            _actionStates = actionState;
        }
    }
}
