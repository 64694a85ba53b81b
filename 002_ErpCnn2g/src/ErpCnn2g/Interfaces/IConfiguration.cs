/*
 * Supplies the configuration pages for the main, map, link, add-on and licences areas, each as a
 * list of IConfigControl.
 */
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
	internal interface IConfiguration
	{
		List<IConfigControl> MainSubTabs();

		List<IConfigControl> MapSubTabs();

		List<IConfigControl> LinkSubTabs();

		List<IConfigControl> AddonSubTabs();

		List<IConfigControl> LicencesSubTabs();
	}
}
