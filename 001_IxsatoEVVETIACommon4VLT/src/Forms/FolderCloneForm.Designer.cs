namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    partial class FolderCloneForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderCloneForm));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.lblFldrName = new System.Windows.Forms.Label();
            this.lblCreateUnderFldr = new System.Windows.Forms.Label();
            this.lblCloneLevel = new System.Windows.Forms.Label();
            this.textBoxNewFolderNumber = new System.Windows.Forms.TextBox();
            this.textBoxNewFolderName = new System.Windows.Forms.TextBox();
            this.textBoxSourceFolderPath = new System.Windows.Forms.TextBox();
            this.textBoxTargetFolderPath = new System.Windows.Forms.TextBox();
            this.comboBoxCloneToDepth = new System.Windows.Forms.ComboBox();
            this.textBoxNewFolderTitle = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSrcFldr = new System.Windows.Forms.Label();
            this.chkCloneInclACL = new System.Windows.Forms.CheckBox();
            this.lblNewFldrNum = new System.Windows.Forms.Label();
            this.buttonBrowseForTargetFldr = new System.Windows.Forms.Button();
            this.buttonBrowseForSourceFldr = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonExit
            // 
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // lblFldrName
            // 
            resources.ApplyResources(this.lblFldrName, "lblFldrName");
            this.lblFldrName.Name = "lblFldrName";
            // 
            // lblCreateUnderFldr
            // 
            resources.ApplyResources(this.lblCreateUnderFldr, "lblCreateUnderFldr");
            this.lblCreateUnderFldr.Name = "lblCreateUnderFldr";
            // 
            // lblCloneLevel
            // 
            resources.ApplyResources(this.lblCloneLevel, "lblCloneLevel");
            this.lblCloneLevel.Name = "lblCloneLevel";
            // 
            // textBoxNewFolderNumber
            // 
            resources.ApplyResources(this.textBoxNewFolderNumber, "textBoxNewFolderNumber");
            this.textBoxNewFolderNumber.Name = "textBoxNewFolderNumber";
            this.textBoxNewFolderNumber.TextChanged += new System.EventHandler(this.textBoxNewFolder_TextChanged);
            // 
            // textBoxNewFolderName
            // 
            resources.ApplyResources(this.textBoxNewFolderName, "textBoxNewFolderName");
            this.textBoxNewFolderName.Name = "textBoxNewFolderName";
            this.textBoxNewFolderName.ReadOnly = true;
            this.textBoxNewFolderName.TabStop = false;
            // 
            // textBoxSourceFolderPath
            // 
            resources.ApplyResources(this.textBoxSourceFolderPath, "textBoxSourceFolderPath");
            this.textBoxSourceFolderPath.Name = "textBoxSourceFolderPath";
            this.textBoxSourceFolderPath.ReadOnly = true;
            this.textBoxSourceFolderPath.TabStop = false;
            // 
            // textBoxTargetFolderPath
            // 
            resources.ApplyResources(this.textBoxTargetFolderPath, "textBoxTargetFolderPath");
            this.textBoxTargetFolderPath.Name = "textBoxTargetFolderPath";
            this.textBoxTargetFolderPath.ReadOnly = true;
            this.textBoxTargetFolderPath.TabStop = false;
            // 
            // comboBoxCloneToDepth
            // 
            resources.ApplyResources(this.comboBoxCloneToDepth, "comboBoxCloneToDepth");
            this.comboBoxCloneToDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCloneToDepth.FormattingEnabled = true;
            this.comboBoxCloneToDepth.Items.AddRange(new object[] {
            resources.GetString("comboBoxCloneToDepth.Items"),
            resources.GetString("comboBoxCloneToDepth.Items1"),
            resources.GetString("comboBoxCloneToDepth.Items2"),
            resources.GetString("comboBoxCloneToDepth.Items3"),
            resources.GetString("comboBoxCloneToDepth.Items4"),
            resources.GetString("comboBoxCloneToDepth.Items5"),
            resources.GetString("comboBoxCloneToDepth.Items6"),
            resources.GetString("comboBoxCloneToDepth.Items7"),
            resources.GetString("comboBoxCloneToDepth.Items8"),
            resources.GetString("comboBoxCloneToDepth.Items9")});
            this.comboBoxCloneToDepth.Name = "comboBoxCloneToDepth";
            // 
            // textBoxNewFolderTitle
            // 
            resources.ApplyResources(this.textBoxNewFolderTitle, "textBoxNewFolderTitle");
            this.textBoxNewFolderTitle.Name = "textBoxNewFolderTitle";
            this.textBoxNewFolderTitle.TextChanged += new System.EventHandler(this.textBoxNewFolder_TextChanged);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusLabel1
            // 
            resources.ApplyResources(this.statusLabel1, "statusLabel1");
            this.statusLabel1.Name = "statusLabel1";
            // 
            // lblSrcFldr
            // 
            resources.ApplyResources(this.lblSrcFldr, "lblSrcFldr");
            this.lblSrcFldr.Name = "lblSrcFldr";
            // 
            // chkCloneInclACL
            // 
            resources.ApplyResources(this.chkCloneInclACL, "chkCloneInclACL");
            this.chkCloneInclACL.Name = "chkCloneInclACL";
            this.chkCloneInclACL.UseVisualStyleBackColor = true;
            // 
            // lblNewFldrNum
            // 
            resources.ApplyResources(this.lblNewFldrNum, "lblNewFldrNum");
            this.lblNewFldrNum.Name = "lblNewFldrNum";
            // 
            // buttonBrowseForTargetFldr
            // 
            resources.ApplyResources(this.buttonBrowseForTargetFldr, "buttonBrowseForTargetFldr");
            this.buttonBrowseForTargetFldr.Name = "buttonBrowseForTargetFldr";
            this.buttonBrowseForTargetFldr.UseVisualStyleBackColor = true;
            this.buttonBrowseForTargetFldr.Click += new System.EventHandler(this.BrowseForTargetFldr_Click);
            // 
            // buttonBrowseForSourceFldr
            // 
            resources.ApplyResources(this.buttonBrowseForSourceFldr, "buttonBrowseForSourceFldr");
            this.buttonBrowseForSourceFldr.Name = "buttonBrowseForSourceFldr";
            this.buttonBrowseForSourceFldr.UseVisualStyleBackColor = true;
            this.buttonBrowseForSourceFldr.Click += new System.EventHandler(this.buttonBrowseForSourceFldr_Click);
            // 
            // FolderCloneForm
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonExit;
            this.Controls.Add(this.buttonBrowseForSourceFldr);
            this.Controls.Add(this.buttonBrowseForTargetFldr);
            this.Controls.Add(this.chkCloneInclACL);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.textBoxNewFolderTitle);
            this.Controls.Add(this.comboBoxCloneToDepth);
            this.Controls.Add(this.textBoxTargetFolderPath);
            this.Controls.Add(this.textBoxSourceFolderPath);
            this.Controls.Add(this.textBoxNewFolderName);
            this.Controls.Add(this.textBoxNewFolderNumber);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.lblNewFldrNum);
            this.Controls.Add(this.lblSrcFldr);
            this.Controls.Add(this.lblCloneLevel);
            this.Controls.Add(this.lblCreateUnderFldr);
            this.Controls.Add(this.lblFldrName);
            this.Name = "FolderCloneForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FolderCloneForm_FormClosing);
            this.Load += new System.EventHandler(this.FolderCloneForm_Load);
            this.Shown += new System.EventHandler(this.FolderCloneForm_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label lblFldrName;
        private System.Windows.Forms.Label lblCreateUnderFldr;
        private System.Windows.Forms.Label lblCloneLevel;
        private System.Windows.Forms.TextBox textBoxNewFolderNumber;
        private System.Windows.Forms.TextBox textBoxNewFolderName;
        private System.Windows.Forms.TextBox textBoxSourceFolderPath;
        private System.Windows.Forms.TextBox textBoxTargetFolderPath;
        private System.Windows.Forms.ComboBox comboBoxCloneToDepth;
        private System.Windows.Forms.TextBox textBoxNewFolderTitle;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel1;
        private System.Windows.Forms.Label lblSrcFldr;
        private System.Windows.Forms.CheckBox chkCloneInclACL;
        private System.Windows.Forms.Label lblNewFldrNum;
        private System.Windows.Forms.Button buttonBrowseForTargetFldr;
        private System.Windows.Forms.Button buttonBrowseForSourceFldr;
    }
}
