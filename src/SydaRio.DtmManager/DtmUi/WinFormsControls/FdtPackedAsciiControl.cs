using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A packed-ASCII text parameter: a text control that types upper case.
    /// </summary>
    public class FdtPackedAsciiControl : FdtTextControl, IDtmUiArea<PackedAsciiControlViewModel>
    {
        public FdtPackedAsciiControl()
        {
            TextBoxControl.CharacterCasing = CharacterCasing.Upper;
        }

        public void AttachViewModelElement(PackedAsciiControlViewModel viewModelElement)
        {
            base.AttachViewModelElement(viewModelElement);
        }
    }
}
