using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal class ProgressForm : Form
{
	private Container components;

	/// <summary>
	/// Public so callers can set the bar directly; WinForms requires this on the UI thread.
	/// </summary>
	public ProgressBar progressBar1;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ProgressForm()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void Dispose(bool disposing)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void InitializeComponent()
	{
	}
}
