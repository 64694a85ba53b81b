using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using ErpCnn2g.Interfaces;
using log4net;



namespace ErpCnn2g.IO {
  /// <summary>
  /// Licensed like the other connector types. The static constructor checks the license before
  /// first use.
  /// </summary>
  [LicenseProvider(typeof(ErpLicensing.ConfigLicenseProvider))]
  public class EcCoreDiSchema {
    private EcCore _ec;
    internal EcCore Ec {
      get;
      private set;
    }

    static EcCoreDiSchema() {
      LicenseManager.Validate(typeof(EcCoreDiSchema));
    }

    public EcCoreDiSchema(EcCore ecCore) {
      Ec = ecCore;
    }

    /// <summary>
    /// The core's table type of that name, e.g. "EcLINK"; null for any other name.
    /// </summary>
    public IEcCoreDataTable GetTblTypeByName(string tableName) {
      return new[] { Ec.ENTITY_TableType, Ec.ASSOC_TableType, Ec.LINK_TableType, Ec.LOG_TableType }.FirstOrDefault(t => t != null && t.TableType.ToString() == tableName);
    }

    /// <summary>
    /// Table types whose fields can be mapped. It is static, so it does not depend on a connection.
    /// </summary>
    static public List<DiTableTypes> MappableTableTypes {
      get { return null; }
    }

    /// <summary>
    /// Static as well, because the base fields of a table type depend only on the type and not on a
    /// vault.
    /// </summary>
    public static List<IEcCoreDataField> GetBaseFieldsByTableType(DiTableTypes tableType) {
      return null;
    }

    public void DeleteSchema() {
    }
    
    /// <summary>
    /// One member per staging table: entities, associations, links and logs. Members take the
    /// values 0 to 3 in order, so inserting or reordering members shifts the numbers of the ones
    /// that follow.
    /// </summary>
    public enum DiTableTypes {
      EcENTITY,
      EcASSOC,
      EcLINK,
      EcLOG
    }


    /// <summary>
    /// Columns of the EcENTITY table. As in every enum here, values follow declaration order, so
    /// add new members at the end if values are stored or cast.
    /// </summary>
    public enum Fields_EcENTITY {
      id, // Entity ItemNumber
      bulk_id, // BulkId or InixID
      ent_class_id, // Entity class, basically PART or DOCUMENT
      guid, // Guid used to identify a 3D Part.
      name, // name used to identify the occurrence and the node in the FEM modeller
      master_id, // Inventor provides a master ID that can be used while import to group several iterations together
      iter_id, // every entity can have another other entity as a iteration
      revision, // arborted, is in use
      version, // arborted, is in use
      modified, // Last changes in the source of the entity
      category,
      lfcycst_id,
      lfcycst_name, // Life cycle state name of the entity
      base_qty, // Base QTY
      base_uom, // Base UOM
      requested_by, // which user did start the import, was used for grouping
      comm_dir, // is the information moved from the source to the vault - or from vault to the source
      comm_status, // communication status nr.
      thumbnail, // filename used to calculate a base64 string for a thumbnail when exporting the information to the source
      created, // times of the entitiy creation in the database
      processed1,  // last processing status bit 1 of the entity
      processed2   // last processing staus bit 2 of the entity
    }

    /// <summary>
    /// Columns of the EcASSOC table, which holds the parent and child structure of a BOM.
    /// </summary>
    public enum Fields_EcASSOC {
      id, // number of the assoc, max three are in use
      assoc_type, // unused, most likely the source will export the type of association. Could then be used to create an assemmbly and a part.
      ent_id_parent, // Entity ItemNumber of the parent
      ent_id_child, // Entity ItemNumber of the child
      qty_occ, // unused, most likely the source can provide the userdefined occurence that shows on the BOM
      qty_total, // total quantity, could be 2.5 or 2,5 or etc
      position, // The postion number in a BOM
      row_number, // unused
      driven_by_cad // flag that shows this association is synchronized by the snycher settings. A change in the source, updates the status to changed, when not locked by the user.
    }


    /// <summary>
    /// Stored procedures of the import schema. EcWriteEntity is the only member.
    /// </summary>
    public enum DiStoredProceduresTypes {
      EcWriteEntity
    }

    /// <summary>
    /// Columns of the EcLINK table, which ties an entity to a named object in a vault.
    /// </summary>
    public enum Fields_EcLINK {
      id, // ItemNumber of the associated Vault Connection ID
      ent_id, // The ItemNumber of the Entity that has the link
      link_type, // unused, could be used to dedicate the type of inks, own ikn for workflow, createion links, latest information from the Vault, and more.
      vault, // the name of the vault that matches the EC-ID attached to this vault, Entity Catalog and Import is then helden in the system
      object_type, // Entity Type on the Vault
      object_name, // Unique objec name like Number, Filename
      comm_dir, // direction of the request or reply between the connector and a client app, see COMM_DIR
      comm_status // communication status of the request or reply
    }

    /// <summary>
    /// Direction of a link's request or reply: from the client app to the connector (ACAD_CNN) or
    /// back (CNN_ACAD).
    /// </summary>
    public enum COMM_DIR {
      ACAD_CNN_Request,
      ACAD_CNN_FileRequest,
      ACAD_CNN_Reply,
      CNN_ACAD_Request,
      CNN_ACAD_Reply
    }

    /// <summary>
    /// Columns of the EcLOG table.
    /// </summary>
    public enum Fields_EcLOG {
      id, // The entity itemNumber that is the source of the log.  May also be zero when a general issue happened during a import run.
      ent_id, // The Number of the Entity that is the source of the log.
      logged, // When was that entry written.
      level, // Possible a message, a warning or a error.
      message // Information about the log itself.
    }
  }
}
