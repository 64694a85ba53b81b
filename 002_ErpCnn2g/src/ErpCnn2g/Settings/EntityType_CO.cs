/*
 * Holds one entity type's import and export settings as an XML-serializable record behind
 * ISettingEntityType: flags, mapped properties, associations, links, train jobs and processing
 * steps. A static constructor validates the license through ConfigLicenseProvider before the
 * type's first use, so loading or creating these settings fails without one.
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
    public class EntityType_CO : ISettingEntityType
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
        /// XmlSerializer neither writes nor reads this list, so it stays null after loading until
        /// code fills it.
        /// </summary>
        [XmlIgnore()]
        public List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition> ImportDisabledPropDefs { get; set; }
        public bool EditorListEnabled { get; set; }
        public VaultConfigIdentity EditorListProperty { get; set; }

        static EntityType_CO()
        {
            // A LicenseException here surfaces as TypeInitializationException on every later use
            // of the type.
            LicenseManager.Validate(typeof(EntityType_CO));
        }
    }
}
