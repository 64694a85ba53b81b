/*
 * Lets the user tick Vault entity categories and returns the ticked ones as a CategoryRulesConfig.
 * The constructor stores the category list and the saved settings. UpdateValuesBySaveConfig then
 * builds AllRuleConfig with one CategoryRule per category, AddCategoryRows shows them in the grid,
 * and the filter combo box is filled with the entity classes present. Each grid row's Tag is the
 * CategoryRule object from AllRuleConfig, so ticking a row changes that object directly and the
 * state survives re-filtering. GetValues reads the ticked rules from AllRuleConfig, not from the
 * grid.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Ixsato.EVVETIA.Common4VLT.ConfigControls
{

	/// <summary>
	/// XML-serialized settings; each list entry is written as a CategoryRule element.
	/// </summary>
	[Serializable]
	public class CategoryRulesConfig
	{
		[XmlArrayItem("CategoryRule", IsNullable = false)]
		public List<CategoryRule> CategoryRules { get; set; }

		public CategoryRulesConfig()
		{
			CategoryRules = new List<CategoryRule>();
		}
	}

	[Serializable]
	public class CategoryRule
	{
		[XmlAttribute]
		public bool Checked { get; set; }
		[XmlAttribute]
		public Enums.ClassIds EntityClassId { get; set; }
		[XmlAttribute]
		public long CategoryId { get; set; }
		[XmlAttribute] 
		public string DisplayName { get; set; }
		/// <summary>
		/// Not written to XML; UpdateValuesBySaveConfig fills it again from the category each time.
		/// </summary>
		[XmlIgnore] 
		public string Description { get; set; }
	}


	public class CategoryRulesControl : BaseConfigControl
	{
		public CategoryRulesControl(List<EntityCategory> listEntityCategory, CategoryRulesConfig config)
		{
			Config = config;
			ListEntityCategory = listEntityCategory;
			InitializeThis();
		}

		/// <summary>
		/// Order matters. The designer controls must exist first, and AllRuleConfig must be built
		/// before rows are added. The filter combo box is filled last and rebuilds the grid again
		/// when its selection is set.
		/// </summary>
		private void InitializeThis()
		{
			try
			{
				InitializeComponent();
				SystemName = "CategoryRules";
				DisplayName = "Category rules";

				UpdateValuesBySaveConfig();
				AddCategoryRows();
				InitializeCategoryFilterCombobox();
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}

		private void InitializeCategoryFilterCombobox()
		{
			try
			{
				cbCategoryFilter.Items.Clear();
				cbCategoryFilter.Items.Add("ALL");

				// Filter entries are the distinct entity class names of the rules, in the order
				// they first appear.
				IEnumerable<string> entityClassIds = AllRuleConfig.Select(s => s.EntityClassId.ToString()).Distinct();
				foreach (string item in entityClassIds)
				{
					cbCategoryFilter.Items.Add(item);
				}

				// Setting the selection raises SelectedIndexChanged, so the filter handler
				// rebuilds the grid once more.
				cbCategoryFilter.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}

		private List<EntityCategory> ListEntityCategory { get; set; }
		private List<CategoryRule> AllRuleConfig { get; set; }


		private CategoryRulesConfig Config { get; }


		private void ComboBoxCategoryFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// The chosen name is parsed back into a class id; AddCategoryRows treats N_A as no
				// filter.
				Enums.ClassIds classIdFilter = Enums.ParseClassId(cbCategoryFilter.SelectedItem.ToString());
				AddCategoryRows(classIdFilter);
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}

		}

		private void ToolStripCheckAllEntities_Click(object sender, EventArgs e)
		{
			try
			{
				CheckOrUncheckAllRows(true);
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}

		private void ToolStripUncheckAllEntities_Click(object sender, EventArgs e)
		{
			try
			{
				CheckOrUncheckAllRows(false);
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}

		/// <summary>
		/// Works only on the rows the current filter shows; rules hidden by the filter keep their
		/// checked state.
		/// </summary>
		private void CheckOrUncheckAllRows(bool checkValue)
		{
			if (dgv.Rows.Count > 0)
			{
				// Moving the current cell to the read-only name column ends any check box edit
				// before the values are set.
				dgv.CurrentCell = dgv.CurrentRow.Cells[dgvCategoryNameColumn.Index];

				foreach (DataGridViewRow row in dgv.Rows)
				{
					ChangeRowValue(checkValue, row);
				}
			}
		}

		private void DataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			DataGridViewEventMouseDown(dgv, e);
		}

		private void DataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// Column 0 is the check box column; the new value is the opposite of the cell's
				// stored Value.
				if (e.ColumnIndex == 0 && e.RowIndex >= 0)
				{
					bool checkValue = !Convert.ToBoolean(dgv.Rows[e.RowIndex].Cells[dgvCheckColumn.Index].Value);
					ChangeRowValue(checkValue, dgv.Rows[e.RowIndex]);
				}
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}

		private void DataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				// A left double-click on any cell toggles its row's check, whichever column was
				// hit. Header cells have index -1 and are ignored.
				if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Button != MouseButtons.Left) return;
				bool checkValue = !Convert.ToBoolean(dgv.Rows[e.RowIndex].Cells[dgvCheckColumn.Index].Value);
				ChangeRowValue(checkValue, dgv.Rows[e.RowIndex]);
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}

		/// <summary>
		/// Keeps rule, cell and colour in step: a checked row gets SelectedDataGridViewRow and an
		/// unchecked one the grid's default row colour. A row without a CategoryRule Tag only has
		/// its cell and colour changed.
		/// </summary>
		private void ChangeRowValue(bool checkValue, DataGridViewRow row)
		{
			CategoryRule categoryRule = row.Tag as CategoryRule;
			if (categoryRule != null)
			{
				categoryRule.Checked = checkValue;
			}

			row.Cells[dgvCheckColumn.Index].Value = checkValue;
			row.DefaultCellStyle.BackColor = checkValue ? SelectedDataGridViewRow : dgv.RowsDefaultCellStyle.BackColor;
		}

		/// <summary>
		/// Clears and refills the grid from AllRuleConfig. With the default N_A every rule is
		/// shown; otherwise only rules of the given class appear.
		/// </summary>
		private void AddCategoryRows(Enums.ClassIds categoryFilter = Enums.ClassIds.N_A)
		{
			dgv.Rows.Clear();
			foreach (CategoryRule rule in AllRuleConfig)
			{
				if (categoryFilter == Enums.ClassIds.N_A || rule.EntityClassId == categoryFilter)
				{
					AddCategoryRow(rule);
				}
			}
		}

		private void AddCategoryRow(CategoryRule crc)
		{
			try
			{
				DataGridViewRow gridRow = new DataGridViewRow() { Tag = crc, Height = DataGridRowHeight, ContextMenuStrip = cmsDgvRow };
				gridRow.CreateCells(dgv);

				gridRow.Cells[dgvCategoryNameColumn.Index].Value = crc.DisplayName;
				gridRow.Cells[dgvCategoryAssignmentColumn.Index].Value = crc.EntityClassId;
				gridRow.Cells[dgvCategoryDescriptionColumn.Index].Value = crc.Description;
				
				// Called before the row joins the grid, so the row is already coloured when it
				// appears.
				ChangeRowValue(crc.Checked, gridRow);

				dgv.Rows.Add(gridRow);

			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
				throw ex;
			}
		}

		#region Methode
		/// <summary>
		/// A category starts checked when the saved settings contain a checked rule with the same
		/// CategoryId. For saved rules {7 checked} and categories 7 and 9, rule 7 starts checked
		/// and 9 unchecked. Saved rules whose category is not in the list are not carried over. The
		/// grid is not refilled here.
		/// </summary>
		public sealed override void UpdateValuesBySaveConfig()
		{
			try
			{
				AllRuleConfig = new List<CategoryRule>();
				foreach (EntityCategory category in ListEntityCategory)
				{
					CategoryRule crc = new CategoryRule()
					{
						CategoryId = category.ID,
						DisplayName = category.Name,
						Description = category.Description,
						EntityClassId = Enums.ParseClassId(category.AssociatedEntityClass.ServerId)
					};

					crc.Checked = Config.CategoryRules.FirstOrDefault(f => f.CategoryId == crc.CategoryId && f.Checked) != null;

					AllRuleConfig.Add(crc);
				}
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}
		/// <summary>
		/// Returns the checked rules themselves, not copies; if reading fails the result keeps its
		/// empty list.
		/// </summary>
		public sealed override Object GetValues()
		{
			CategoryRulesConfig result = new CategoryRulesConfig();

			try
			{

				result.CategoryRules = AllRuleConfig.Where(w => w.Checked).ToList();
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}

			return result;
		}

		#endregion
		/// <summary>
		/// Disposes this class's own components container; the base class's private one is disposed
		/// by base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds a grid with check, name, assignment and description columns, the class filter
		/// combo box, and a row context menu whose Ctrl+A and Ctrl+U items check or uncheck every
		/// shown row. The public menuCategories holds a second pair of items wired to the same
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryRulesControl));
			this.gbCategories = new System.Windows.Forms.GroupBox();
			this.dgv = new System.Windows.Forms.DataGridView();
			this.dgvCheckColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dgvCategoryNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvCategoryAssignmentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvCategoryDescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cbCategoryFilter = new System.Windows.Forms.ComboBox();
			this.lbCategoryFilter = new System.Windows.Forms.Label();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.cmsDgvRow = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmsCheckAllEntities = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsUncheckAllEntities = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCheckAllEntities = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUncheckAllEntities = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCategories = new System.Windows.Forms.ToolStripMenuItem();
			this.gbCategories.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
			this.tlpMain.SuspendLayout();
			this.cmsDgvRow.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbCategories
			// 
			this.gbCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.gbCategories.Controls.Add(this.dgv);
			this.gbCategories.Controls.Add(this.cbCategoryFilter);
			this.gbCategories.Controls.Add(this.lbCategoryFilter);
			this.gbCategories.Location = new System.Drawing.Point(2, 2);
			this.gbCategories.Margin = new System.Windows.Forms.Padding(2);
			this.gbCategories.Name = "gbCategories";
			this.gbCategories.Padding = new System.Windows.Forms.Padding(2);
			this.gbCategories.Size = new System.Drawing.Size(450, 238);
			this.gbCategories.TabIndex = 0;
			this.gbCategories.TabStop = false;
			this.gbCategories.Text = "Categories";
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
			this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckColumn,
            this.dgvCategoryNameColumn,
            this.dgvCategoryAssignmentColumn,
            this.dgvCategoryDescriptionColumn});
			this.dgv.Location = new System.Drawing.Point(6, 58);
			this.dgv.Name = "dgv";
			this.dgv.RowHeadersVisible = false;
			this.dgv.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgv.ShowCellErrors = false;
			this.dgv.ShowCellToolTips = false;
			this.dgv.ShowEditingIcon = false;
			this.dgv.ShowRowErrors = false;
			this.dgv.Size = new System.Drawing.Size(437, 175);
			this.dgv.TabIndex = 14;
			this.dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellContentClick);
			this.dgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseDoubleClick);
			this.dgv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseDown);
			// 
			// dgvCheckColumn
			// 
			this.dgvCheckColumn.FillWeight = 20F;
			this.dgvCheckColumn.HeaderText = "Check";
			this.dgvCheckColumn.Name = "dgvCheckColumn";
			this.dgvCheckColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvCheckColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dgvCategoryNameColumn
			// 
			this.dgvCategoryNameColumn.HeaderText = "Category Name";
			this.dgvCategoryNameColumn.Name = "dgvCategoryNameColumn";
			this.dgvCategoryNameColumn.ReadOnly = true;
			// 
			// dgvCategoryAssignmentColumn
			// 
			this.dgvCategoryAssignmentColumn.FillWeight = 40F;
			this.dgvCategoryAssignmentColumn.HeaderText = "Assignment";
			this.dgvCategoryAssignmentColumn.Name = "dgvCategoryAssignmentColumn";
			this.dgvCategoryAssignmentColumn.ReadOnly = true;
			// 
			// dgvCategoryDescriptionColumn
			// 
			this.dgvCategoryDescriptionColumn.HeaderText = "Description";
			this.dgvCategoryDescriptionColumn.Name = "dgvCategoryDescriptionColumn";
			this.dgvCategoryDescriptionColumn.ReadOnly = true;
			// 
			// cbCategoryFilter
			// 
			this.cbCategoryFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbCategoryFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCategoryFilter.FormattingEnabled = true;
			this.cbCategoryFilter.Location = new System.Drawing.Point(154, 21);
			this.cbCategoryFilter.Margin = new System.Windows.Forms.Padding(2);
			this.cbCategoryFilter.MaxDropDownItems = 5;
			this.cbCategoryFilter.Name = "cbCategoryFilter";
			this.cbCategoryFilter.Size = new System.Drawing.Size(289, 21);
			this.cbCategoryFilter.TabIndex = 1;
			this.cbCategoryFilter.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCategoryFilter_SelectedIndexChanged);
			// 
			// lbCategoryFilter
			// 
			this.lbCategoryFilter.AutoSize = true;
			this.lbCategoryFilter.Location = new System.Drawing.Point(5, 23);
			this.lbCategoryFilter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lbCategoryFilter.Name = "lbCategoryFilter";
			this.lbCategoryFilter.Size = new System.Drawing.Size(134, 13);
			this.lbCategoryFilter.TabIndex = 0;
			this.lbCategoryFilter.Text = "Caterogy Assignment Filter:";
			// 
			// tlpMain
			// 
			this.tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.gbCategories, 0, 0);
			this.tlpMain.Location = new System.Drawing.Point(6, 6);
			this.tlpMain.Margin = new System.Windows.Forms.Padding(2);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 1;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Size = new System.Drawing.Size(454, 242);
			this.tlpMain.TabIndex = 1;
			// 
			// cmsDgvRow
			// 
			this.cmsDgvRow.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.cmsDgvRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsCheckAllEntities,
            this.cmsUncheckAllEntities});
			this.cmsDgvRow.Name = "cmsDgvRow";
			this.cmsDgvRow.Size = new System.Drawing.Size(223, 56);
			// 
			// cmsCheckAllEntities
			// 
			this.cmsCheckAllEntities.Image = ((System.Drawing.Image)(resources.GetObject("cmsCheckAllEntities.Image")));
			this.cmsCheckAllEntities.Name = "cmsCheckAllEntities";
			this.cmsCheckAllEntities.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.cmsCheckAllEntities.Size = new System.Drawing.Size(222, 26);
			this.cmsCheckAllEntities.Text = "Check all entities";
			this.cmsCheckAllEntities.Click += new System.EventHandler(this.ToolStripCheckAllEntities_Click);
			// 
			// cmsUncheckAllEntities
			// 
			this.cmsUncheckAllEntities.Image = ((System.Drawing.Image)(resources.GetObject("cmsUncheckAllEntities.Image")));
			this.cmsUncheckAllEntities.Name = "cmsUncheckAllEntities";
			this.cmsUncheckAllEntities.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
			this.cmsUncheckAllEntities.Size = new System.Drawing.Size(222, 26);
			this.cmsUncheckAllEntities.Text = "Uncheck all entities";
			this.cmsUncheckAllEntities.Click += new System.EventHandler(this.ToolStripUncheckAllEntities_Click);
			// 
			// menuItemCheckAllEntities
			// 
			this.menuItemCheckAllEntities.Image = ((System.Drawing.Image)(resources.GetObject("menuItemCheckAllEntities.Image")));
			this.menuItemCheckAllEntities.Name = "menuItemCheckAllEntities";
			this.menuItemCheckAllEntities.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.menuItemCheckAllEntities.Size = new System.Drawing.Size(218, 22);
			this.menuItemCheckAllEntities.Text = "Check all entities";
			this.menuItemCheckAllEntities.Click += new System.EventHandler(this.ToolStripCheckAllEntities_Click);
			// 
			// menuItemUncheckAllEntities
			// 
			this.menuItemUncheckAllEntities.Image = ((System.Drawing.Image)(resources.GetObject("menuItemUncheckAllEntities.Image")));
			this.menuItemUncheckAllEntities.Name = "menuItemUncheckAllEntities";
			this.menuItemUncheckAllEntities.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
			this.menuItemUncheckAllEntities.Size = new System.Drawing.Size(218, 22);
			this.menuItemUncheckAllEntities.Text = "Uncheck all entities";
			this.menuItemUncheckAllEntities.Click += new System.EventHandler(this.ToolStripUncheckAllEntities_Click);
			// 
			// menuCategories
			// 
			this.menuCategories.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCheckAllEntities,
            this.menuItemUncheckAllEntities});
			this.menuCategories.Name = "menuCategories";
			this.menuCategories.Size = new System.Drawing.Size(207, 22);
			this.menuCategories.Text = "Categories";
			// 
			// CategoryRulesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tlpMain);
			this.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.Name = "CategoryRulesControl";
			this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.Size = new System.Drawing.Size(466, 254);
			this.gbCategories.ResumeLayout(false);
			this.gbCategories.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
			this.tlpMain.ResumeLayout(false);
			this.cmsDgvRow.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private IContainer components;
		private GroupBox gbCategories;
		private ComboBox cbCategoryFilter;
		private Label lbCategoryFilter;
		private DataGridView dgv;
		private TableLayoutPanel tlpMain;
		private ContextMenuStrip cmsDgvRow;
		private ToolStripMenuItem cmsCheckAllEntities;
		private ToolStripMenuItem cmsUncheckAllEntities;
		private ToolStripMenuItem menuItemCheckAllEntities;
		private ToolStripMenuItem menuItemUncheckAllEntities;
		public ToolStripMenuItem menuCategories;
		private DataGridViewCheckBoxColumn dgvCheckColumn;
		private DataGridViewTextBoxColumn dgvCategoryNameColumn;
		private DataGridViewTextBoxColumn dgvCategoryAssignmentColumn;
		private DataGridViewTextBoxColumn dgvCategoryDescriptionColumn;
	}
}
