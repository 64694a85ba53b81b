/*
 * Keeps the server name and vault name of one login entry as plain settable values, with no checks
 * on either.
 */
namespace ErpCnn2g.LocalConfiguration
{
    internal class LocalConfigLoginHistory
    {
        private string _serverName;           // název serveru
        private string _vaultName;            // jméno Vaults


        internal string ServerName { get => _serverName; set => _serverName = value; }
        internal string Vault { get => _vaultName; set => _vaultName = value; }
    }
}
