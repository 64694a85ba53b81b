/*
 * Holds link settings: a publish-for-associations flag that defaults to true, publisher
 * configuration names, and two lists of link-type numbers.
 */
using System.Collections.Generic;

namespace ErpCnn2g.Settings
{
	[System.Serializable]
	public class Links
	{
		public bool EnablePublishForAssociations { get; set; } = true;

		public List<string> PublisherConfigNames { get; set; }

		public List<int> LinkTypesForExportedEntity { get; set; }

		public List<int> LinkTypesForFilesPublishedIntoVault { get; set; }
	}
}
