using System.Runtime.InteropServices;

//---------------------------------------------------------------------------
#region Native C++

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct AssemblyMemberDefinition
{
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CIPSize
{
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct Target2OriginatorParameters
{
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct Originator2TargetParameters
{
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct TriggerAndTransport
{
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct CIPDeviceIdentity
{
/// <summary>
/// Explicit offsets mirror the native layout; the first four bytes are not mapped.
/// </summary>
[FieldOffset(4)]
public ushort VendorId;

[FieldOffset(6)]
public ushort DeviceType;

[FieldOffset(8)]
public ushort ProductCode;

[FieldOffset(10)]
public byte MajorRevision;

[FieldOffset(11)]
public byte MinorRevision;

/// <summary>
/// The product name is a native string wrapper at offset 16, within the 20-byte struct size.
/// </summary>
[FieldOffset(16)]
public _bstr_t ProductName;
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CetControlType
{
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CIPObjectID
{
}
#endregion
