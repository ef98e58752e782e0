/*
 * Shows the I/O variables of one slave device: a toolbar of Add, Delete, root-name and Help
 * controls over a tab control with one DataGridView per variable page. RefreshVariables only fills
 * tabs that InitializeVariablePages has built; each tab's Tag holds its page's VariablePageInfo
 * and each row's Tag the VariableInfo it shows, and the handlers read both back. Add and Delete do
 * not change the shown list: they raise DataChangedEvent and the owner answers with
 * RefreshVariables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TORBEVEX.CipDatatypes;
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEX.VariableEditor.UI.Delegates;

namespace TORBEVEX.VariableEditor.UI
{
    /// <summary>
    /// The I/O variable editor of one slave: one tab per variable page, each a grid of its variables.
    /// Add, Delete, name/comment edits (variables by Id) and the page's default root name raise <see cref="DataChangedEvent"/> with a page info
    /// holding only the edited page and the affected variables; the owner reloads the page through <see cref="RefreshVariables"/>.
    /// </summary>
    public class VariableEditorTabControl : UserControl
    {
        private const string NameColumn = "Name";
        private const string CommentColumn = "Comment";
        /// <summary>
        /// The column order must match the order of values in the Rows.Add call of
        /// RefreshVariables; only Name and Comment are left editable.
        /// </summary>
        private static readonly string[] Columns = { NameColumn, "Type", "Offset", "ArrayCount", CommentColumn };

        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly Button _addButton = new Button { AutoSize = true };
        private readonly Button _deleteButton = new Button { AutoSize = true };
        private readonly TextBox _rootNameBox = new TextBox { Width = 150 };
        private readonly Button _rootNameButton = new Button { AutoSize = true };
        private readonly Button _helpButton = new Button { AutoSize = true };
        private INlsProvider _nlsProvider;
        private bool _readonly;
        /// <summary>
        /// Set while RefreshVariables adds rows, so HandleCellValueChanged does not take the
        /// filling for user edits.
        /// </summary>
        private bool _filling;

        public VariableEditorTabControl()
        {
            var toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            toolbar.Controls.AddRange(new Control[] { _addButton, _deleteButton, _rootNameBox, _rootNameButton, _helpButton });
            _addButton.Click += (sender, e) => AddVariable();
            _deleteButton.Click += (sender, e) => DeleteSelectedVariables();
            _rootNameButton.Click += (sender, e) => EditDefaultRootName();
            // Keeps the root-name box showing the default root name of the newly selected tab's
            // page.
            _tabs.SelectedIndexChanged += (sender, e) => _rootNameBox.Text = CurrentPage()?.DefaultRootName;
            _helpButton.Click += (sender, e) => RequestHelp();
            // The Fill tab control is added before the Top toolbar so the toolbar docks first and
            // the tabs take only the space below it.
            Controls.Add(_tabs);
            Controls.Add(toolbar);
        }

        public event VariableDataChangedHandler DataChangedEvent;

        public event OnlineHelpRequestHandler HelpRequestEvent;

        /// <summary>
        /// Source of the button, column and tab texts.
        /// </summary>
        public INlsProvider NlsProvider
        {
            get { return _nlsProvider; }
            set
            {
                // Button texts are set here, but tab and column titles are looked up only in
                // InitializeVariablePages, so the provider should be set before the pages are
                // built.
                _nlsProvider = value;
                _addButton.Text = Nls("VARIABLE_EDITOR_BUTTON_ADD");
                _deleteButton.Text = Nls("VARIABLE_EDITOR_BUTTON_DELETE");
                _rootNameButton.Text = Nls("VARIABLE_EDITOR_BUTTON_ROOTNAME");
                _helpButton.Text = Nls("VARIABLE_EDITOR_BUTTON_HELP");
            }
        }

        /// <summary>
        /// When set, a refused variable name is reported in a message box; otherwise it is only reverted.
        /// </summary>
        public bool PrivateDialogEnabled { get; set; }

        /// <summary>
        /// Read-only: the grids cannot be edited and the edit buttons are disabled.
        /// </summary>
        public bool Readonly
        {
            get { return _readonly; }
            set
            {
                _readonly = value;
                // Applies to grids already built as well; InitializeVariablePages gives each new
                // grid the current value.
                _addButton.Enabled = _deleteButton.Enabled = _rootNameBox.Enabled = _rootNameButton.Enabled = !value;
                foreach (TabPage tab in _tabs.TabPages)
                {
                    Grid(tab).ReadOnly = value;
                }
            }
        }

        /// <summary>
        /// Optional check of an edited variable name; null accepts every name.
        /// </summary>
        public Func<string, bool> VariableNameValidator { get; set; }

        public string BitVariableHelpContextId { get; set; }

        public string VariableHelpContextId { get; set; }

        /// <summary>
        /// Builds one tab per page (page type and total size); the variables come with <see cref="RefreshVariables"/>.
        /// </summary>
        public void InitializeVariablePages(List<VariablePageInfo> pages)
        {
            _tabs.TabPages.Clear();
            foreach (VariablePageInfo page in pages)
            {
                var grid = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    RowHeadersVisible = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                    ReadOnly = _readonly
                };
                foreach (string column in Columns)
                {
                    grid.Columns.Add(column, Nls("VARIABLE_EDITOR_COLUMN_" + column.ToUpperInvariant()));
                    // Locks every column except Name and Comment, so HandleCellValueChanged only
                    // ever sees those two.
                    grid.Columns[column].ReadOnly = column != NameColumn && column != CommentColumn;
                }
                grid.CellValueChanged += HandleCellValueChanged;
                // The page type indexes PageNames, so it must be 0 to 3; e.g. InputBit gives the
                // key VARIABLE_EDITOR_TABBAR_TITLE_INPUTBIT.
                var tab = new TabPage(Nls("VARIABLE_EDITOR_TABBAR_TITLE_" + VariablePageInfo.PageNames[(int)page.PageType]))
                {
                    // The tab keeps its own page holding only the metadata; the given page's
                    // variables are not taken over here.
                    Tag = new VariablePageInfo { PageType = page.PageType, TotalSize = page.TotalSize, DefaultRootName = page.DefaultRootName }
                };
                tab.Controls.Add(grid);
                _tabs.TabPages.Add(tab);
            }
        }

        /// <summary>
        /// Replaces the variables and default root names of the tabs whose pages are given; other tabs stay as they are.
        /// During a cell edit (the owner answers a committed edit at once) this waits until the grid has ended it.
        /// </summary>
        public void RefreshVariables(List<VariablePageInfo> pages)
        {
            // While any grid is still in edit mode the refresh is posted to run later on the UI
            // thread rather than clearing rows under the edit; BeginInvoke needs the control's
            // handle to exist.
            if (_tabs.TabPages.Cast<TabPage>().Any(tab => Grid(tab).IsCurrentCellInEditMode))
            {
                BeginInvoke(new Action(() => RefreshVariables(pages)));
                return;
            }
            foreach (VariablePageInfo page in pages ?? new List<VariablePageInfo>())
            {
                // Tabs are matched by page type; a given page with no tab is skipped.
                TabPage tab = _tabs.TabPages.Cast<TabPage>().FirstOrDefault(t => ((VariablePageInfo)t.Tag).PageType == page.PageType);
                if (tab == null)
                {
                    continue;
                }
                var shown = (VariablePageInfo)tab.Tag;
                // The tab's page now shares the given list and its VariableInfo objects, so later
                // cell edits change the caller's objects too.
                shown.Variables = page.Variables ?? new List<VariableInfo>();
                shown.DefaultRootName = page.DefaultRootName;
                DataGridView grid = Grid(tab);
                _filling = true;
                grid.Rows.Clear();
                foreach (VariableInfo variable in shown.Variables)
                {
                    int index = grid.Rows.Add(variable.Name, variable.Type, variable.Offset, variable.ArrayCount, variable.Comment);
                    // The row keeps the VariableInfo it shows; cell edits and deletion read it
                    // back from here.
                    grid.Rows[index].Tag = variable;
                }
                _filling = false;
            }
            _rootNameBox.Text = CurrentPage()?.DefaultRootName;
        }

        private static DataGridView Grid(TabPage tab)
        {
            return (DataGridView)tab.Controls[0];
        }

        private string Nls(string key)
        {
            return _nlsProvider == null ? key : _nlsProvider.GetNlsString(key);
        }

        private VariablePageInfo CurrentPage()
        {
            return (VariablePageInfo)_tabs.SelectedTab?.Tag;
        }

        private void HandleCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row.
            if (_filling || e.RowIndex < 0)
            {
                return;
            }
            DataGridViewRow row = ((DataGridView)sender).Rows[e.RowIndex];
            var variable = (VariableInfo)row.Tag;
            string value = Convert.ToString(row.Cells[e.ColumnIndex].Value) ?? string.Empty;
            bool comment = row.Cells[e.ColumnIndex].OwningColumn.Name == CommentColumn;
            // An unchanged value, such as a name retyped as it was, raises no event.
            if (value == (comment ? variable.Comment : variable.Name))
            {
                return;
            }
            if (comment)
            {
                variable.Comment = value;
            }
            else if (VariableNameValidator == null || VariableNameValidator(value))
            {
                // The VariableInfo is changed in place before the event, so the tab's page already
                // holds the new name.
                variable.Name = value;
            }
            else
            {
                if (PrivateDialogEnabled)
                {
                    MessageBox.Show(this, Nls("ERROR_CONFIG_IO_VARIABLE_NAME_INVALID"));
                }
                // The refused name was never stored, so refreshing the current page rewrites the
                // row from its unchanged VariableInfo; the refresh is posted so rows are not
                // rebuilt inside the grid's own event.
                BeginInvoke(new Action(() => RefreshVariables(new List<VariablePageInfo> { CurrentPage() })));
                return;
            }
            Raise(CurrentPage(), ActionIds.Edit, variable);
        }

        /// <summary>
        /// Adds one variable at the first free place of the page: a BOOL bit on a bit page, else a BYTE,
        /// named after the page's default root name (or the page) and its byte or bit index.
        /// </summary>
        private void AddVariable()
        {
            VariablePageInfo page = CurrentPage();
            if (page == null)
            {
                return;
            }
            bool bits = VariablePageInfo.IsBitPage(page.PageType);
            // Bit pages count a used bit as Offset * 8 + Position, e.g. Offset 1 and Position 3 is
            // bit 11; other pages mark every byte a variable covers, e.g. a WORD at offset 2 with
            // ArrayCount 3 takes bytes 2 to 7.
            var used = new HashSet<uint>(page.Variables.SelectMany(v => bits ? new[] { v.Offset * 8 + ((v as BitVariableInfo)?.Position ?? 0) } : Occupied(v)));
            // The search runs over bits on a bit page (TotalSize 4 gives 32) and over bytes
            // otherwise.
            uint limit = bits ? page.TotalSize * 8 : page.TotalSize;
            uint free = 0;
            while (free < limit && used.Contains(free))
            {
                free++;
            }
            // A full page, or a TotalSize of 0, adds nothing and raises no event.
            if (free >= limit)
            {
                return;
            }
            string root = string.IsNullOrEmpty(page.DefaultRootName) ? VariablePageInfo.PageNames[(int)page.PageType] : page.DefaultRootName;
            // The free bit index is split into byte and bit: free 11 gives Offset 1 and Position
            // 3, with BitOffset 11; on a byte page BitOffset is the byte index times 8.
            VariableInfo variable = bits
                ? new BitVariableInfo { Type = VarTypes.BOOL, FdtCipDataType = FxmCipDatatype.Bool, Offset = free / 8, Position = free % 8, BitOffset = free, BitSize = 1 }
                : new VariableInfo { Type = VarTypes.BYTE, FdtCipDataType = FxmCipDatatype.FXM_CIP_USINT, Offset = free, BitOffset = free * 8, BitSize = 8 };
            // E.g. on an Input page without a root name, with byte 5 free, the name is INPUT_5.
            variable.Name = root + "_" + free;
            variable.Comment = string.Empty;
            // The new variable is not put in the grid; it shows once the owner calls
            // RefreshVariables.
            Raise(page, ActionIds.Add, variable);
        }

        private static IEnumerable<uint> Occupied(VariableInfo variable)
        {
            // ArrayCount 0 marks a scalar, so at least one element is counted: a DWORD scalar
            // takes 4 bytes, a DWORD with ArrayCount 2 takes 8.
            uint size = SizeOf(variable.Type) * Math.Max(1u, variable.ArrayCount);
            return Enumerable.Range(0, (int)size).Select(i => variable.Offset + (uint)i);
        }

        private static uint SizeOf(VarTypes type)
        {
            switch (type)
            {
                case VarTypes.WORD:
                case VarTypes.INTEGER:
                    return 2;
                case VarTypes.DWORD:
                case VarTypes.DINTEGER:
                case VarTypes.REAL:
                case VarTypes.DATE:
                    return 4;
                // BOOL, BYTE, VARX and any other value count as one byte.
                default:
                    return 1;
            }
        }

        private void EditDefaultRootName()
        {
            VariablePageInfo page = CurrentPage();
            if (page != null)
            {
                // Carries only the page metadata and the box's text, no variables; the tab keeps
                // its old root name until refreshed.
                var changed = new VariablePageInfo { PageType = page.PageType, TotalSize = page.TotalSize, DefaultRootName = _rootNameBox.Text };
                DataChangedEvent?.Invoke(this, new VariableDataChangedEventArgs(changed, ActionIds.EditDefaultRootName));
            }
        }

        private void DeleteSelectedVariables()
        {
            VariablePageInfo page = CurrentPage();
            if (page == null)
            {
                return;
            }
            // With full-row selection the selected rows are the selected variables; all of them go
            // in one Delete event.
            VariableInfo[] selected = Grid(_tabs.SelectedTab).SelectedRows.Cast<DataGridViewRow>().Select(row => (VariableInfo)row.Tag).ToArray();
            if (selected.Length > 0)
            {
                Raise(page, ActionIds.Delete, selected);
            }
        }

        private void RequestHelp()
        {
            VariablePageInfo page = CurrentPage();
            // With no tab selected, the help id of the byte pages is used.
            string helpContextId = page != null && VariablePageInfo.IsBitPage(page.PageType) ? BitVariableHelpContextId : VariableHelpContextId;
            HelpRequestEvent?.Invoke(this, new VariableHelpRequestEventArgs(helpContextId));
        }

        private void Raise(VariablePageInfo page, ActionIds action, params VariableInfo[] variables)
        {
            if (page == null)
            {
                return;
            }
            // A new page is built so handlers get the page type, size and root name with only the
            // given variables, not the tab's full list.
            var changed = new VariablePageInfo { PageType = page.PageType, TotalSize = page.TotalSize, DefaultRootName = page.DefaultRootName, Variables = variables.ToList() };
            DataChangedEvent?.Invoke(this, new VariableDataChangedEventArgs(changed, action));
        }
    }
}
