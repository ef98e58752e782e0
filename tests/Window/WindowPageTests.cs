using System.Linq;
using System.Windows.Forms;
using QuavoLix.Controls.SeComboBox;
using Xunit;

namespace Tests.Window
{
    public class WindowPageTests : WindowTest
    {
        [Fact]
        public void SecurityPageAddsEditsAndDeletesAnAddressAndEnforcesAndUnlocksSecurity()
        {
            SelectTab(2);
            Field<Button>("UnlockSecurity").PerformClick();
            Assert.Equal(new[] { "1", "0" }, new[] { ViewModelOf<SeComboBoxControlViewModel>("Ftp").Value, ViewModelOf<SeComboBoxControlViewModel>("AccessControl").Value });
            Field<Button>("EnforceSecurity").PerformClick();
            Assert.Equal(new[] { "0", "1" }, new[] { DtmValue("ViewSecurity", "Ftp"), DtmValue("ViewSecurity", "AccessControl") });
            Assert.Equal(new[] { "0", "1" }, new[] { ViewModelOf<SeComboBoxControlViewModel>("Ftp").Value, ViewModelOf<SeComboBoxControlViewModel>("AccessControl").Value });

            Button[] buttons = All<Button>(Rendered<Control>("AuthedAddressList")).ToArray();
            DataGridView grid = Field<DataGridView>("AuthedAddressList");
            buttons[0].PerformClick();
            grid.Rows[0].Cells[1].Value = "10.0.0.5";
            Assert.Contains("10.0.0.5", DtmValue("ViewSecurity", "AuthedAddressList", "dataSource"));
            Assert.Equal("10.0.0.5", grid.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
            grid.Rows[0].Selected = true;
            buttons[1].PerformClick();

            Assert.Empty(grid.Rows);
            Assert.DoesNotContain("10.0.0.5", DtmValue("ViewSecurity", "AuthedAddressList", "dataSource"));
        }

        [Fact]
        public void DeviceListShowsTheSlaveDevices()
        {
            Navigate("ViewDevices");

            DataGridView list = Field<DataGridView>("ParameterDeviceList");
            Assert.Equal(new[] { "2|D400|Drive 400|ACME|1.2", "3|DIO8|DIO 8|ACME|1.0" },
                list.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
        }
    }
}
