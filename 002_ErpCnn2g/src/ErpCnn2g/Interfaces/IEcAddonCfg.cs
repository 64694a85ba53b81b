/*
 * Configuration of one add-on: the add-on it belongs to, its settings page, loading from an XML
 * string, and the entity types it contributes.
 */
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
	public interface IEcAddonCfg
	{
		IEcAddon EcAddon { get; }

		IConfigControl UI { get; }

		void Load(string xmlConfig);

		IEnumerable<IEcEntityType> EcAddOnEntTypes { get; }
	}
}
