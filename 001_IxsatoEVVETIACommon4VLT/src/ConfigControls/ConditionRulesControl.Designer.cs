namespace Ixsato.EVVETIA.Common4VLT.ConfigControls
{
    partial class ConditionRulesControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.gbRuleConditionBuilder = new System.Windows.Forms.GroupBox();
			this.tlpRuleConditionMain = new System.Windows.Forms.TableLayoutPanel();
			this.tlpComboBoxes = new System.Windows.Forms.TableLayoutPanel();
			this.lbProperty = new System.Windows.Forms.Label();
			this.lbCondition = new System.Windows.Forms.Label();
			this.lbValue = new System.Windows.Forms.Label();
			this.cbProperties = new System.Windows.Forms.ComboBox();
			this.cbConditions = new System.Windows.Forms.ComboBox();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.lbPropertyType = new System.Windows.Forms.Label();
			this.cbPropertyType = new System.Windows.Forms.ComboBox();
			this.pnlConditionRules = new System.Windows.Forms.Panel();
			this.dgv = new System.Windows.Forms.DataGridView();
			this.dgvCheckRuleColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dgvPropertyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvForEntityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvPropertyDataTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvConditionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnReplace = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.chbAtLeastOne = new System.Windows.Forms.CheckBox();
			this.gbRuleConditionBuilder.SuspendLayout();
			this.tlpRuleConditionMain.SuspendLayout();
			this.tlpComboBoxes.SuspendLayout();
			this.pnlConditionRules.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
			this.tlpButtons.SuspendLayout();
			this.tlpMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRuleConditionBuilder
			// 
			this.gbRuleConditionBuilder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbRuleConditionBuilder.Controls.Add(this.tlpRuleConditionMain);
			this.gbRuleConditionBuilder.Location = new System.Drawing.Point(2, 2);
			this.gbRuleConditionBuilder.Margin = new System.Windows.Forms.Padding(2);
			this.gbRuleConditionBuilder.Name = "gbRuleConditionBuilder";
			this.gbRuleConditionBuilder.Padding = new System.Windows.Forms.Padding(2);
			this.gbRuleConditionBuilder.Size = new System.Drawing.Size(495, 222);
			this.gbRuleConditionBuilder.TabIndex = 1;
			this.gbRuleConditionBuilder.TabStop = false;
			this.gbRuleConditionBuilder.Text = "Rule condition builder";
			// 
			// tlpRuleConditionMain
			// 
			this.tlpRuleConditionMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpRuleConditionMain.ColumnCount = 1;
			this.tlpRuleConditionMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpRuleConditionMain.Controls.Add(this.tlpComboBoxes, 0, 0);
			this.tlpRuleConditionMain.Controls.Add(this.pnlConditionRules, 0, 2);
			this.tlpRuleConditionMain.Controls.Add(this.tlpButtons, 0, 1);
			this.tlpRuleConditionMain.Location = new System.Drawing.Point(7, 17);
			this.tlpRuleConditionMain.Margin = new System.Windows.Forms.Padding(2);
			this.tlpRuleConditionMain.Name = "tlpRuleConditionMain";
			this.tlpRuleConditionMain.RowCount = 3;
			this.tlpRuleConditionMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
			this.tlpRuleConditionMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
			this.tlpRuleConditionMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
			this.tlpRuleConditionMain.Size = new System.Drawing.Size(483, 201);
			this.tlpRuleConditionMain.TabIndex = 0;
			// 
			// tlpComboBoxes
			// 
			this.tlpComboBoxes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpComboBoxes.ColumnCount = 4;
			this.tlpComboBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpComboBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpComboBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpComboBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpComboBoxes.Controls.Add(this.lbProperty, 1, 0);
			this.tlpComboBoxes.Controls.Add(this.lbCondition, 2, 0);
			this.tlpComboBoxes.Controls.Add(this.lbValue, 3, 0);
			this.tlpComboBoxes.Controls.Add(this.cbProperties, 1, 1);
			this.tlpComboBoxes.Controls.Add(this.cbConditions, 2, 1);
			this.tlpComboBoxes.Controls.Add(this.tbValue, 3, 1);
			this.tlpComboBoxes.Controls.Add(this.lbPropertyType, 0, 0);
			this.tlpComboBoxes.Controls.Add(this.cbPropertyType, 0, 1);
			this.tlpComboBoxes.Location = new System.Drawing.Point(2, 2);
			this.tlpComboBoxes.Margin = new System.Windows.Forms.Padding(2);
			this.tlpComboBoxes.Name = "tlpComboBoxes";
			this.tlpComboBoxes.RowCount = 2;
			this.tlpComboBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpComboBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpComboBoxes.Size = new System.Drawing.Size(479, 50);
			this.tlpComboBoxes.TabIndex = 0;
			// 
			// lbProperty
			// 
			this.lbProperty.AutoSize = true;
			this.lbProperty.Location = new System.Drawing.Point(121, 2);
			this.lbProperty.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
			this.lbProperty.Name = "lbProperty";
			this.lbProperty.Size = new System.Drawing.Size(46, 13);
			this.lbProperty.TabIndex = 0;
			this.lbProperty.Text = "Property";
			// 
			// lbCondition
			// 
			this.lbCondition.AutoSize = true;
			this.lbCondition.Location = new System.Drawing.Point(240, 2);
			this.lbCondition.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
			this.lbCondition.Name = "lbCondition";
			this.lbCondition.Size = new System.Drawing.Size(51, 13);
			this.lbCondition.TabIndex = 1;
			this.lbCondition.Text = "Condition";
			// 
			// lbValue
			// 
			this.lbValue.AutoSize = true;
			this.lbValue.Location = new System.Drawing.Point(359, 2);
			this.lbValue.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
			this.lbValue.Name = "lbValue";
			this.lbValue.Size = new System.Drawing.Size(34, 13);
			this.lbValue.TabIndex = 2;
			this.lbValue.Text = "Value";
			// 
			// cbProperties
			// 
			this.cbProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProperties.FormattingEnabled = true;
			this.cbProperties.Location = new System.Drawing.Point(121, 22);
			this.cbProperties.Margin = new System.Windows.Forms.Padding(2);
			this.cbProperties.MaxDropDownItems = 15;
			this.cbProperties.Name = "cbProperties";
			this.cbProperties.Size = new System.Drawing.Size(115, 21);
			this.cbProperties.Sorted = true;
			this.cbProperties.TabIndex = 4;
			this.cbProperties.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProperties_SelectedIndexChanged);
			// 
			// cbConditions
			// 
			this.cbConditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbConditions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbConditions.FormattingEnabled = true;
			this.cbConditions.Location = new System.Drawing.Point(240, 22);
			this.cbConditions.Margin = new System.Windows.Forms.Padding(2);
			this.cbConditions.MaxDropDownItems = 10;
			this.cbConditions.Name = "cbConditions";
			this.cbConditions.Size = new System.Drawing.Size(115, 21);
			this.cbConditions.TabIndex = 5;
			// 
			// tbValue
			// 
			this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbValue.Location = new System.Drawing.Point(359, 22);
			this.tbValue.Margin = new System.Windows.Forms.Padding(2);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(118, 20);
			this.tbValue.TabIndex = 6;
			// 
			// lbPropertyType
			// 
			this.lbPropertyType.AutoSize = true;
			this.lbPropertyType.Location = new System.Drawing.Point(2, 2);
			this.lbPropertyType.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
			this.lbPropertyType.Name = "lbPropertyType";
			this.lbPropertyType.Size = new System.Drawing.Size(61, 13);
			this.lbPropertyType.TabIndex = 6;
			this.lbPropertyType.Text = "Property for";
			// 
			// cbPropertyType
			// 
			this.cbPropertyType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbPropertyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPropertyType.FormattingEnabled = true;
			this.cbPropertyType.Location = new System.Drawing.Point(2, 22);
			this.cbPropertyType.Margin = new System.Windows.Forms.Padding(2);
			this.cbPropertyType.MaxDropDownItems = 15;
			this.cbPropertyType.Name = "cbPropertyType";
			this.cbPropertyType.Size = new System.Drawing.Size(115, 21);
			this.cbPropertyType.Sorted = true;
			this.cbPropertyType.TabIndex = 3;
			this.cbPropertyType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPropertyType_SelectedIndexChanged);
			// 
			// pnlConditionRules
			// 
			this.pnlConditionRules.Controls.Add(this.dgv);
			this.pnlConditionRules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlConditionRules.Location = new System.Drawing.Point(2, 98);
			this.pnlConditionRules.Margin = new System.Windows.Forms.Padding(2);
			this.pnlConditionRules.Name = "pnlConditionRules";
			this.pnlConditionRules.Size = new System.Drawing.Size(479, 101);
			this.pnlConditionRules.TabIndex = 1;
			// 
			// dgv
			// 
			this.dgv.AllowUserToAddRows = false;
			this.dgv.AllowUserToDeleteRows = false;
			this.dgv.AllowUserToResizeRows = false;
			this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgv.BackgroundColor = System.Drawing.Color.White;
			this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckRuleColumn,
            this.dgvPropertyColumn,
            this.dgvForEntityColumn,
            this.dgvPropertyDataTypeColumn,
            this.dgvConditionColumn,
            this.dgvValueColumn});
			this.dgv.Location = new System.Drawing.Point(0, 1);
			this.dgv.MultiSelect = false;
			this.dgv.Name = "dgv";
			this.dgv.RowHeadersVisible = false;
			this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgv.ShowCellErrors = false;
			this.dgv.ShowCellToolTips = false;
			this.dgv.ShowEditingIcon = false;
			this.dgv.ShowRowErrors = false;
			this.dgv.Size = new System.Drawing.Size(475, 97);
			this.dgv.TabIndex = 0;
			this.dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellContentClick);
			this.dgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseDoubleClick);
			this.dgv.SelectionChanged += new System.EventHandler(this.DataGridView_SelectionChanged);
			this.dgv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseDown);
			// 
			// dgvCheckRuleColumn
			// 
			this.dgvCheckRuleColumn.FillWeight = 20F;
			this.dgvCheckRuleColumn.HeaderText = "Check";
			this.dgvCheckRuleColumn.Name = "dgvCheckRuleColumn";
			this.dgvCheckRuleColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvCheckRuleColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dgvPropertyColumn
			// 
			this.dgvPropertyColumn.HeaderText = "Property";
			this.dgvPropertyColumn.Name = "dgvPropertyColumn";
			this.dgvPropertyColumn.ReadOnly = true;
			// 
			// dgvForEntityColumn
			// 
			this.dgvForEntityColumn.HeaderText = "For entity";
			this.dgvForEntityColumn.Name = "dgvForEntityColumn";
			this.dgvForEntityColumn.ReadOnly = true;
			// 
			// dgvPropertyDataTypeColumn
			// 
			this.dgvPropertyDataTypeColumn.HeaderText = "Property data type";
			this.dgvPropertyDataTypeColumn.Name = "dgvPropertyDataTypeColumn";
			this.dgvPropertyDataTypeColumn.ReadOnly = true;
			// 
			// dgvConditionColumn
			// 
			this.dgvConditionColumn.HeaderText = "Condition";
			this.dgvConditionColumn.Name = "dgvConditionColumn";
			this.dgvConditionColumn.ReadOnly = true;
			// 
			// dgvValueColumn
			// 
			this.dgvValueColumn.HeaderText = "Value";
			this.dgvValueColumn.Name = "dgvValueColumn";
			this.dgvValueColumn.ReadOnly = true;
			// 
			// tlpButtons
			// 
			this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpButtons.ColumnCount = 6;
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpButtons.Controls.Add(this.btnDown, 4, 0);
			this.tlpButtons.Controls.Add(this.btnAdd, 1, 0);
			this.tlpButtons.Controls.Add(this.btnReplace, 2, 0);
			this.tlpButtons.Controls.Add(this.btnRemove, 3, 0);
			this.tlpButtons.Controls.Add(this.btnUp, 5, 0);
			this.tlpButtons.Controls.Add(this.chbAtLeastOne, 0, 0);
			this.tlpButtons.Location = new System.Drawing.Point(2, 56);
			this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 1;
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.Size = new System.Drawing.Size(479, 38);
			this.tlpButtons.TabIndex = 2;
			// 
			// btnDown
			// 
			this.btnDown.Image = global::Ixsato.EVVETIA.Common4VLT.Properties.Resources.ArrowDown;
			this.btnDown.Location = new System.Drawing.Point(409, 2);
			this.btnDown.Margin = new System.Windows.Forms.Padding(2);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(32, 32);
			this.btnDown.TabIndex = 3;
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.ButtonDown_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Image = global::Ixsato.EVVETIA.Common4VLT.Properties.Resources.RowAdd;
			this.btnAdd.Location = new System.Drawing.Point(301, 2);
			this.btnAdd.Margin = new System.Windows.Forms.Padding(2);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(32, 32);
			this.btnAdd.TabIndex = 0;
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// btnReplace
			// 
			this.btnReplace.Image = global::Ixsato.EVVETIA.Common4VLT.Properties.Resources.RowReplace;
			this.btnReplace.Location = new System.Drawing.Point(337, 2);
			this.btnReplace.Margin = new System.Windows.Forms.Padding(2);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(32, 32);
			this.btnReplace.TabIndex = 1;
			this.btnReplace.UseVisualStyleBackColor = true;
			this.btnReplace.Click += new System.EventHandler(this.ButtonReplace_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Image = global::Ixsato.EVVETIA.Common4VLT.Properties.Resources.RowRemove;
			this.btnRemove.Location = new System.Drawing.Point(373, 2);
			this.btnRemove.Margin = new System.Windows.Forms.Padding(2);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(32, 32);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
			// 
			// btnUp
			// 
			this.btnUp.Image = global::Ixsato.EVVETIA.Common4VLT.Properties.Resources.ArrowUp;
			this.btnUp.Location = new System.Drawing.Point(445, 2);
			this.btnUp.Margin = new System.Windows.Forms.Padding(2);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(32, 32);
			this.btnUp.TabIndex = 4;
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.ButtonUp_Click);
			// 
			// tlpMain
			// 
			this.tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.gbRuleConditionBuilder, 0, 0);
			this.tlpMain.Location = new System.Drawing.Point(6, 6);
			this.tlpMain.Margin = new System.Windows.Forms.Padding(2);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 1;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Size = new System.Drawing.Size(499, 226);
			this.tlpMain.TabIndex = 2;
			// 
			// chbAtLeastOne
			// 
			this.chbAtLeastOne.AutoSize = true;
			this.chbAtLeastOne.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.chbAtLeastOne.Location = new System.Drawing.Point(3, 18);
			this.chbAtLeastOne.Name = "chbAtLeastOne";
			this.chbAtLeastOne.Size = new System.Drawing.Size(293, 17);
			this.chbAtLeastOne.TabIndex = 5;
			this.chbAtLeastOne.Text = "One match is sufficient";
			this.chbAtLeastOne.UseVisualStyleBackColor = true;
			// 
			// ConditionRulesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tlpMain);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "ConditionRulesControl";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Size = new System.Drawing.Size(512, 239);
			this.Load += new System.EventHandler(this.LoadControl);
			this.gbRuleConditionBuilder.ResumeLayout(false);
			this.tlpRuleConditionMain.ResumeLayout(false);
			this.tlpComboBoxes.ResumeLayout(false);
			this.tlpComboBoxes.PerformLayout();
			this.pnlConditionRules.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
			this.tlpButtons.ResumeLayout(false);
			this.tlpButtons.PerformLayout();
			this.tlpMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox gbRuleConditionBuilder;
		private System.Windows.Forms.TableLayoutPanel tlpRuleConditionMain;
		private System.Windows.Forms.TableLayoutPanel tlpComboBoxes;
		private System.Windows.Forms.Label lbProperty;
		private System.Windows.Forms.Label lbCondition;
		private System.Windows.Forms.Label lbValue;
		private System.Windows.Forms.ComboBox cbProperties;
		private System.Windows.Forms.ComboBox cbConditions;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Panel pnlConditionRules;
		private System.Windows.Forms.DataGridView dgv;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.Label lbPropertyType;
		private System.Windows.Forms.ComboBox cbPropertyType;
		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnReplace;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dgvCheckRuleColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvPropertyColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvForEntityColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvPropertyDataTypeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvConditionColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvValueColumn;
		private System.Windows.Forms.CheckBox chbAtLeastOne;
	}
}
