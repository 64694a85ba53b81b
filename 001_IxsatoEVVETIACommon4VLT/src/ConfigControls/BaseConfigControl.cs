/*
 * Base user control for configuration pages. Subclasses override GetValues to return their
 * settings object, UpdateValuesBySaveConfig to load saved settings, and ValidateValues, which
 * IsValidate calls. The class also gives subclasses shared grid colours, a row height, helpers for
 * row selection and row moves, and a message box that their catch blocks use to report errors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT.ConfigControls
{

	public class BaseConfigControl : UserControl
	{
		// container to dispose
		private IContainer components = null;

		public BaseConfigControl()
		{
			InitializeComponent();
		}

		#region Properties
		public string DisplayName { get; set; }
		public string SystemName { get; set; }
		public bool EnableControl { get; set; }
		/// <summary>
		/// Re-evaluated on every read by calling ValidateValues; the base version always returns
		/// true.
		/// </summary>
		public bool IsValidate { get { return ValidateValues(); } }
		public bool Dirty { get; }
		#endregion

		#region Methode
		public virtual Object GetValues()
		{
			return null;
		}

		public virtual void UpdateValuesBySaveConfig()
		{
		}

		public virtual bool ValidateValues()
		{
			return true;
		}
		#endregion

		/// <summary>
		/// Back colour of checked rows in the derived grids, the same colour as
		/// DataGridViewRowWarning.
		/// </summary>
		internal Color SelectedDataGridViewRow => Color.LightYellow;

		internal Color DataGridViewRowErrorForeColor => Color.MediumVioletRed;

		internal Color DataGridViewRowErrorBackgroundColor => Color.LightCoral;

		internal Color DataGridViewRowInfo => Color.LightBlue;

		internal Color DataGridViewRowWarning => Color.LightYellow;

		internal int DataGridRowHeight => 25;

		/// <summary>
		/// Returns the index of the first entry in SelectedRows, or -1 when nothing is selected.
		/// </summary>
		internal int GetSelectedRowIndex(DataGridView dataGridView)
		{
			int result = -1;
			if (dataGridView.SelectedRows.Count > 0)
			{
				result = dataGridView.SelectedRows[0].Index;
			}
			return result;
		}
		internal bool MoveSelectedRow(DataGridView dataGridView, int step)
		{
			try
			{
				// The uncommitted new row, when the grid shows one, is not counted: no row can
				// move below it.
				int gridCount = dataGridView.Rows.Count - (dataGridView.NewRowIndex < 0 ? 0 : 1);
				int currentIndex = GetSelectedRowIndex(dataGridView);
				int newIndex = currentIndex + step;
				// No selection, a zero step or a move past either end leaves the grid unchanged
				// and returns false. For example, with 5 rows, row 4 and step +1 give index 5,
				// which is rejected.
				if (currentIndex < 0 || step == 0 || step < 0 && newIndex < 0 || step > 0 && newIndex >= gridCount) return false;

				// The row is removed and re-inserted rather than copied, so its Tag and cell
				// values travel with it.
				DataGridViewRow row = dataGridView.Rows[currentIndex];
				dataGridView.Rows.Remove(row);
				dataGridView.Rows.Insert(newIndex, row);

				// Selecting the first cell of the moved row keeps it marked, so the next move
				// starts from its new index.
				dataGridView.ClearSelection();
				dataGridView.Rows[newIndex].Cells[0].Selected = true;
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
				return false;
			}
			return true;
		}

		/// <summary>
		/// A mouse press anywhere but on a cell, such as a header or the empty grid area, clears
		/// the selection.
		/// </summary>
		internal void DataGridViewEventMouseDown(DataGridView dataGridView, MouseEventArgs e)
		{
			try
			{
				DataGridView.HitTestInfo hitTestInfo = dataGridView.HitTest(e.X, e.Y);
				if (hitTestInfo.Type != DataGridViewHitTestType.Cell)
				{
					dataGridView.ClearSelection();
				}
			}
			catch (Exception ex)
			{
				ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
			}
		}
		/// <summary>
		/// The caption names the control and the failing method, for example "Category rules:
		/// 'AddCategoryRow' method error". A null method leaves the quotes empty.
		/// </summary>
		internal void ShowMessageError(string message, MethodBase methodBase)
		{
			MessageBox.Show(message, DisplayName + ": '" + methodBase?.Name + "' method error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
