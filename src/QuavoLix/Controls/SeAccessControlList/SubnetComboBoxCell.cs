using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace QuavoLix.Controls.SeAccessControlList
{
    /// <summary>
    /// The access list's subnet cell: its editor starts at the cell's choice, and the chosen name is parsed back to its
    /// subnet state (Mono's combo box cell does neither for a data source with display and value members).
    /// </summary>
    public class SubnetComboBoxCell : DataGridViewComboBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ((ComboBox)DataGridView.EditingControl).SelectedValue = GetValue(rowIndex);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return SubnetChoice.GetSubnetChoices().First(choice => choice.Name == (string)formattedValue).Value;
        }
    }
}
