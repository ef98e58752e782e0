/*
 * Shows authorised addresses in a grid bound to AuthedAddress rows, but never changes the list
 * itself: Add, Delete and committed cell edits raise DataChangedEvent with a new
 * AuthedAddressesInfo holding only the affected rows and the action. The owner answers through
 * UpdateBindingData. It rebinds the rows only when UpdateAuthedAddressList is set; otherwise it
 * keeps the bound list. _data keeps the last info received, and its service flags, error key and
 * read-only state drive ApplyCellStates, ShowError and NewAddress. _binding mutes edit reporting
 * while the data source is replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TORBEVEX.ConfigurationDataTypes;

namespace QuavoLix.Controls.SeAccessControlList
{
    /// <summary>
    /// The security page's access-list grid: one row per authorised address, columns in <see cref="ColumnIndex"/> order.
    /// Add and Delete buttons and committed cell edits raise <see cref="DataChangedEvent"/> with the affected rows.
    /// </summary>
    public class AuthedAddressesControl : UserControl
    {
        /// <summary>
        /// Indexed by column position; index 0 is the hidden Tag column, which has no header, so it
        /// is null and the header loop starts at 1.
        /// </summary>
        private static readonly string[] HeaderKeys =
        {
            null, "CONFIG_IP_ADDRESS", "CONFIG_SECURITY_SUBNET", "CONFIG_IP_SUBNET_MASK",
            "CONFIG_SECURITY_FTP", "CONFIG_SECURITY_HTTP", "CONFIG_SECURITY_SNMP", "CONFIG_SECURITY_EIP"
        };

        private readonly DataGridView _grid = new DataGridView();
        private readonly Button _addButton = new Button();
        private readonly Button _deleteButton = new Button();
        private readonly Label _errorLabel = new Label();
        /// <summary>
        /// Starts as an empty info so that ShowError, ApplyCellStates and NewAddress have an object
        /// to read before the first UpdateBindingData.
        /// </summary>
        private AuthedAddressesInfo _data = new AuthedAddressesInfo();
        private NlsProvider _nlsProvider;
        private bool _readOnly;
        /// <summary>
        /// True only while DataSource is replaced, so the value changes raised by rebinding are not
        /// reported as user edits.
        /// </summary>
        private bool _binding;

        public AuthedAddressesControl(NlsProvider nlsProvider)
        {
            // Only the columns declared below exist, so their positions match the ColumnIndex
            // casts used by the handlers.
            _grid.AutoGenerateColumns = false;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.Dock = DockStyle.Fill;
            // The order here fixes the indexes: Tag 0, IP address 1, subnet 2, mask 3, then FTP,
            // HTTP, SNMP and EIP at 4 to 7; HeaderKeys and the service loop in ApplyCellStates
            // rely on it.
            _grid.Columns.AddRange(
                new DataGridViewTextBoxColumn { DataPropertyName = nameof(AuthedAddress.Tag), Visible = false },
                new DataGridViewIpControlColumn { DataPropertyName = nameof(AuthedAddress.IpAddress) },
                new DataGridViewComboBoxColumn
                {
                    CellTemplate = new SubnetComboBoxCell(),
                    DataPropertyName = nameof(AuthedAddress.EnableSubnet),
                    DataSource = SubnetChoice.GetSubnetChoices(),
                    DisplayMember = nameof(SubnetChoice.Name),
                    ValueMember = nameof(SubnetChoice.Value)
                },
                new DataGridViewIpControlColumn { DataPropertyName = nameof(AuthedAddress.SubnetMask) },
                new DataGridViewCheckBoxColumn { DataPropertyName = nameof(AuthedAddress.EnableFtp) },
                new DataGridViewCheckBoxColumn { DataPropertyName = nameof(AuthedAddress.EnableHttp) },
                new DataGridViewCheckBoxColumn { DataPropertyName = nameof(AuthedAddress.EnableSnmp) },
                new DataGridViewCheckBoxColumn { DataPropertyName = nameof(AuthedAddress.EnableEip) });
            // A rebind creates new rows with fresh cells, so the per-cell read-only states must be
            // applied again after each one.
            _grid.DataBindingComplete += (sender, e) => ApplyCellStates();
            _grid.CellFormatting += HandleCellFormatting;
            _grid.CurrentCellDirtyStateChanged += HandleCurrentCellDirtyStateChanged;
            _grid.CellValueChanged += HandleCellValueChanged;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            _addButton.AutoSize = true;
            _deleteButton.AutoSize = true;
            // No row is inserted here; the new address appears only when the owner sends the list
            // back through UpdateBindingData.
            _addButton.Click += (sender, e) => RaiseDataChanged(AccessControlActionId.Add, new[] { NewAddress() });
            _deleteButton.Click += HandleDeleteClick;
            buttons.Controls.AddRange(new Control[] { _addButton, _deleteButton });
            _errorLabel.Dock = DockStyle.Bottom;
            _errorLabel.ForeColor = System.Drawing.Color.Red;

            Controls.Add(_grid);
            Controls.Add(buttons);
            Controls.Add(_errorLabel);
            // Must come after the columns are added, because the setter writes _grid.Columns[1..7]
            // header texts.
            NlsProvider = nlsProvider;
        }

        public event AuthedAddressDelegates.AuthedAddressChangedHandler DataChangedEvent;

        /// <summary>
        /// The text source of the column headers, buttons and error message.
        /// </summary>
        [Browsable(false)]
        public NlsProvider NlsProvider
        {
            get { return _nlsProvider; }
            set
            {
                _nlsProvider = value;
                for (int i = 1; i < HeaderKeys.Length; i++)
                {
                    _grid.Columns[i].HeaderText = value.GetNlsString(HeaderKeys[i]);
                }
                _addButton.Text = value.GetNlsString("CONFIG_SECURITY_ADD_ADDRESS");
                _deleteButton.Text = value.GetNlsString("CONFIG_SECURITY_DELETE_ADDRESS");
                // The stored error key is looked up again, so a new provider also re-translates
                // the shown message.
                ShowError();
            }
        }

        /// <summary>
        /// Read-only: no cell can be edited and the buttons are disabled.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                _addButton.Enabled = !value;
                _deleteButton.Enabled = !value;
                ApplyCellStates();
            }
        }

        /// <summary>
        /// Applies the service flags, ReadOnly and ErrorMessage; the rows are rebound only when UpdateAuthedAddressList is set.
        /// During a cell edit (the DTM answers a committed edit at once) this waits until the grid has ended it.
        /// </summary>
        public void UpdateBindingData(AuthedAddressesInfo data)
        {
            // BeginInvoke posts the same call to the message loop, so it runs after the current
            // handler returns, and it is posted again while the edit is still open.
            if (_grid.IsCurrentCellInEditMode)
            {
                BeginInvoke(new Action(() => UpdateBindingData(data)));
                return;
            }
            if (data.UpdateAuthedAddressList)
            {
                _binding = true;
                try
                {
                    _grid.DataSource = data.AuthedAddresses;
                }
                finally
                {
                    _binding = false;
                }
            }
            else
            {
                // When the rows are not resent, the new info takes over the list that is still
                // bound, so _data and the grid keep pointing at the same rows.
                data.AuthedAddresses = _data.AuthedAddresses;
            }
            _data = data;
            ShowError();
            // The ReadOnly setter also calls ApplyCellStates, so the service flags of the new data
            // reach the cells even when nothing was rebound.
            ReadOnly = data.ReadOnly;
        }

        private void ShowError()
        {
            // ErrorMessage holds an NLS key; without a key or a provider the label is emptied and
            // hidden.
            _errorLabel.Text = string.IsNullOrEmpty(_data.ErrorMessage) || _nlsProvider == null ? string.Empty : _nlsProvider.GetNlsString(_data.ErrorMessage);
            _errorLabel.Visible = _errorLabel.Text.Length > 0;
        }

        private void ApplyCellStates()
        {
            // The flags are listed in the order of the four service columns, so flag i locks
            // column Ftp + i; for example, a false SNMP flag (i = 2) locks the third service
            // column in every row.
            bool[] services = { _data.EnableFtpService, _data.EnableHttpService, _data.EnableSnmpService, _data.EnableEipService };
            foreach (DataGridViewRow row in _grid.Rows)
            {
                var address = (AuthedAddress)row.DataBoundItem;
                row.Cells[(int)ColumnIndex.IpAddress].ReadOnly = _readOnly;
                row.Cells[(int)ColumnIndex.Subnet].ReadOnly = _readOnly;
                // The mask is editable only inside a subnet; for example, an Out_of_subnet row
                // keeps its mask cell locked even when the grid is writable.
                row.Cells[(int)ColumnIndex.SubnetMask].ReadOnly = _readOnly || address.EnableSubnet != SubnetState.In_subnet;
                for (int i = 0; i < services.Length; i++)
                {
                    row.Cells[(int)ColumnIndex.Ftp + i].ReadOnly = _readOnly || !services[i];
                }
            }
        }

        /// <summary>
        /// Shows a subnet state as the name of its choice.
        /// </summary>
        private void HandleCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == (int)ColumnIndex.Subnet && e.Value is SubnetState state)
            {
                e.Value = SubnetChoice.GetSubnetChoices().First(choice => choice.Value == state).Name;
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Check boxes and the subnet choice commit at once; the address cells commit when the edit ends.
        /// </summary>
        private void HandleCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing at once makes CellValueChanged fire on the click itself rather than when
            // the user leaves the cell.
            if (_grid.IsCurrentCellDirty && (_grid.CurrentCell is DataGridViewCheckBoxCell || _grid.CurrentCell is DataGridViewComboBoxCell))
            {
                _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void HandleCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means a header cell, which has no bound address.
            if (_binding || e.RowIndex < 0)
            {
                return;
            }
            var address = (AuthedAddress)_grid.Rows[e.RowIndex].DataBoundItem;
            if (e.ColumnIndex == (int)ColumnIndex.Subnet)
            {
                // Leaving the subnet clears the mask; the locks are then re-applied, and the Edit
                // event carries the address with the emptied mask.
                if (address.EnableSubnet != SubnetState.In_subnet)
                {
                    address.SubnetMask = string.Empty;
                }
                ApplyCellStates();
            }
            RaiseDataChanged(AccessControlActionId.Edit, new[] { address });
        }

        private void HandleDeleteClick(object sender, EventArgs e)
        {
            AuthedAddress[] selected = _grid.SelectedRows.Cast<DataGridViewRow>().Select(row => (AuthedAddress)row.DataBoundItem).ToArray();
            // With nothing selected, no Delete event is raised.
            if (selected.Length > 0)
            {
                RaiseDataChanged(AccessControlActionId.Delete, selected);
            }
        }

        /// <summary>
        /// A new address under a fresh unique tag (its parameter id), allowing the services that are enabled.
        /// </summary>
        private AuthedAddress NewAddress()
        {
            // Each new address starts with the service permissions equal to the current service
            // flags in _data.
            return new AuthedAddress
            {
                Tag = Guid.NewGuid().ToString(),
                IpAddress = "0.0.0.0",
                EnableSubnet = SubnetState.Out_of_subnet,
                SubnetMask = string.Empty,
                EnableFtp = _data.EnableFtpService,
                EnableHttp = _data.EnableHttpService,
                EnableSnmp = _data.EnableSnmpService,
                EnableEip = _data.EnableEipService
            };
        }

        private void RaiseDataChanged(AccessControlActionId action, IList<AuthedAddress> rows)
        {
            // The info holds only the affected rows, with UpdateAuthedAddressList set; its other
            // fields keep their defaults.
            var info = new AuthedAddressesInfo { UpdateAuthedAddressList = true, AuthedAddresses = new BindingList<AuthedAddress>(rows.ToList()) };
            DataChangedEvent?.Invoke(this, new AuthedAddressDataChangedEventArgs(info, action));
        }
    }
}
