namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A WinForms area or control that renders a view-model element of type T and follows its changes.
    /// </summary>
    public interface IDtmUiArea<T>
    {
        /// <summary>
        /// Shows the element and follows its change events (a previous element is released first).
        /// </summary>
        void AttachViewModelElement(T viewModelElement);

        /// <summary>
        /// Stops following the attached element, if any.
        /// </summary>
        void ReleaseViewModelElement();
    }
}
