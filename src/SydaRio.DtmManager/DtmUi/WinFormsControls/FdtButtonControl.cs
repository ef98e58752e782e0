/*
 * Renders a button view model as a Button whose caption, read-only state and size refresh on every
 * property change, and whose click calls the view model's Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A button captioned with the view model's Label; clicking it raises the view model's action.
    /// </summary>
    public class FdtButtonControl : FdtControl<ButtonControlViewModel>
    {
        private readonly Button _button = new Button { Dock = DockStyle.Fill };

        public FdtButtonControl()
        {
            _button.Click += (sender, e) => ViewModelElement?.Click();
            Controls.Add(_button);
        }

        protected override void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            _button.Text = ViewModelElement.Label;
            // Read-only disables only the inner button; the control's own Enabled comes from
            // OnControlPropertyChanged.
            _button.Enabled = !ViewModelElement.ReadOnly;
            Size textSize = Utility.MeasureButtonBaseString(_button, _button.Text);
            // Height is fixed at 26 and width is the caption plus 24, at least 100; a 120-pixel
            // caption gives 144.
            Size = new Size(Math.Max(100, textSize.Width + 24), 26);
        }
    }
}
