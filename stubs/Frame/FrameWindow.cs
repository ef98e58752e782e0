// Part of the stand-in for the engineering frame: the frame's window around the DTM's configuration window. It creates
// the control by its ProgId, initialises it with an FDT function call, sends the registered CET window its events once
// shown, reads its dirty state and releases it when the window closes, and saves the project when the DTM is dirty.
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using Outside.User32;
using TORBEVEX.Interop.Interfaces;
using TORBEVEXInterop;

namespace Frame
{
    public class FrameWindow : Form
    {
        /// <summary>The ProgId of the DTM's configuration window.</summary>
        public const string ControlProgId = "QuavoLix.UICtrl";

        /// <summary>The invoke id of the one window the frame opens.</summary>
        public const string InvokeId = "1";

        private const string FunctionCall = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\"><FDTFunctionCall applicationId=\"fdtConfiguration\" /></FDT>";

        private readonly Action _save;
        private bool _released;

        /// <summary>Creates the DTM's window in this Form and initialises it; <paramref name="save"/> runs when the Form has closed.</summary>
        public FrameWindow(DeviceModel dtm, FrameHost host, Action save)
        {
            _save = save;
            Dtm = dtm;
            Host = host;
            Text = "Frame - " + ControlProgId;
            ClientSize = new Size(1000, 700);
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Any(p => ((ProgIdAttribute)p).Value == ControlProgId));
            Control = (Control)Activator.CreateInstance(type);
            Control.Dock = DockStyle.Fill;
            Controls.Add(Control);
            host.CloseWindow = () => BeginInvoke(new Action(Close));
            User32Stub.SetGetFocusCallback(FocusedHandle);
            Opened = ((IDtmActiveXControl)Control).Init(InvokeId, FunctionCall, dtm);
        }

        public DeviceModel Dtm { get; }

        public FrameHost Host { get; }

        /// <summary>The DTM's window (the control created by its ProgId).</summary>
        public Control Control { get; }

        /// <summary>Whether the DTM's window accepted the Init call.</summary>
        public bool Opened { get; }

        /// <summary>A message box for the window run: shows the DTM's question and answers with the pressed button.</summary>
        public static ResultButton AskUser(string title, string message, DialogButton buttons, DefaultButton defaultButton)
        {
            if (buttons == DialogButton.OK)
            {
                MessageBox.Show(message, title, MessageBoxButtons.OK);
                return ResultButton.OK;
            }
            var answer = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                defaultButton == DefaultButton.Button1 ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
            return answer == DialogResult.Yes ? ResultButton.Yes : ResultButton.No;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Host.SendCetEvents();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_released)
            {
                Host.ReadCetDirtyState();
                _released = ((IDtmActiveXControl)Control).PrepareToRelease();
                e.Cancel = !_released;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Host.CloseWindow = null;
            User32Stub.SetGetFocusCallback(null);
            base.OnFormClosed(e);
            _save();
        }

        /// <summary>The innermost active control (Form.ActiveForm is not set under Xvfb); zero when the Form itself is.</summary>
        private IntPtr FocusedHandle()
        {
            Control focused = this;
            while (focused is ContainerControl container && container.ActiveControl != null)
            {
                focused = container.ActiveControl;
            }
            return focused == this ? IntPtr.Zero : focused.Handle;
        }
    }
}
