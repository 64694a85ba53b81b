/*
 * Static entry points for the main settings. LoadSetting takes an EcCore and a flag for whether a
 * missing configuration should throw. ShowSettingDialog yields a MainSetting, and Serialize turns
 * a MainSetting into a string. As shown, LoadSetting has an empty body, and both other methods
 * return null for any argument.
 */
using ADC.Common4VLT.MfripCommon.iLogicResultModels;
using Ixsato.EVVETIA.Common4VLT;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using ErpCnn2g.Configuration;
using ErpCnn2g.Interfaces;
using ErpCnn2g.Settings;
using Newtonsoft.Json;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ErpCnn2g.Settings
{
    public class Manager
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining these methods, so each call keeps its own stack
        /// frame. throwExceptionOnCfgNotAvailable defaults to false, so callers that omit it pass
        /// false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LoadSetting(EcCore ec, bool throwExceptionOnCfgNotAvailable = false)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MainSetting ShowSettingDialog(EcCore ec)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Serialize(MainSetting mainSetting)
        {
            return null;
        }
    }
}
