using System.Collections.Generic;
using System.Linq;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.VariableEditor.Model
{
    /// <summary>
    /// The variables of one slave device: a <see cref="VariablesModel"/> per page.
    /// </summary>
    public class VariableEditorModel
    {
        public IDictionary<VariablePageType, VariablesModel> VariablesModels { get; } = new Dictionary<VariablePageType, VariablesModel>();

        public bool IsDirty => VariablesModels.Values.Any(model => model.IsDirty);

        /// <summary>True when every variable of every page is valid, edited or not.</summary>
        public bool AllParametersValid => VariablesModels.Values.All(model => model.AllParametersValid);

        public void CommitChanges()
        {
            foreach (var model in VariablesModels.Values)
            {
                model.CommitChanges();
            }
        }

        public void UndoChanges()
        {
            foreach (var model in VariablesModels.Values)
            {
                model.UndoChanges();
            }
        }
    }
}
