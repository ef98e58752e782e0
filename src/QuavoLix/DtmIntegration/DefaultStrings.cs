/*
 * Holds a fixed table of built-in English UI texts keyed by integer ids, covering status bar,
 * tooltip, validation, popup and button captions. The constructor fills a private dictionary once
 * through LoadDefaultStrings, and GetString then reads from it. Ids with no entry do not fail;
 * they come back as a visible marker text, so a missing text shows up in the UI instead of as an
 * exception.
 */
using System.Collections.Generic;

namespace QuavoLix.DtmIntegration
{
    /// <summary>
    /// Class containing default strings supported by dtm (Communication libraries).
    /// </summary>
    internal class DefaultStrings
    {
        #region standard strings

        /// <summary>
        /// Ids run from 0 to 55, with no constant for 2 or 12, so GetString(2) and GetString(12)
        /// return the marker text. Each id must be unique, because LoadDefaultStrings uses
        /// Dictionary.Add, which throws ArgumentException on a repeated key and would make the
        /// constructor fail.
        /// </summary>
        public const int SB_TEXT_CONNECTED = 0;
        public const int SB_TEXT_DISCONNECTED = 1;
        public const int SB_TIPTEXT_VALIDMODIFIED = 3;
        public const int SB_TIPTEXT_INVALIDMODIFIED = 4;
        public const int SB_TIPTEXT_ALLDATALOADED = 5;
        public const int SB_TIPTEXT_DEFAULT = 6;
        public const int SB_TIPTEXT_COMMUNICATING = 7;
        public const int SB_TEXT_DATASET = 8;
        public const int SB_TEXT_DATASET_LOCKED = 9;
        public const int SB_TEXT_DEVICE = 10;
        public const int SB_TEXT_DEVICE_LOCKED = 11;
        public const int SB_TIPTEXT_FAILURE = 13;
        public const int SB_TIPTEXT_FUNCTIONAL_CHECK = 14;
        public const int SB_TIPTEXT_OFF_SPECIFICATION = 15;
        public const int SB_TIPTEXT_MAINTENANCE_REQUIRED = 16;
        public const int SB_TIPTEXT_OK = 17;
        public const int SB_TIPTEXT_DIAGNOSIS_DEACTIVATED = 18;
        public const int VALIDATION_UNKNOWN = 19;
        public const int VALIDATION_OUT_OF_NUMERIC_RANGE = 20;
        public const int VALIDATION_OUT_OF_STRINGLENGTH_RANGE = 21;
        public const int VALIDATION_INVALID_INTEGER_FORMAT = 22;
        public const int VALIDATION_INVALID_DOUBLE_FORMAT = 23;
        public const int VALIDATION_INVALID_STEP = 24;
        public const int SB_TIPTEXT_MODIFIED_IN_DEVICE = 25;
        public const int SB_TIPTEXT_DIRECT_MODE = 26;
        public const int TB_ACTION_DISABLED = 27;
        public const int ICON_TOOLTIP_INSECUREVALUE = 28;
        public const int ICON_TOOLTIP_DYNAMICVALUE = 29;
        public const int ICON_TOOLTIP_VALIDMODIFIED = 30;
        public const int POPUP_COLLAPSE_ALL = 31;
        public const int POPUP_EXPAND_ALL = 32;
        public const int SB_TEXT_DEVICE_DATASET = 33;
        public const int SB_TEXT_DEVICE_DATASET_LOCKED = 34;
        public const int ICON_TOOLTIP_PARAMSTATE_INVALIDVALUE = 35;
        public const int ICON_TOOLTIP_PARAMSTATE_DATASETVALUE = 36;
        public const int ICON_TOOLTIP_PARAMSTATE_INSECUREVALUE = 37;
        public const int ICON_TOOLTIP_PARAMSTATE_DYNAMICVALUE = 38;
        public const int ICON_TOOLTIP_PARAMSTATE_VALIDMODIFIED = 39;
        public const int ICON_TOOLTIP_INSTANCESTATE_NOT_ALLDATALOADED = 40;
        public const int SB_TEXT_CONNECTING = 41;
        public const int SB_TEXT_DISCONNECTING = 42;
        public const int SB_TEXT_STANDBY = 43;
        public const int SB_TEXT_DISTURBED = 44;
        public const int SB_TEXT_OBSERVER = 45;
        public const int SB_TEXT_OPERATOR = 46;
        public const int SB_TEXT_MAINTENANCE = 47;
        public const int SB_TEXT_PLANNING_ENGINEER = 48;
        public const int SB_TEXT_ADMINISTRATOR = 49;
        public const int SB_TEXT_OEM_SERVICE = 50;
        public const int BTN_TEXT_OK = 51;
        public const int BTN_TEXT_CANCEL = 52;
        public const int BTN_TEXT_APPLY = 53;
        public const int BTN_TEXT_DISCARD = 54;
        public const int BTN_TEXT_CLOSE = 55;

