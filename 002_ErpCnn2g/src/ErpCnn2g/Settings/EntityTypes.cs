using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ErpCnn2g.IO;
using ErpCnn2g.Interfaces;

namespace ErpCnn2g.Settings
{
	[Serializable]
	[XmlRoot("Entities")]
	public class EntityTypes
	{
		/// <summary>
		/// These element names fix the stored XML; changing one stops existing files from filling
		/// that property.
		/// </summary>
		[XmlElement("FLDR")]
		public EntityType_FLDR FLDR { get; set; }

		[XmlElement("FILE")]
		public EntityType_FILE FILE { get; set; }

		[XmlElement("ITEM")]
		public EntityType_ITEM ITEM { get; set; }

		[XmlElement("CO")]
		public EntityType_CO CO { get; set; }

		/// <summary>
		/// Written as CUSTENT elements inside one CUSTENTs wrapper.
		/// </summary>
		[XmlArrayItem("CUSTENT")]
		[XmlArray("CUSTENTs")]
		public List<EntityType_CUSTENT> CUSTENTs { get; set; }

		/// <summary>
		/// FLDR, FILE, ITEM, CO, then the CUSTENTs; a type absent from the stored XML is left out.
		/// </summary>
		[XmlIgnore]
		public IEnumerable<ISettingEntityType> AllEntityTypes
		{
			get
			{
				return new ISettingEntityType[] { FLDR, FILE, ITEM, CO }
					.Concat(CUSTENTs ?? new List<EntityType_CUSTENT>())
					.Where(t => t != null);
			}
		}
	}
}
