namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Decides whether an entered text is a valid value.
    /// </summary>
    public interface IValidator
    {
        bool IsValid(string value);

        /// <summary>
        /// Why a value is refused.
        /// </summary>
        string ErrorMessage { get; }
    }
}
