/*
 * A read-only diagnostics window for a Vault Explorer command's current selection. The constructor
 * checks the type of the first selected entity and sends all selected ids to the matching web
 * service. The returned entities are formatted as a tab-separated table in the text box. Each
 * Format method returns a header, a rule of equals signs and one row per entity. Files, file
 * versions, items, change orders and folders are looked up on the server, while any other type is
 * listed from the selection alone.
 */
using Autodesk.Connectivity.Explorer.Extensibility;
using System;
using System.Data;
using System.Linq;
using Autodesk.Connectivity.WebServicesTools;

namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    public partial class Internals : System.Windows.Forms.Form
    {
        /// <summary>
        /// All work happens in the constructor, so the text is ready before Load, which does
        /// nothing.
        /// </summary>
        public Internals(CommandItemEventArgs e)
        {
            InitializeComponent();

            try
            {
                var selection = e.Context.CurrentSelectionSet;
                // The ids of all selected entries are collected, but the type comes only from the
                // first entry. A mixed selection is therefore queried as if every id had that
                // type. An empty selection makes FirstOrDefault return null, and the TypeId access
                // then throws, which the catch reports.
                long[] selectedIds = selection.Select(o => o.Id).ToArray();
                SelectionTypeId selectedTypeId = e.Context.CurrentSelectionSet.FirstOrDefault().TypeId;

                string txtResult = "";

                if (selectedTypeId == SelectionTypeId.File)
                {
                    txtResult += FormatResultAsFileList(e, selectedIds);

                }
                else if (selectedTypeId == SelectionTypeId.FileVersion)
                {
                    txtResult += FormatResultAsFileVersionList(e, selectedIds);

                }
                else if (selectedTypeId == SelectionTypeId.Item)
                {
                    txtResult += FormatResultAsItemList(e, selectedIds);

                }
                else if (selectedTypeId == SelectionTypeId.ChangeOrder)
                {
                    txtResult += FormatResultAsChangeOrderList(e, selectedIds);

                }
                else if (selectedTypeId == SelectionTypeId.Folder)
                {
                    txtResult += FormatResultAsFolderList(e, selectedIds);
                }
                else
                {
                    txtResult += FormatResultAsLabelList(e.Context);
                }

                txtData.Text = txtResult;
                // Puts the caret at the end of the text.
                txtData.SelectionStart = txtData.Text.Length;
            }
            catch (Exception ex)
            {
                // On any failure, the text box is left empty and the full exception text is shown.
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Show internals - Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void Internals_Load(object sender, EventArgs e)
        {

        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Treats the selected ids as master ids and asks for the latest file of each, listing
        /// master id, version id and name.
        /// </summary>
        private static string FormatResultAsFileList(CommandItemEventArgs e, long[] selectedIds)
        {
            string txtResult = "MId\tId\tFile.Name\r\n=================================";

            var fileByMasterIds = e.Context.Application.Connection.WebServiceManager.DocumentService.GetLatestFilesByMasterIds(selectedIds);
            foreach (Autodesk.Connectivity.WebServices.File f in fileByMasterIds)
            {
                txtResult += string.Format("\r\n{0}\t{1}\t{2}", f.MasterId, f.Id, f.Name);
            }

            return txtResult;
        }

        /// <summary>
        /// The header shows the parent id of the first returned folder only, followed by each
        /// folder's name and id.
        /// </summary>
        private static string FormatResultAsFolderList(CommandItemEventArgs e, long[] selectedIds)
        {
            var folderByIds = e.Context.Application.Connection.WebServiceManager.DocumentService.GetFoldersByIds(selectedIds);

            string txtResult = string.Format("Parent folder Id={0}\r\n\r\n", folderByIds.FirstOrDefault().ParId);
            txtResult += "Name\tId\r\n=================================";

            foreach (Autodesk.Connectivity.WebServices.Folder f in folderByIds)
            {
                txtResult += string.Format("\r\n{0}\t{1}", f.Name, f.Id);
            }
            return txtResult;
        }

        /// <summary>
        /// Rows are sorted by descending Id, and the file name and master id in the header are
        /// taken from the first row after sorting. An empty result makes fileByIds[0] throw.
        /// </summary>
        private static string FormatResultAsFileVersionList(CommandItemEventArgs e, long[] selectedIds)
        {
            var fileByIds = e.Context.Application.Connection.WebServiceManager.DocumentService.GetFilesByIds(selectedIds).OrderByDescending(id => id.Id).ToArray();

            string txtResult = string.Format("File.Name = {0}\r\nFile.MasterId = {1}\r\n\r\n", fileByIds[0].Name, fileByIds[0].MasterId);
            txtResult += "Id\tVerNum\tVerName\r\n=================================";
            foreach (Autodesk.Connectivity.WebServices.File f in fileByIds)
            {
                txtResult += string.Format("\r\n{0}\t{1}\t{2}", f.Id, f.VerNum, f.VerName);
            }

            return txtResult;
        }

        /// <summary>
        /// One row per item, showing master id, id, lifecycle state id and item number.
        /// </summary>
        private static string FormatResultAsItemList(CommandItemEventArgs e, long[] selectedIds)
        {
            string txtResult = "MId\tId\tLfStId\tItmNum\r\n=================================";
            var itemsByIds = e.Context.Application.Connection.WebServiceManager.ItemService.GetItemsByIds(selectedIds);
            foreach (Autodesk.Connectivity.WebServices.Item i in itemsByIds)
            {
                txtResult += string.Format("\r\n{0}\t{1}\t{2}\t{3}", i.MasterId, i.Id, i.LfCycStateId, i.ItemNum);
            }
            return txtResult;
        }

        /// <summary>
        /// One row per change order, showing id, number and state id.
        /// </summary>
        private static string FormatResultAsChangeOrderList(CommandItemEventArgs e, long[] selectedIds)
        {
            string txtResult = "Id\tNum\tStateId\r\n=================================";
            var coByIds = e.Context.Application.Connection.WebServiceManager.ChangeOrderService.GetChangeOrdersByIds(selectedIds);
            foreach (Autodesk.Connectivity.WebServices.ChangeOrder co in coByIds)
            {
                txtResult += string.Format("\r\n{0}\t{1}\t{2}", co.Id, co.Num, co.StateId);
            }
            return txtResult;
        }

        /// <summary>
        /// The fallback for every other selection type makes no server call. It prints each
        /// selection's label, id and type under a header that begins "Not implemented".
        /// </summary>
        private static string FormatResultAsLabelList(IApplicationContext context)
        { 
            var labelSelection = context.CurrentSelectionSet;
            string txtResult = "Not implemented\r\n\r\nLabel\tId\tTypeId\r\n=================================";
            foreach (Autodesk.Connectivity.Explorer.Extensibility.ISelection selection in labelSelection)
            {
                txtResult += string.Format("\r\n{0}\t{1}\t{2}", selection.Label, selection.Id, selection.TypeId);
            }

            return txtResult;
        }
    }
}
