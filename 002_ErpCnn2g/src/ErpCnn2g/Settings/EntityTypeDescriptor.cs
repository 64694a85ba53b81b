/*
 * Describes an entity type by class id, GUID, singular and plural names, an icon and a unique
 * name.
 */
using System.Drawing;

namespace ErpCnn2g.Settings
{
	[System.Serializable]
	public class EntityTypeDescriptor
	{
		public string ClassId { get; set; }

		public string Guid { get; set; }

		public string Name { get; set; }

		public string NamePlural { get; set; }

		public Icon EntityIcon { get; set; }

		public string UniqueName { get; set; }
	}
}
