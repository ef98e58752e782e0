using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A group caption (the view model's Label) in bold, sized by ControlWidth/ControlHeight or else by the text.
    /// </summary>
    public class FdtCaptionControl : FdtControl<CaptionControlViewModel>
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };

        public FdtCaptionControl()
        {
            _label.Font = new Font(Font, FontStyle.Bold);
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
