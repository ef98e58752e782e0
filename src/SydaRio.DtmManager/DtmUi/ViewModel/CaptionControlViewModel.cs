/*
 * Adds only a height and a width to the base control's label, tag and placement; both are stored
 * through SetProperty, like every other view-model field.
 */
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A group caption (its Label).
    /// </summary>
    public class CaptionControlViewModel : ControlViewModel
    {
        private int _controlHeight;
        private int _controlWidth;

        public int ControlHeight
        {
            get { return _controlHeight; }
            set { SetProperty(ref _controlHeight, value); }
        }

        public int ControlWidth
        {
            get { return _controlWidth; }
            set { SetProperty(ref _controlWidth, value); }
        }
    }
}
