/*
 * Waits for the Vault Explorer connection to become usable while showing a coloured progress
 * window, and derives the database server host from a workgroup. TrafficLights polls the license
 * lookup until it succeeds or the attempt limit is reached. It turns the window green on success,
 * and salmon just before it throws on failure. The two GetDbServerName overloads chain: the
 * connection overload fetches the local workgroup and the other trims its DbServer text.
 */
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Ixsato.EVVETIA.Common4VLT.Forms;
using Ixsato.EVVETIA.Common4VLT.Properties;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using System;
using System.Drawing;
using System.Threading;
using Autodesk.Connectivity.WebServices;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class ConnMaster
    {
        #region Methods

        /// <summary>
        /// Waits for the connection to the vault server to be finished
        /// </summary>
        /// <param name="vaultExplorer"></param>
        /// <param name="appName"></param>
        /// <param name="wkgrpName"></param>
        /// <param name="waitMaxSeconds"></param>
        /// <returns></returns>
        public static bool TrafficLights(IApplication vaultExplorer, string appName, out string wkgrpName, int waitMaxSeconds = 30)
        {
            var IsConnected = false;

            wkgrpName = null;

            using (var pForm = new ProgressForm(appName, appName))
            {
                pForm.Icon = Graphics.ixsato;
                pForm.BackColor = Color.LightYellow;
                pForm.Show();
                // DoEvents lets the window paint before the loop blocks the UI thread with
                // Thread.Sleep.
                Application.DoEvents();

                var icnt = 0;
                var stime = string.Empty;
                // Each pass is one attempt and failed passes wait one second, so waitMaxSeconds 30
                // gives at most 30 attempts. The first message has no counter; later ones show #1,
                // #2 and so on.
                do
                {
                    pForm._ShowAdditionalInfo(string.Format(Resources.TrafficLights_ConnectingVaultServer, stime), -1);
                    icnt++;
                    stime = $" #{icnt}";
                    try
                    {
                        wkgrpName = License.GetWkgrpName(vaultExplorer.Connection);
                        pForm.BackColor = Color.LightGreen;
                        pForm._ShowAdditionalInfo(Resources.TrafficLights_VaultConnectionVerified, -1);
                        Thread.Sleep(400);
                        IsConnected = true;
                        break;
                    }
                    catch { }
                    // Every lookup exception is swallowed so the loop keeps retrying; only the
                    // final timeout is reported.
                    Thread.Sleep(1000);
                } while (!IsConnected && icnt < waitMaxSeconds);

                if (!IsConnected)
                {
                    pForm.BackColor = Color.LightSalmon;
                    pForm._ShowAdditionalInfo(Resources.TrafficLights_VaultConnectionIsNotAvailable, -1);
                    // The method therefore never returns false. On timeout the exception leaves
                    // the using block, which still disposes the window.
                    throw new Exception($"{Resources.VaultConnectionWasNotProvidedToThePlugin}\n{Resources.RestartTheVaultExplorer}");
                }
            }
            return IsConnected;
        }

        /// <summary>
        /// Gets the name of the vault server
        /// </summary>
        /// <param name="vltCn"></param>
        /// <returns></returns>
        public static string GetDbServerName(Connection vltCn)
        {
            return GetDbServerName(vltCn.WebServiceManager.ReplicationService.GetLocalWorkgroup());
        }

        /// <summary>
        /// Gets the name of the vault server
        /// </summary>
        /// <param name="wkgrp"></param>
        /// <returns></returns>
        public static string GetDbServerName(Wkgrp wkgrp)
        {
            var dbServer = wkgrp.DbServer;
            var pos = dbServer.IndexOf('\\');
            // Only the part before the first backslash is kept, so "HOST\INSTANCE" becomes "HOST".
            // A name without a backslash, or one that starts with a backslash, is returned
            // unchanged.
            if (pos > 0) { dbServer = dbServer.Substring(0, pos); }
            return dbServer;
        }

        #endregion
    }
}
