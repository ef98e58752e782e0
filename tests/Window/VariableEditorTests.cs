/*
 * Edits the variable editor of the slave 2 view with the Operator role. It adds rows, renames
 * cells, sees names repaired or refused, sets the root name, and saves, then reads the project
 * file to check what was written. Rows and Names read whichever grid is visible, so they follow
 * the selected editor tab. Buttons are addressed by their position in the editor's control tree.
 */
using System.IO;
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
            buttons[0].PerformClick();
            DataGridView grid = All<DataGridView>(editor).Single(g => g.Visible);
            EditCell(grid, 1, 4, "Pump on");
            // Row 1 already holds INPUTBIT_1, so renaming row 0 to it draws the already-exists
            // question and the rename does not stick.
            EditCell(grid, 0, 0, "INPUTBIT_1");
            // Here "9 bad-name" is repaired to _9_bad_name: an underscore is put in front of the
            // leading digit, and the space and the hyphen become underscores.
            EditCell(grid, 0, 0, "9 bad-name");
            // "%%" cannot be repaired, so the question says it can't be added and row 1 keeps
            // INPUTBIT_1.
            EditCell(grid, 1, 0, "%%");
            Assert.Equal(new[] { "_9_bad_name", "INPUTBIT_1" }, Names(editor));
            // Each question is the notification key, a newline and the name; carriage returns are
            // stripped before comparing.
            Assert.Equal(new[] { "##NOTIFICATION_MESSAGE_IOSIGNAL_ALREADYEXISTS\nINPUTBIT_1", "##NOTIFICATION_MESSAGE_IOSIGNAL_NAME_CHANGED\n_9_bad_name",
                "##NOTIFICATION_MESSAGE_IOSIGNAL_CANTBEADDED\n%%" }, Questions.Select(q => q.Replace("\r", string.Empty)));

            // The root name is set to Pump; after the selected first row is deleted and a row is
            // added, the new row is named Pump_0.
            All<TextBox>(editor).Single().Text = "Pump";
            buttons[2].PerformClick();
            Rows(editor)[0].Selected = true;
            buttons[1].PerformClick();
            buttons[0].PerformClick();
            Assert.Equal(new[] { "INPUTBIT_1", "Pump_0" }, Names(editor));
            Press(StandardActionButtonId.Apply);
            Assert.Contains("notification save request: True", Output.ToString());
            // After Apply the proxy reports no pending modification.
            Assert.False(Window.Dtm.Controller.UiConnectorProxy.IsModified);
            Press(StandardActionButtonId.Cancel);

            string project = File.ReadAllText(ProjectFile);
            Assert.Contains("Pump_0", project);
            Assert.Contains("Pump on", project);
            // The deleted row's name is absent from the saved project.
            Assert.DoesNotContain("_9_bad_name", project);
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
