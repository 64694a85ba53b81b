using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace ErpCnn2g.Database
{
    /// <summary>
    /// The associations of the DI database (EcASSOC, parent to child) as a tree.
    /// </summary>
    public class DatabaseSchema
    {
        private EcCore mEc;

        public DatabaseSchema(EcCore ec)
        {
            mEc = ec;
        }

        /// <summary>
        /// Shows the newest associations, at most the DI-Browser's row limit, in a window with a tree:
        /// each entity that is no child is a root, with its children below.
        /// </summary>
        public void DrawLinks()
        {
            var assocs = new DataTable("EcASSOC");
            mEc.SqlRun("SELECT TOP (@maxRecords) ent_id_parent, ent_id_child, qty_total, position FROM [EcASSOC] ORDER BY [id] DESC", assocs,
                new SqlParameter("@maxRecords", mEc.Cfg.DI_Browse_LimitToMaxRecordsVal));

            using (var frm = new Form { Text = EcCore.EcAppName + " Assoc Tree", ClientSize = new System.Drawing.Size(500, 600) })
            {
                frm.Controls.Add(BuildTree(assocs));
                frm.ShowDialog();
            }
        }

        internal static TreeView BuildTree(DataTable assocs)
        {
            var children = assocs.Rows.Cast<DataRow>().ToLookup(r => r["ent_id_parent"].ToString());
            var childIds = new HashSet<string>(assocs.Rows.Cast<DataRow>().Select(r => r["ent_id_child"].ToString()));

            var tree = new TreeView { Dock = DockStyle.Fill };
            foreach (string root in children.Select(g => g.Key).Where(id => !childIds.Contains(id)))
                tree.Nodes.Add(BuildNode(root, root, children, new HashSet<string>()));
            tree.ExpandAll();
            return tree;
        }

        /// <summary>
        /// An entity met again on its own path is shown but not expanded.
        /// </summary>
        private static TreeNode BuildNode(string id, string text, ILookup<string, DataRow> children, HashSet<string> path)
        {
            var node = new TreeNode(text);
            if (path.Add(id))
            {
                foreach (DataRow r in children[id])
                    node.Nodes.Add(BuildNode(r["ent_id_child"].ToString(), $"{r["ent_id_child"]}  (pos {r["position"]}, qty {r["qty_total"]})", children, path));
                path.Remove(id);
            }
            return node;
        }
    }
}
