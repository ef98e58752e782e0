using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace QuavoLix
{
    public partial class UICtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer _components;

        private IdentificationArea _identificationArea;
        private StatusArea _statusArea;
        private ActionArea _actionArea;
        private AdvancedApplicationArea _advancedApplicationArea;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UICtrl));
            this._advancedApplicationArea = new AdvancedApplicationArea();
            this._actionArea = new ActionArea();
            this._statusArea = new StatusArea();
            this._identificationArea = new IdentificationArea();
            this.SuspendLayout();
            //
            // _advancedApplicationArea
            //
            this._advancedApplicationArea.Dock = DockStyle.Fill;
            this._advancedApplicationArea.Location = new Point(0, 70);
            this._advancedApplicationArea.Name = "_advancedApplicationArea";
            this._advancedApplicationArea.NavigationAreaVisible = true;
            this._advancedApplicationArea.Size = new Size(887, 480);
            this._advancedApplicationArea.TabIndex = 2;
            //
            // _actionArea
            //
            this._actionArea.Dock = DockStyle.Bottom;
            this._actionArea.Location = new Point(0, 550);
            this._actionArea.Name = "_actionArea";
            this._actionArea.Size = new Size(887, 48);
            this._actionArea.TabIndex = 3;
            //
            // _statusArea
            //
            this._statusArea.Dock = DockStyle.Bottom;
            this._statusArea.Location = new Point(0, 598);
            this._statusArea.Name = "_statusArea";
            this._statusArea.Size = new Size(887, 25);
            this._statusArea.TabIndex = 4;
            this._statusArea.TabStop = false;
            //
            // _identificationArea
            //
            this._identificationArea.BackColor = SystemColors.Window;
            this._identificationArea.CompanyLogo = (Image)resources.GetObject("_identificationArea.CompanyLogo");
            this._identificationArea.CompanyLogoSizeMode = PictureBoxSizeMode.Normal;
            this._identificationArea.DevicePicture = (Image)resources.GetObject("_identificationArea.DevicePicture");
            this._identificationArea.DevicePictureSizeMode = PictureBoxSizeMode.Normal;
            this._identificationArea.Dock = DockStyle.Top;
            this._identificationArea.DtmSpecificArea = null;
            this._identificationArea.Location = new Point(0, 0);
            this._identificationArea.Name = "_identificationArea";
            this._identificationArea.Size = new Size(887, 70);
            this._identificationArea.TabIndex = 0;
            this._identificationArea.TabStop = false;
            this._identificationArea.TextColor = SystemColors.ControlText;
            //
            // UICtrl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this._advancedApplicationArea);
            this.Controls.Add(this._actionArea);
            this.Controls.Add(this._statusArea);
            this.Controls.Add(this._identificationArea);
            this.Name = "UICtrl";
            this.Size = new Size(887, 623);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
