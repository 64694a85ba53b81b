/*
 * A small, fixed-size status dialog that stays on top, with a bold caption line, an info line and
 * a progress bar that starts hidden. Callers set the title and caption once through the
 * two-argument constructor, then call _ShowAdditionalInfo repeatedly. Each call repaints the
 * window and processes pending messages, so updates show while the caller's work runs on the UI
 * thread.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT.Forms
{
internal class ProgressForm : Form
{
	private Container components;

	public ProgressBar progressBar1;

	private Label labelCaption;

	private Label labelInfo;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ProgressForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Small status window: the title goes to the window caption, the caption to the first line.
	/// </summary>
	public ProgressForm(string title, string caption) : this()
	{
		Text = title;
		labelCaption.Text = caption;
	}

	/// <summary>
	/// Shows the text under the caption; a progress of -1 hides the bar, 0 to 100 shows that value.
	/// </summary>
	public void _ShowAdditionalInfo(string text, int progress)
	{
		labelInfo.Text = text;
		progressBar1.Visible = progress >= 0;
		if (progress >= 0)
		{
			// Values above Maximum (100 unless changed) are clamped, so 150 shows as 100. No lower
			// clamp is needed because this branch runs only for progress >= 0.
			progressBar1.Value = System.Math.Min(progress, progressBar1.Maximum);
		}
		Refresh();
		// Without DoEvents the window would not repaint or respond until the caller's loop gives
		// the UI thread back.
		Application.DoEvents();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void InitializeComponent()
	{
		components = new Container();
		labelCaption = new Label();
		labelInfo = new Label();
		progressBar1 = new ProgressBar();
		SuspendLayout();
		labelCaption.Location = new System.Drawing.Point(12, 12);
		labelCaption.Size = new System.Drawing.Size(376, 20);
		labelCaption.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
		labelInfo.Location = new System.Drawing.Point(12, 38);
		labelInfo.Size = new System.Drawing.Size(376, 40);
		progressBar1.Location = new System.Drawing.Point(12, 84);
		progressBar1.Size = new System.Drawing.Size(376, 18);
		progressBar1.Visible = false;
		ClientSize = new System.Drawing.Size(400, 114);
		Controls.Add(labelCaption);
		Controls.Add(labelInfo);
		Controls.Add(progressBar1);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		TopMost = true;
		ResumeLayout(false);
	}
}
}
