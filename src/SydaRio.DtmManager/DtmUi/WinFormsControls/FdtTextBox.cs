using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The text box of the framework's text controls.
    /// </summary>
    public class FdtTextBox : TextBox
    {
    }
}
