/*
 * Each member is a position and size in an assembly layout, linked to a definition. The
 * five-argument constructor makes a device data member; the other constructors leave IsDeviceData
 * false. Equality compares every field, while the hash uses only position and size, so equal
 * members always hash alike.
 */
namespace TORBEVEX.CipDatatypes
{
    /// <summary>
    /// A member placed in an assembly at a bit position; device data members name the slave device they belong to.
    /// </summary>
    public class FxmAssemblyMember
    {
        public FxmAssemblyMember()
        {
        }

        public FxmAssemblyMember(uint position, uint size, FxmAssemblyMemberDefinition definition)
        {
            Position = position;
            Size = size;
            Definition = definition;
        }

        public FxmAssemblyMember(uint position, uint size, FxmAssemblyMemberDefinition definition, bool isBitVariable, string deviceId)
            : this(position, size, definition)
        {
            IsBitVariable = isBitVariable;
            DeviceId = deviceId;
            // Only this constructor sets the flag, so a member built with three arguments counts
            // as non-device data.
            IsDeviceData = true;
        }

        public uint Position { get; set; }

        public uint Size { get; set; }

        public FxmAssemblyMemberDefinition Definition { get; set; }

        /// <summary>
        /// FxmAssembly.DataBitSize skips members with this flag when it finds the end of the
        /// layout.
        /// </summary>
        public bool IsBitVariable { get; set; }

        public bool IsDeviceData { get; set; }

        public string DeviceId { get; set; }

        public override bool Equals(object obj)
        {
            // The static Equals matches two null definitions and otherwise uses
            // FxmAssemblyMemberDefinition.Equals.
            return obj is FxmAssemblyMember other && Position == other.Position && Size == other.Size
                && IsBitVariable == other.IsBitVariable && IsDeviceData == other.IsDeviceData && DeviceId == other.DeviceId
                && Equals(Definition, other.Definition);
        }

        public override int GetHashCode()
        {
            // Shifting Size keeps swapped values apart: position 8 with size 16 gives 8 ^ 1048576
            // = 1048584, and position 16 with size 8 gives 16 ^ 524288 = 524304.
            return (int)Position ^ ((int)Size << 16);
        }
    }
}
