/*
 * Builds a new MainSetting from legacy configuration. The constructor creates an AdminMaster and
 * an EcCore from the same Vault connection, starts CfgNew as a new MainSetting and then calls
 * Migrate. The private Migrate_ helpers each cover one area (client UI, property value updates,
 * DI, general settings, entity types, import), and the Get…ByLegacy helpers map one legacy item to
 * its new type. As shown, these bodies are empty or return null, and IsAvailable and
 * GetEnabledByMapDir return true.
 */
using ADC.Common4VLT.MfripCommon.iLogicResultModels;
using Ixsato.EVVETIA.Common4VLT;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using ErpCnn2g.Configuration;
using ErpCnn2g.Interfaces;
using ErpCnn2g.IO;
using log4net;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ErpCnn2g.Settings
{
    partial class UtilityLegacyCfg
    {
        /// <summary>
        /// Ec, CfgNew and AdminMaster are each assigned once, in the constructor, and are shared by
        /// all the instance methods.
        /// </summary>
        private EcCore Ec;
        private MainSetting CfgNew;
        private Ixsato.EVVETIA.Common4VLT.AdminMaster AdminMaster;

        public UtilityLegacyCfg(Connection vltCn)
        {
            AdminMaster = new Ixsato.EVVETIA.Common4VLT.AdminMaster(vltCn);
            Ec = new EcCore(vltCn);
            CfgNew = new MainSetting();
            // Migrate runs last, after all three fields are assigned, so anything it reads from
            // Ec, AdminMaster or CfgNew is already set.
            Migrate();
        }

        internal MainSetting GetSettingByLegacyVaultOptionConfig()
        {
            return null;
        }

        private void Migrate_VaultClientUISetting()
        {
        }

        private void Migrate_PropValsUpdate()
        {
        }

        private void Migrate_DI()
        {
        }
        private void Migrate_GeneralSetting()
        {
        }

        private void Migrate_EntityTypes()
        {
        }

        private void Migrate_Import()
        {
        }

        private void SetTranscriptionOfEditorsByLegacyCfg(IEcTranscriptionOfEditorsNames toe)
        {
        }

        private List<TrainJob> GetTrainJobsByLegacyEntityType(EcEntityType et)
        {
            return null;
        }
        private List<EcProcess> GetPostProcessesByLegacyEntityType(EcEntityType et)
        {
            return null;
        }

        private Links GetLinksByLegacyEcEntityType(EcEntityType et)
        {
            return null;
        }

        private List<MapProperty> GetMappedPropertiesByLegacyMapEntityProps(IEnumerable<IEcMapEntityProp> mapEntityProps)
        {
            return null;
        }

        private List<Replacer> GetReplacersByLegacyReplaces(List<ReplaceItem> replaces)
        {
            return null;
        }


        private Rollback GetRollbackByLegacy(IEcRollback rollback)
        {
            return null;
        }

        private VaultConfigIdentity GetVaultConfigItemByLfCycleStateId(long lfStateId)
        {
            return null;
        }

        private UserRequest GetUserRequestByLegacyEcEntityType(EcEntityType ecEntityType)
        {
            return null;
        }

        private List<Association> GetAssociationsByLegacyMapAssoc(IEnumerable<IEcMapAssoc> ecMapAssocs)
        {
            return null;
        }

        private List<MapProperty> GetMappedPropertiesByLegacyEcMapAssocProps(List<EcMapAssocProp> mapAssocProps)
        {
            return null;
        }

        /// <summary>
        /// Returns true for any sequence, whether it is empty or has items.
        /// </summary>
        private bool IsAvailable(IEnumerable<object> objects)
        {
            return true;
        }

        private EcCoreDiField GetDiFieldByNameAndTableType(string fieldName, EcCoreDiSchema.DiTableTypes tableType)
        {
            return null;
        }

        /// <summary>
        /// propDefId defaults to -1 when the caller gives none; as shown, the result is null for
        /// any id.
        /// </summary>
        internal VaultConfigIdentity GetConfigIdentity_PropertyDefinition(long propDefId = -1)
        {
            return null;
        }

        /// <summary>
        /// Both parameters are optional, with defaults of -1 and null; as shown, the result is null
        /// whatever is passed.
        /// </summary>
        internal VaultConfigIdentity GetConfigIdentity_UserGroup(long userId = -1, string groupDisplayName = null)
        {
            return null;
        }

        /// <summary>
        /// The two overloads take the legacy direction as an enum or as a string, with comm_dir
        /// defaulting to 0; as shown, both return true for any input.
        /// </summary>
        private bool GetEnabledByMapDir(Enums.MapDir legacyMapDir, int comm_dir = 0)
        {
            return true;
        }

        private bool GetEnabledByMapDir(string legacyMapDirAsString, int comm_dir = 0)
        {
            return true;
        }
    }
}
