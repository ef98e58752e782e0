using System.Collections.Generic;
using System.Linq;
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEX.VariableEditor.Model;

namespace TORBEVEX.VariableEditor
{
    /// <summary>
    /// The variable editor of one slave device: its pages and the window's edits of them, which go to the
    /// working copy of <see cref="VariablesModel"/>.
    /// </summary>
    public class VariableEditorController
    {
        public VariableEditorController(string id)
        {
            Id = id;
        }

        /// <summary>The id of the device's variable page view.</summary>
        public string Id { get; }

        public VariableEditorModel VariablesModel { get; } = new VariableEditorModel();

        /// <summary>Replaces the pages and their variables by the given ones and takes them as committed.</summary>
        public void Initialize(List<VariablePageInfo> pageInfos)
        {
            VariablesModel.VariablesModels.Clear();
            foreach (var pageInfo in pageInfos)
            {
                var model = new VariablesModel(pageInfo.PageType, pageInfo.TotalSize) { DefaultRootName = pageInfo.DefaultRootName };
                pageInfo.Variables?.ForEach(model.AddVariable);
                model.Initialize();
                VariablesModel.VariablesModels[pageInfo.PageType] = model;
            }
        }

        /// <summary>The pages in page order, as the working copy has them.</summary>
        public IEnumerable<VariablePageInfo> GetPagesInfo()
        {
            return VariablesModel.VariablesModels.Values.OrderBy(model => model.PageType).Select(model => model.GetPageInfo()).ToList();
        }

        /// <summary>The page as the working copy has it, or null when the device has no such page.</summary>
        public VariablePageInfo GetVariablesInfo(VariablePageType pageType)
        {
            return Page(pageType)?.GetPageInfo();
        }

        public void AddVariables(VariablePageInfo pageInfo)
        {
            ForEachVariable(pageInfo, (model, variable) => model.AddVariable(variable));
        }

        /// <summary>Gives each listed variable (by id) its new data.</summary>
        public void EditVariables(VariablePageInfo pageInfo)
        {
            ForEachVariable(pageInfo, (model, variable) => model.EditVariable(variable));
        }

        /// <summary>Removes the listed variables (by id).</summary>
        public void DeleteVariables(VariablePageInfo pageInfo)
        {
            ForEachVariable(pageInfo, (model, variable) => model.DeleteVariable(variable));
        }

        public void EditDefaultRootName(VariablePageInfo pageInfo)
        {
            var model = Page(pageInfo.PageType);
            if (model != null)
            {
                model.DefaultRootName = pageInfo.DefaultRootName;
            }
        }

        /// <summary>True when a variable of any page of the device, other than the one with the given id, has this name (case is ignored).</summary>
        public bool VariableNameExisted(string name, string exceptVariableId)
        {
            return VariablesModel.VariablesModels.Values.Any(model => model.HasVariableName(name, exceptVariableId));
        }

        private VariablesModel Page(VariablePageType pageType)
        {
            VariablesModel.VariablesModels.TryGetValue(pageType, out var model);
            return model;
        }

        private void ForEachVariable(VariablePageInfo pageInfo, System.Action<VariablesModel, VariableInfo> action)
        {
            var model = Page(pageInfo.PageType);
            if (model != null && pageInfo.Variables != null)
            {
                pageInfo.Variables.ForEach(variable => action(model, variable));
            }
        }
    }
}
