// Part of the stand-in for the native side of the DTM (C++, not in the first commit): the native service objects are
// blocks in unmanaged memory that keep a GCHandle of the host's managed worker (as C++/CLI's gcroot does).
using System;
using System.Runtime.InteropServices;

namespace NativeHost
{
    public static unsafe class NativeObject
    {
        /// <summary>
        /// Copies a native service object to unmanaged memory; it lives as long as the process.
        /// </summary>
        public static T* Alloc<T>(T value) where T : unmanaged
        {
            T* native = (T*)Marshal.AllocHGlobal(sizeof(T));
            *native = value;
            return native;
        }

        public static IntPtr Handle(object host)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(host));
        }

        public static T Host<T>(IntPtr handle)
        {
            return (T)GCHandle.FromIntPtr(handle).Target;
        }
    }
}
