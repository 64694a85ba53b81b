/*
 * A dialog that clones a Vault folder under a chosen parent. It collects a source folder, a target
 * folder, a new name built from an optional number and a title, a clone depth and an ACL choice,
 * and passes them to FolderCloner. Settings come either from the long constructor or, through the
 * short one, from per-user registry values. Shown pushes them into the controls, and FormClosing
 * writes the paths, the ACL choice and the depth text back to the registry. While a clone runs,
 * the controls are disabled, and the form closes only if the clone succeeded.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using Ixsato.EVVETIA.Common4VLT.Properties;

namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    public partial class FolderCloneForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Vault connection used for the folder lookups, the administrator check, the browse
        /// dialogs and FolderCloner.
        /// </summary>
        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection VltCn { get; set; }
        private string _dialogCaption;
        private string _sourceFolderPath;
        private string _targetFolderPath;
        private string _newFolderTitle;
        private bool _inclUDPs = true;
        private bool _cloneIncludingACL=true;
        /// <summary>
        /// Depth in combo-index terms. Any value not below the combo's item count, such as this
        /// default 99, makes Shown select index 0.
        /// </summary>
        private int _cloneToDepth = 99;
        private bool _allowToSelectTargetFldr = true;
        private bool _allowToSelectSourceFldr = true;
        private bool _allowToEnterProjectNumberText = true;
        private bool _useSpacesAroundDash = true;
        private bool _showIncludeACLCheckBox = true;
        private bool _showCloneToDepthCombo = true;

        /// <summary>
        /// Every setting comes from the caller and nothing is read from the registry here. An empty
        /// path or title still falls back in Shown to the registry or a default, and the display
        /// switches keep their defaults unless the public properties are set.
        /// </summary>
        public FolderCloneForm(string dialogCaption, Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vltCn
            , string sourceFolderPath, string targetFolderPath, string newFolderTitle
            , bool cloneIncludingACL, int cloneToDepth
            , bool allowToSelectSourceFldr, bool allowToSelectTargetFldr
            , bool allowToEnterProjectNumberText)
        {
            InitializeComponent();
            _dialogCaption = dialogCaption;
            VltCn = vltCn;
            _sourceFolderPath = sourceFolderPath;
            _targetFolderPath = targetFolderPath;
            _newFolderTitle = newFolderTitle;
            _allowToSelectSourceFldr = allowToSelectSourceFldr;
            _allowToSelectTargetFldr = allowToSelectTargetFldr;
            _allowToEnterProjectNumberText = allowToEnterProjectNumberText;
            _cloneIncludingACL = cloneIncludingACL;
            _cloneToDepth = cloneToDepth;
        }

        /// <summary>
        /// The paths and title stay null, so Shown takes the paths from the registry, and the
        /// source and target browse buttons and the number box stay allowed by their field
        /// defaults.
        /// </summary>
        public FolderCloneForm(string dialogCaption, Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vltCn)
        {
            InitializeComponent();
            _dialogCaption = dialogCaption;
            VltCn = vltCn;

            // Read settings from user registry
            _cloneIncludingACL = Conversions.ToBool(Registry.GetUserSetting(null, "cloneIncludingTarget", "True"));
            _cloneToDepth = 0;
            // FormClosing stores the combo's Text, not its index, yet the parsed value is used as
            // an index in Shown. Text that does not parse as an integer gives 0.
            if (!int.TryParse(Registry.GetUserSetting(null, "cloneToDepth", "99"), out _cloneToDepth))
            {
                _cloneToDepth = 0;
            }
        }

        /// <summary>
        /// Read in Shown and on each name change, so set them after construction and before the
        /// form is shown.
        /// </summary>
        public bool _UseSpacesAroundDash { get => _useSpacesAroundDash; set => _useSpacesAroundDash = value; }
        public bool _ShowIncludeACLCheckBox { get => _showIncludeACLCheckBox; set => _showIncludeACLCheckBox = value; }
        public bool _ShowCloneToDepthCombo { get => _showCloneToDepthCombo; set => _showCloneToDepthCombo = value; }
        /// <summary>
        /// Passed as the fourth argument to FolderCloner.CopyFolder.
        /// </summary>
        public bool _IncludeProperties { get => _inclUDPs; set => _inclUDPs = value; }

        private void FolderCloneForm_Load(object sender, EventArgs e)
        {
            // Restores saved form placement before the icon and the caption are applied.
            Utilities.Forms.FormRestore(this);
            Icon = Graphics.ixsato;

            // Overwrite the dialog caption?
            if (!string.IsNullOrEmpty(_dialogCaption))
            {
                this.Text = _dialogCaption;
            }
        }

        /// <summary>
        /// Moves the stored settings into the controls. Assigning the title text raises
        /// TextChanged, which fills the read-only name box.
        /// </summary>
        private void FolderCloneForm_Shown(object sender, EventArgs e)
        {
            // Read settings only if no external value is set
            textBoxTargetFolderPath.Text = string.IsNullOrEmpty(_targetFolderPath)
                ? Registry.GetUserSetting(null, "fldrCloneTarget", "$")
                : _targetFolderPath;
            textBoxSourceFolderPath.Text = string.IsNullOrEmpty(_sourceFolderPath)
                ? Registry.GetUserSetting(null, "fldrCloneSource", "$/TEMPLATES/PROJECT")
                : _sourceFolderPath;

            // External caption?
            if (!string.IsNullOrEmpty(_newFolderTitle))
            {
                textBoxNewFolderTitle.Text = _newFolderTitle;
            }

            // A hidden number box stays empty unless filled elsewhere, so the built name is then
            // just the title.
            textBoxNewFolderNumber.Visible = _allowToEnterProjectNumberText;
            lblNewFldrNum.Visible = textBoxNewFolderNumber.Visible;

            // Browse for source folder control
            buttonBrowseForSourceFldr.Visible = _allowToSelectSourceFldr;
            buttonBrowseForTargetFldr.Visible = _allowToSelectTargetFldr;

            // Tree structure depth to clone: index 0 is "All", so a depth beyond the items (99) selects it
            comboBoxCloneToDepth.SelectedIndex = _cloneToDepth < comboBoxCloneToDepth.Items.Count ? _cloneToDepth : 0;
            comboBoxCloneToDepth.Visible = _ShowCloneToDepthCombo;
            lblCloneLevel.Visible = comboBoxCloneToDepth.Visible;

            // Clone ACL?
            chkCloneInclACL.Checked = _cloneIncludingACL;
            // Hiding the box does not clear it, so a hidden but checked box is still passed to
            // FolderCloner.
            chkCloneInclACL.Visible = _ShowIncludeACLCheckBox;

            // Only administrators can clone with ACL
            if (!PermissionMaster.UserIsAdministrator(VltCn, -1))
            {
                // This overrides the registry or constructor value. Because FormClosing saves
                // Checked, a non-administrator's stored setting also becomes False.
                chkCloneInclACL.Checked = false;
                chkCloneInclACL.Enabled = false;
            }
        }

        /// <summary>
        /// Runs for Exit, Cancel, the close box and the Close after a successful clone, so settings
        /// are saved even when nothing was cloned.
        /// </summary>
        private void FolderCloneForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Ixsato.EVVETIA.Common4VLT.Utilities.Forms.FormSave(this);

            // Save settings in user registry
            Ixsato.EVVETIA.Common4VLT.Utilities.Registry.SetUserSetting(null, "fldrCloneTarget", textBoxTargetFolderPath.Text);
            Ixsato.EVVETIA.Common4VLT.Utilities.Registry.SetUserSetting(null, "fldrCloneSource", textBoxSourceFolderPath.Text);
            Ixsato.EVVETIA.Common4VLT.Utilities.Registry.SetUserSetting(null, "cloneIncludingTarget", chkCloneInclACL.Checked.ToString());
            Ixsato.EVVETIA.Common4VLT.Utilities.Registry.SetUserSetting(null, "cloneToDepth", comboBoxCloneToDepth.Text);
        }

        /// <summary>
        /// Both the number and title boxes feed this read-only name. Number "P1" with title "Hall"
        /// gives "P1 - Hall", or "P1-Hall" without spaces. An empty or blank number gives just the title.
        /// </summary>
        private void textBoxNewFolder_TextChanged(object sender, EventArgs e)
        {
            // The number is trimmed only for the emptiness test, so its untrimmed text goes into
            // the name. For example, number " P1" and title "Hall" give " P1 - Hall", which OK
            // trims to "P1 - Hall".
            string dash = _UseSpacesAroundDash ? " - " : "-";
            string part1 = textBoxNewFolderNumber.Text.Trim().Length > 0 ? textBoxNewFolderNumber.Text + dash : "";
            textBoxNewFolderName.Text = part1 + textBoxNewFolderTitle.Text;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A blank name means nothing to clone, so focus moves to the title and the controls
            // stay enabled.
            if (textBoxNewFolderName.Text.Trim().Length == 0)
            {
                textBoxNewFolderTitle.Focus();
                return;
            }

            // Controls are disabled before any service call and re-enabled below on both the
            // success and the error path.
            ControlsAccess(false);

            // Holds the resource text of the step in progress. The catch shows it above the
            // exception message.
            string stage = null;
            bool isOk = false;

            try
            {
                // Read source and target folders
                stage = Resources.FolderClone_Stage_ReadingSourceOrTargetFolder;
                Autodesk.Connectivity.WebServices.Folder srcFldr = VltCn.WebServiceManager.DocumentService.GetFolderByPath(textBoxSourceFolderPath.Text);
                Autodesk.Connectivity.WebServices.Folder trgtFldr = VltCn.WebServiceManager.DocumentService.GetFolderByPath(textBoxTargetFolderPath.Text);

                // Clone the given folder - recursively if necessary
                stage = Resources.FolderClone_Stage_CloningFolders;
                // Index 0 is passed as depth 99, and any other index is passed as itself. For
                // example, index 3 gives depth 3.
                FolderCloner fc = new FolderCloner(VltCn
                    , chkCloneInclACL.Checked
                    , comboBoxCloneToDepth.SelectedIndex > 0 ? comboBoxCloneToDepth.SelectedIndex : 99);
                string newCreatedFolderPath = null;

                isOk = fc.CopyFolder(srcFldr, trgtFldr, textBoxNewFolderName.Text.Trim(), _IncludeProperties, out newCreatedFolderPath);

                // On failure, CopyFolder's out string is reused as the exception message, so the
                // catch shows it under the cloning stage.
                if (!isOk) { throw new Exception(newCreatedFolderPath); }

                // Everything is done successfull
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                // DialogResult stays unset, and isOk is false, so the form remains open for
                // another try.
                System.Windows.Forms.MessageBox.Show(stage + "\r\n" + ex.Message, "Error");
            }

            ControlsAccess(true);
            // Closes only when CopyFolder returned true and DialogResult was already set to OK.
            if (isOk)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Loops over this.Controls, so only controls added directly to the form are toggled.
        /// </summary>
        private void ControlsAccess(bool controlsEnabled)
        {
            // Hourglass cursor while the controls are disabled, i.e. while the clone runs
            if (!controlsEnabled) { this.Cursor = System.Windows.Forms.Cursors.WaitCursor; }

            // Enable or disable all controls on the form
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                // Only the form's direct children are toggled. In the designer, every control is
                // added directly to the form. As in Shown, the ACL box is enabled only for administrators.
                ctrl.Enabled = controlsEnabled && (ctrl != chkCloneInclACL || PermissionMaster.UserIsAdministrator(VltCn, -1));
            }

            // Default cursor once the controls are enabled again
            if (controlsEnabled) { this.Cursor = System.Windows.Forms.Cursors.Default; }
        }

        /// <summary>
        /// Opens the Vault folder picker at the current source path. On OK, the path becomes the
        /// chosen folder's FullName, and a cancel leaves it unchanged.
        /// </summary>
        private void buttonBrowseForSourceFldr_Click(object sender, EventArgs e)
        {
            using (VaultFolderSelectDialog vaultFolderSelectDialog = new VaultFolderSelectDialog(VltCn, textBoxSourceFolderPath.Text))
            {
                if (vaultFolderSelectDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    textBoxSourceFolderPath.Text = vaultFolderSelectDialog.SelectedFolder.FullName;
                }
            }
        }

        /// <summary>
        /// Same as the source browse, but for the target parent folder under which the new folder
        /// is created.
        /// </summary>
        private void BrowseForTargetFldr_Click(object sender, EventArgs e)
        {
            using (VaultFolderSelectDialog vaultFolderSelectDialog = new VaultFolderSelectDialog(VltCn, textBoxTargetFolderPath.Text))
            {
                if (vaultFolderSelectDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    textBoxTargetFolderPath.Text = vaultFolderSelectDialog.SelectedFolder.FullName;
                }
            }
        }
    }
}
