/*
 * Hosts a variable editor tab control in a view-model-driven UI area and relays between the two.
 * AttachViewModelElement builds the tab pages from the view model's TotalSize text, and the
 * variables are refreshed whenever DataSource changes. Edits and help requests from the tab
 * control are stored on the view model before it raises its own events. On load the control sizes
 * itself to its grandparent and follows that container's later size changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using TORBEVEX.VariableEditor.UI;
using SydaRio.DtmManager.DtmUi.ViewModel.VariableEditor;
using TORBEVEX.VariableEditor.DataModel;

using System.Globalization;
using System.Collections.Generic;
using TORBEVEX.VariableEditor.UI.Delegates;

namespace QuavoLix.Controls.SeVariableEditor
{
    public partial class SeVariableEditor : FdtControl, IDtmUiArea<SeVariableEditorViewModel>
    {
        private SeVariableEditorViewModel _viewModel;

        public SeVariableEditor()
        {
            InitializeComponent();
            this.variableEditorTabControl1.NlsProvider = NlsProvider.GetInstance();
            this.variableEditorTabControl1.DataChangedEvent += new VariableDataChangedHandler(variableEditorTabControl1_DataChangedEvent);
            this.variableEditorTabControl1.HelpRequestEvent += new OnlineHelpRequestHandler(VariableEditorTabControlHelpRequestEvent);
            this.variableEditorTabControl1.PrivateDialogEnabled = DtmInfoProxy.PrivateDialogEnabled;
            // Help context ids are formatted with the invariant culture, so the string does not
            // depend on the user's locale.
            this.variableEditorTabControl1.BitVariableHelpContextId = 6.ToString(CultureInfo.InvariantCulture);
            this.variableEditorTabControl1.VariableHelpContextId = 6.ToString(CultureInfo.InvariantCulture);
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel == null)
                return;

            _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            _viewModel = null;
        }

        public void AttachViewModelElement(SeVariableEditorViewModel viewModelElement)
        {
            // Detaching first removes the handler from any previous view model, so that model no
            // longer drives this control.
            ReleaseViewModelElement();

            _viewModel = viewModelElement;
            // Pages are built before subscribing, and the final UpdateProperty(null) refreshes
            // everything once, because a null name counts as update all.
            InitializeControl();
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            this.UpdateProperty(null);
        }

        public SeVariableEditorViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        // 创建分区对象。
        private void InitializeControl()
        {
            // TotalSize <-- "Input:255,InputBit:206,Output:254,OutputBit:0"
            string totalSize = _viewModel.TotalSize;
            // Each comma-separated cell is a name:size pair. With the example above, Input,
            // InputBit and Output give pages of 255, 206 and 254, and OutputBit is skipped because
            // its size is 0. Names other than the four known ones add no page, and a size that is
            // not an unsigned integer makes uint.Parse throw.
            var cells = totalSize.Split(',');
            var pages = new List<VariablePageInfo>();
            foreach (var cell in cells)
            {
                var pair = cell.Split(':');
                var size = uint.Parse(pair[1]);
                if (size == 0) continue;
                switch (pair[0])
                {
                    case "Input":
                        pages.Add(new VariablePageInfo() {PageType = VariablePageType.Input, TotalSize = size});
                        break;
                    case "InputBit":
                        pages.Add(new VariablePageInfo() { PageType = VariablePageType.InputBit, TotalSize = size });
                        break;
                    case "Output":
                        pages.Add(new VariablePageInfo() { PageType = VariablePageType.Output, TotalSize = size });
                        break;
                    case "OutputBit":
                        pages.Add(new VariablePageInfo() { PageType = VariablePageType.OutputBit, TotalSize = size });
                        break;
                }
            }
            variableEditorTabControl1.InitializeVariablePages(pages);
            variableEditorTabControl1.Readonly = _viewModel.Readonly;
        }

        private void UpdateProperty(string propertyName)
        {
            var updateAll = string.IsNullOrEmpty(propertyName);

            // Only a DataSource change or a full update reloads the variables; other property
            // names are ignored.
            if (updateAll || (propertyName == "DataSource" ))
            {
                variableEditorTabControl1.RefreshVariables(_viewModel.DataSource);
                variableEditorTabControl1.Readonly = _viewModel.Readonly;
            }
        }

        private void Parent_SizeChanged(object sender, EventArgs e)
        {
            SetSize(sender as Control);
        }

        private void SetSize(Control parentControl )
        {
            const int MarginWidth = 30;
            const int MarginHeight = 30;

            // Fills the given container minus a 30-pixel margin on each axis, never below
            // MinimumSize. An 800x500 parent gives 770x470, while 500x400 gives 470x370, which is
            // raised to the designer's 600x450 minimum.
            var controlWidth = parentControl.Size.Width - MarginWidth;
            var controlHeight = parentControl.Size.Height - MarginHeight;
            
            controlWidth = controlWidth > MinimumSize.Width ? controlWidth : MinimumSize.Width;
            controlHeight = controlHeight > MinimumSize.Height ? controlHeight : MinimumSize.Height;

            Size = new Size(controlWidth, controlHeight);
        }

        private void variableEditorTabControl1_DataChangedEvent(object sender, VariableDataChangedEventArgs eventArgs)
        {
            // The args are stored before raising, so a handler of the raised event can read them
            // from the view model.
            _viewModel.VariableDataChangedEventArg = eventArgs;
            _viewModel.RaiseDataChangedEvent();
        }

        private void SeVariableEditor_Load(object sender, EventArgs e)
        {
            // Needs both Parent and its parent at load time; sizing follows the grandparent, not
            // the direct parent.
            SetSize(Parent.Parent);
            Parent.Parent.SizeChanged += Parent_SizeChanged;
            // Unhooked when this control is disposed, so the grandparent, which can outlive it, does
            // not keep it alive or resize it afterwards.
            Control grandParent = Parent.Parent;
            Disposed += (disposedSender, disposedArgs) => grandParent.SizeChanged -= Parent_SizeChanged;
        }

        private void VariableEditorTabControlHelpRequestEvent(object sender, VariableHelpRequestEventArgs eventArgs)
        {
            // As with data changes, the args are set on the view model first and only then is the
            // event raised.
            _viewModel.OnlineHelpRequestedEventArgs = new OnlineHelpRequestedEventArgs(eventArgs.HelpContextId);
            _viewModel.RaiseHelpRequestEvent();
        }
    }


}
