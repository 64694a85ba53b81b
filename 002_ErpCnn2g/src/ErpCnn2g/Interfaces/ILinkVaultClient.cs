/*
 * One Vault client link entry: its link type, description and tooltip, plus separate Available and
 * Enabled flags.
 */
using ErpCnn2g.Enums;

namespace ErpCnn2g.Interfaces
{
    public interface ILinkVaultClient
    {
        VaultClientLinkTypes LinkTypeVaultClient { get; set; }

        string Descr { get; set; }

        bool Available { get; set; }

        bool Enabled { get; set; }
        string ToolTipText { get; set; }
    }
}
