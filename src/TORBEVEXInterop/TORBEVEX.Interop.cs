using System;
using System.Runtime.InteropServices;

//---------------------------------------------------------------------------
#region Native C++

//---------------------------------------------------------------------------
/// <summary>
/// With 8-byte string holders (64-bit) the struct takes 32 bytes; Size is only a minimum.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct AssemblyMemberDefinition : IDisposable
{
    public _bstr_t Identifier;
    public _bstr_t Tag;
    public int DataType;
    public uint BitLength;
    public _bstr_t Comment;

    public void Dispose()
    {
        Identifier.Dispose();
        Tag.Dispose();
        Comment.Dispose();
    }
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CIPSize : IDisposable
{
    public int Mode;
    public uint Constant;
    public _bstr_t ParameterReference;

    public void Dispose()
    {
        ParameterReference.Dispose();
    }
}

//---------------------------------------------------------------------------
/// <summary>
/// Same layout as Originator2TargetParameters.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct Target2OriginatorParameters : IDisposable
{
    public bool FixedSizeSupported;
    public bool VariableSizeSupported;
    public int RealTimeTransferFormat;
    public int ConnectionTypes;
    public int ConnectionPriorities;
    public uint Rpi;
    public CIPSize Size;
    public CIPFormat Format;

    public void Dispose()
    {
        Size.Dispose();
        Format.Dispose();
    }
}

//---------------------------------------------------------------------------
/// <summary>
/// With the embedded size and format and 8-byte string holders (64-bit) the struct takes 56 bytes; Size is only a
/// minimum.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct Originator2TargetParameters : IDisposable
{
    public bool FixedSizeSupported;
    public bool VariableSizeSupported;
    public int RealTimeTransferFormat;
    public int ConnectionTypes;
    public int ConnectionPriorities;
    public uint Rpi;
    public CIPSize Size;
    public CIPFormat Format;

    public void Dispose()
    {
        Size.Dispose();
        Format.Dispose();
    }
}

//---------------------------------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct TriggerAndTransport
{
    public byte TransportClasses;
    public byte ProductionTrigger;
    public bool IsServer;
    public byte ApplicationType;
}

//---------------------------------------------------------------------------
/// <summary>
/// With the 8-byte string holder at offset 16 (64-bit) the struct takes 24 bytes; Size is only a minimum.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct CIPDeviceIdentity : IDisposable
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

public void Dispose()
{
    ProductName.Dispose();
}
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

//---------------------------------------------------------------------------
/// <summary>
/// The mode (a FxmCipFormatMode value) at offset 4 and the identifier text at offset 8, as the converters read them;
/// 16 bytes with the 8-byte string holder (12 in the 32-bit native struct).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct CIPFormat : IDisposable
{
    [FieldOffset(4)]
    public int Mode;

    [FieldOffset(8)]
    public _bstr_t IdReference;

    public void Dispose()
    {
        IdReference.Dispose();
    }
}

//---------------------------------------------------------------------------
/// <summary>
/// Same values as Fdt.Dtm.Network.Cip.CipNetworkType.
/// </summary>
public enum CIPNetworkType
{
    EtherNetIP,
    DeviceNet,
    ControlNet
}

//---------------------------------------------------------------------------
/// <summary>
/// Four string holders at 4-byte steps (32-bit native layout): error, DTM system GUI label, error code, descriptor.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CommunicationErrorInfo
{
}

//---------------------------------------------------------------------------
// The native DTM's handler blocks and the interfaces they implement, in their 32-bit sizes;
// only Module1's offset writers touch them.
[StructLayout(LayoutKind.Sequential, Size = 140)]
internal struct CDeviceModelInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CConfigurationModelInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CDiagnosisModelInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CCommunicationInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CUnityInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CVariableEditorInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CAuditTrailInteropHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CConfigurationModelPersistenceAdapter
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IConfigurationModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDiagnosisModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ICommunication
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ICetIntegration
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IVariableEditor
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IAuditTrailIntegration
{
}

internal struct CDtmInfoBuilderProxy
{
}

internal struct CDtmSettingsReaderProxy
{
}
#endregion
