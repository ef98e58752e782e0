/*
 * Holds a slave device list for a parameter control in DataSource; it has no string value, so
 * ApplyValueFromString does nothing and ConvertValueToString returns an empty string.
 */
namespace QuavoLix.Controls.SeDeviceList
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using TORBEVEX.ConfigurationDataTypes;
    using TORBEVEX.UtilityLib.ConfigModel;

    public class SeDeviceListViewModel : ParameterControlViewModel
    {
        /// <summary>
        /// Starts as a new list instead of null, so DataSource returns an object until null is
        /// assigned.
        /// </summary>
        private SlaveDeviceList _dataSource = new SlaveDeviceList();

        public SlaveDeviceList DataSource
        {
            get
            {
                return this._dataSource;
            }

            set
            {
                this.SetProperty(ref this._dataSource, value, PropertyNames.DataSource);
            }
        }

        public override void ApplyValueFromString(string value)
        {
        }

        public override string ConvertValueToString()
        {
            return "";
        }

        public static class PropertyNames
        {
            public const string DataSource = "DataSource";
        }
    }
}
