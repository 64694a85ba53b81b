/*
 * Maps one property definition to a data field, with import and export flags that default to true
 * and an optional list of replacers.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ErpCnn2g.IO;

namespace ErpCnn2g.Settings
{
	[System.Serializable]
	public class MapProperty
	{
		public VaultConfigIdentity PropDef { get; set; }

		public bool EnableImport { get; set; } = true;

		public bool EnableExport { get; set; } = true;

		public EcCoreDiField EcCoreDataField { get; set; }

		public List<Replacer> Replacers { get; set; }
	}
}
