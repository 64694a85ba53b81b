/*
 * Holds the settings for the ITEM entity type. They are stored under the ITEM element of the
 * Entities XML root and are listed among all entity types through ISettingEntityType. Flags
 * initialized to true stay true whenever the stored XML leaves them out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using ErpCnn2g.Forms;
using ErpCnn2g.Helpers;
using ErpCnn2g.Interfaces;
using ErpCnn2g.IO;
using ErpCnn2g.Ui;
using ErpCnn2g.Utilities;

namespace ErpCnn2g.Settings
{
	[Serializable]
	public class EntityType_ITEM : ISettingEntityType
	{
		public EntityTypeDescriptor EntityTypeDescr { get; set; }

		public bool EnabledForImport { get; set; } = true;

		public bool EnabledForExport { get; set; } = true;

		public UserRequest ExportOnRequest { get; set; }

		public List<MapProperty> MappedProperties { get; set; }

		public List<Association> Associations { get; set; }

		public Links Links { get; set; }

		public List<TrainJob> TrainJobs { get; set; }

		public List<EcProcess> ProcessingOnImport { get; set; }

		public List<EcProcess> ProcessingOnExport { get; set; }

		public bool EnablePublishingForAssociations { get; set; } = true;

		/// <summary>
		/// Marked XmlIgnore, so this list is neither written to nor read from the settings XML, and
		/// it is null right after loading until code sets it.
		/// </summary>
		[XmlIgnore]
		public List<PropertyDefinition> ImportDisabledPropDefs { get; set; }

		public bool ExportThumbnailToDI { get; set; } = true;

		public RawMaterial Materials { get; set; }

		public bool UpdateFileOnItemImport { get; set; } = true;

		public Rollback RollbackSetting { get; set; }
	}
}
