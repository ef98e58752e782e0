namespace TORBEVEX.ConfigurationController
{
    using Interop.Interfaces;

    /// <summary>
    /// Class providing common access to the dtm language service.
    /// </summary>
    public static class LanguageProxy
    {
        /// <summary>
        /// Gets or sets the language support.
        /// </summary>
        public static ILanguageSupport LanguageSupport { get; set; }
    }
}
