using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Base of the application views: builds its controls through its UiManager and shows their tooltips.
    /// </summary>
    public abstract class ApplicationView : UserControl
    {
        private readonly ToolTip _toolTip = new ToolTip();

        internal UiManager UiManager { get; set; }

        internal void SetTooltip(Control target, string caption)
        {
            _toolTip.SetToolTip(target, caption ?? string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
