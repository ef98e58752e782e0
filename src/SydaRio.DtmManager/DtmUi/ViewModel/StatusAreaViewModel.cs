/*
 * Holds the values the status bar shows: states paired with their display texts, visibility flags
 * and the user info. Every property is a plain field set through SetProperty, and nothing here
 * derives one value from another, so each text must be set apart from its state. ParameterState is
 * the one value the root DtmUiViewModel may write itself, when its AutoSetStatusAreaState is on.
 */
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The status bar: parameter state, data source, connection, communication and user.
    /// </summary>
    public class StatusAreaViewModel : ViewModelElement
    {
        private ParameterState _parameterState;
        private string _parameterStateText;
        private DataSource _dataSource;
        private string _dataSourceText;
        private bool _deviceDiagnosisStateVisible;
        private bool _directMode;
        private string _directModeText;
        private bool _userInfoVisible;
        private string _userInfo;
        private ConnectionState _connectionState;
        private string _connectionStateText;
        private bool _communicationInProgress;
        private string _communicationInProgressText;
        private InstanceDataSetState _instanceDataSetState;

        /// <summary>
        /// When the root's AutoSetStatusAreaState is set, UpdateStates overwrites this with the
        /// application area's State, turning None into Unchanged. For example, an area state of
        /// None shows as Unchanged, and ChangedAndErrorsDetected shows as is. A value set by hand
        /// lasts until the next UpdateStates.
        /// </summary>
        public ParameterState ParameterState
        {
            get { return _parameterState; }
            set { SetProperty(ref _parameterState, value); }
        }

        /// <summary>
        /// Not updated with ParameterState, because UpdateStates writes only ParameterState.
        /// </summary>
        public string ParameterStateText
        {
            get { return _parameterStateText; }
            set { SetProperty(ref _parameterStateText, value); }
        }

        /// <summary>
        /// Starts as Server, the first member of DataSource, until set.
        /// </summary>
        public DataSource DataSource
        {
            get { return _dataSource; }
            set { SetProperty(ref _dataSource, value); }
        }

        public string DataSourceText
        {
            get { return _dataSourceText; }
            set { SetProperty(ref _dataSourceText, value); }
        }

        public bool DeviceDiagnosisStateVisible
        {
            get { return _deviceDiagnosisStateVisible; }
            set { SetProperty(ref _deviceDiagnosisStateVisible, value); }
        }

        public bool DirectMode
        {
            get { return _directMode; }
            set { SetProperty(ref _directMode, value); }
        }

        public string DirectModeText
        {
            get { return _directModeText; }
            set { SetProperty(ref _directModeText, value); }
        }

        public bool UserInfoVisible
        {
            get { return _userInfoVisible; }
            set { SetProperty(ref _userInfoVisible, value); }
        }

        public string UserInfo
        {
            get { return _userInfo; }
            set { SetProperty(ref _userInfo, value); }
        }

        public ConnectionState ConnectionState
        {
            get { return _connectionState; }
            set { SetProperty(ref _connectionState, value); }
        }

        public string ConnectionStateText
        {
            get { return _connectionStateText; }
            set { SetProperty(ref _connectionStateText, value); }
        }

        public bool CommunicationInProgress
        {
            get { return _communicationInProgress; }
            set { SetProperty(ref _communicationInProgress, value); }
        }

        public string CommunicationInProgressText
        {
            get { return _communicationInProgressText; }
            set { SetProperty(ref _communicationInProgressText, value); }
        }

        /// <summary>
        /// Starts as None, the enum's first member, so a new status area reports no modification.
        /// </summary>
        public InstanceDataSetState InstanceDataSetState
        {
            get { return _instanceDataSetState; }
            set { SetProperty(ref _instanceDataSetState, value); }
        }
    }
}
