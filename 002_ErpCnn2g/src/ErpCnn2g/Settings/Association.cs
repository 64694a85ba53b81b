/*
 * Holds one association's settings: its type, its import and export levels, and its own property
 * mappings.
 */
using System.Collections.Generic;

namespace ErpCnn2g.Settings
{
	[System.Serializable]
	public class Association
	{
		public int AssocType { get; set; }

		public int ImportAssocLevel { get; set; }

		public int ExportAssocLevel { get; set; }

		public List<MapProperty> MappedProperties { get; set; }
	}
}
