using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A fixed text (the view model's Label), sized by ControlWidth/ControlHeight or else by the text.
    /// </summary>
    public class FdtStaticTextControl : FdtControl<StaticTextControlViewModel>
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };

        public FdtStaticTextControl()
        {
            Controls.Add(_label);
        }

        protected override void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            _label.Text = ViewModelElement.Label;
            SizeTo(ViewModelElement.ControlWidth, ViewModelElement.ControlHeight, _label.PreferredSize);
        }
    }
}
