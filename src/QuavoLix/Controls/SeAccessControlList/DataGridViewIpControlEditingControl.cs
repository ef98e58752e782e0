using System;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;

namespace QuavoLix.Controls.SeAccessControlList
{
    /// <summary>
    /// Defines an editor suitable for editing Ip values within a DataGridView.
    /// This is specialized to edit Ip values.
    /// </summary>
    public class DataGridViewIpControlEditingControl : IpAddressControl, IDataGridViewEditingControl
    {
        #region Public methods

        /// <summary>
        /// Creates a new instance of the <see cref="DataGridViewIpControlEditingControl"/> class.
        /// </summary>
        public DataGridViewIpControlEditingControl()
        {
            // The editing control is not a tab stop, so Tab is left to the grid.
            TabStop = false;
        }

        /// <summary>
        /// Applies the DataGridViewCellStyle to the editing control.
        /// </summary>
        /// <param name="dataGridViewCellStyle">A DataGridViewCellStyle that represents the style to apply to the editing control.</param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font is taken from the cell style; colours and alignment stay as the IP
            // control sets them.
            Font = dataGridViewCellStyle.Font;
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key that the editing control
        /// should process or a special key that the DataGridView should process.
        /// </summary>
        /// <param name="keyData">A Keys that represents the key that was pressed.</param>
        /// <param name="dataGridViewWantsInputKey">True when the DataGridView wants to process the Keys; otherwise, false.</param>
        /// <returns>true if the specified key is a regular input key that should be handled by the editing control; otherwise, false.</returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Modifier bits are masked off, so Shift+Left is also kept by the editor.
            switch (keyData & Keys.KeyCode)
            {
                // The caret-movement keys stay inside the IP control for moving between octets;
                // every other key, including Tab and Enter, goes to the grid, whatever
                // dataGridViewWantsInputKey says.
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the current value of the editing control.
        /// </summary>
        /// <param name="context">A bitwise combination of DataGridViewDataErrorContexts values that specifies the conditions under which the value is needed.</param>
        /// <returns>An object that represents the current, formatted value of the editing control.</returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        /// <summary>
        /// Prepares the currently selected cell for editing.
        /// </summary>
        /// <param name="selectAll">true to select all of the cell's content; otherwise, false.</param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // selectAll is ignored; the control only takes the focus.
            TakeFocus();
        }

        #endregion Public methods

        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="System.Windows.Forms.DataGridView"/> that contains the <see cref="DataGridViewIpControlEditingControl"/>.
        /// </summary>
        public DataGridView EditingControlDataGridView { get; set; }

        /// <summary>
        /// Gets or sets the formatted value of the editing control.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                return Text;
            }
            set
            {
                // Values that are not strings, including null, are ignored and the current text is
                // kept.
                if (value is string)
                {
                    Text = (string)value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the row that contains the <see cref="DataGridViewIpControlEditingControl"/>.
        /// </summary>
        public int EditingControlRowIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value of the editing control has changed.
        /// </summary>
        public bool EditingControlValueChanged { get; set; }


        /// <summary>
        /// Gets the cursor used when the mouse pointer is over the editing panel.
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        /// <summary>
        /// Gets a value indicating whether the editing control should reposition
        /// itself in response to changes in the value of the cell being edited.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // We are not repositioning DataGridViewIpControlEditingControl in response to ValueChange.
                return false;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Property value of IpControl has been changed within a DataGridView
        /// Indicate to the DataGridView that the editingcontrol value has changed
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // EditingControlDataGridView must be set before any text change, otherwise the dirty
            // notification throws NullReferenceException.
            base.OnTextChanged(e);

            EditingControlValueChanged = true;
            // Marking the cell dirty makes the grid commit the new text when editing ends.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        #endregion Protected Methods

    }
}
