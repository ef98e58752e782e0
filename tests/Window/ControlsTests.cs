using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Interop.dtmMANAGERSatellite_01;
using QuavoLix;
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeVariableEditor;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEX.VariableEditor.UI;
using Xunit;

namespace Tests.Window
{
    public class ControlsTests : IDisposable
    {
        private readonly Form _form = new Form();
        private readonly Panel _view = new Panel { Dock = DockStyle.Fill };

        /// <summary>
        /// The window's controls hosted as an application view hosts them; texts come from the DTM's NLS keys.
        /// </summary>
        public ControlsTests()
        {
            NlsProvider.GetInstance().SetNlsSource(new NlsKeys());
            _form.Controls.Add(_view);
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        [Fact]
        public void AccessListGridRaisesAddEditAndDeleteWithTheRowTag()
        {
            var data = new AuthedAddressesInfo { UpdateAuthedAddressList = true, EnableFtpService = true };
            data.AuthedAddresses.Add(new AuthedAddress { Tag = "A1", IpAddress = "10.0.0.1", SubnetMask = string.Empty });
            var viewModel = new SeAuthedAddressListViewModel { Enabled = true, DataSource = data };
            var raised = new List<AuthedAddressDataChangedEventArgs>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(viewModel.AuthedAddressDataChangedEventArg);
            var control = new SeAuthedAddressesControl();
            _view.Controls.Add(control);
            control.AttachViewModelElement(viewModel);
            _form.Show();
            DataGridView grid = WindowTest.All<DataGridView>(control).Single();
            Button[] buttons = WindowTest.All<Button>(control).ToArray();

            buttons[0].PerformClick();
            grid.Rows[0].Cells[(int)ColumnIndex.Ftp].Value = true;
            grid.Rows[0].Selected = true;
            buttons[1].PerformClick();

            Assert.Equal(new[] { AccessControlActionId.Add, AccessControlActionId.Edit, AccessControlActionId.Delete }, raised.Select(e => e.Action).ToArray());
            AuthedAddress added = raised[0].AddressesInfo.AuthedAddresses.Single();
            Assert.False(string.IsNullOrEmpty(added.Tag) || added.Tag == "A1");
            Assert.True(raised[1].AddressesInfo.AuthedAddresses.Single().EnableFtp);
            Assert.Equal(new[] { "A1", "A1" }, raised.Skip(1).Select(e => e.AddressesInfo.AuthedAddresses.Single().Tag));
        }

        [Fact]
        public void VariableEditorRaisesAnEditWithThePage()
        {
            var input = new VariablePageInfo { PageType = VariablePageType.Input, TotalSize = 4 };
            input.Variables.Add(new VariableInfo { Id = "Variable1", Name = "Var1", Type = VarTypes.WORD, Offset = 2 });
            var viewModel = new SeVariableEditorViewModel { TotalSize = "Input:4,InputBit:1,Output:0,OutputBit:0", DataSource = new List<VariablePageInfo> { input } };
            var raised = new List<VariableDataChangedEventArgs>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(viewModel.VariableDataChangedEventArg);
            var editor = new SeVariableEditor();
            _view.Controls.Add(editor);
            editor.AttachViewModelElement(viewModel);
            _form.Show();
            TabControl tabs = WindowTest.All<TabControl>(editor).Single();
            DataGridView grid = WindowTest.All<DataGridView>(tabs.TabPages[0]).Single();

            grid.Rows[0].Cells["Name"].Value = "Speed";

            Assert.Equal(2, tabs.TabCount);
            VariableDataChangedEventArgs edit = raised.Single();
            Assert.Equal(ActionIds.Edit, edit.Action);
            Assert.Equal(VariablePageType.Input, edit.PageInfo.PageType);
            VariableInfo variable = edit.PageInfo.Variables.Single();
            Assert.Equal(new[] { "Variable1", "Speed" }, new[] { variable.Id, variable.Name });
        }

        /// <summary>
        /// The DTM's NLS texts as the language-support stand-in gives them: "##" + key.
        /// </summary>
        private sealed class NlsKeys : IDTMBaseServices
        {
            public string GetNLSString(string id) => "##" + id;
            public bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet) => false;
            public void UnregisterActiveXControl(string invokeId, bool releaseDataSet) { }
            public void CloseRequest(string invokeId) { }
            public string GetDTMInfo() => null;
            public object GetItem(string key) => null;
            public void SetItem(string key, object value) { }
        }
    }
}