        /// <summary>
        /// TEXT_ID_USER is not added in LoadDefaultStrings, so GetString(100) yields
        /// "##UI_TEXT_100"; ids 56 to 99 have no constant here.
        /// </summary>
        public const int TEXT_ID_USER = 100;

        #endregion

        #region private members

        /// <summary>
        /// Maps each id constant to its English text; no member other than LoadDefaultStrings
        /// writes to it, so entries stay unchanged after construction.
        /// </summary>
        private readonly Dictionary<int, string> _defaultStrings;

        #endregion

        #region constructor

        public DefaultStrings()
        {
            // The dictionary must exist before LoadDefaultStrings runs, since that method reads
            // Count and calls Add on it.
            _defaultStrings = new Dictionary<int, string>();
            // Each new instance builds its own full table; nothing is shared between instances.
            LoadDefaultStrings();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the default string value for the provided id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public string GetString(int id)
        {
            // Lookup uses exact integer keys, so any id not added in LoadDefaultStrings, including
            // negative ones, falls through to the marker below.
            if (_defaultStrings.ContainsKey(id))
            {
                return _defaultStrings[id];
            }

            // The marker keeps the numeric id visible: id 12 gives "##UI_TEXT_12" and id -1 gives
            // "##UI_TEXT_-1". The method therefore never returns null or an empty string.
            return string.Format("##UI_TEXT_{0}", id);
        }

        #endregion

        #region private methods

        private void LoadDefaultStrings()
        {
            // Returns early if the table already has entries, so a second call would not repeat
            // the Add calls and hit duplicate-key exceptions. When called from the constructor the
            // dictionary is still empty, so loading goes ahead.
            if (_defaultStrings.Count > 0)
                return;

            // Entries are added in ascending id order only for readability; lookup by key does not
            // depend on insertion order.
            _defaultStrings.Add(SB_TEXT_CONNECTED,"Connected");
            _defaultStrings.Add(SB_TEXT_DISCONNECTED,"Disconnected");
            _defaultStrings.Add(SB_TIPTEXT_VALIDMODIFIED,"Data set is valid modified.");
            _defaultStrings.Add(SB_TIPTEXT_INVALIDMODIFIED,"Data set is invalid modified.");
            _defaultStrings.Add(SB_TIPTEXT_ALLDATALOADED,"All data is loaded");
            _defaultStrings.Add(SB_TIPTEXT_DEFAULT,"Default");
            _defaultStrings.Add(SB_TIPTEXT_COMMUNICATING,"Communication with device is in progress");
            _defaultStrings.Add(SB_TEXT_DATASET,"Data set");
            _defaultStrings.Add(SB_TEXT_DATASET_LOCKED,"Data set locked");
            _defaultStrings.Add(SB_TEXT_DEVICE,"Device");
            _defaultStrings.Add(SB_TEXT_DEVICE_LOCKED,"Device locked");
            _defaultStrings.Add(SB_TIPTEXT_FAILURE,"Failure");
            _defaultStrings.Add(SB_TIPTEXT_FUNCTIONAL_CHECK,"Functional check");
            _defaultStrings.Add(SB_TIPTEXT_OFF_SPECIFICATION,"Off specification");
            _defaultStrings.Add(SB_TIPTEXT_MAINTENANCE_REQUIRED,"Maintenance required");
            _defaultStrings.Add(SB_TIPTEXT_OK,"OK");
            _defaultStrings.Add(SB_TIPTEXT_DIAGNOSIS_DEACTIVATED,"Diagnosis deactivated");
            _defaultStrings.Add(VALIDATION_UNKNOWN,"Unknown validation error");
            // The {min}, {max} and {step} parts of these texts are named tokens that GetString
            // returns unchanged. They are not composite-format indexes, so passing such a text as
            // the format argument of string.Format would throw FormatException.
            _defaultStrings.Add(VALIDATION_OUT_OF_NUMERIC_RANGE,"Numeric value must be within {min} and {max}");
            _defaultStrings.Add(VALIDATION_OUT_OF_STRINGLENGTH_RANGE,"String length must be within {min} and {max}");
            _defaultStrings.Add(VALIDATION_INVALID_INTEGER_FORMAT,"Input is not a valid whole number");
            _defaultStrings.Add(VALIDATION_INVALID_DOUBLE_FORMAT,"Input is not a valid floating number");
            _defaultStrings.Add(VALIDATION_INVALID_STEP,"Input value must be divisible by {step}");
            _defaultStrings.Add(SB_TIPTEXT_MODIFIED_IN_DEVICE,"Data modified in device");
            _defaultStrings.Add(SB_TIPTEXT_DIRECT_MODE,"Direct mode");
            _defaultStrings.Add(TB_ACTION_DISABLED, "This button is currently disabled.");
            _defaultStrings.Add(ICON_TOOLTIP_INSECUREVALUE, "Value is not available.");
            _defaultStrings.Add(ICON_TOOLTIP_DYNAMICVALUE, "This value is read from device periodically.");
            _defaultStrings.Add(ICON_TOOLTIP_VALIDMODIFIED, "This value is modified.");
            _defaultStrings.Add(POPUP_COLLAPSE_ALL,"Collapse");
            _defaultStrings.Add(POPUP_EXPAND_ALL,"Expand");
            _defaultStrings.Add(SB_TEXT_DEVICE_DATASET,"Device/Data set");
            _defaultStrings.Add(SB_TEXT_DEVICE_DATASET_LOCKED,"Device/Data set locked");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_INVALIDVALUE,"Invalid modified");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_DATASETVALUE,"Data set value");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_INSECUREVALUE,"Insecure value");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_DYNAMICVALUE,"Cyclic refresh");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_VALIDMODIFIED,"Modified");
            _defaultStrings.Add(ICON_TOOLTIP_INSTANCESTATE_NOT_ALLDATALOADED,"Instance data set not equal device data set");
            _defaultStrings.Add(SB_TEXT_CONNECTING,"Connecting");
            _defaultStrings.Add(SB_TEXT_DISCONNECTING,"Disconnecting");
            _defaultStrings.Add(SB_TEXT_STANDBY,"Stand by");
            _defaultStrings.Add(SB_TEXT_DISTURBED,"Disturbed");
            _defaultStrings.Add(SB_TEXT_OBSERVER,"Observer");
            _defaultStrings.Add(SB_TEXT_OPERATOR,"Operator");
            _defaultStrings.Add(SB_TEXT_MAINTENANCE,"Maintenance personnel");
            _defaultStrings.Add(SB_TEXT_PLANNING_ENGINEER,"Planning Engineer");
            _defaultStrings.Add(SB_TEXT_ADMINISTRATOR,"Administrator");
            _defaultStrings.Add(SB_TEXT_OEM_SERVICE,"OEM Service");
            // SB_TIPTEXT_OK and BTN_TEXT_OK share the text "OK"; repeated values are allowed, and
            // only the keys must differ.
            _defaultStrings.Add(BTN_TEXT_OK,"OK");
            _defaultStrings.Add(BTN_TEXT_CANCEL,"Cancel");
            _defaultStrings.Add(BTN_TEXT_APPLY,"Apply");
            _defaultStrings.Add(BTN_TEXT_DISCARD,"Discard");
            _defaultStrings.Add(BTN_TEXT_CLOSE,"Close");
        }

        #endregion
    }
}
