using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.TORBEVEXParameters
{
    /// <summary>
    /// A string parameter exchanged with the engineering suite (CET) through the single entry point, with the
    /// suite's lock flag.
    /// </summary>
    public class CetControlOfflineParameter : ValueParameter<string>
    {
        public const string GROUP_ID_ETHERNET_PARAMETERS = "EthernetParameters";
        public const string GROUP_ID_ETHERNET_SERVICES = "EthernetServices";

        /// <summary>The build type of an incremental build (0 is a full build).</summary>
        public const sbyte INCREMENTAL_BUILD = 1;

        public CetControlOfflineParameter(string id)
            : base(id, string.Empty)
        {
        }

        public bool LockedForChange { get; set; }
    }
}
