/*
 * Shows the data-interface tables in a window: an entity grid on top, and ASSOC, LINK and LOG
 * grids in tabs below. Each grid is filled by calling Ec.Sql with a named query and then binding
 * the grid to Ec.Data and the status bar to Ec.StatusMessage. Because those values are read from
 * the one shared EcCore rather than returned, each grid must be bound right after its own Sql
 * call. The Shown event does the first fill. The Import, Purge, Options and Simulate menu items
 * call into EcCore and then refresh, and the options are saved only when the dialog is accepted.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using ErpCnn2g.IO;
using static ErpCnn2g.IO.EcCoreDiSchema;
using static ErpCnn2g.IO.EcCoreDiSchema.Fields_EcENTITY;
using System.Drawing;
using ErpCnn2g.Utilities;
using ErpCnn2g.Interfaces;
using System.Xml.Serialization;
using System;
using System.Linq;
using ErpCnn2g.Database;
using VDF = Autodesk.DataManagement.Client.Framework;

namespace ErpCnn2g.DataInterfaceBrowser
{
    [LicenseProvider(typeof(Ixsato.Licence.Common.LicenseStatusProvider))]
    public class DiBrowser : Form
    {
        /// <summary>
        /// Registry section and key names, each built once at type initialization with
        /// EcCore.EcAppName as a prefix.
        /// </summary>
        public static string RegSectionName = EcCore.EcAppName + @"_DiBrowser";
        public static string RegKeyName_RowLimitVal = EcCore.EcAppName + @"_RowLimitVal";
        public static string RegKeyName_RowLimitOverride = EcCore.EcAppName + @"_RowLimitOverride";
        public static string RegKeyName_NullValueVal = EcCore.EcAppName + @"_NullValueVal";
        public static string RegKeyName_NullValueOverride = EcCore.EcAppName + @"_NullValueOverride";
        public static string RegKeyName_FilterDelayVal = EcCore.EcAppName + @"_FilterDelayVal";
        public static string RegKeyName_FilterDelayOverride = EcCore.EcAppName + @"_FilterDelayOverride";

        private EcCore mEc;
        private EcCore Ec { get => mEc; set => mEc = value; }
        private int RowLimit { get => mRowLimit; set => mRowLimit = value; }

        /// <summary>
        /// Starts at 1000 and is reloaded from Ec.Cfg.DI_Browse_LimitToMaxRecordsVal in the
        /// constructor and in buttonRefresh_Click.
        /// </summary>
        private int mRowLimit = 1000;

        private DiLinkExplorer mDiLnkExp;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitCnt;
        private System.Windows.Forms.PictureBox picThumb;
        private System.Windows.Forms.DataGridView lookupENTITY;
        private System.Windows.Forms.DataGridView lookupASSOC;
        private System.Windows.Forms.DataGridView lookupLINK;
        private System.Windows.Forms.DataGridView lookupLOG;
        private System.Windows.Forms.TabControl tabCntrlDetails;
        private System.Windows.Forms.TabPage tabPageASSOC;
        private System.Windows.Forms.TabPage tabPageLINK;
        private System.Windows.Forms.TabPage tabPageLOG;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem mainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purgeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem assocTreeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simulateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writePurchReqResponseToolStripMenuItem;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.ToolStripMenuItem setBulkIsPendingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;

        /// <summary>
        /// Runs once, before the first instance or static member is used; LicenseManager.Validate
        /// throws a LicenseException when no license is granted, which surfaces as a
        /// TypeInitializationException on every later use of DiBrowser.
        /// </summary>
        static DiBrowser()
        {
            LicenseManager.Validate(typeof(DiBrowser));
        }

        public DiBrowser(EcCore ec)
        {
            // The EcCore is stored first because every later step and handler reaches its config,
            // log, schema and data through Ec.
            this.Ec = ec;

            // Initialize form components & post defaults
            InitializeComponent();

            // This must follow InitializeComponent, which sets Text to "DI-Browser"; the title
            // becomes the application name, a space, then that text.
            this.Text = EcCore.EcAppName + @" " + this.Text;

            this.RowLimit = this.Ec.Cfg.DI_Browse_LimitToMaxRecordsVal;

            //Set the log level
            Utilities.Log.GetInstance().DebugLevel = Ec.Log.DebugLevel;

            this.mDiLnkExp = new DiLinkExplorer(Ec);

            // With a manual start position, Windows places the form at its Location instead of
            // choosing a default or centered spot.
            this.StartPosition = FormStartPosition.Manual;
        }

        internal DiLinkExplorer DiLnkExp => mDiLnkExp;

        private void DiBrowser_Load(object sender, EventArgs e)
        {
            this.SetDataGridBehaviors();
            this.SetTooltipsOnColHeaders();
        }

        private void SetDataGridBehaviors()
        {
        }

        /// <summary>
        /// The first fill runs once the form is visible. ENTITY is filled last here, so its status
        /// message is the one left showing.
        /// </summary>
        private void DiBrowser_Shown(object sender, EventArgs e)
        {
            this.RefreshGridASSOC();
            this.RefreshGridLINK();
            this.RefreshGridLOG();
            this.RefreshGridENTITY();
        }

        private void DiBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Ec.DiBrowser.Enabled = true;
            // Disposing the closed form clears the entity grid's selection; that must not query again.
            this.lookupENTITY.SelectionChanged -= this._ENTITY_SelectionChanged;
        }

        /// <summary>
        /// Every selection change reruns all four queries through RefreshDetails; RefreshGridENTITY
        /// unhooks this handler while rebinding so the rebind does not call it again.
        /// </summary>
        private void _ENTITY_SelectionChanged(object sender, EventArgs e)
        {
            this.RefreshDetails();
        }

        private void _ENTITY_DataSourceChanged(object sender, EventArgs e)
        {
            // Assigning a DataSource raises this event at once, so during RefreshGridENTITY this
            // text is replaced right away by Ec.StatusMessage.
            this.statusLabel.Text = sender + " DataSourceChanged";
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.RowLimit = this.Ec.Cfg.DI_Browse_LimitToMaxRecordsVal;
            this.RefreshDetails();
        }

        /// <summary>
        /// ENTITY is refreshed first and LOG last; since each step overwrites statusLabel, the LOG
        /// query's message is the one left showing.
        /// </summary>
        private void RefreshDetails()
        {
            this.RefreshGridENTITY();
            this.RefreshGridASSOC();
            this.RefreshGridLINK();
            this.RefreshGridLOG();
        }

        private void GetThumb()
        {
        }

        /// <summary>
        /// The schema lookup is made with the name of the entity table; a null result clears
        /// ENTITY_TableType.
        /// </summary>
        private void RefreshGridENTITY()
        {
            // The lookup key is the enum member's name, e.g. the text EcENTITY for
            // DiTableTypes.EcENTITY.
            string tableName = DiTableTypes.EcENTITY.ToString();

            Ec.Sql("RefreshGridENTITY");
            // New rows must not start the selection handler, which refreshes this grid again.
            this.lookupENTITY.SelectionChanged -= this._ENTITY_SelectionChanged;
            this.lookupENTITY.DataSource = Ec.Data;
            this.lookupENTITY.SelectionChanged += this._ENTITY_SelectionChanged;
            this.statusLabel.Text = Ec.StatusMessage;

            var entityTableType = Ec.DiSchema.GetTblTypeByName(tableName);
            // Columns are reversed only for table types other than EcCoreDiTable, and only when
            // the reverse-columns override is on.
            if (Ec.Cfg.DI_Browse_SortRevColumnsOverride && entityTableType != null && !(entityTableType is EcCoreDiTable))
                entityTableType.ReverseColumns();

            if (entityTableType == null)
            {
                Ec.ENTITY_TableType = null;
            }
            else
            {
                Ec.ENTITY_TableType = entityTableType;
            }
        }

        /// <summary>
        /// Same pattern as the entity grid but without the handler swap. The table type reversed is
        /// the one already held on Ec.ASSOC_TableType rather than a fresh schema lookup, and
        /// ReverseColumns is called on every refresh while the override is on.
        /// </summary>
        private void RefreshGridASSOC()
        {
            Ec.Sql("RefreshGridASSOC");
            this.lookupASSOC.DataSource = Ec.Data;
            this.statusLabel.Text = Ec.StatusMessage;

            if (Ec.Cfg.DI_Browse_SortRevColumnsOverride && Ec.ASSOC_TableType != null)
                Ec.ASSOC_TableType.ReverseColumns();
        }

        private void RefreshGridLINK()
        {
            // Binds the LINK tab; it reverses Ec.LINK_TableType under the same override.
            Ec.Sql("RefreshGridLINK");
            this.lookupLINK.DataSource = Ec.Data;
            this.statusLabel.Text = Ec.StatusMessage;

            if (Ec.Cfg.DI_Browse_SortRevColumnsOverride && Ec.LINK_TableType != null)
                Ec.LINK_TableType.ReverseColumns();
        }

        private void RefreshGridLOG()
        {
            // Binds the LOG tab; it reverses Ec.LOG_TableType under the same override.
            Ec.Sql("RefreshGridLOG");
            this.lookupLOG.DataSource = Ec.Data;
            this.statusLabel.Text = Ec.StatusMessage;

            if (Ec.Cfg.DI_Browse_SortRevColumnsOverride && Ec.LOG_TableType != null)
                Ec.LOG_TableType.ReverseColumns();
        }

        private void SetTooltipsOnColHeaders()
        {
        }

        private string GetToolTipTextByEnum<T>()
        {
            // include all enum values GetValues(typeof(Enum)) as the list

            var vals = Enum.GetValues(typeof(T));
            List<string> enumStrLst = new List<string>(vals.GetLength(0));
            foreach (var itm in vals)
                enumStrLst.Add($"{itm}");
            return string.Join(",", enumStrLst);
        }

        private void lookupASSOC_OnDataRowDoubleClick(object sender, EventArgs e)
        {

        }

        private void lookupLINK_OnDataRowDoubleClick(object sender, EventArgs e)
        {

        }

        private void lookupLOG_OnDataRowDoubleClick(object sender, EventArgs e)
        {

        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RefreshAll();
        }

        private void assocTreeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Ec.DatabaseSchema.DrawLinks();
        }

        private void importDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the entity grid is reloaded after the import; the ASSOC, LINK and LOG tabs keep
            // their earlier rows until the next full refresh.
            this.Ec.ImportDI();
            this.RefreshGridENTITY();
        }

        private void purgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Ec.PurgeDI();
            // As with import, only the entity grid is requeried.
            this.RefreshGridENTITY();
        }

        private void RefreshAll()
        {
            this.RefreshDetails();
        }

        private void DiBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees key presses even while a
            // grid has focus; the key code is handed to Ec to decide on cancelling.
            this.Ec.CheckForCancelKey(e.KeyCode);
        }

        private void writePurchReqResponseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (int,int) backgrdColor = this.Ec.SetBgndColor(ConsoleColor.Magenta);

            // The pair returned by SetBgndColor is what RestoreBgndColor takes back once this
            // upload call returns.
            this.Ec.GENERIC_Entity_IO(EntTransAction.UPLOAD, "");

            this.Ec.RestoreBgndColor(backgrdColor);
        }

        private void setBulkIsPendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Ec.SimulateSetBulkEntityIsPending();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dbcfg = Ec.DiBrowser.Cfg;
            using (var frm = new OptionsDialog())
            {
                // Current values are pushed into the dialog's controls; the integers travel as
                // text in the masked boxes and come back through GetInt.
                frm.UseReverseOrder._swt.Value = dbcfg.UseReverseOrder;
                frm.LimitToMaxRecords._mtb.Text = dbcfg.LimitToMaxRecords.ToString();
                frm.FilterCommDirValue._mtb.Text = dbcfg.FilterCommDirValue.ToString();
                frm.ApplyFilterDelay._mtb.Text = dbcfg.ApplyFilterDelay.ToString();
                frm.SimulateRequestReplyCustEntId._mtb.Text = dbcfg.SimulateRequestReplyCustEntId.ToString();

                var dlgRslt = frm.ShowDialog();

                // Only OK or Yes writes the values back and saves them; any other result leaves
                // dbcfg unchanged, and the using block disposes the dialog either way.
                if (dlgRslt == System.Windows.Forms.DialogResult.OK || dlgRslt == System.Windows.Forms.DialogResult.Yes)
                {
                    dbcfg.UseReverseOrder = frm.UseReverseOrder._swt.Value;
                    dbcfg.LimitToMaxRecords = frm.LimitToMaxRecords.GetInt;
                    dbcfg.FilterCommDirValue = frm.FilterCommDirValue.GetInt;
                    dbcfg.ApplyFilterDelay = frm.ApplyFilterDelay.GetInt;
                    dbcfg.SimulateRequestReplyCustEntId = frm.SimulateRequestReplyCustEntId.GetInt;

                    dbcfg.Save();
                }
            }
        }

        /// <summary>
        /// components holds the ToolTip created with it in InitializeComponent, so disposing the
        /// container also disposes the tooltip.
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
        /// Builds the layout. The menu is 24 pixels tall, so the split container starts at y 24;
        /// its top 300 pixels hold the entity grid beside a 300 by 300 zoomed thumbnail, with the
        /// tabbed detail grids below. The Exit button reuses the Exit menu handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitCnt = new System.Windows.Forms.SplitContainer();
            this.picThumb = new System.Windows.Forms.PictureBox();
            this.lookupENTITY = new System.Windows.Forms.DataGridView();
            this.lookupASSOC = new System.Windows.Forms.DataGridView();
            this.lookupLINK = new System.Windows.Forms.DataGridView();
            this.lookupLOG = new System.Windows.Forms.DataGridView();
            this.tabCntrlDetails = new System.Windows.Forms.TabControl();
            this.tabPageASSOC = new System.Windows.Forms.TabPage();
            this.tabPageLINK = new System.Windows.Forms.TabPage();
            this.tabPageLOG = new System.Windows.Forms.TabPage();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assocTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simulateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writePurchReqResponseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setBulkIsPendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitCnt)).BeginInit();
            this.splitCnt.Panel1.SuspendLayout();
            this.splitCnt.Panel2.SuspendLayout();
            this.splitCnt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picThumb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupENTITY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupASSOC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupLINK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupLOG)).BeginInit();
            this.tabCntrlDetails.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitCnt
            // 
            this.splitCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitCnt.Location = new System.Drawing.Point(0, 24);
            this.splitCnt.Name = "splitCnt";
            this.splitCnt.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitCnt.Panel1
            // 
            this.splitCnt.Panel1.Controls.Add(this.lookupENTITY);
            this.splitCnt.Panel1.Controls.Add(this.picThumb);
            // 
            // splitCnt.Panel2
            // 
            this.splitCnt.Panel2.Controls.Add(this.tabCntrlDetails);
            this.splitCnt.Size = new System.Drawing.Size(1200, 618);
            this.splitCnt.SplitterDistance = 300;
            this.splitCnt.TabIndex = 0;
            // 
            // picThumb
            // 
            this.picThumb.Dock = System.Windows.Forms.DockStyle.Right;
            this.picThumb.Location = new System.Drawing.Point(900, 0);
            this.picThumb.Name = "picThumb";
            this.picThumb.Size = new System.Drawing.Size(300, 300);
            this.picThumb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picThumb.TabIndex = 0;
            this.picThumb.TabStop = false;
            // 
            // lookupENTITY
            // 
            this.lookupENTITY.AllowUserToAddRows = false;
            this.lookupENTITY.AllowUserToDeleteRows = false;
            this.lookupENTITY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lookupENTITY.Name = "lookupENTITY";
            this.lookupENTITY.ReadOnly = true;
            this.lookupENTITY.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lookupENTITY.TabIndex = 1;
            this.lookupENTITY.SelectionChanged += new System.EventHandler(this._ENTITY_SelectionChanged);
            this.lookupENTITY.DataSourceChanged += new System.EventHandler(this._ENTITY_DataSourceChanged);
            // 
            // tabCntrlDetails
            // 
            this.tabCntrlDetails.Controls.Add(this.tabPageASSOC);
            this.tabCntrlDetails.Controls.Add(this.tabPageLINK);
            this.tabCntrlDetails.Controls.Add(this.tabPageLOG);
            this.tabCntrlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCntrlDetails.Location = new System.Drawing.Point(0, 0);
            this.tabCntrlDetails.Name = "tabCntrlDetails";
            this.tabCntrlDetails.SelectedIndex = 0;
            this.tabCntrlDetails.Size = new System.Drawing.Size(1200, 314);
            this.tabCntrlDetails.TabIndex = 0;
            // 
            // tabPageASSOC
            // 
            this.tabPageASSOC.Controls.Add(this.lookupASSOC);
            this.tabPageASSOC.Location = new System.Drawing.Point(4, 22);
            this.tabPageASSOC.Name = "tabPageASSOC";
            this.tabPageASSOC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageASSOC.Size = new System.Drawing.Size(1192, 288);
            this.tabPageASSOC.TabIndex = 0;
            this.tabPageASSOC.Text = "ASSOC";
            this.tabPageASSOC.UseVisualStyleBackColor = true;
            // 
            // lookupASSOC
            // 
            this.lookupASSOC.AllowUserToAddRows = false;
            this.lookupASSOC.AllowUserToDeleteRows = false;
            this.lookupASSOC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lookupASSOC.Name = "lookupASSOC";
            this.lookupASSOC.ReadOnly = true;
            this.lookupASSOC.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lookupASSOC.TabIndex = 0;
            this.lookupASSOC.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lookupASSOC_OnDataRowDoubleClick);
            // 
            // tabPageLINK
            // 
            this.tabPageLINK.Controls.Add(this.lookupLINK);
            this.tabPageLINK.Location = new System.Drawing.Point(4, 22);
            this.tabPageLINK.Name = "tabPageLINK";
            this.tabPageLINK.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLINK.Size = new System.Drawing.Size(1192, 288);
            this.tabPageLINK.TabIndex = 1;
            this.tabPageLINK.Text = "LINK";
            this.tabPageLINK.UseVisualStyleBackColor = true;
            // 
            // lookupLINK
            // 
            this.lookupLINK.AllowUserToAddRows = false;
            this.lookupLINK.AllowUserToDeleteRows = false;
            this.lookupLINK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lookupLINK.Name = "lookupLINK";
            this.lookupLINK.ReadOnly = true;
            this.lookupLINK.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lookupLINK.TabIndex = 0;
            this.lookupLINK.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lookupLINK_OnDataRowDoubleClick);
            // 
            // tabPageLOG
            // 
            this.tabPageLOG.Controls.Add(this.lookupLOG);
            this.tabPageLOG.Location = new System.Drawing.Point(4, 22);
            this.tabPageLOG.Name = "tabPageLOG";
            this.tabPageLOG.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLOG.Size = new System.Drawing.Size(1192, 288);
            this.tabPageLOG.TabIndex = 2;
            this.tabPageLOG.Text = "LOG";
            this.tabPageLOG.UseVisualStyleBackColor = true;
            // 
            // lookupLOG
            // 
            this.lookupLOG.AllowUserToAddRows = false;
            this.lookupLOG.AllowUserToDeleteRows = false;
            this.lookupLOG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lookupLOG.Name = "lookupLOG";
            this.lookupLOG.ReadOnly = true;
            this.lookupLOG.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lookupLOG.TabIndex = 0;
            this.lookupLOG.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lookupLOG_OnDataRowDoubleClick);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 678);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1200, 22);
            this.statusStrip.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.simulateToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1200, 24);
            this.menuStrip.TabIndex = 3;
            // 
            // mainToolStripMenuItem
            // 
            this.mainToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importDataToolStripMenuItem,
            this.purgeToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.mainToolStripMenuItem.Name = "mainToolStripMenuItem";
            this.mainToolStripMenuItem.Text = "&Main";
            // 
            // importDataToolStripMenuItem
            // 
            this.importDataToolStripMenuItem.Name = "importDataToolStripMenuItem";
            this.importDataToolStripMenuItem.Text = "&Import Data";
            this.importDataToolStripMenuItem.Click += new System.EventHandler(this.importDataToolStripMenuItem_Click);
            // 
            // purgeToolStripMenuItem
            // 
            this.purgeToolStripMenuItem.Name = "purgeToolStripMenuItem";
            this.purgeToolStripMenuItem.Text = "&Purge";
            this.purgeToolStripMenuItem.Click += new System.EventHandler(this.purgeToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.assocTreeToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // assocTreeToolStripMenuItem
            // 
            this.assocTreeToolStripMenuItem.Name = "assocTreeToolStripMenuItem";
            this.assocTreeToolStripMenuItem.Text = "&Assoc Tree";
            this.assocTreeToolStripMenuItem.Click += new System.EventHandler(this.assocTreeToolStripMenuItem_Click);
            // 
            // simulateToolStripMenuItem
            // 
            this.simulateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.writePurchReqResponseToolStripMenuItem,
            this.setBulkIsPendingToolStripMenuItem});
            this.simulateToolStripMenuItem.Name = "simulateToolStripMenuItem";
            this.simulateToolStripMenuItem.Text = "&Simulate";
            // 
            // writePurchReqResponseToolStripMenuItem
            // 
            this.writePurchReqResponseToolStripMenuItem.Name = "writePurchReqResponseToolStripMenuItem";
            this.writePurchReqResponseToolStripMenuItem.Text = "Write PurchReq Response";
            this.writePurchReqResponseToolStripMenuItem.Click += new System.EventHandler(this.writePurchReqResponseToolStripMenuItem_Click);
            // 
            // setBulkIsPendingToolStripMenuItem
            // 
            this.setBulkIsPendingToolStripMenuItem.Name = "setBulkIsPendingToolStripMenuItem";
            this.setBulkIsPendingToolStripMenuItem.Text = "Set Bulk IsPending";
            this.setBulkIsPendingToolStripMenuItem.Click += new System.EventHandler(this.setBulkIsPendingToolStripMenuItem_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(1113, 648);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 23);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // DiBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.splitCnt);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "DiBrowser";
            this.Text = "DI-Browser";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiBrowser_FormClosing);
            this.Load += new System.EventHandler(this.DiBrowser_Load);
            this.Shown += new System.EventHandler(this.DiBrowser_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DiBrowser_KeyDown);
            this.splitCnt.Panel1.ResumeLayout(false);
            this.splitCnt.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitCnt)).EndInit();
            this.splitCnt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picThumb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupENTITY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupASSOC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupLINK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupLOG)).EndInit();
            this.tabCntrlDetails.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
