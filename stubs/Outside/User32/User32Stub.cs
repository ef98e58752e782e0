// Stand-in for user32.dll's GetFocus on Linux: the managed side of libuser32.so (stubs/user32/user32.c).
// The host registers how the focused WinForms control is found; product code's [DllImport("user32.dll")] GetFocus
// (mapped to libuser32.so by TORBEVEX.dll.config) then answers that control's handle.
using System;
using System.Runtime.InteropServices;

namespace Outside.User32
{
    /// <summary>Registers the host's answer to user32!GetFocus with the native stand-in.</summary>
    public static class User32Stub
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr GetFocusCallback();

        // Kept here so the collector doesn't take the delegate while native code holds its pointer.
        private static GetFocusCallback _callback;

        [DllImport("libuser32.so", EntryPoint = "SetGetFocusCallback", CallingConvention = CallingConvention.Cdecl)]
        private static extern void NativeSetGetFocusCallback(GetFocusCallback callback);

        /// <summary>
        /// Makes GetFocus answer <paramref name="focusedHandle"/>'s result (the handle of the focused control,
        /// IntPtr.Zero for none); null unregisters, and GetFocus then answers IntPtr.Zero.
        /// </summary>
        public static void SetGetFocusCallback(Func<IntPtr> focusedHandle)
        {
            GetFocusCallback callback = focusedHandle == null ? null : new GetFocusCallback(focusedHandle);
            NativeSetGetFocusCallback(callback);
            _callback = callback;
        }
    }
}
