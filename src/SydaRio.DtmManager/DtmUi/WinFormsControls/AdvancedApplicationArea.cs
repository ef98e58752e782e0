/*
 * Lays out a navigation area docked left, a splitter, and an application area filling the rest,
 * and hides or shows the navigation area together with its splitter; F1 inside goes to the help
 * provider.
 */
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The navigation tree beside the application area showing the current view; F1 inside it asks for help.
    /// </summary>
    public class AdvancedApplicationArea : UserControl
    {
        private readonly Splitter _splitter = new Splitter { Dock = DockStyle.Left };
        private bool _navigationAreaVisible = true;

        public AdvancedApplicationArea()
        {
            NavigationArea = new NavigationArea { Dock = DockStyle.Left, Width = 200 };
            ApplicationArea = new ApplicationArea { Dock = DockStyle.Fill };
            // Docking is applied from the last control added back to the first, so the navigation
            // area and splitter take their left space before the application area fills what
            // remains.
            Controls.Add(ApplicationArea);
            Controls.Add(_splitter);
            Controls.Add(NavigationArea);
        }

        public NavigationArea NavigationArea { get; }

        public ApplicationArea ApplicationArea { get; }

        public bool NavigationAreaVisible
        {
            get { return _navigationAreaVisible; }
            set
            {
                _navigationAreaVisible = value;
                NavigationArea.Visible = value;
                _splitter.Visible = value;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 is consumed only when the help request succeeds; otherwise base processing
            // continues.
            return (keyData == Keys.F1 && UiManager.RequestHelp(this)) || base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
