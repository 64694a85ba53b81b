using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Ixsato.EVVETIA.Common4VLT.Utilities;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Holds a connection and rebuilds it from a kept WebServiceManager clone when it is no longer
    /// connected.
    /// </summary>
    public class VaultConnection
    {
        private string mServer;
        private string mVault;
        private WebServiceManager mWebSvcMgr;
        private Connection mVltCn;
        private long mUserId = -1;
        private int mTimeLimitToRecreateInSeconds = -1;

        /// <summary>
        /// Constructor of VaultConnection
        /// </summary>
        /// <param name="vaultConnection">valid Vault connection</param>
        /// <param name="logger">optional logger used to log warnings and errors</param>
        /// <param name="timeLimitToRecreateInSeconds">period to try to create a valid connection if unable</param>
        public VaultConnection(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vaultConnection,
                               Logger logger = null, int timeLimitToRecreateInSeconds = 60)
        {
            // Refresh must come first, so that a clone of the web service manager exists before
            // any rebuild may need it.
            Refresh(vaultConnection);
            mServer = vaultConnection.Server;
            mVault = vaultConnection.Vault;
            mUserId = vaultConnection.UserID;
            if (logger == null)
                this.Logger = new Logger(System.Reflection.Assembly.GetExecutingAssembly(), TraceLevel.Warning, true, null);
            else
                this.Logger = logger;
            mTimeLimitToRecreateInSeconds = timeLimitToRecreateInSeconds;
        }

        public Logger Logger { get; set; }

        private void RecreateVaultConnection(WebServiceManager webServiceManager)
        {
            DateTime startDt = DateTime.Now;
            while (true)
            {
                this.Logger.Log(String.Format("attempt started to recreate Vault connection for [{0} / {1}]", mServer, mVault), TraceLevel.Verbose);
                // The rebuilt connection is read-only and reuses the stored server, vault and user
                // id, not the ones of any newer connection.
                mVltCn = new Connection(webServiceManager, mVault, mUserId, mServer,
                                        Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.AuthenticationFlags.ReadOnly);
                if (ConnectionIsValid(mVltCn))
                {
                    this.Logger.Log(String.Format("Vault connection successfully recreated for [{0} / {1}]", mServer, mVault), TraceLevel.Info);
                    // The manager used for the successful rebuild is the one that is cloned and
                    // kept for the next rebuild.
                    mWebSvcMgr = webServiceManager.Clone();
                    break; // connection recreated...
                }
                // Tries again every 500 ms until the time limit has passed, then logs and throws.
                // With a limit of 60 that is roughly 120 tries. A limit of 0 or below throws after
                // the first failed try.
                if ((DateTime.Now - startDt).TotalSeconds > mTimeLimitToRecreateInSeconds)
                {
                    this.Logger.Log(String.Format("cannot recreate the Vault connection for [{0} / {1}]", mServer, mVault), TraceLevel.Error);
                    throw new Exception(string.Format("cannot recreate the Vault connection [{0} / {1}]", mServer, mVault));
                }
                Thread.Sleep(500); // error or not valid connection, try again...                
            }
        }

        private bool ConnectionIsValid(Connection vaultConnection)
        {
            return ( vaultConnection != null && vaultConnection.IsConnected );
        }

        /// <summary>
        /// Get a valid Vault connection 
        /// </summary>
        /// <returns>valid Vault connection</returns>
        public Connection Get()
        {
            if (ConnectionIsValid(mVltCn) == false)
            {
                this.Logger.Log(String.Format("invalid Vault connection detected for [{0} / {1}]", mServer, mVault), TraceLevel.Warning);
                this.RecreateVaultConnection(mWebSvcMgr);
            }
            return mVltCn;
        }

        /// <summary>
        /// Refresh the current invalid Vault connection and return a valid one
        /// </summary>
        /// <param name="vaultConnection">valid Vault connection</param>
        /// <returns>valid Vault connection</returns>
        public Connection Get(Connection vaultConnection)
        {
            // An invalid connection passed in is ignored, and the stored one is returned as it is,
            // without being checked.
            if(ConnectionIsValid(vaultConnection))
                Refresh(vaultConnection);
            return mVltCn;
        }

        /// <summary>
        /// Refresh the current Vault connection AND the webServiceManager and return a valid one
        /// </summary>
        /// <param name="webServiceManager">valid webServiceManager able to produce a Vault connection</param>
        /// <returns>valid Vault connection</returns>
        public Connection Get(WebServiceManager webServiceManager)
        {
            if ( (webServiceManager != null) && 
                 (webServiceManager.DocumentService != null) &&
                 (webServiceManager.Equals(mWebSvcMgr) == false))
            {
                this.Logger.Log(String.Format("WebServiceManager refreshed for [{0} / {1}]", mServer, mVault), TraceLevel.Warning);
                mWebSvcMgr = webServiceManager.Clone();
            }
            // The rebuild uses the stored clone: the manager passed in when it was usable,
            // otherwise the one kept before.
            if (ConnectionIsValid(mVltCn) == false)
                RecreateVaultConnection(mWebSvcMgr);
            return mVltCn;
        }

        /// <summary>
        /// Refresh the current invalid Vault connection and webServiceManager
        /// </summary>
        /// <param name="vaultConnection">valid Vault connection</param>
        private void Refresh(Connection vaultConnection)
        {
            mVltCn = vaultConnection;
            mWebSvcMgr = vaultConnection.WebServiceManager.Clone();
        }        
    }

}
