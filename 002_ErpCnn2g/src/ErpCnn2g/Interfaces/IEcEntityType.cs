/*
 * Declares per-entity-type settings: flags for export, import and on-request export, property
 * mappings, association maps, link settings, rollback, raw materials, post-processing and lists of
 * lifecycle state ids. A separate IEcEntityTypeDescr holds a read-only class id and guid, plus a
 * settable name, plural name and icon.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using System.Collections.Generic;


namespace ErpCnn2g.Interfaces
{
    public interface IEcEntityType
    {
        bool EnabledForExport { get; set; }
        bool ExportParentRevLabel { get; set; }
        bool EnabledExportThumbnail { get; set; }

        bool EnabledForImport { get; set; }

        bool EnabledForExportOnRequest { get; set; }
        bool EnabledForExportOnRequestForReleasedOnly { get; set; }
        /// <summary>
        /// The group restriction is held both as a long id and as a string name, each with its own
        /// setter.
        /// </summary>
        long EnabledForExportToUserGroupIdOnly { get; set; }
        string EnabledForExportToUserGroupNameOnly { get; set; }

        bool CreateReqAssoc { get; set; }
        bool EnableUpdateFileOnItemImport { get; set; }

        IEcEntityTypeDescr EntityTypeDescr { get; }

        IEnumerable<IEcMapEntityProp> MapEntityProps { get; set; }
        IEcMapLink MapLinks { get; set; }

        IEnumerable<IEcMapAssoc> MapAssocs { get; set; }

        IEnumerable<EcTrainJob> TrainJobs { get; set; }

        IEcRollback Rollback { get; set; }

        /// <summary>
        /// Holds Vault PropertyDefinition objects directly, whereas the other references in this
        /// type are long ids.
        /// </summary>
        IEnumerable<PropertyDefinition> ImportDisabledPropDefs { get; set; }
        IEcRawMaterials RawMaterials { get; set; }
        IEcTranscriptionOfEditorsNames TranscriptionOfEditors { get; set; }
        IEcPostProcessApps PostProcessApp { get; set; }


        // For BP_017
        IEnumerable<long> ErpTicketRequiredForLfCycStateIds { get; set; }

        // For App13
        bool CreateTab { get; set; }

        // ASC- 142
        bool EnablePublishingForAssociations { get; set; }
    }


    public interface IEcEntityTypeDescr
    {
        string ClassId { get; }
        string Guid { get; }

        string Name { get; set; }
        string NamePlural { get; set; }

        System.Drawing.Icon EntityTypeIcon { get; set; }
    }
}
