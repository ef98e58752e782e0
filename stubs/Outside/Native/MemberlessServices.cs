// Stand-ins for the native DTM's services whose 004 proxies call nothing (C++, not in the first commit): synchronous
// CIP access, the engineering frame's event log and its second IO naming interface, and the device model access.
// Declared so that pointers to them compile.
public struct ICIPAccessSynchronStub
{
}

public struct IUnityProEventLogger
{
}

public struct ICetControlFrameIONaming2Handler
{
}

public struct IDeviceModelAccess
{
}
