/*
 * Stores one entity type's import and export settings as an XML-serializable record behind
 * ISettingEntityType, including a CreateRequestAssociation flag. The license check through
 * ConfigLicenseProvider runs once in the static constructor, before any instance exists or any
 * static member is touched.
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
    [XmlRoot("CUSTENT")]
    public class EntityType_CUSTENT : ISettingEntityType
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
        /// Excluded from XML, so its value is lost on save and is null after load.
        /// </summary>
        [XmlIgnore()]
        public List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition> ImportDisabledPropDefs { get; set; }
        public bool CreateRequestAssociation { get; set; }

        static EntityType_CUSTENT()
        {
            // Throws LicenseException when no license is granted, which blocks every use of this
            // type.
            LicenseManager.Validate(typeof(EntityType_CUSTENT));
        }
    }
}
