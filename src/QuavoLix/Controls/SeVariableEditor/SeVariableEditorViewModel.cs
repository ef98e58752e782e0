/*
 * View model that holds a list of variable pages and sends two kinds of notice, data changes and
 * help requests, as property-changed events. A caller first stores the args in
 * VariableDataChangedEventArg or OnlineHelpRequestedEventArgs, then calls the matching Raise
 * method. SlaveId, TotalSize and Readonly are plain properties that raise no notice when set.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.VariableEditor.UI;
using TORBEVEX.VariableEditor.DataModel;

namespace QuavoLix.Controls.SeVariableEditor
{
    public class SeVariableEditorViewModel : ParameterControlViewModel
    {
        #region Events

        public static class PropertyNames
        {
            public const string DataSource = "DataSource";
            public const string TotalSize = "TotalSize";
            public const string VariableDataChangedEventArg = "VariableDataChangedEventArg";
            /// <summary>
            /// The help notice is named HelpRequestEventArg, not after the
            /// OnlineHelpRequestedEventArgs property, so a listener must match on this string.
            /// </summary>
            public const string HelpRequestEventArg = "HelpRequestEventArg";
        }

        #endregion
        #region Fields

        /// <summary>
        /// Starts as an empty list, so DataSource has a value before it is first set.
        /// </summary>
        private List<VariablePageInfo> _dataSource = new List<VariablePageInfo>();

        #endregion

        #region Properties

        public List<VariablePageInfo> DataSource
        {
            get { return _dataSource; }
            set { SetProperty(ref _dataSource, value, PropertyNames.DataSource); }
        }

        public string SlaveId { get; set; }
        public string TotalSize { get; set; }
        public bool Readonly { get; set; }
        public VariableDataChangedEventArgs VariableDataChangedEventArg { get; set; }
        public OnlineHelpRequestedEventArgs OnlineHelpRequestedEventArgs { get; set; }
        #endregion

        #region Methods

        public void RaiseDataChangedEvent()
        {
            InvokePropertyChanged(PropertyNames.VariableDataChangedEventArg);
        }
		
		public void RaiseHelpRequestEvent()
        {
            InvokePropertyChanged(PropertyNames.HelpRequestEventArg);
        }

        /// <summary>
        /// Does nothing, so this control takes no part in string-based value exchange.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {

        }

        public override string ConvertValueToString()
        {
            return "";
        }

        #endregion
    }
}
