/*
 * Returns string-keyed restriction dictionaries in two ways: dynamically from web-service command
 * event arguments, with a ref warnings dictionary, or statically from a list of entities.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
    public interface IEcRestrictions
    {
        Dictionary<string, string> GetDynamicRestrictions(WebServiceCommandEventArgs eventArgs, ref Dictionary<string, string> warnings);
        Dictionary<string, string> GetStaticRestrictions(IEnumerable<IEntity> entities);
    }
}
