// Stand-in for Microsoft's COM string helper _bstr_t (comutil.h), which the native side of the DTM uses: one pointer to
// a shared, reference-counted block holding the BSTR. Only what the DTM calls: construction from a string, length(),
// the conversion to the wide character pointer, and the destructor's release (Dispose).
using System;
using System.Runtime.InteropServices;

public unsafe struct _bstr_t : IDisposable
{
    private Data_t* _data;

    /// <summary>
    /// Makes a new block holding a BSTR copy of the text, with one reference; null gives an empty holder.
    /// </summary>
    public _bstr_t(string text)
    {
        _data = null;
        if (text != null)
        {
            _data = (Data_t*)Marshal.AllocHGlobal(sizeof(Data_t));
            _data->Wstr = (char*)Marshal.StringToBSTR(text);
            _data->Str = null;
            _data->RefCount = 1;
        }
    }

    /// <summary>
    /// The number of characters of the BSTR (read from its length prefix); 0 for an empty holder.
    /// </summary>
    public uint length()
    {
        return _data == null || _data->Wstr == null ? 0 : (uint)(((int*)_data->Wstr)[-1] / sizeof(char));
    }

    public static explicit operator char*(_bstr_t text)
    {
        return text._data == null ? null : text._data->Wstr;
    }

    /// <summary>
    /// Drops this holder's reference; the last one frees the BSTR and the block.
    /// </summary>
    public void Dispose()
    {
        if (_data != null && --_data->RefCount == 0)
        {
            Marshal.FreeBSTR((IntPtr)_data->Wstr);
            Marshal.FreeHGlobal((IntPtr)_data);
        }
        _data = null;
    }

    /// <summary>
    /// The shared block: the BSTR, a narrow copy made on demand (never made here), the reference count.
    /// </summary>
    public struct Data_t
    {
        public char* Wstr;
        public sbyte* Str;
        public int RefCount;
    }
}
