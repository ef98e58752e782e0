/*
 * View model that holds an AuthedAddressesInfo data source and sends change notices out as
 * property-changed events instead of a string value. A caller first stores the args in
 * AuthedAddressDataChangedEventArg and then calls RaiseDataChangedEvent, which fires a notice
 * named after that property. The string conversion overrides do nothing, so this control takes no
 * part in string-based value exchange.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.ConfigurationDataTypes;

namespace QuavoLix.Controls.SeAccessControlList
{
    public class SeAuthedAddressListViewModel : ParameterControlViewModel
    {
        #region Fields

        /// <summary>
        /// Starts as a new, empty instance, so DataSource has a value before it is first set.
        /// </summary>
        private AuthedAddressesInfo _dataSource = new AuthedAddressesInfo();
        private string _name = "AuthedAddressList";

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public AuthedAddressesInfo DataSource
        {
            get { return _dataSource; }
            set { SetProperty(ref _dataSource, value, PropertyNames.DataSource); }
        }

        /// <summary>
        /// Setting this raises no notice by itself; RaiseDataChangedEvent must be called after it.
        /// </summary>
        public AuthedAddressDataChangedEventArgs AuthedAddressDataChangedEventArg { get; set; }

        #endregion

        #region Methods

        public void RaiseDataChangedEvent()
        {
            InvokePropertyChanged(PropertyNames.AuthedAddressDataChangedEventArg);
        }

        public override void ApplyValueFromString(string value)
        {
            
        }

        public override string ConvertValueToString()
        {
            return "";
        }

        
        #endregion

        #region Nested Classes

        public static class PropertyNames
        {
            /// <summary>
            /// Each string must equal its property name exactly, because change notices are matched
            /// by name.
            /// </summary>
            public const string DataSource = "DataSource";
            public const string AuthedAddressDataChangedEventArg = "AuthedAddressDataChangedEventArg";
        }

        #endregion


    }
   
}
