/*
 * Shows the picture named by an image view model's ImagePath, sized by Width and Height or else by
 * the image, and forwards clicks to the view model when its ActionId is nonzero. Only changes to
 * the path, the size or all properties reload the image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// An image from ImagePath (relative paths from the UiManager's assembly directory), a placeholder when there is
    /// no such file; clicking it raises the view model's action when it has an action id.
    /// </summary>
    public class FdtImageControl : FdtControl<ImageControlViewModel>
    {
        private readonly PictureBox _pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public FdtImageControl()
        {
            _pictureBox.Click += HandlePictureBoxClick;
            Controls.Add(_pictureBox);
        }

        private void HandlePictureBoxClick(object sender, EventArgs e)
        {
            if (ViewModelElement != null && ViewModelElement.ActionId != 0)
            {
                ViewModelElement.Click();
            }
        }

        protected override void UpdateProperty(string propertyName)
        {
            ImageControlViewModel viewModel = ViewModelElement;
            OnControlPropertyChanged(viewModel, propertyName);
            if (!string.IsNullOrEmpty(propertyName) && propertyName != "ImagePath" && propertyName != "Width" && propertyName != "Height")
            {
                return;
            }

            // The shared placeholder is not disposed, since other image controls may be showing
            // it; a loaded image is disposed before it is replaced.
            if (_pictureBox.Image != Utility.PlaceholderImage)
            {
                _pictureBox.Image?.Dispose();
            }

            // A relative path is joined to the UiManager's assembly directory, or to an empty base
            // with no view or manager, which leaves it relative; a null or empty path fails
            // File.Exists and shows the placeholder.
            string path = string.IsNullOrEmpty(viewModel.ImagePath) || Path.IsPathRooted(viewModel.ImagePath)
                ? viewModel.ImagePath
                : Path.Combine(ApplicationView?.UiManager?.AssemblyDirectory ?? string.Empty, viewModel.ImagePath);
            _pictureBox.Image = File.Exists(path) ? Image.FromFile(path) : Utility.PlaceholderImage;
            // With Width 0 and Height 50 and a 64 by 32 image, the control becomes 64 by 50.
            SizeTo(viewModel.Width, viewModel.Height, _pictureBox.Image.Size);
        }
    }
}
