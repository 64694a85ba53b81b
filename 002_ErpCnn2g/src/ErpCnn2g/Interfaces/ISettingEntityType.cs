/*
 * Settings-side view of an entity type: import and export flags, an on-request export setting,
 * property maps, associations, links, train jobs, and separate process lists for export and for
 * import.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using ErpCnn2g.Settings;
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
    public interface ISettingEntityType
    {
        EntityTypeDescriptor EntityTypeDescr { get; set; }


        bool EnabledForImport { get; set; }

        bool EnabledForExport { get; set; }
        UserRequest ExportOnRequest { get; set; }


        List<MapProperty> MappedProperties { get; set; }
        List<Association> Associations { get; set; }
        Links Links { get; set; }
        List<TrainJob> TrainJobs { get; set; }
        List<EcProcess> ProcessingOnExport { get; set; }
        List<EcProcess> ProcessingOnImport { get; set; }

        // ASC- 142
        bool EnablePublishingForAssociations { get; set; }


        /// <summary>
        /// Holds PropertyDefinition objects rather than ids.
        /// </summary>
        List<PropertyDefinition> ImportDisabledPropDefs { get; set; }
    }
}
