/*
 * Checks that UserDialogProxy passes a dialog call through IUserDialogStub to the host. The DTM
 * tag is put in front of the caption, and the host's integer answer comes back as a ResultButton.
 */
using NativeHost;
using TORBEVEX.Interop.Interfaces;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Interop
{
    public class ProxyTests
    {
        [Fact]
        public unsafe void ShowDialogReachesTheHostWithTheTagInTheCaption()
        {
            var host = new DialogHost();
            var proxy = new UserDialogProxy(IUserDialogStub.Create(host));
            proxy.SetDtmTag("EIP_1");

            ResultButton result = proxy.ShowDialog(IconType.Question, "Asset", "Keep the changes?", DialogButton.YesNo, DefaultButton.Button2);

            Assert.Equal(ResultButton.No, result);
            // The caption arrives as "EIP_1 - Asset", the tag and title joined by " - ", and the
            // other arguments arrive unchanged.
            Assert.Equal("Question EIP_1 - Asset Keep the changes? YesNo Button2", host.Shown);
        }

        private class DialogHost : IUserDialogHost
        {
            public string Shown;

            public int ShowDialog(int icon, string title, string message, int buttons, int defaultButton)
            {
                // The host receives plain integers. Casting them back to the enums prints their
                // names, and the fixed No answer tests the return path.
                Shown = string.Join(" ", (IconType)icon, title, message, (DialogButton)buttons, (DefaultButton)defaultButton);
                return (int)ResultButton.No;
            }
        }
    }
}
