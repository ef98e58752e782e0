/*
 * Works the security and device-list pages. It toggles security with its two buttons, adds an
 * authorized address row through the grid, applies, reopens the window and deletes the row again.
 * The reopen shows that applied values reached the project and not only the open window.
 */
using System.Linq;
using System.Windows.Forms;
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeComboBox;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace Tests.Window
{
    public class WindowPageTests : WindowTest
    {
        [Fact]
        public void SecurityPageAddsEditsAndDeletesAnAddressAndEnforcesAndUnlocksSecurity()
        {
            SelectTab(2);
            // Unlock sets Ftp to 1 and AccessControl to 0 in the view models; Enforce then flips
            // both, and the DTM's view data agrees.
            Field<Button>("UnlockSecurity").PerformClick();
            Assert.Equal(new[] { "1", "0" }, new[] { ViewModelOf<SeComboBoxControlViewModel>("Ftp").Value, ViewModelOf<SeComboBoxControlViewModel>("AccessControl").Value });
            Field<Button>("EnforceSecurity").PerformClick();
            Assert.Equal(new[] { "0", "1" }, new[] { DtmValue("ViewSecurity", "Ftp"), DtmValue("ViewSecurity", "AccessControl") });
            Assert.Equal(new[] { "0", "1" }, new[] { ViewModelOf<SeComboBoxControlViewModel>("Ftp").Value, ViewModelOf<SeComboBoxControlViewModel>("AccessControl").Value });

            Field<ComboBox>("Ftp").SelectedIndex = 1;

            DataGridView grid = Field<DataGridView>("AuthedAddressList");
            // The first button inside the address-list control adds a row.
            All<Button>(Rendered<Control>("AuthedAddressList")).First().PerformClick();
            EditCell(grid, 0, 1, "10.0.0.5");
            EditCell(grid, 0, 2, SubnetChoice.GetSubnetChoices()[0].Name);
            EditCell(grid, 0, 3, "255.255.0.0");
            grid.CurrentCell = grid.Rows[0].Cells[4];
            grid.BeginEdit(false);
            ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = true;
            grid.CurrentCell = grid.Rows[0].Cells[1];
            Press(StandardActionButtonId.Apply);
            Field<ComboBox>("Http").SelectedIndex = 1;
            // A second Apply with only Http changed does not record the address again; the audit
            // trail holds exactly one record naming it.
            Press(StandardActionButtonId.Apply);
            Assert.Single(Window.Host.AuditTrail, record => record.Contains("10.0.0.5"));
            Press(StandardActionButtonId.Cancel);

            var window = Open();
            SelectTab(2, window);
            grid = Field<DataGridView>("AuthedAddressList", window);
            Assert.Equal($"10.0.0.5|{SubnetChoice.GetSubnetChoices()[0].Name}|255.255.0.0|True", string.Join("|",
                grid.Rows.Cast<DataGridViewRow>().Single().Cells.Cast<DataGridViewCell>().Skip(1).Take(4).Select(c => c.FormattedValue)));
            grid.Rows[0].Selected = true;
            // The second button deletes the selected row, and the deletion reaches the DTM's view
            // data at once, without an Apply.
            All<Button>(grid.Parent).ElementAt(1).PerformClick();
            Assert.Empty(grid.Rows);
            Assert.DoesNotContain("10.0.0.5", window.Dtm.GetViewData("ViewSecurity"));
            window.Close();
        }

        [Fact]
        public void DeviceListShowsTheSlaveDevices()
        {
            Navigate("ViewDevices");

            DataGridView list = Field<DataGridView>("ParameterDeviceList");
            // Each row joins the formatted value of every cell, and both slaves of the imported
            // configuration appear.
            Assert.Equal(new[] { "2|D400|Drive 400|ACME|1.2", "3|DIO8|DIO 8|ACME|1.0" },
                list.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
        }
    }
}
