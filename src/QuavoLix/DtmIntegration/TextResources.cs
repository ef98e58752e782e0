using System;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;

namespace QuavoLix.DtmIntegration
{
    /// <summary>
    ///      Utility class for (multi lingual) text fetching from the fdt container.
    /// </summary>
    internal class TextResources
    {
        /// <summary>
        /// Text ids the window names; Inactive (no DTM info yet) shows "Stand by".
        /// </summary>
        public static class TextId
        {
            public const int Inactive = DefaultStrings.SB_TEXT_STANDBY;
        }

        /// <summary>
        ///     Creates a new instance of the <see cref="TextResources"/> class.
        /// </summary>
        /// <param name="dtm">
        ///     The fdt container.
        /// </param>
        /// <param name="logService">
        ///     The service used to log translation errors.
        /// </param>
        public TextResources(IDtm dtm, SydaRio.DtmManager.DtmUi.ViewModel.ILogService logService)
        {
            if (dtm == null)
                throw new ArgumentNullException("DTM");

            // Either interface may be missing from the container; a null here is allowed and later
            // makes translation fall through to the default strings.
            _privateActiveXCommunication = dtm as IPrivateActiveXCommunication;
            _dtmBaseServices             = dtm as IDTMBaseServices;
            _defaultStrings              = new DefaultStrings();
            _logService                  = logService;
        }

        readonly IPrivateActiveXCommunication _privateActiveXCommunication;
        readonly IDTMBaseServices _dtmBaseServices;
        readonly DefaultStrings _defaultStrings;
        readonly SydaRio.DtmManager.DtmUi.ViewModel.ILogService _logService;

        /// <summary>
        ///     Translates the unique nls id string representation ("UI_TEXT_xxxx", e.g. UI_TEXT_1024") into the corresponding string saved in the nlt file.
        /// </summary>
        /// <param name="id">
        ///     The unique numeric identifier for the text to translate.
        /// </param>
        /// <returns>
        ///     The translated string.
        /// </returns>
        public string TranslateText(int id)
        {
            string theStringDllID = $"UI_TEXT_{id}";
            // Sentinel marking an untranslated id, e.g. id 1024 gives "##UI_TEXT_1024"; a
            // container that echoes this back for unknown texts also triggers the fallback.
            string unmatched      = $"##{theStringDllID}";
            string result         = unmatched;
            try
            {
                // The private interface wins when the container implements both; the base services
                // are only asked when it is absent.
                if (_privateActiveXCommunication != null)
                {
                    result = _privateActiveXCommunication.GetNLSString(theStringDllID);
                }
                else if (_dtmBaseServices != null)
                {
                    result = _dtmBaseServices.GetNLSString(theStringDllID);
                }
            }
            catch (Exception exc)
            {
                // A failing container call is logged, not rethrown; result keeps the sentinel so
                // the default text is used.
                _logService?.LogMessage(SydaRio.DtmManager.DtmUi.ViewModel.LogLevel.Error, "TextResources.TranslateText", exc.ToString());
            }

            // The fallback runs only on an exact sentinel match, so a null or empty string
            // returned by the container is passed through unchanged.
            if (result == unmatched)
            {
                result = _defaultStrings.GetString(id);
            }

            return result;
        }
    }
}
