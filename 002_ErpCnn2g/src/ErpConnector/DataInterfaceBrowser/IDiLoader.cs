using System.Data;

namespace ErpConnector.DataInterfaceBrowser
{
	/// <summary>
	/// The data interface browser reads the loaded rows through the Data table.
	/// </summary>
	public interface IDiLoader
	{
		DataTable Data { get; }
	}
}
