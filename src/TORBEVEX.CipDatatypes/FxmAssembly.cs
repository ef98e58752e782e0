using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TORBEVEX.CipDatatypes
{
    /// <summary>
    /// One EtherNet/IP IO assembly (a CIP assembly instance): its ordered members and the devices whose data it carries.
    /// Assemblies order by instance id; equality ignores the signature, which is assigned after the comparison.
    /// </summary>
    public class FxmAssembly : IComparable<FxmAssembly>
    {
        public ushort InstanceId { get; set; }

        public bool IsInputAssembly { get; set; }

        public List<FxmAssemblyMember> Members { get; set; } = new List<FxmAssemblyMember>();

        public List<string> DeviceIds { get; set; } = new List<string>();

        /// <summary>
        /// Device id → identifier of the member that holds the device's health bit; not persisted.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> DeviceHealthInfo { get; } = new Dictionary<string, string>();

        public byte DataCrossingFirstDeviceId { get; set; }

        public uint DeviceHealthCount { get; set; }

        public bool HasStatusFxm { get; set; }

        public bool HasDeviceData { get; set; }

        public bool HasCommandFxm { get; set; }

        public ushort Signature { get; set; }

        public string CorrespondingChannelId { get; set; }

        /// <summary>
        /// The end of the layout in bits; bit members overlay the byte of their container and do not extend it.
        /// </summary>
        [XmlIgnore]
        public uint DataBitSize
        {
            get { return Members.Where(m => !m.IsBitVariable).Select(m => m.Position + m.Size).DefaultIfEmpty(0u).Max(); }
        }

        public int CompareTo(FxmAssembly other)
        {
            return other == null ? 1 : InstanceId.CompareTo(other.InstanceId);
        }

        public override bool Equals(object obj)
        {
            return obj is FxmAssembly other && InstanceId == other.InstanceId && IsInputAssembly == other.IsInputAssembly
                && DataCrossingFirstDeviceId == other.DataCrossingFirstDeviceId && DeviceHealthCount == other.DeviceHealthCount
                && HasStatusFxm == other.HasStatusFxm && HasDeviceData == other.HasDeviceData && HasCommandFxm == other.HasCommandFxm
                && DeviceIds.SequenceEqual(other.DeviceIds) && Members.SequenceEqual(other.Members);
        }

        public override int GetHashCode()
        {
            return InstanceId;
        }
    }
}
