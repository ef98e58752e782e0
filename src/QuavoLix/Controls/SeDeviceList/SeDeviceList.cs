/*
 * Hosts a DeviceListControl that fills this control and feeds it from an SeDeviceListViewModel.
 * The view model's DataSource becomes the list's slave devices, and its Enabled flag sets the
 * list's read-only state. Attaching releases any previous model first, subscribes to
 * PropertyChanged and pushes every property once. On Load the control sizes itself from its
 * grandparent and then follows that control's size changes.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using TORBEVEX.UtilityLib.ConfigModel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuavoLix.Controls.SeDeviceList
{
    /// <summary>
    /// This class represents a custom control, main object of the CalvaRix Device Overview Area.
    /// </summary>
    public class SeDeviceList : FdtControl, IDtmUiArea<SeDeviceListViewModel>
    {
        private System.ComponentModel.IContainer components;

        private DeviceListControl deviceListControl;

        private SeDeviceListViewModel _viewModel;

        #region Component designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.deviceListControl = new DeviceListControl();
            this.SuspendLayout();
            this.deviceListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deviceListControl.Location = new System.Drawing.Point(0, 0);
            this.deviceListControl.Name = "deviceListControl";
            this.deviceListControl.NlsProvider = null;
            this.deviceListControl.ReadOnly = true;
            this.deviceListControl.Size = new System.Drawing.Size(630, 320);
            this.deviceListControl.SlaveDevices = new SlaveDeviceList();
            this.deviceListControl.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deviceListControl);
            this.MinimumSize = new System.Drawing.Size(450, 300);
            this.Name = "SeDeviceList";
            this.Size = new System.Drawing.Size(630, 320);
            this.Load += new System.EventHandler(this.SeDeviceList_Load);
            this.ResumeLayout(false);
        }

        #endregion

        public SeDeviceList()
        {
            InitializeComponent();
            // Gives the inner list the provider it uses to translate column headers.
            deviceListControl.NlsProvider = NlsProvider.GetInstance();
        }

        /// <summary>
        /// Gets the view model element which is used to maintain the displayed information.
        /// </summary>
        public SeDeviceListViewModel ViewModelElement
        {
            get
            {
                return _viewModel;
            }
        }

        /// <summary>
        /// Call this method to attach a view model element to the control.
        /// </summary>
        /// <param name="viewModelElement">View model element this control will be attached to.</param>
        public void AttachViewModelElement(SeDeviceListViewModel viewModelElement)
        {
            // Any previously attached model is unhooked first so it no longer drives this control.
            ReleaseViewModelElement();

            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;

            // A null name refreshes both the data source and the read-only state.
            UpdateProperty(null);
        }

        /// <summary>
        /// Call this method to release the attached view model element from the control.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (object.ReferenceEquals(null, _viewModel))
            {
                return;
            }

            _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            _viewModel = null;
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            bool updateAll = string.IsNullOrEmpty(propertyName);

            if ((updateAll) || propertyName == "DataSource")
            {
                deviceListControl.SlaveDevices = _viewModel.DataSource;
            }

            // Read-only is the inverse of Enabled, and it is reapplied after a DataSource change
            // as well.
            if ((updateAll) || propertyName == "DataSource" || propertyName == "Enabled")
            {
                deviceListControl.ReadOnly = !_viewModel.Enabled;
            }
        }

        private void SeDeviceList_Load(object sender, EventArgs e)
        {
            // At load time the control must already have both a parent and a grandparent.
            SetSize(Parent.Parent);
            Parent.Parent.SizeChanged += Parent_SizeChanged;
            // Unhooked when this control is disposed, so the grandparent, which can outlive it, does
            // not keep it alive or resize it afterwards.
            Control grandParent = Parent.Parent;
            Disposed += (disposedSender, disposedArgs) => grandParent.SizeChanged -= Parent_SizeChanged;
        }

        private void Parent_SizeChanged(object sender, EventArgs e)
        {
            SetSize(sender as Control);
        }

        private void SetSize(Control parentControl)
        {
            // Keeps a 30-pixel margin with MinimumSize as the lower bound: an 800 by 500
            // grandparent gives 770 by 470, while 400 by 250 gives 450 by 300.
            int width = parentControl.Size.Width - 30;
            int height = parentControl.Size.Height - 30;

            width = (width > MinimumSize.Width) ? width : MinimumSize.Width;
            height = (height > MinimumSize.Height) ? height : MinimumSize.Height;

            Size = new Size(width, height);
        }
    }
}
