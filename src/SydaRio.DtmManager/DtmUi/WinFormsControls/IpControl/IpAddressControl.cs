/*
 * Builds an IPv4 editor from four borderless, centred text boxes separated by three dot labels
 * inside one bordered control, laid out by OnLayout. Key handlers filter input and move focus
 * between octets, the TextChanged handler clamps each octet and advances after three digits, and
 * every octet change surfaces as the control's own TextChanged. Text joins and splits the octets
 * on dots, and IpAddress parses or formats through that Text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl
{
    /// <summary>
    /// An IPv4 address editor of four octet boxes. Digits only, at most 255; '.' or a third digit moves to the
    /// next octet; Left/Right at an octet's edge, Up/Down, Home and End move between octets. Text is the dotted
    /// address (empty when all octets are empty); each octet keeps its own undo.
    /// </summary>
    public class IpAddressControl : UserControl
    {
        private const int DotWidth = 8;
        private readonly TextBox[] _octets = new TextBox[4];
        private readonly Label[] _dots = new Label[3];
        /// <summary>
        /// True while the Text setter fills the octets, so the per-octet clamping, advancing and
        /// change events are skipped.
        /// </summary>
        private bool _settingText;

        public IpAddressControl()
        {
            SuspendLayout();
            BorderStyle = BorderStyle.Fixed3D;
            BackColor = SystemColors.Window;
            for (int i = 0; i < _octets.Length; i++)
            {
                TextBox octet = new TextBox { BorderStyle = BorderStyle.None, TextAlign = HorizontalAlignment.Center, MaxLength = 3 };
                octet.KeyDown += HandleOctetKeyDown;
                octet.KeyPress += HandleOctetKeyPress;
                octet.TextChanged += HandleOctetTextChanged;
                _octets[i] = octet;
                Controls.Add(octet);
                if (i < _dots.Length)
                {
                    _dots[i] = new Label { Text = ".", TextAlign = ContentAlignment.BottomCenter };
                    Controls.Add(_dots[i]);
                }
            }

            Size = new Size(150, 20);
            ResumeLayout();
        }

        /// <summary>
        /// The address shown; null when the text is not an address. Setting it shows its dotted form.
        /// </summary>
        public IPAddress IpAddress
        {
            // Returns null whenever TryParse rejects the joined text, including the empty text of
            // an all-empty control.
            get { return IPAddress.TryParse(Text, out IPAddress address) ? address : null; }
            set { Text = value?.ToString() ?? string.Empty; }
        }

        [Browsable(true)]
        public override string Text
        {
            // Only an all-empty control gives an empty string; octets 10, empty, 0 and 1 give
            // "10..0.1".
            get { return _octets.All(o => o.Text.Length == 0) ? string.Empty : string.Join(".", _octets.Select(o => o.Text)); }
            set
            {
                // Parts past the fourth are ignored and missing ones clear their octet: "10.1"
                // fills 10, 1, empty, empty.
                string[] parts = (value ?? string.Empty).Split('.');
                _settingText = true;
                for (int i = 0; i < _octets.Length; i++)
                {
                    _octets[i].Text = i < parts.Length ? parts[i] : string.Empty;
                }

                _settingText = false;
                OnTextChanged(EventArgs.Empty);
            }
        }

        public void ClearUndo()
        {
            foreach (TextBox octet in _octets)
            {
                octet.ClearUndo();
            }
        }

        /// <summary>
        /// Focuses the first octet and selects its text.
        /// </summary>
        protected void TakeFocus()
        {
            SelectOctet(0, true);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // A client width of 146 gives (146 - 3 * 8) / 4 = 30-pixel octets at 0, 38, 76 and
            // 114, each followed by its dot.
            int width = Math.Max(1, (ClientSize.Width - (_dots.Length * DotWidth)) / _octets.Length);
            int top = Math.Max(0, (ClientSize.Height - _octets[0].PreferredHeight) / 2);
            for (int i = 0; i < _octets.Length; i++)
            {
                int left = i * (width + DotWidth);
                _octets[i].SetBounds(left, top, width, _octets[i].PreferredHeight);
                // The last octet has no dot after it, so ElementAtOrDefault gives null and nothing
                // is placed.
                _dots.ElementAtOrDefault(i)?.SetBounds(left + width, 0, DotWidth, ClientSize.Height);
            }
        }

        private void SelectOctet(int index, bool atStart)
        {
            // The index is clamped to 0..3, so Up on the first octet or Down on the last selects
            // the same octet again.
            TextBox octet = _octets[Math.Max(0, Math.Min(_octets.Length - 1, index))];
            octet.Focus();
            octet.Select(atStart ? 0 : octet.Text.Length, 0);
        }

        private void HandleOctetKeyDown(object sender, KeyEventArgs e)
        {
            TextBox octet = (TextBox)sender;
            int index = Array.IndexOf(_octets, octet);
            bool atStart = octet.SelectionStart == 0 && octet.SelectionLength == 0;
            bool atEnd = octet.SelectionStart == octet.Text.Length && octet.SelectionLength == 0;
            switch (e.KeyCode)
            {
                // Left and Right move only at an edge with no selection and a neighbour to go to;
                // otherwise they fall to default and the box moves its caret.
                case Keys.Left when atStart && index > 0:
                case Keys.Up:
                    SelectOctet(index - 1, false);
                    break;
                case Keys.Right when atEnd && index < _octets.Length - 1:
                case Keys.Down:
                    SelectOctet(index + 1, true);
                    break;
                case Keys.Home:
                    SelectOctet(0, true);
                    break;
                case Keys.End:
                    SelectOctet(_octets.Length - 1, false);
                    break;
                default:
                    return;
            }

            e.Handled = true;
        }

        private void HandleOctetKeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox octet = (TextBox)sender;
            if (e.KeyChar == '.')
            {
                // A dot advances only from a non-empty octet with nothing selected, and is never
                // typed itself.
                if (octet.Text.Length > 0 && octet.SelectionLength == 0)
                {
                    SelectOctet(Array.IndexOf(_octets, octet) + 1, true);
                }

                e.Handled = true;
            }
            else
            {
                // Control characters such as Backspace still pass, so deleting works.
                e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            }
        }

        private void HandleOctetTextChanged(object sender, EventArgs e)
        {
            if (_settingText)
            {
                return;
            }

            TextBox octet = (TextBox)sender;
            // Typing 256 becomes 255; that assignment raises this handler again, which does the
            // rest, so this call stops.
            if (int.TryParse(octet.Text, out int value) && value > 255)
            {
                octet.Text = "255";
                return;
            }

            int index = Array.IndexOf(_octets, octet);
            // Advances only after a third digit typed at the end of a focused octet, not on edits
            // in the middle or while the octet lacks focus.
            if (octet.Text.Length == 3 && octet.SelectionStart == 3 && index < _octets.Length - 1 && octet.Focused)
            {
                SelectOctet(index + 1, true);
            }

            OnTextChanged(EventArgs.Empty);
        }
    }
}
