using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Frame;
using QuavoLix;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Tests.Controller;
using TORBEVEX.Interop.Interfaces;

namespace Tests.Window
{
    /// <summary>
    /// The configuration window as the frame stand-in opens it (real UICtrl over the real DTM object) on a project with
    /// the two slave devices of the example CAN configuration; helpers act on it as a user does.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        protected const int WmKeyDown = 0x100;

        private readonly string _work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>Opens the window with the frame reporting the user level <paramref name="role"/>.</summary>
        protected WindowTest(string role = "PlanningEngineer")
        {
            Program.Run(Args("import-can", ControllerFixture.CanFile), new StringWriter());
            Program.Run(Args("tag", "EIP_1", "SYS_1"), new StringWriter());
            Window = Open("--role", role);
        }

        protected StringWriter Output { get; } = new StringWriter();

        protected FrameWindow Window { get; }

        protected UICtrl Control => (UICtrl)Window.Control;

        protected DtmUiViewModel ViewModel => Control.ViewModel;

        /// <summary>The answer the frame's message box gives; the questions asked.</summary>
        protected ResultButton Answer { get; set; } = ResultButton.No;

        protected List<string> Questions { get; } = new List<string>();

        protected string ProjectFile => Path.Combine(_work, "project.xml");

        /// <summary>Opens and shows a window as a frame run with <paramref name="options"/> does; its message boxes are <see cref="Ask"/>.</summary>
        protected FrameWindow Open(params string[] options)
        {
            FrameWindow window = Program.Open(Args(options), Output);
            window.Host.Answer = Ask;
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>The frame's message box: records the question, answers <see cref="Answer"/>.</summary>
        protected ResultButton Ask(string title, string message, DialogButton buttons, DefaultButton defaultButton)
        {
            Questions.Add(message);
            return Answer;
        }

        public void Dispose()
        {
            if (!Window.IsDisposed)
            {
                Window.Close();
                Window.Dispose();
            }
            Directory.Delete(_work, true);
        }

        protected string[] Args(params string[] verb)
        {
            return ControllerFixture.Args(ProjectFile, verb);
        }

        /// <summary>Selects the navigation node of the view, as a click on it does.</summary>
        protected void Navigate(string viewId)
        {
            TreeView tree = All<TreeView>(Window).Single();
            tree.SelectedNode = Nodes(tree.Nodes).Single(n => ((NavigationElementViewModel)n.Tag).ApplicationViewId == viewId);
            Application.DoEvents();
        }

        /// <summary>The shown control rendering the view model with the tag, in <paramref name="window"/> (default: <see cref="Window"/>).</summary>
        protected T Rendered<T>(string tag, Form window = null) where T : Control
        {
            return All<T>(window ?? Window).Single(c => c.Visible && (c.GetType().GetProperty("ViewModelElement")?.GetValue(c) as ControlViewModel)?.Tag == tag);
        }

        /// <summary>The input field of type T of the shown control rendering the view model with the tag.</summary>
        protected T Field<T>(string tag, Form window = null) where T : Control
        {
            return All<T>(Rendered<Control>(tag, window)).First();
        }

        protected T ViewModelOf<T>(string tag) where T : ControlViewModel
        {
            return ViewModel.ApplicationArea.FindControlsByTag(tag).OfType<T>().Single();
        }

        /// <summary>Types the text into the field (a text box, the IP address editor) and leaves it for the next control.</summary>
        protected void Type(Control field, string text)
        {
            (All<TextBox>(field).FirstOrDefault() ?? field).Focus();
            field.Text = text;
            if (field is TextBox box)
            {
                box.Modified = true;
            }
            field.FindForm().SelectNextControl(field, true, true, true, true);
            Application.DoEvents();
        }

        /// <summary>Edits the grid's cell as a user does: begins the edit, types into the editing control, presses Enter.</summary>
        protected static void EditCell(DataGridView grid, int row, int column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            Message enter = Message.Create(grid.EditingControl.Handle, WmKeyDown, (IntPtr)Keys.Enter, IntPtr.Zero);
            grid.EditingControl.PreProcessMessage(ref enter);
            Application.DoEvents();
        }

        /// <summary>The value (or another attribute) of the parameter in the DTM's view data.</summary>
        protected string DtmValue(string viewId, string tag, string attribute = "value")
        {
            return XElement.Parse(Window.Dtm.GetViewData(viewId)).Elements("ControlData").Single(e => (string)e.Attribute("tag") == tag)
                .Attribute(attribute)?.Value;
        }

        /// <summary>Selects the tab of the shown tabbed page in <paramref name="window"/> (default: <see cref="Window"/>), as a click on it does.</summary>
        protected void SelectTab(int index, Form window = null)
        {
            All<TabControl>(window ?? Window).Single(t => t.Visible).SelectedIndex = index;
            Application.DoEvents();
        }

        protected void Press(StandardActionButtonId id)
        {
            All<Button>(Window).Single(b => (b.Tag as ActionAreaStandardButtonViewModel)?.ButtonId == id).PerformClick();
            Application.DoEvents();
        }

        protected bool Enabled(StandardActionButtonId id)
        {
            return All<Button>(Window).Single(b => (b.Tag as ActionAreaStandardButtonViewModel)?.ButtonId == id).Enabled;
        }

        /// <summary>The controls of type T inside <paramref name="parent"/>, at any depth.</summary>
        internal static IEnumerable<T> All<T>(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => (child is T found ? new[] { found } : new T[0]).Concat(All<T>(child)));
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }
    }
}
