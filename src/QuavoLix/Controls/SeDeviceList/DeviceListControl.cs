/*
 * Shows a SlaveDeviceList in a DataGridView that is read-only by default, with columns generated
 * from the bound collection. Assigning SlaveDevices rebinds the grid, resizes its columns and
 * repaints it, and ReadOnly is mirrored onto the grid. Header text is looked up from NlsProvider
 * using a fixed prefix plus the upper-cased column name. Both the header text and the column
 * widths are redone whenever the grid is resized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORBEVEX.UtilityLib.ConfigModel;
using TORBEVEX.VariableEditor.UI;

namespace QuavoLix.Controls.SeDeviceList
{
    /// <summary>
    /// this class encapsulates all information related to a DeviceList control.
    /// </summary>
    public class DeviceListControl : UserControl
    {
        /// <summary>
        /// Prefix for header lookup keys; for example, a column named Address is looked up as
        /// CONFIG_DEVICELIST_ADDRESS.
        /// </summary>
        private const string ColumnHeaderTextNlsPrefix = "CONFIG_DEVICELIST_";

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGridView dataGridView;

        private SlaveDeviceList _slaveDevices = new SlaveDeviceList();

        /// <summary>
        /// Starts true, so the grid stays read-only until ReadOnly is set to false.
        /// </summary>
        private bool _readOnly = true;

        /// <summary>
        /// Gets or sets the slave devices.
        /// </summary>
        /// <value>The slave devices.</value>
        public SlaveDeviceList SlaveDevices
        {
            get { return _slaveDevices; }
            set 
            {
                // The new list is bound before the columns are resized, because the resize acts on
                // the columns the grid has for the bound data.
                _slaveDevices = value;

                InitializeDatagridViewData();
                ResizeColumns();
                dataGridView.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the NlsProvider.
        /// </summary>
        /// <value>The NlsProvider.</value>
        public INlsProvider NlsProvider { get; set; }

        /// <summary>
        /// Gets or sets read only flag.
        /// </summary>
        /// <value>The read only flag.</value>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set 
            {
                _readOnly = value;
                dataGridView.ReadOnly = _readOnly;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceListControl"/> class.
        /// </summary>
        public DeviceListControl()
        {
            InitializeComponent();            
            InitializeControls();
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        private void InitializeControls()
        {
            // Moves the grid from its designer position at the origin, leaving a 15-pixel margin
            // at the top and left.
            dataGridView.Location = new Point(15, 15);
            dataGridView.ReadOnly = _readOnly;

            dataGridView.AllowUserToResizeColumns = true;
            dataGridView.AllowUserToOrderColumns = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.RowHeadersVisible = false;
            dataGridView.ScrollBars = ScrollBars.Both;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.GridColor = Color.LightGray;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.BackgroundColor = Color.White;
            dataGridView.BorderStyle = BorderStyle.Fixed3D;
            dataGridView.ShowCellToolTips = false;
			dataGridView.StandardTab = true;

            dataGridView.DefaultCellStyle.SelectionBackColor    = Color.White;
            dataGridView.DefaultCellStyle.SelectionForeColor    = Color.Black;
            dataGridView.DefaultCellStyle.Padding               = new Padding(5, 2, 5, 2);
            dataGridView.DefaultCellStyle.WrapMode              = DataGridViewTriState.False;
            dataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            
            // Binds to the list's inner collection; replacing the list later goes through
            // InitializeDatagridViewData to rebind.
            dataGridView.DataSource = _slaveDevices.SlaveDevices;
            dataGridView.AutoGenerateColumns = true;

            dataGridView.Resize += HandleDataGridViewResizeEvent;

            // NlsProvider cannot have been assigned yet while the constructor runs, so this call
            // returns early; translated headers are applied by the resize handler.
            SetupHeaderText();
            ResizeColumns();
        }

        /// <summary>
        /// Handles the resize event of the dataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void HandleDataGridViewResizeEvent(object sender, EventArgs e)
        {
            // Header text is reapplied here together with the widths, since this handler is where
            // a provider assigned after construction first takes effect.
            SetupHeaderText();
            ResizeColumns();
        }

        /// <summary>
        /// Resizes the columns, automatic column resize only works
        /// for the columns which are visible and for auto generated columns.
        /// </summary>
        private void ResizeColumns()
        {
            // Each column is sized to fit its displayed cells, then the last column is set to fill
            // whatever width remains in the grid.
            dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            dataGridView.Columns[dataGridView.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Sets up the text of the header.
        /// </summary>
        private void SetupHeaderText()
        {
            // Without a provider, the headers keep their generated text.
            if (null == NlsProvider)
            {
                return;  
            }
            
            foreach(var obj in dataGridView.Columns)
            {
                // Items are cast one by one, and anything that is not a column is skipped.
                DataGridViewColumn col = obj as DataGridViewColumn;
                if (null != col)
                {
                    col.HeaderText = NlsProvider.GetNlsString(ColumnHeaderTextNlsPrefix + col.Name.ToUpper());
                }
            }
        }

        /// <summary>
        /// Initializes the datagridView data.
        /// </summary>
        private void InitializeDatagridViewData()
        {
            dataGridView.DataSource = _slaveDevices.SlaveDevices;
        }   

        #region Component designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(500, 300);
            this.dataGridView.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Name = "DeviceListControl";
            this.Size = new System.Drawing.Size(516, 300);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
