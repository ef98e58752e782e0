/*
 * Extends the base view model mapper with this project's own controls. When the base registers
 * control mappers, this class first lets the base add its set and then adds one mapper for each
 * custom control. Each mapper is keyed by its description type, data type and view model type.
 * Application view mappers stay as the base registers them.
 */
using System.Xml.Serialization;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeBitEnumerated;
using QuavoLix.Controls.SeComboBox;
using QuavoLix.Controls.SeDeviceList;
using QuavoLix.Controls.SeNumericUpDown;
using QuavoLix.Controls.SeText;
using QuavoLix.Controls.SeVariableEditor;
using QuavoLix.DtmIntegration;
using QuavoLix.DtmIntegration.Mapping;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;


namespace QuavoLix
{
    internal class MyViewModelMapper : ViewModelMapper
    {
        public MyViewModelMapper(DtmUiViewModel viewModel, TextResources textResources) : base(viewModel, textResources)
        {
        }

        protected override void RegisterControlMappers()
        {
            // The base set is registered first, so the custom mappers are added on top of it.
            base.RegisterControlMappers();

            ControlMappers.AddControlMapper<SeTextControlInfo, ControlDataInfo, SeTextControlViewModel>(
                new SeTextControlDataMapper());
            ControlMappers.AddControlMapper<SeBitEnumeratedControlInfo, ControlDataInfo, SeBitEnumeratedControlViewModel>(
                new SeBitEnumeratedControlDataMapper());
            // The numeric control's description type is paired with SeNumericControlDataMapper,
            // whose name lacks the UpDown part, so search by this line rather than by name.
            ControlMappers.AddControlMapper<SeNumericUpDownControlInfo, ControlDataInfo, SeNumericUpDownControlViewModel>(
                new SeNumericControlDataMapper());
            ControlMappers.AddControlMapper<SeComboBoxControlInfo, ControlDataInfo, SeComboBoxControlViewModel>(
                new SeComboBoxControlDataMapper());
            // The variable editor, device list and authorized address list use XmlEntity
            // description types instead of the Info types of the other controls.
            ControlMappers.AddControlMapper<SeVariableEditorXmlEntity, ControlDataInfo, SeVariableEditorViewModel>(
                new SeVariableEditorViewModelMapper());
            ControlMappers.AddControlMapper<SeDeviceListXmlEntity, ControlDataInfo, SeDeviceListViewModel>(
                new SeDeviceListViewModelMapper());
            ControlMappers.AddControlMapper<SeAuthedAddressListXmlEntity, ControlDataInfo, SeAuthedAddressListViewModel>(
                new SeAuthedAddressListViewModelMapper());
            ControlMappers.AddControlMapper<SeEditableComboBoxControlInfo, ControlDataInfo, SeEditableComboBoxControlViewModel>(
                new SeEditableComboBoxControlDataMapper());
        }

        protected override void RegisterApplicationViewMappers()
        {
            // Adds nothing beyond the base registration.
            base.RegisterApplicationViewMappers();
        }
    }
}
