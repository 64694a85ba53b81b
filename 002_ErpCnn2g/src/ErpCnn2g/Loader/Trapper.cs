/*
 * Static lookups that find existing Vault entities, items or custom entities from a string-keyed
 * loader dictionary, plus an item renumber call. As written, the generic lookup reports success
 * with a null entity, and the other three calls return null.
 */
using System.Collections.Generic;



using ACW = Autodesk.Connectivity.WebServices;
using VDF = Autodesk.DataManagement.Client.Framework;
using VDFV = Autodesk.DataManagement.Client.Framework.Vault;
using VDFC = Autodesk.DataManagement.Client.Framework.Currency;
using VDFVC = Autodesk.DataManagement.Client.Framework.Vault.Currency;

using System.Windows.Forms;

using ADMF = Autodesk.DataManagement.Client.Framework;

namespace ErpCnn2g.Loader
{
    class Trapper
    {
        /// <summary>
        /// Returns true while setting entity to null, so callers must test the entity rather than
        /// rely on the result.
        /// </summary>
        public static bool GetExistingEntityByEntityLoaderData(VDFVC.Connections.Connection vltCn, Dictionary<string, object> ead, out VDFVC.Entities.IEntity entity)
        {
            entity = null;
            return true;
        }

        public static ACW.Item GetExistingItemByEntityLoaderData(VDFVC.Connections.Connection vltCn, Dictionary<string, object> ead)
        {

            return null;
        }

        public static ACW.CustEnt GetExistingCustEntByEntityLoaderData(VDFVC.Connections.Connection vltCn, Dictionary<string, object> ead)
        {

            return null;
        }

        internal static ACW.Item RenumberItem(VDFVC.Connections.Connection vltCn, ACW.Item item, string itemNum)
        {

            return null;
        }
    }
}
