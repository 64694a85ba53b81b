using System.Collections.Generic;
using System.Windows.Forms;

using Ixsato.EVVETIA.Common4VLT.Properties;

namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    /// <summary>
    /// Lists restrictions (item and its messages) for an administrator. Ignore forces the
    /// operation and closes with DialogResult.Ignore; Cancel keeps the restrictions.
    /// </summary>
    public partial class RestrictionsResultForm : Form
    {
        public RestrictionsResultForm(string caption, string description, Dictionary<string, string> restrictions)
        {
            InitializeComponent();

            Text = caption;
            labelDescription.Text = description;
            dgvColumnItem.HeaderText = Resources.RestrictionsResultForm_DgvColumn_Item;
            dgvColumnDescription.HeaderText = Resources.RestrictionsResultForm_DgvColumn_Description;
            foreach (KeyValuePair<string, string> restriction in restrictions)
            {
                dgv.Rows.Add(restriction.Key, restriction.Value);
            }
        }
    }
}
