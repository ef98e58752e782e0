using Interop.dtmMANAGERSatellite_01;
using TORBEVEX.VariableEditor.UI;

namespace QuavoLix
{
    /// <summary>
    /// Class with methods to retreive Nls Texts from.
    /// </summary>
    /// <seealso cref="INlsProvider" />
    public class NlsProvider : INlsProvider
    {
        #region private members

        private IDTMBaseServices _dtmBaseServices;
        /// <summary>
        /// Created eagerly at type load; all callers share this single instance through
        /// GetInstance.
        /// </summary>
        private static readonly NlsProvider Instance = new NlsProvider();
        #endregion

        /// <summary>
        /// Sets the nls source.
        /// </summary>
        /// <param name="dtmBaseServices">The DTM base services.</param>
        public void SetNlsSource(IDTMBaseServices dtmBaseServices)
        {
            // A later call replaces the source for every user of the shared instance.
            _dtmBaseServices = dtmBaseServices;
        }

        private NlsProvider()
        {
        }
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns></returns>
        public static NlsProvider GetInstance()
        {
            return Instance;
        }

        #region public methods
        /// <summary>
        /// Gets the NLS string.
        /// </summary>
        /// <param name="nlsKey">The NLS key.</param>
        /// <returns></returns>
        public string GetNlsString(string nlsKey)
        {
            // SetNlsSource must have been called first; before that the field is null and this
            // call throws a NullReferenceException.
            return _dtmBaseServices.GetNLSString(nlsKey);
        }

        #endregion
    }
}
