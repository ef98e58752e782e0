/*
 * Static helpers that reach into native objects through raw pointers and fixed byte offsets.
 * Setters write a pointer as a 32-bit value into a field of a handler object. Getters return the
 * address of an interface or adapter embedded in a device-model handler. A group of routines keeps
 * the reference count of _bstr_t string data: InterlockedIncrement and InterlockedDecrement work
 * on the count at offset 8 of Data_t, and at zero the buffers and the block are freed. Other
 * helpers register assembly resolvers by file name for the handlers that need them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    // Forward declarations
    [DllImport("msvcrt.dll", EntryPoint="??3@YAXPAX@Z", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurityAttribute]
    unsafe public static extern void delete(void* p);
    [DllImport("kernel32.dll", EntryPoint="InterlockedDecrement", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurityAttribute]
    unsafe public static extern Int32 InterlockedDecrement(Int32* addend);
    [DllImport("oleaut32.dll", EntryPoint="SysFreeString", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurityAttribute]
    unsafe public static extern void SysFreeString(Char* bstr);
    [DllImport("kernel32.dll", EntryPoint="InterlockedIncrement", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurityAttribute]
    unsafe public static extern Int32 InterlockedIncrement(Int32* addend);

    // Managed Definitions
    unsafe internal static void SetConfigurationModelInteropHandler(CConfigurationModelPersistenceAdapter* __this, CConfigurationModelInteropHandler* configurationModelInteropHandler) {
        *(int*)((byte*)__this + 4) = *(int*) &configurationModelInteropHandler;
    }

    /// <summary>
    /// Frees the two buffers a Data_t owns: the BSTR at offset 0 through SysFreeString and the
    /// block at offset 4 through delete. A zero in either slot is skipped, so a block with only one
    /// of the two allocated is handled.
    /// </summary>
    unsafe internal static void ReleaseDataTBstr(_bstr_t.Data_t* s) {
        if (*(int*) s != 0)
            SysFreeString((Char*)*(int*) s);
        if (*(int*)((byte*)s + 4) != 0)
            delete((void*)*(int*)((byte*)s + 4));
    }

    /// <summary>
    /// Destructor body for Data_t: it releases the buffers only and leaves the block's own memory
    /// in place.
    /// </summary>
    unsafe internal static void DestroyBstrData(_bstr_t.Data_t* __this) {
        ReleaseDataTBstr(__this);
    }

    /// <summary>
    /// Bit 0 of flags decides whether the Data_t memory is freed too. With flags 1, as
    /// ReleaseBstrReference passes, the block is deleted after its buffers. With flags 0 only the
    /// buffers go. The pointer is returned unchanged either way.
    /// </summary>
    unsafe internal static void* DeleteBstrData(_bstr_t.Data_t* __this, UInt32 flags) {
        DestroyBstrData(__this);
        if ((flags & 1) != 0)
            delete(__this);
        return __this;
    }

    /// <summary>
    /// Atomically lowers the count at offset 8 and destroys the block when the result is 0,
    /// returning the new count. Example: count 2 becomes 1 and the data stays; a second release
    /// gives 0, which frees both buffers and then the block.
    /// </summary>
    unsafe internal static UInt32 ReleaseBstrReference(_bstr_t.Data_t* s) {
        UInt32 remaining = (UInt32)InterlockedDecrement((int*)((byte*)s + 8));
        if (remaining == 0 && s != null)
            DeleteBstrData(s, 1);
        return remaining;
    }

    /// <summary>
    /// The Data_t pointer sits at offset 0 of _bstr_t. Clearing it after the release keeps a later
    /// release or assignment from decrementing the same block twice. An empty holder is left alone.
    /// </summary>
    unsafe internal static void ReleaseBstrHolder(_bstr_t* __this) {
        if (*(int*) __this != 0) {
            ReleaseBstrReference((_bstr_t.Data_t*)*(int*) __this);
            *(int*) __this = 0;
        }
    }

    /// <summary>
    /// Raises the count at offset 8, then returns the value read back from that field.
    /// </summary>
    unsafe internal static UInt32 AddBstrReference(_bstr_t.Data_t* __this) {
        InterlockedIncrement((int*)((byte*)__this + 8));
        return (UInt32)(*(int*)((byte*)__this + 8));
    }

    unsafe internal static void AddBstrHolderReference(_bstr_t* __this) {
        if (*(int*) __this != 0)
            AddBstrReference((_bstr_t.Data_t*)*(int*) __this);
    }

    /// <summary>
    /// Makes __this share s2's data: the old reference is released, then the pointer is copied and
    /// its count raised. The self-check matters: assigning a holder to itself with count 1 would
    /// otherwise free the data before it is copied back. Example: A holds data with count 1 and B
    /// data with count 2; AssignBstr(A, B) frees A's old data and leaves B's at 3.
    /// </summary>
    unsafe internal static _bstr_t* AssignBstr(_bstr_t* __this, _bstr_t* s2) {
        if (__this != s2) {
            ReleaseBstrHolder(__this);
            *(int*) __this = *(int*) s2;
            AddBstrHolderReference(__this);
        }
        return __this;
    }

    unsafe internal static void SetAuditTrailHandler(CAuditTrailInteropHandler* __this, void* pAuditTrailHandler) {
        *(int*)((byte*)__this + 4) = *(int*) &pAuditTrailHandler;
    }

    unsafe internal static void SetCommunicationController(CCommunicationInteropHandler* __this, void* pCommunicationController) {
        *(int*)((byte*)__this + 4) = *(int*) &pCommunicationController;
    }

    /// <summary>
    /// This overload writes offset 8, while the CUnityInteropHandler overload writes offset 4.
    /// </summary>
    unsafe internal static void SetConfigurationController(CConfigurationModelInteropHandler* __this, void* pConfigurationController) {
        *(int*)((byte*)__this + 8) = *(int*) &pConfigurationController;
    }

    /// <summary>
    /// Each getter returns an address inside the handler rather than reading a stored pointer, so
    /// the result is usable only while the handler exists. The offsets are 72, 84, 96, 104, 112,
    /// 120 and 128.
    /// </summary>
    unsafe internal static IConfigurationModel* GetConfigurationModelInterface(CDeviceModelInteropHandler* __this) {
        return (IConfigurationModel*)((byte*)__this + 72);
    }

    unsafe internal static IDiagnosisModel* GetDiagnosisModelInterface(CDeviceModelInteropHandler* __this) {
        return (IDiagnosisModel*)((byte*)__this + 84);
    }

    unsafe internal static ICommunication* GetCommunicationInterface(CDeviceModelInteropHandler* __this) {
        return (ICommunication*)((byte*)__this + 96);
    }

    unsafe internal static ICetIntegration* GetCetIntegrationInterface(CDeviceModelInteropHandler* __this) {
        return (ICetIntegration*)((byte*)__this + 104);
    }

    unsafe internal static IVariableEditor* GetVariableEditorInterface(CDeviceModelInteropHandler* __this) {
        return (IVariableEditor*)((byte*)__this + 112);
    }

    unsafe internal static IAuditTrailIntegration* GetAuditTrailInterface(CDeviceModelInteropHandler* __this) {
        return (IAuditTrailIntegration*)((byte*)__this + 120);
    }

    unsafe internal static CConfigurationModelPersistenceAdapter* GetPersistenceAdapter(CDeviceModelInteropHandler* __this) {
        return (CConfigurationModelPersistenceAdapter*)((byte*)__this + 128);
    }

    /// <summary>
    /// Registers a resolver for each of thirteen assembly file names this handler depends on.
    /// </summary>
    unsafe internal static void RegisterInteropAssemblyResolvers(CDeviceModelInteropHandler* __this) {
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("Fdt.Datatypes.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("Fdt.Exceptions.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("Fdt.Interfaces.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("Fdt.Datatypes.Cip.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("Fdt.Datatypes.Cip.EthernetIP.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("Zallanex.CIPLibrary.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.Exceptions.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.Interop.Interfaces.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.CipCommunication.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.DiagnosisModel.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.ConfigurationController.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.CipDatatypes.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.UtilityLib.dll");
    }

    /// <summary>
    /// The config path goes through AssignBstr into the _bstr_t at offset 136, so the handler
    /// shares the caller's string data and raises its count instead of copying text. The three
    /// service pointers then go to offsets 4, 8 and 40.
    /// </summary>
    unsafe internal static void InitializeDeviceModelPaths(CDeviceModelInteropHandler* __this, _bstr_t* dtmConfigFilePath, CLanguageSupport* pLanguageSupport, CLogger* pLogger, IDtmInfoService* pDtmInfoService) {
        AssignBstr((_bstr_t*)((byte*)__this + 136), dtmConfigFilePath);
        *(int*)((byte*)__this + 4) = *(int*) &pLanguageSupport;
        *(int*)((byte*)__this + 8) = *(int*) &pLogger;
        *(int*)((byte*)__this + 40) = *(int*) &pDtmInfoService;
    }

    /// <summary>
    /// The four sink pointers land at offsets 24, 32, 16 and 20; the assignments do not follow
    /// field order.
    /// </summary>
    unsafe internal static void InitializeDeviceModelSinks(CDeviceModelInteropHandler* __this, IDtmNotificationStub* pDtmNotificationStub, IUpdateUiService* pUpdateUiService, IUserDialogStub* pUserDialogStub, IAuditTrailStub* pAuditTrailStub) {
        *(int*)((byte*)__this + 24) = *(int*) &pDtmNotificationStub;
        *(int*)((byte*)__this + 32) = *(int*) &pUpdateUiService;
        *(int*)((byte*)__this + 16) = *(int*) &pUserDialogStub;
        *(int*)((byte*)__this + 20) = *(int*) &pAuditTrailStub;
    }

    /// <summary>
    /// Together with the other Initialize routines this fills 4-byte slots between offsets 4 and
    /// 52; this one covers 28, 44 and 12.
    /// </summary>
    unsafe internal static void InitializeDeviceModelChannels(CDeviceModelInteropHandler* __this, IEtherNetIPBusInformationStub* pEipBusInformation, IChannelAdministrationStub* pChannelAdministration, ICIPAccessSynchronStub* pCipAccessSynchron) {
        *(int*)((byte*)__this + 28) = *(int*) &pEipBusInformation;
        *(int*)((byte*)__this + 44) = *(int*) &pChannelAdministration;
        *(int*)((byte*)__this + 12) = *(int*) &pCipAccessSynchron;
    }

    /// <summary>
    /// Stores the logger, naming handler and frame modification pointers at offsets 36, 48 and 52.
    /// </summary>
    unsafe internal static void InitializeDeviceModelControls(CDeviceModelInteropHandler* __this, IUnityProEventLogger* pUnityLogger, ICetControlFrameIONamingHandler* pCetControlFrameIONamingHandler, IFrameModification* pFrameModification) {
        *(int*)((byte*)__this + 36) = *(int*) &pUnityLogger;
        *(int*)((byte*)__this + 48) = *(int*) &pCetControlFrameIONamingHandler;
        *(int*)((byte*)__this + 52) = *(int*) &pFrameModification;
    }

    /// <summary>
    /// The controller is stored before InitRuntimeLicense is called, so that call runs with the
    /// field already set.
    /// </summary>
    unsafe internal static void SetDiagnosisController(CDiagnosisModelInteropHandler* __this, void* pDiagnosisController) {
        *(int*)((byte*)__this + 4) = *(int*) &pDiagnosisController;
        InitRuntimeLicense(__this);
    }

    unsafe internal static void SetConfigurationController(CUnityInteropHandler* __this, void* pConfigurationController) {
        *(int*)((byte*)__this + 4) = *(int*) &pConfigurationController;
    }

    unsafe internal static void SetConfigurationModelController(CVariableEditorInteropHandler* __this, void* pConfigurationModelController) {
        *(int*)((byte*)__this + 4) = *(int*) &pConfigurationModelController;
    }

    /// <summary>
    /// Registers only two resolvers; both names also appear in the device-model list above.
    /// </summary>
    unsafe internal static void RegisterDtmInfoBuilderResolvers(CDtmInfoBuilderProxy* __this) {
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.Exceptions.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.UtilityLib.dll");
    }

    unsafe internal static void RegisterDtmSettingsReaderResolvers(CDtmSettingsReaderProxy* __this) {
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.Exceptions.dll");
        TORBEVEXInterop.InteropAssemblyResolver.RegisterAssemblyResolver("TORBEVEX.UtilityLib.dll");
    }
}
