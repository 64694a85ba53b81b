/*
 * Builds an ERP-integration restriction for item or file lifecycle-state commands from the entity
 * type given at construction. GetRestrictions reads the entity's name and modification date, then
 * asks GetDIState whether to add an entry. As shown, GetDIState always returns true, so each item
 * or file lifecycle command yields exactly one entry; other event args yield an empty dictionary.
 */
using System;
using System.Collections.Generic;
using Ixsato.EVVETIA.Common4VLT.Enums;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using Autodesk.Connectivity.WebServices;
using ErpCnn2g.Interfaces;
using log4net;
using Ixsato.EVVETIA.Common4VLT.Extensions;

namespace ErpCnn2g.Restrictions
{
    public class ErpTicket
    {
        private EcCore Ec;
        private IEcEntityType EcEntType;

        private KeyValuePair<string, string> restriction;

        public ErpTicket(EcCore ecCore, IEcEntityType ecEntType)
        {
            Ec = ecCore;
            EcEntType = ecEntType;

            InitiateMe();
        }

        private void InitiateMe()
        {
        }

        public Dictionary<string, string> GetRestrictions(WebServiceCommandEventArgs e)
        {
            var warnings = new Dictionary<string, string>();

            string entName;
            DateTime modified;
            switch (e)
            {
                case UpdateItemLifeCycleStateCommandEventArgs cmd:
                    {
                        // Iproperties holen
                        entName = EcEntType.VaultEntity.Name;
                        modified = EcEntType.VaultEntity.ModDate;

                        // The out value is stored in the restriction field. Add throws on a
                        // duplicate key, but each call uses a fresh dictionary with at most one
                        // entry.
                        if (GetDIState(EcEntType.EntityClassId, entName, modified, out this.restriction))
                        {
                            warnings.Add(restriction.Key, restriction.Value);
                        }

                        break;
                    }
                case UpdateFileLifeCycleStateCommandEventArgs cmd:
                    {
                        entName = EcEntType.VaultEntity.Name;
                        modified = EcEntType.VaultEntity.ModDate;

                        if (GetDIState(EcEntType.EntityClassId, entName, modified, out this.restriction))
                        {
                            warnings.Add(restriction.Key, restriction.Value);
                        }

                        break;
                    }
            }

            return warnings;
        }

        private bool GetDIState(
            ClassIds entClassId, 
            string entName,
            DateTime modified, 
            out KeyValuePair<string, string> restriction)
        {
            // The key is the target entity type followed by "ERP_Integration", e.g.
            // "ItemERP_Integration", and the message is empty.
            var warningKey = $"{EcEntType.TargetEntityType}ERP_Integration";
            restriction = new KeyValuePair<string, string>(warningKey, "" );
            return true;
        }
    }
}
