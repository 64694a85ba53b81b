using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    /// <summary>
    /// Asked when a config file is created: lists the other sites' config files that have content
    /// and shows the picked one's text. OK with a picked file sets _SelectedSourceConfigFile, whose
    /// content the new file then starts with.
    /// </summary>
    internal partial class DialogCopyCfgFromSite : Form
    {
        internal File _SelectedSourceConfigFile { get; private set; }

        internal DialogCopyCfgFromSite(string newCfgFileName, List<File> sourceCfgFiles)
        {
            InitializeComponent();

            labelInfo.Text = string.Format("'{0}' does not exist yet. Copy the configuration of another site into it?", newCfgFileName);
            foreach (File cfgFile in sourceCfgFiles.Where(f => !string.IsNullOrWhiteSpace(f.FileContent_Original)))
            {
                listBoxSourceFiles.Items.Add(new ListItem(cfgFile));
            }
        }

        private void listBoxSourceFiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var item = listBoxSourceFiles.SelectedItem as ListItem;
            _SelectedSourceConfigFile = item == null ? null : item.CfgFile;
            textBoxContent.Text = _SelectedSourceConfigFile == null ? string.Empty : _SelectedSourceConfigFile.FileContent_Original;
            buttonCopy.Enabled = _SelectedSourceConfigFile != null;
        }

        /// <summary>
        /// List entry showing the vault file name.
        /// </summary>
        private class ListItem
        {
            internal ListItem(File cfgFile) { CfgFile = cfgFile; }

            internal File CfgFile { get; private set; }

            public override string ToString() { return CfgFile.VaultFile.Name; }
        }
    }
}
