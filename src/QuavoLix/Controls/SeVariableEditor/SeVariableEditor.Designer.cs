namespace QuavoLix.Controls.SeVariableEditor
{
    partial class SeVariableEditor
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
        private void InitializeComponent()
        {
            this.variableEditorTabControl1 = new TORBEVEX.VariableEditor.UI.VariableEditorTabControl();
            this.SuspendLayout();
            // 
            // variableEditorTabControl1
            // 
            this.variableEditorTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variableEditorTabControl1.Location = new System.Drawing.Point(0, 0);
            this.variableEditorTabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.variableEditorTabControl1.Name = "variableEditorTabControl1";
            this.variableEditorTabControl1.NlsProvider = null;
            this.variableEditorTabControl1.PrivateDialogEnabled = true;
            this.variableEditorTabControl1.Readonly = false;
            this.variableEditorTabControl1.Size = new System.Drawing.Size(753, 452);
            this.variableEditorTabControl1.TabIndex = 0;
            this.variableEditorTabControl1.VariableNameValidator = null;
            // 
            // SeVariableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.variableEditorTabControl1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = "SeVariableEditor";
            this.Size = new System.Drawing.Size(753, 452);
            this.Load += new System.EventHandler(this.SeVariableEditor_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private TORBEVEX.VariableEditor.UI.VariableEditorTabControl variableEditorTabControl1;
    }
}
