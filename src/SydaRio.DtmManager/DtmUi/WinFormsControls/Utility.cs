using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Helpers of the WinForms controls.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The blank 16x16 image shown where the product has no picture (state icons, logo, device picture).
        /// </summary>
        internal static Image PlaceholderImage { get; } = new Bitmap(16, 16);

        /// <summary>
        /// Disposes the child controls of the parent; those made by a template release their view models.
        /// </summary>
        internal static void DisposeChildControls(Control parent)
        {
            foreach (Control child in parent.Controls.Cast<Control>().ToList())
            {
                child.Dispose();
            }
        }

        /// <summary>
        /// Size of the text in the control's font.
        /// </summary>
        public static Size MeasureButtonBaseString(ButtonBase control, string text)
        {
            return TextRenderer.MeasureText(text ?? string.Empty, control.Font);
        }
    }
}
