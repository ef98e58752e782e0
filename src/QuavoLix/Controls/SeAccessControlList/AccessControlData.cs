/*
 * Holds shared types: a change-handler delegate that takes a sender and
 * AuthedAddressDataChangedEventArgs, three action ids, and eight column indexes numbered by
 * default from 0 (Tag) to 7 (Eip).
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.ConfigurationDataTypes;

namespace QuavoLix.Controls.SeAccessControlList
{
    public static class AuthedAddressDelegates
    {
        public delegate void AuthedAddressChangedHandler(object sender, AuthedAddressDataChangedEventArgs eventArgs);
    }

    public enum AccessControlActionId
    {
        Add,
        Edit,
        Delete
    }

    public enum ColumnIndex
    {
        Tag,
        IpAddress,
        Subnet,
        SubnetMask,
        Ftp,
        Http,
        Snmp,
        Eip
    }
}
