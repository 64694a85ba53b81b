namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    partial class DialogCopyCfgFromSite
    {
        private System.ComponentModel.IContainer components = null;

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
            this.labelInfo = new System.Windows.Forms.Label();
            this.listBoxSourceFiles = new System.Windows.Forms.ListBox();
            this.textBoxContent = new System.Windows.Forms.TextBox();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonEmpty = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(560, 32);
            this.labelInfo.TabIndex = 0;
            // 
            // listBoxSourceFiles
            // 
            this.listBoxSourceFiles.Location = new System.Drawing.Point(12, 44);
            this.listBoxSourceFiles.Name = "listBoxSourceFiles";
            this.listBoxSourceFiles.Size = new System.Drawing.Size(200, 264);
            this.listBoxSourceFiles.TabIndex = 1;
            this.listBoxSourceFiles.SelectedIndexChanged += new System.EventHandler(this.listBoxSourceFiles_SelectedIndexChanged);
            // 
            // textBoxContent
            // 
            this.textBoxContent.Location = new System.Drawing.Point(218, 44);
            this.textBoxContent.Multiline = true;
            this.textBoxContent.Name = "textBoxContent";
            this.textBoxContent.ReadOnly = true;
            this.textBoxContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxContent.Size = new System.Drawing.Size(354, 264);
            this.textBoxContent.TabIndex = 2;
            // 
            // buttonCopy
            // 
            this.buttonCopy.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonCopy.Enabled = false;
            this.buttonCopy.Location = new System.Drawing.Point(356, 318);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(105, 28);
            this.buttonCopy.TabIndex = 3;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            // 
            // buttonEmpty
            // 
            this.buttonEmpty.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonEmpty.Location = new System.Drawing.Point(467, 318);
            this.buttonEmpty.Name = "buttonEmpty";
            this.buttonEmpty.Size = new System.Drawing.Size(105, 28);
            this.buttonEmpty.TabIndex = 4;
            this.buttonEmpty.Text = "Start empty";
            this.buttonEmpty.UseVisualStyleBackColor = true;
            // 
            // DialogCopyCfgFromSite
            // 
            this.AcceptButton = this.buttonCopy;
            this.CancelButton = this.buttonEmpty;
            this.ClientSize = new System.Drawing.Size(584, 358);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.listBoxSourceFiles);
            this.Controls.Add(this.textBoxContent);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonEmpty);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogCopyCfgFromSite";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ixsato CONFIG";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ListBox listBoxSourceFiles;
        private System.Windows.Forms.TextBox textBoxContent;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonEmpty;
    }
}
