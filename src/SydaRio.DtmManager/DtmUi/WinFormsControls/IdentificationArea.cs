/*
 * Lays out a header row: a logo docked left, a device picture docked right and, filling the
 * middle, a panel with the device name over the device type and an optional host-supplied control
 * below them. Only the two texts come from the view model and are refreshed on every property
 * change. Images, size modes, text colour and the extra control are set by the host through
 * properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The header: company logo, device name and type, an optional DTM-specific control and the device picture.
    /// </summary>
    public class IdentificationArea : UserControl, IDtmUiArea<IdentificationAreaViewModel>
    {
        /// <summary>
        /// Both pictures show Utility.PlaceholderImage until the host sets CompanyLogo or
        /// DevicePicture.
        /// </summary>
        private readonly PictureBox _companyLogo = new PictureBox { Dock = DockStyle.Left, Width = 120, Image = Utility.PlaceholderImage };
        private readonly PictureBox _devicePicture = new PictureBox { Dock = DockStyle.Right, Width = 120, Image = Utility.PlaceholderImage };
        private readonly Panel _textPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10, 8, 10, 0) };
        private readonly Label _deviceName = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Label _deviceType = new Label { Dock = DockStyle.Top, Height = 20 };
        private Control _dtmSpecificArea;

        public IdentificationArea()
        {
            // The name uses the control's font family, three points larger and bold.
            _deviceName.Font = new Font(Font.FontFamily, Font.Size + 3, FontStyle.Bold);
            _textPanel.Controls.Add(_deviceType);
            // Docking is processed from the last-added control back, so the name, added after the
            // type, sits on top.
            _textPanel.Controls.Add(_deviceName);
            // The filling panel is added first so it is docked last and takes only the space the
            // two pictures leave.
            Controls.Add(_textPanel);
            Controls.Add(_devicePicture);
            Controls.Add(_companyLogo);
        }

        public IdentificationAreaViewModel ViewModelElement { get; private set; }

        public Image CompanyLogo
        {
            get { return _companyLogo.Image; }
            set { _companyLogo.Image = value; }
        }

        public PictureBoxSizeMode CompanyLogoSizeMode
        {
            get { return _companyLogo.SizeMode; }
            set { _companyLogo.SizeMode = value; }
        }

        public Image DevicePicture
        {
            get { return _devicePicture.Image; }
            set { _devicePicture.Image = value; }
        }

        public PictureBoxSizeMode DevicePictureSizeMode
        {
            get { return _devicePicture.SizeMode; }
            set { _devicePicture.SizeMode = value; }
        }

        /// <summary>
        /// A control of the DTM shown below the device name and type; null for none.
        /// </summary>
        public Control DtmSpecificArea
        {
            get { return _dtmSpecificArea; }
            set
            {
                if (_dtmSpecificArea != null)
                {
                    // The old control is only removed, not disposed, so it stays with whoever set
                    // it.
                    _textPanel.Controls.Remove(_dtmSpecificArea);
                }

                _dtmSpecificArea = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    _textPanel.Controls.Add(value);
                    // BringToFront moves it to the front of the z-order, so it is docked after the
                    // two labels and fills what they leave below.
                    value.BringToFront();
                }
            }
        }

        public Color TextColor
        {
            get { return _deviceName.ForeColor; }
            set
            {
                _deviceName.ForeColor = value;
                _deviceType.ForeColor = value;
            }
        }

        public void AttachViewModelElement(IdentificationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            UpdateTexts();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
            }
        }

        /// <summary>
        /// Any property change, whatever its name, refreshes both texts.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            // Runs only while an element is attached, so ViewModelElement is never null here.
            _deviceName.Text = ViewModelElement.DeviceName;
            _deviceType.Text = ViewModelElement.DeviceType;
        }
    }
}
