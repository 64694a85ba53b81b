/*
 * Contract for a source that exposes its loaded rows as a DataTable.
 */
using System.Data;

namespace ErpCnn2g.DataInterfaceBrowser
{
	public interface IDiLoader
	{
		DataTable Data { get; }
	}
}
