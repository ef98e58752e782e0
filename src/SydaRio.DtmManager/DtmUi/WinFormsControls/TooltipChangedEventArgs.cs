using System;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The control whose tooltip changed and the new tooltip text.
    /// </summary>
    public class TooltipChangedEventArgs : EventArgs
    {
        public TooltipChangedEventArgs(Control targetControl, string caption)
        {
            TargetControl = targetControl;
            Caption = caption;
        }

        public Control TargetControl { get; }

        public string Caption { get; }
    }
}
