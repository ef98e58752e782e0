namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A parameter chosen from a list, shown as option buttons.
    /// </summary>
    public class OptionControlViewModel : ComboBoxControlViewModel
    {
    }
}
