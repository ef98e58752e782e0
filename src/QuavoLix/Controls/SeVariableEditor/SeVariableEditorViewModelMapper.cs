/*
 * Turns XML layout entities and control data into SeVariableEditorViewModel instances.
 * CreateViewModel builds the view model from layout attributes, and MapControlData replaces
 * SlaveId, Modified, Readonly and DataSource from the control data.
 */
using System.Collections.Generic;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using TORBEVEX.VariableEditor.DataModel;
using QuavoLix.DtmIntegration.Mapping;

namespace QuavoLix.Controls.SeVariableEditor
{
    public class SeVariableEditorViewModelMapper : ViewModelControlMapper<SeVariableEditorXmlEntity, TORBEVEX.UtilityLib.XmlEntities.FdtControls.ControlDataInfo, SeVariableEditorViewModel>
    {
        public override SeVariableEditorViewModel CreateViewModel(SeVariableEditorXmlEntity layoutInfo)
        {
            SeVariableEditorViewModel viewModel = new SeVariableEditorViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);
            // A non-null layout DataSource yields only an empty list here; its contents are not
            // copied.
            if (layoutInfo.DataSource != null)
            {
                viewModel.DataSource = new List<VariablePageInfo>();
            }

            viewModel.TotalSize = layoutInfo.TotalSize;
            viewModel.SlaveId = layoutInfo.Tag;
            // Readonly is the inverse of Enabled, both here and in MapControlData.
            viewModel.Readonly = !layoutInfo.Enabled;

            return viewModel;
        }

        public override void MapControlData(TORBEVEX.UtilityLib.XmlEntities.FdtControls.ControlDataInfo controlDataInfo, SeVariableEditorViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);
            controlViewModel.SlaveId = controlDataInfo.Tag;
            controlViewModel.Modified = controlDataInfo.Modified;
            controlViewModel.Readonly = !controlDataInfo.Enabled;
            // Replaces any list from CreateViewModel with the pages deserialized from the control
            // data's DataSource as a List of VariablePageInfo.
            controlViewModel.DataSource = (List<VariablePageInfo>)FxmXmlSerializer.Deserialize(typeof(List<VariablePageInfo>), controlDataInfo.DataSource);
        }
    }
}
