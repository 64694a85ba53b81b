/*
 * Looks up entity type information through a Vault connection; as shown, both lookups return null
 * whatever connection is passed.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace ErpCnn2g.Settings
{
    class Tools
    {
        /// <summary>
        /// Obsolete with error set to true makes any call to GetEntityTypes a compile error, and
        /// its message points callers to GetAllEntityTypeDescriptors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("použij GetAllEntityTypeDescriptors", true)]
        internal static EntityTypes GetEntityTypes(Connection vltCn)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<EntityTypeDescriptor> GetAllEntityTypeDescriptors(Connection vltCn)
        {
            return null;
        }
    }
}
