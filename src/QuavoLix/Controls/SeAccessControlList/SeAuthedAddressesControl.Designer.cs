namespace QuavoLix.Controls.SeAccessControlList
{
    partial class SeAuthedAddressesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        /// <param name="nlsProvider">The NLS provider.</param>
        private void InitializeComponent(NlsProvider nlsProvider)
        {
            this.parameterStateIcon = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.authedAddressesControl = new AuthedAddressesControl(nlsProvider);
            ((System.ComponentModel.ISupportInitialize)(this.parameterStateIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // parameterStateIcon
            // 
            this.parameterStateIcon.Location = new System.Drawing.Point(0, 5);
            this.parameterStateIcon.Margin = new System.Windows.Forms.Padding(0);
            this.parameterStateIcon.Name = "parameterStateIcon";
            this.parameterStateIcon.Size = new System.Drawing.Size(16, 16);
            this.parameterStateIcon.State = default(SydaRio.DtmManager.DtmUi.ViewModel.ParameterState);
            this.parameterStateIcon.StateMessage = "";
            this.parameterStateIcon.TabIndex = 1;
            this.parameterStateIcon.TabStop = false;
            // 
            // authedAddressesControl
            // 
            this.authedAddressesControl.AutoScroll = true;
            this.authedAddressesControl.Location = new System.Drawing.Point(25, 0);
            this.authedAddressesControl.Name = "authedAddressesControl";
            this.authedAddressesControl.NlsProvider = nlsProvider;
            this.authedAddressesControl.ReadOnly = false;
            this.authedAddressesControl.Size = new System.Drawing.Size(600, 240);
            this.authedAddressesControl.TabIndex = 0;
            // 
            // SeAuthedAddressesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.parameterStateIcon);
            this.Controls.Add(this.authedAddressesControl);
            this.MinimumSize = new System.Drawing.Size(610, 240);
            this.Name = "SeAuthedAddressesControl";
            this.Size = new System.Drawing.Size(625, 240);
            ((System.ComponentModel.ISupportInitialize)(this.parameterStateIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AuthedAddressesControl authedAddressesControl;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon parameterStateIcon;
    }
}
