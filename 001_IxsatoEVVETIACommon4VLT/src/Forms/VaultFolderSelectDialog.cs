using System;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Ixsato.EVVETIA.Common4VLT.Properties;

namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    /// <summary>
    /// Vault folder picker: a tree of the vault's folders that reads the subfolders of a node when
    /// it is opened, opened down to the initial path. SelectedFolder is the picked folder after OK.
    /// </summary>
    public partial class VaultFolderSelectDialog : Form
    {
        private Connection VltCn { get; set; }

        public Autodesk.Connectivity.WebServices.Folder SelectedFolder { get; private set; }

        public VaultFolderSelectDialog(Connection vltCn, string initialPath)
        {
            InitializeComponent();
            VltCn = vltCn;

            labelStatus.Text = Resources.ReadingVaultFolders;
            var root = VltCn.WebServiceManager.DocumentService.GetFolderRoot();
            TreeNode node = AddNode(treeViewFolders.Nodes, root);

            // Opens the tree along the initial path, e.g. "$/A/B" opens "$" and "A" and selects "B".
            if (!string.IsNullOrWhiteSpace(initialPath))
            {
                foreach (string name in initialPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
                {
                    LoadSubFolders(node);
                    node.Expand();
                    TreeNode child = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (child == null)
                        break;
                    node = child;
                }
            }
            treeViewFolders.SelectedNode = node;
            labelStatus.Text = string.Empty;
        }

        private TreeNode AddNode(TreeNodeCollection nodes, Autodesk.Connectivity.WebServices.Folder folder)
        {
            TreeNode node = nodes.Add(folder.Name);
            node.Tag = folder;
            // A placeholder child lets the node show its plus sign until its subfolders are read.
            node.Nodes.Add(string.Empty);
            return node;
        }

        private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            LoadSubFolders(e.Node);
        }

        /// <summary>
        /// Replaces the placeholder of a node by its subfolders. Called directly as well, because a node
        /// expanded before the tree has its window raises no BeforeExpand.
        /// </summary>
        private void LoadSubFolders(TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
            {
                node.Nodes.Clear();
                var folder = (Autodesk.Connectivity.WebServices.Folder)node.Tag;
                foreach (var subFolder in VltCn.WebServiceManager.DocumentService.GetFoldersByParentId(folder.Id, false).OrderBy(f => f.Name))
                {
                    AddNode(node.Nodes, subFolder);
                }
            }
        }

        private void treeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectedFolder = e.Node.Tag as Autodesk.Connectivity.WebServices.Folder;
            textBoxPath.Text = SelectedFolder == null ? string.Empty : SelectedFolder.FullName;
            buttonOk.Enabled = SelectedFolder != null;
        }
    }
}
