using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

/// <summary>Hier befinden sich vereinfachende Windows Forms Funktionen</summary>
namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
    /// <summary>
    /// Saves and restores DataGridView column widths, column order and form bounds in the per-user
    /// registry settings.
    /// </summary>
    public class Forms
    {
        /// <summary>Funktion setzt die AnzeigeEigenschaften eines DataGridView zurück 
        /// (Spaltenbreite, Anzeigeposition)</summary>
        /// <param name="dgv">Übergabe des zurückzusetzenden DataGridView</param>
        public static void DataGridViewReset(DataGridView dgv)
        { DataGridViewReset(dgv, null); }
        /// <summary>Funktion setzt die AnzeigeEigenschaften eines DataGridView zurück 
        /// (Spaltenbreite, Anzeigeposition)</summary>
        /// <param name="dgv">Übergabe des zurückzusetzenden DataGridView</param>
        /// <param name="optionalSaveName">Optionale weitere Information/Schlüssel zu UserSetting</param>
        public static void DataGridViewReset(DataGridView dgv, string optionalSaveName)
        {
            if ((null == optionalSaveName)) optionalSaveName = string.Empty;
            string sValue = string.Empty;
            // The key is prefix plus grid name, so grids that share a name across forms need
            // distinct prefixes or they share one stored layout.
            string sKey = optionalSaveName + dgv.Name;

            if (dgv.AllowUserToResizeColumns)
            {
                if (dgv.RowHeadersVisible == true)
                {
                    Utilities.Registry.DeleteUserSetting(null
                       , sKey + "_RowHeadersWidth");
                    // 43 and 100 are the reset defaults for row header and column width.
                    dgv.RowHeadersWidth = 43;
                }

                for (int iCol = 0; iCol < dgv.Columns.Count; iCol++)
                {
                    // One value per column index, padded to three digits, e.g.
                    // "Grid1_ColWidth007".
                    string sName = string.Format("{0}_ColWidth{1:000}", sKey, iCol);
                    Utilities.Registry.DeleteUserSetting(null, sName);
                    dgv.Columns[iCol].Width = 100;
                }
            }
            if (dgv.AllowUserToOrderColumns)
            {
                Utilities.Registry.DeleteUserSetting(null, sKey + "_ColIdxOrder");
                for (int iCol = 0; iCol < dgv.Columns.Count; iCol++)
                {
                    dgv.Columns[iCol].DisplayIndex = iCol;
                }
            }
        }
        /// <summary>Funktion restauriert die AnzeigeEigenschaften eines DataGridView 
        /// (Spaltenbreite, Anzeigeposition)</summary>
        /// <param name="dgv">Übergabe des wiederherzustellenden DataGridView</param>
        public static void DataGridViewRestore(DataGridView dgv)
        { DataGridViewRestore(dgv, null); }
        /// <summary>Funktion restauriert die AnzeigeEigenschaften eines DataGridView 
        /// (Spaltenbreite, Anzeigeposition)</summary>
        /// <param name="dgv">Übergabe des wiederherzustellenden DataGridView</param>
        /// <param name="optionalSaveName">Optionale weitere Information/Schlüssel zu UserSetting</param>
        public static void DataGridViewRestore(DataGridView dgv
          , string optionalSaveName)
        {
            if ((null == optionalSaveName)) optionalSaveName = string.Empty;

            string sKey = optionalSaveName + dgv.Name;
            if (dgv.AllowUserToResizeColumns)
            {
                int iValue = -1;
                if (dgv.RowHeadersVisible == true)
                {
                    // The current width is passed as the default, so a missing value restores the
                    // grid unchanged.
                    if (int.TryParse(Utilities.Registry.GetUserSetting(null, sKey + "_RowHeadersWidth"
                        , dgv.RowHeadersWidth.ToString()), out iValue))
                    {
                        if (iValue > -1) dgv.RowHeadersWidth = iValue;
                    }
                }
                for (int iCol = 0; iCol < dgv.Columns.Count; iCol++)
                {
                    string sName = string.Format("{0}_ColWidth{1:000}", sKey, iCol);
                    if (int.TryParse(Utilities.Registry.GetUserSetting(null, sName
                        , dgv.Columns[iCol].Width.ToString()), out iValue))
                    {
                        if (iValue > -1) dgv.Columns[iCol].Width = iValue;
                    }
                }
            }
            if (dgv.AllowUserToOrderColumns)
            {
                // The order is stored as column indexes listed by display position, e.g. "2|0|1|"
                // means column 2 is shown first.
                string sOrder = Utilities.Registry.GetUserSetting(null, sKey + "_ColIdxOrder", "");
                string[] sColIds = sOrder.Split(new string[] { "|" },
                  StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sColIds.Length; i++)
                {
                    int iCol = i;
                    if (int.TryParse(sColIds[i], out iCol))
                    {
                        // Out-of-range indexes from an older layout with more columns are skipped,
                        // so stored values cannot throw here.
                        if (iCol > -1 && iCol < dgv.Columns.Count)
                        {
                            if (i < dgv.Columns.Count)
                            {
                                dgv.Columns[iCol].DisplayIndex = i;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>Funktion sichert die AnzeigeEigenschaften eines DataGridView 
        /// (Spaltenbreite, Anzeigeposition)</summary>
        /// <param name="dgv">Übergabe des DataGridView</param>
        public static void DataGridViewSave(DataGridView dgv)
        { DataGridViewSave(dgv, null); }

        /// <summary>Funktion sichert die AnzeigeEigenschaften eines DataGridView 
        /// (Spaltenbreite, Anzeigeposition)</summary>
        /// <param name="dgv">Übergabe des DataGridView</param>
        /// <param name="optionalSaveName">Optionale weitere Information/Schlüssel zu UserSetting</param>
        public static void DataGridViewSave(DataGridView dgv, string optionalSaveName)
        {
            if ((optionalSaveName) == null) optionalSaveName = string.Empty;

            string sValue = string.Empty;
            string sKey = optionalSaveName + dgv.Name;

            for (int iCol = 0; iCol < dgv.Columns.Count; iCol++)
            {
                string sName = string.Format("{0}_ColWidth{1:000}", sKey, iCol);
                Utilities.Registry.SetUserSetting(null, sName
                  , dgv.Columns[iCol].Width.ToString());

                // Finds the column shown at display position iCol, building the order string that
                // DataGridViewRestore reads back.
                foreach (DataGridViewColumn ocol in dgv.Columns)
                {
                    if (ocol.DisplayIndex == iCol)
                    {
                        sValue += ocol.Index.ToString() + "|";
                        break;
                    }
                }
            }
            // The order string is always written, even when reordering is turned off, while the
            // header width is only written when resizing is allowed.
            Utilities.Registry.SetUserSetting(null, sKey + "_ColIdxOrder", sValue);
            if (dgv.RowHeadersVisible == true && dgv.AllowUserToResizeColumns == true)
            {
                Utilities.Registry.SetUserSetting(null, sKey + "_RowHeadersWidth"
                  , dgv.RowHeadersWidth.ToString());
            }
        }
        /// <summary>Sichert Position und Größe des Formulars  im Registry</summary>
        /// <param name="mForm">Zu schreibendes Formular</param>
        /// <param name="sOptionalAppRegPath">Name des Registry Ordners im HKEY_CURRENT_USER Software Ordner.
        /// Wird dieser Parameter nicht angeben, so wird der Name des aufrufendes Assembly verwendet</param>
        public static void FormSave(Form mForm, string sOptionalAppRegPath = null)
        {
            int iLeft;
            int iTop;
            int iWidth;
            int iHeight;

            if (mForm.WindowState == FormWindowState.Normal)
            {
                iLeft = mForm.Left;
                iTop = mForm.Top;
                iWidth = mForm.Width;
                iHeight = mForm.Height;
            }
            else
            {
                // When the form is minimised or maximised, RestoreBounds holds the normal bounds,
                // so the saved layout is never the maximised size.
                iLeft = mForm.RestoreBounds.Left;
                iTop = mForm.RestoreBounds.Top;
                iWidth = mForm.RestoreBounds.Width;
                iHeight = mForm.RestoreBounds.Height;
            }
            if (string.IsNullOrEmpty(sOptionalAppRegPath))
                sOptionalAppRegPath = Assembly.GetCallingAssembly().GetName().Name;
            string sRegPath = string.Format("Software\\IxsatoSystems\\{0}\\{1}", sOptionalAppRegPath, mForm.Name);

            using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sRegPath))
            {
                rk.SetValue("Left", iLeft);
                rk.SetValue("Top", iTop);
                rk.SetValue("Width", iWidth);
                rk.SetValue("Height", iHeight);
            }

        }
        /// <summary>Restauriert Position und Größe des Formulars  im Registry</summary>
        /// <param name="mForm">Zu änderndes Formular</param>
        /// <param name="sOptionalAppRegPath">Name des Registry Ordners im HKEY_CURRENT_USER Software Ordner.
        /// Wird dieser Parameter nicht angeben, so wird der Name des aufrufendes Assembly verwendet</param>
        public static void FormRestore(Form mForm, string sOptionalAppRegPath = null)
        {
            if (mForm.WindowState != FormWindowState.Normal)
                return;

            // The designed size becomes the minimum before anything is restored, so a stored
            // smaller size cannot shrink the form below it.
            mForm.MinimumSize = mForm.Size;

            if (string.IsNullOrEmpty(sOptionalAppRegPath))
                sOptionalAppRegPath = Assembly.GetCallingAssembly().GetName().Name;
            string sRegPath = string.Format("Software\\IxsatoSystems\\{0}\\{1}", sOptionalAppRegPath, mForm.Name);

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sRegPath);
            if (rk == null)
            {
                // kompatibilität ältere version: RaldeRio
                sRegPath = string.Format("Software\\RaldeRio\\{0}\\{1}", sOptionalAppRegPath, mForm.Name);
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sRegPath);
            }
            // Neither the current nor the RaldeRio path exists, so the form keeps its designed
            // bounds.
            if ((null == rk)) return;

            // The casts require DWORD values as written by FormSave. Values of another type throw
            // an InvalidCastException.
            int iLeft = (int)rk.GetValue("Left", mForm.Left);
            int iTop = (int)rk.GetValue("Top", mForm.Top);
            int iWidth = (int)rk.GetValue("Width", mForm.Width);
            int iHeight = (int)rk.GetValue("Height", mForm.Height);
            rk.Close();
            // Negative coordinates are ignored, which also skips placement on a monitor left of or
            // above the primary one.
            if (iLeft >= 0 && iTop >= 0)
            {
                mForm.Location = new Point(iLeft, iTop);
                if (mForm.FormBorderStyle == FormBorderStyle.Sizable
                    || mForm.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    mForm.Size = new Size(iWidth, iHeight);
                }
            }
        }
        /// <summary>
        /// show a modal dialog to query the user for a string. See also Windows.Forms.InputBox
        /// </summary>
        /// <param name="parentForm">Owner form</param>
        /// <param name="title">Title of the prompt dialog</param>
        /// <param name="promptText">Text of the prompt dialog</param>
        /// <param name="value">If a value is passed in, this will initialize the 
        /// input string to that value. Receives the entered text.</param>
        public static DialogResult InputBox(System.Windows.Forms.Form parentForm, string title, string promptText, ref string value)
        {
            Form form = new Form();
            if (parentForm != null) form.Font = parentForm.Font;
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Exit";

            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            form.CancelButton = buttonCancel;

            label.SetBounds(10, 15, 372, 13);
            textBox.SetBounds(10, 40, 372, 20);
            buttonOk.SetBounds(10, 72, 90, 30);
            buttonCancel.SetBounds(20 + buttonOk.Size.Width, 72, 90, 30);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            form.ClientSize = new Size(396, 120);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // Widens the dialog to fit a long prompt after AutoSize has measured the label, with
            // 300 as the minimum width.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // Text is written back even on Cancel, so callers must check the DialogResult.
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }
    }
}
