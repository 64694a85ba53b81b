/*
 * Holds the Vault client link entries and a single string of configuration names.
 */
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
    public interface IEcMapLink
    {
        IEnumerable<ILinkVaultClient> LinkVaultClients { get; set; }
        string VPConfigNames { get; set; }
    }
}
