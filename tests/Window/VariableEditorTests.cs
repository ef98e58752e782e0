using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.VariableEditor.UI;
using Xunit;

namespace Tests.Window
{
    /// <summary>The variable editor, which the DTM lets the commissioning roles edit (here Operator).</summary>
    public class VariableEditorTests : WindowTest
    {
        public VariableEditorTests() : base("Operator")
        {
        }

        [Fact]
        public void VariableEditorAddsEditsAndDeletesVariablesEditsTheRootNameAndRepairsOrRefusesInvalidNames()
        {
            Navigate("ViewVariableEditorSlave_2");
            VariableEditorTabControl editor = All<VariableEditorTabControl>(Window).Single(e => e.Visible);
            Button[] buttons = All<Button>(editor).ToArray();
            All<TabControl>(editor).Single().SelectedIndex = 1;

            buttons[0].PerformClick();
            Rows(editor)[0].Cells[0].Value = "Speed_Ref";
            Assert.Equal(new[] { "Speed_Ref" }, Names(editor));
            Rows(editor)[0].Cells[0].Value = "9 bad-name";
            Rows(editor)[0].Cells[0].Value = "%%";
            Application.DoEvents();
            Assert.Equal(new[] { "_9_bad_name" }, Names(editor));
            Assert.Equal(new[] { "##NOTIFICATION_MESSAGE_IOSIGNAL_NAME_CHANGED\n_9_bad_name", "##NOTIFICATION_MESSAGE_IOSIGNAL_CANTBEADDED\n%%" },
                Questions.Select(q => q.Replace("\r", string.Empty)));

            All<TextBox>(editor).Single().Text = "Pump";
            buttons[2].PerformClick();
            buttons[0].PerformClick();
            Rows(editor)[0].Selected = true;
            buttons[1].PerformClick();
            Assert.Equal(new[] { "Pump_1" }, Names(editor));
            string page = Window.Dtm.GetVariablesInfoByPage("ViewVariableEditorSlave_2", 1);
            Assert.Contains("Pump_1", page);
            Assert.DoesNotContain("_9_bad_name", page);

            Press(StandardActionButtonId.Apply);
            Assert.Contains("notification save request: True", Output.ToString());
            Assert.False(Window.Dtm.Controller.UiConnectorProxy.IsModified);
        }

        private static DataGridViewRow[] Rows(VariableEditorTabControl editor)
        {
            return All<DataGridView>(editor).Single(g => g.Visible).Rows.Cast<DataGridViewRow>().ToArray();
        }

        private static string[] Names(VariableEditorTabControl editor)
        {
            return Rows(editor).Select(r => (string)r.Cells[0].Value).ToArray();
        }
    }
}
