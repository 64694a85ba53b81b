/*
 * Maps a Vault property definition id to an IEcCoreDataField in a given direction, with a list of
 * ReplaceItem entries and the configured Vault properties and field name kept alongside.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using ErpCnn2g.Configuration;
using ErpCnn2g.Enums;
using System.Collections.Generic;


namespace ErpCnn2g.Interfaces
{
    public interface IEcMapEntityProp
    {
        long PropDefId { get; set; }
        MapDir MapDirection { get; set; }


        IEcCoreDataField EcCoreDataField { get; set; }
        List<ReplaceItem> Replaces { get; set; }


        List<PropertyDefinition> Cfg_VaultProperties { get; set; }
        string Cfg_DiFieldName { get; set; }
    }
}
