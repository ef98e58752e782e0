/*
 * Checks the calls that cross between the frame, the DTM and the window: help requests, updates
 * the DTM pushes, and CET events and properties. The class implements ICetEventable itself, so it
 * can subscribe to the window and collect in _events each event the window sends back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;
using Tests.Controller;
using Xunit;
using ZallanexInterface;

namespace Tests.Window
{
    /// <summary>What reaches the window from the frame and the DTM: help, pushed updates, the CET property and event calls.</summary>
    public class WindowFrameCallTests : WindowTest, ICetEventable
    {
        private readonly List<string> _events = new List<string>();

        /// <summary>
        /// Each event is recorded as source, id and value separated by spaces, and 0 is returned to
        /// the caller.
        /// </summary>
        public int Event(string sourceId, string eventId, string value)
        {
            _events.Add($"{sourceId} {eventId} {value}");
            return 0;
        }

        [Fact]
        public void HelpButtonAndF1ReachTheFramesHelp()
        {
            All<Button>(Window).Single(b => b.Text == "Help").PerformClick();
            Navigate("ViewDevices");
            // F1 is delivered as a key-down message to the tree's PreProcessMessage, the way a key
            // press reaches it.
            Message f1 = Message.Create(All<TreeView>(Window).Single().Handle, WmKeyDown, (IntPtr)Keys.F1, IntPtr.Zero);
            All<TreeView>(Window).Single().PreProcessMessage(ref f1);

            // The Help button and F1 on ViewDevices request different topics, 1 and 6. Carriage
            // returns are stripped so the check holds with either line ending.
            Assert.Contains("help topic 1\n", Output.ToString().Replace("\r", string.Empty));
            Assert.Contains("help topic 6\n", Output.ToString().Replace("\r", string.Empty));
        }

        [Fact]
        public void UpdatesPushedByTheDtmRefreshOrRebuildTheWindow()
        {
            string parameters = File.ReadAllText(ControllerFixture.Data("ControlParameters.xml"));
            Assert.True(Window.Dtm.Controller.CetControlInterfaceHandler.SetControlParameters(parameters));
            // DoEvents lets the queued UI updates run before the field is read.
            Application.DoEvents();
            Assert.Equal("192.168.10.20", Field<IpAddressControl>("IPAddress").Text);

            Navigate("ViewDevices");
            XDocument oneSlave = XDocument.Load(ControllerFixture.CanFile);
            // Removing the last Device element leaves one slave, so the import must rebuild the
            // Devices node with a single child.
            oneSlave.Descendants("Device").Last().Remove();
            Assert.True(Window.Dtm.Controller.CanConfigurationImporter.ImportConfigurationXml(oneSlave.ToString()));
            Application.DoEvents();

            TreeView tree = All<TreeView>(Window).Single();
            Assert.Equal(new[] { "2 \"D400\"" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // After the rebuild the first root node is selected and the tree is enabled.
            Assert.Same(tree.Nodes[0], tree.SelectedNode);
            Assert.True(tree.Enabled);
        }

        [Fact]
        public void TheFramesCetEventsReachTheRegisteredWindowWhichAnswersItsPropertiesAndDirtyState()
        {
            // The open options send two CET events before the test acts: one disables the window
            // and one hides the action area.
            var window = Open("--cet-event", "Enabled=false", "--cet-event", "ActionAreaVisible=false");
            ICetDtmActiveX cet = window.Host.CetWindow;
            // The registered CET window is the window's own control.
            Assert.Same(window.Control, cet);
            Assert.Contains("CET window registered for DTM \"SYS_1\" (kind 2)", Output.ToString());
            Assert.Contains("CET event Enabled=false: 0", Output.ToString());
            Assert.False(All<TreeView>(window).Single().Enabled);
            Assert.False(All<ActionArea>(window).Single().Visible);
            Assert.Equal(0, cet.GetProperty("Enabled", out string enabled));
            Assert.Equal("false", enabled);

            // After subscribing, an event from Navigator re-enables the tree and is passed on to
            // this class with the source QuavoLix.UICtrl.
            Assert.Equal(0, cet.Subscribe("Frame", "Enabled", this));
            Assert.Equal(0, cet.Event("Navigator", "Enabled", "true"));
            Assert.True(All<TreeView>(window).Single().Enabled);
            Assert.Equal(new[] { "QuavoLix.UICtrl Enabled true" }, _events);
            Assert.Equal(0, cet.Unsubscribe("Frame", "Enabled"));
            // Closing with an unsaved edit reports IsDirty as true.
            Type(Field<TextBox>("DeviceName", window), "Dirty_Name");
            window.Close();
            Assert.Contains("CET property IsDirty: true", Output.ToString());
        }
    }
}
