/*
 * Keeps one entity type's import and export settings as an XML-serializable record behind
 * ISettingEntityType, adding the ExportThumbnailToDI and ExportItemRevLabel flags to the shared
 * mappings, associations and processing lists. A static constructor validates the license through
 * ConfigLicenseProvider before the type is first used.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ErpCnn2g.Interfaces;
using ErpLicensing;
using System;

namespace ErpCnn2g.Settings
{
    [Serializable()]
    [LicenseProvider(typeof(ConfigLicenseProvider))]
    public class EntityType_FILE : ISettingEntityType
    {
        public EntityTypeDescriptor EntityTypeDescr { get; set; }
        public bool EnabledForImport { get; set; }
        public bool EnabledForExport { get; set; }
        public UserRequest ExportOnRequest { get; set; }
        public List<MapProperty> MappedProperties { get; set; }
        public List<Association> Associations { get; set; }
        public Links Links { get; set; }
        public List<TrainJob> TrainJobs { get; set; }
        public List<EcProcess> ProcessingOnImport { get; set; }
        public List<EcProcess> ProcessingOnExport { get; set; }
        public bool EnablePublishingForAssociations { get; set; }
        /// <summary>
        /// Skipped by XmlSerializer, so the settings file never carries it and it remains null
        /// after deserialization.
        /// </summary>
        [XmlIgnore()]
        public List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition> ImportDisabledPropDefs { get; set; }
        public bool ExportThumbnailToDI { get; set; }
        public bool ExportItemRevLabel { get; set; }

        static EntityType_FILE()
        {
            // On a denied license the exception escapes the static constructor, and the type
            // cannot be used afterwards.
            LicenseManager.Validate(typeof(EntityType_FILE));
        }
    }
}
