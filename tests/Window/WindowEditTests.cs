/*
 * Changes fields in the open window through the WindowTest helpers and checks each edit against
 * the DTM's view data, the control view models and the action buttons. The first test walks
 * several tabs and then enters an out-of-range value. The second applies, cancels and reopens the
 * window to check what is committed, what is discarded and what is saved on close.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuavoLix.Controls.SeBitEnumerated;
using QuavoLix.Controls.SeComboBox;
using QuavoLix.Controls.SeNumericUpDown;
using QuavoLix.Controls.SeText;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;
using TORBEVEX.Interop.Interfaces;
using Xunit;

namespace Tests.Window
{
    public class WindowEditTests : WindowTest
    {
        [Fact]
        public void EditsReachTheDtmAndRefreshTheControlAndAnInvalidValueKeepsOkAndApplyDisabled()
        {
            Type(Field<TextBox>("DeviceName"), "Mx80_02_EIP");
            Type(Field<IpAddressControl>("IPAddress"), "192.168.0.20");
            // DtmValue reads the DTM's view data, so these values have already passed from the
            // control to the DTM.
            Assert.Equal(new[] { "Mx80_02_EIP", "192.168.0.20" }, new[] { DtmValue("ViewIpDhcp", "DeviceName"), DtmValue("ViewIpDhcp", "IPAddress") });
            Assert.True(ViewModelOf<SeTextControlViewModel>("DeviceName").Modified && ViewModelOf<IpAddressControlViewModel>("IPAddress").Modified);

            SelectTab(1);
            Field<ComboBox>("FallbackStrategy").SelectedIndex = 1;
            Type(Field<TextBox>("ParameterHoldUpTime"), "500");
            SelectTab(3);
            Field<CheckBox>("EnableSnmpManager").Checked = true;
            Assert.Equal(new[] { "1", "500", "1" }, new[] { DtmValue("ViewEthernetIo", "FallbackStrategy"),
                DtmValue("ViewEthernetIo", "ParameterHoldUpTime"), DtmValue("ViewSnmp", "EnableSnmpManager") });
            Assert.True(Enabled(StandardActionButtonId.Apply) && Enabled(StandardActionButtonId.Ok));

            SelectTab(1);
            // 500 was accepted, but 2000 is rejected, and the DTM keeps the last valid value.
            Type(Field<TextBox>("ParameterHoldUpTime"), "2000");

            Assert.False(ViewModelOf<SeNumericUpDownControlViewModel>("ParameterHoldUpTime").Valid);
            Assert.Equal("500", DtmValue("ViewEthernetIo", "ParameterHoldUpTime"));
            Assert.Equal(ParameterState.ChangedAndErrorsDetected, ViewModel.StatusArea.ParameterState);
            // While an invalid value is pending, neither Apply nor Ok is enabled.
            Assert.False(Enabled(StandardActionButtonId.Apply) || Enabled(StandardActionButtonId.Ok));
        }

        [Fact]
        public void ApplyCommitsCancelDiscardsAndClosingWithChangesAsksWhetherToKeepThem()
        {
            string deviceName = Field<TextBox>("DeviceName").Text;
            Type(Field<TextBox>("DeviceName"), "Applied_Name");
            Navigate("ViewDeviceIo.ViewDeviceIoSlave_2Tab");
            Type(Field<TextBox>("ParameterVariableNameViewDeviceIoSlave_2"), "Drive_A");
            Press(StandardActionButtonId.Apply);
            // Only the output after the validation message is searched, so earlier text cannot
            // satisfy the assertions.
            string applied = Output.ToString().Substring(Output.ToString().IndexOf("modification validated"));
            Assert.Contains("channel InputChannel_1: input", applied);
            Assert.Contains("modification applied (dtmId \"\"): IoVariableTagRename EthernetParametersChange", applied);
            // The audit trail records each applied change as "tag: old -> new", in the order of
            // the edits.
            Assert.Equal(new[] { $"DeviceName: {deviceName} -> Applied_Name", "ParameterVariableNameViewDeviceIoSlave_2: Drive_1 -> Drive_A" },
                Window.Host.AuditTrail);
            // Apply clears the Modified flag of the committed control.
            Assert.False(ViewModelOf<SeTextControlViewModel>("DeviceName").Modified);
            Navigate("ViewGeneral");

            Type(Field<TextBox>("DeviceName"), "Discarded_Name");
            Press(StandardActionButtonId.Cancel);
            // Cancel closes the window, and the discarded name never reaches the DTM.
            Assert.True(Window.IsDisposed);
            Assert.Equal("Applied_Name", DtmValue("ViewIpDhcp", "DeviceName"));

            // A Yes answer to the close question keeps the change, which then shows up in the
            // project file.
            Answer = ResultButton.Yes;
            var window = Open();
            Type(All<TextBox>(window).Single(b => b.Text == "Applied_Name"), "Kept_Name");
            window.Close();
            Assert.Contains("Kept_Name", File.ReadAllText(ProjectFile));
            // One question is asked for each close with pending changes: the Cancel, answered No,
            // and the final close, answered Yes.
            Assert.Equal(new[] { "##ASK_USER_CLOSE_UI_ACCEPT_CHANGES", "##ASK_USER_CLOSE_UI_ACCEPT_CHANGES" }, Questions);
        }
    }
}
