/*
 * Event data that pairs an AuthedAddressesInfo value with an AccessControlActionId; both are set
 * only by the constructor, since their setters are private.
 */
using System;
using TORBEVEX.ConfigurationDataTypes;

namespace QuavoLix.Controls.SeAccessControlList
{
    public class AuthedAddressDataChangedEventArgs : EventArgs
    {
        public AuthedAddressDataChangedEventArgs(AuthedAddressesInfo addressesInfo, AccessControlActionId action)
        {
            Action        = action;
            AddressesInfo = addressesInfo;
        }
        public AuthedAddressesInfo AddressesInfo { get; private set; }

        public AccessControlActionId Action { get; private set; }
    }
}
