/*
 * Holds one access-list entry as a typed parameter. The address is the inherited string Value, and
 * a subnet flag, a mask and four service flags are extra fields. Every setter goes through Set, so
 * the model's rules run only on a real change, keyed by that field's TORBEVEX property id.
 * GetPropertyValue and SetPropertyValue map ids 100 to 106 onto these properties and pass every
 * other id down to the base classes. HasSameValue compares all seven fields with the committed
 * copy to decide IsDirty.
 */
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.TORBEVEXParameters
{
    /// <summary>
    /// One entry of the access control list: an address (the value), an optional subnet and the services it may use.
    /// It is dirty when any of these differs from the committed entry.
    /// </summary>
    public class AuthedAddressOfflineParameter : ValueParameter<string>
    {
        private bool _subnet;
        /// <summary>
        /// Starts as null, not empty, so an entry whose mask was never set differs from one whose
        /// mask was set to an empty string.
        /// </summary>
        private string _subnetMask;
        private bool _ftp;
        private bool _http;
        private bool _snmp;
        private bool _eip;

        public AuthedAddressOfflineParameter(string id)
            : base(id, string.Empty)
        {
        }

        public string IpAddress
        {
            get => Value;
            // Writes through Value, so a change is reported to the model under the Value id (14),
            // not IpAddressPropertyId, and it counts as assigned for ApplyDefaultValue.
            set => Value = value;
        }

        public bool Subnet
        {
            get => _subnet;
            set => Set(ref _subnet, value, (ushort)TORBEVEXPropertyId.EnableSubnetPropertyId);
        }

        public string SubnetMask
        {
            get => _subnetMask;
            set => Set(ref _subnetMask, value, (ushort)TORBEVEXPropertyId.SubnetMaskPropertyId);
        }

        public bool Ftp
        {
            get => _ftp;
            set => Set(ref _ftp, value, (ushort)TORBEVEXPropertyId.EnableFtpPropertyId);
        }

        public bool Http
        {
            get => _http;
            set => Set(ref _http, value, (ushort)TORBEVEXPropertyId.EnableHttpPropertyId);
        }

        public bool Snmp
        {
            get => _snmp;
            set => Set(ref _snmp, value, (ushort)TORBEVEXPropertyId.EnableSnmpPropertyId);
        }

        public bool Eip
        {
            get => _eip;
            set => Set(ref _eip, value, (ushort)TORBEVEXPropertyId.EnableEipPropertyId);
        }

        protected override bool HasSameValue(ParameterCore committed)
        {
            // The committed copy is a MemberwiseClone of this object, so it has the same type and
            // the cast holds. Strings compare by content, and two null masks are equal.
            var other = (AuthedAddressOfflineParameter)committed;
            return IpAddress == other.IpAddress && Subnet == other.Subnet && SubnetMask == other.SubnetMask
                && Ftp == other.Ftp && Http == other.Http && Snmp == other.Snmp && Eip == other.Eip;
        }

        protected override object GetPropertyValue(ushort propertyId)
        {
            switch ((TORBEVEXPropertyId)propertyId)
            {
                case TORBEVEXPropertyId.IpAddressPropertyId:
                    return IpAddress;
                case TORBEVEXPropertyId.EnableSubnetPropertyId:
                    return Subnet;
                case TORBEVEXPropertyId.SubnetMaskPropertyId:
                    return SubnetMask;
                case TORBEVEXPropertyId.EnableFtpPropertyId:
                    return Ftp;
                case TORBEVEXPropertyId.EnableHttpPropertyId:
                    return Http;
                case TORBEVEXPropertyId.EnableSnmpPropertyId:
                    return Snmp;
                case TORBEVEXPropertyId.EnableEipPropertyId:
                    return Eip;
                default:
                    // Value (14), DefaultValue (15), Enable (2) and ReadOnly (1) are served
                    // further down; an id that no level knows ends in an
                    // ArgumentOutOfRangeException.
                    return base.GetPropertyValue(propertyId);
            }
        }

        protected override void SetPropertyValue(ushort propertyId, object value)
        {
            // ConvertTo uses the invariant culture. A bool or string passes unchanged, and a
            // string such as "True" is parsed for a flag. Null gives a null string but cannot
            // become a bool.
            switch ((TORBEVEXPropertyId)propertyId)
            {
                case TORBEVEXPropertyId.IpAddressPropertyId:
                    IpAddress = ConvertTo<string>(value);
                    break;
                case TORBEVEXPropertyId.EnableSubnetPropertyId:
                    Subnet = ConvertTo<bool>(value);
                    break;
                case TORBEVEXPropertyId.SubnetMaskPropertyId:
                    SubnetMask = ConvertTo<string>(value);
                    break;
                case TORBEVEXPropertyId.EnableFtpPropertyId:
                    Ftp = ConvertTo<bool>(value);
                    break;
                case TORBEVEXPropertyId.EnableHttpPropertyId:
                    Http = ConvertTo<bool>(value);
                    break;
                case TORBEVEXPropertyId.EnableSnmpPropertyId:
                    Snmp = ConvertTo<bool>(value);
                    break;
                case TORBEVEXPropertyId.EnableEipPropertyId:
                    Eip = ConvertTo<bool>(value);
                    break;
                default:
                    base.SetPropertyValue(propertyId, value);
                    break;
            }
        }
    }
}
