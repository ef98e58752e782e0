// Stand-in for the native DTM's message box service (C++ IUserDialogStub, not in the first commit): the host's managed
// worker shows the message and answers with the pressed button.
using System;
using NativeHost;

public unsafe struct IUserDialogStub
{
    private IntPtr _host;

    public static IUserDialogStub* Create(IUserDialogHost host) =>
        NativeObject.Alloc(new IUserDialogStub { _host = NativeObject.Handle(host) });

    public int ShowDialog(int icon, _bstr_t title, _bstr_t message, int buttons, int defaultButton)
    {
        return NativeObject.Host<IUserDialogHost>(_host).ShowDialog(icon, new string((char*)title), new string((char*)message),
            buttons, defaultButton);
    }
}

namespace NativeHost
{
    /// <summary>
    /// The host's worker behind IUserDialogStub; icon, buttons, default button and the answer are the values of the
    /// product's IconType, DialogButton, DefaultButton and ResultButton.
    /// </summary>
    public interface IUserDialogHost
    {
        int ShowDialog(int icon, string title, string message, int buttons, int defaultButton);
    }
}
