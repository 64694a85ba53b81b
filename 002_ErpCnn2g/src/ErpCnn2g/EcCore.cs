using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using ErpCnn2g.Database;
using ErpCnn2g.DataInterfaceBrowser;
using ErpCnn2g.Interfaces;
using ErpCnn2g.IO;
using static ErpCnn2g.IO.EcCoreDiSchema;

namespace ErpCnn2g
{
    /// <summary>
    /// The connector's core over one vault connection: the data-interface (DI) database with its
    /// staging tables EcENTITY, EcASSOC, EcLINK and EcLOG, the DI-Browser entry with its options, the
    /// program log and the current link. The explorer extension creates it on log-on; the core
    /// created last is Instance.
    /// </summary>
    public class EcCore : IDiLoader
    {
        public static string EcAppName = "ErpCnn2g";

        /// <summary>
        /// Name part of the request file that the connector writes for the client app of a link.
        /// </summary>
        public static string _FileName_Part_CurLinkRequest_ConnectorAppToCurrCnncClientApp_ = "_CurLinkRequest_ConnectorAppToCurrCnncClientApp_";

        /// <summary>
        /// The DI-Browser queries by name, each on one staging table.
        /// </summary>
        private static readonly Dictionary<string, DiTableTypes> SqlQueries = new Dictionary<string, DiTableTypes>
        {
            { "RefreshGridENTITY", DiTableTypes.EcENTITY },
            { "RefreshGridASSOC", DiTableTypes.EcASSOC },
            { "RefreshGridLINK", DiTableTypes.EcLINK },
            { "RefreshGridLOG", DiTableTypes.EcLOG }
        };

        private EcCoreDiSchema mDiSchema;
        private SqlCommand mRunningCmd;

        public EcCore(Connection vltCn)
        {
            this.Connection = vltCn;
            this.Cfg = new EcConfig(this);
            this.Log = new Utilities.Log(ProgLogFfn);
            this.DiBrowser = new EcCoreCommand();
            this.DatabaseSchema = new DatabaseSchema(this);
            this.CurrentLinkData = new EcCoreLinkData();

            this.ENTITY_TableType = new EcCoreDiTable(DiTableTypes.EcENTITY);
            this.ASSOC_TableType = new EcCoreDiTable(DiTableTypes.EcASSOC);
            this.LINK_TableType = new EcCoreDiTable(DiTableTypes.EcLINK);
            this.LOG_TableType = new EcCoreDiTable(DiTableTypes.EcLOG);

            Instance = this;
        }

        public static EcCore Instance { get; private set; }

        public Connection Connection { get; private set; }

        public EcConfig Cfg { get; private set; }

        public Utilities.Log Log { get; private set; }

        /// <summary>
        /// The DI-Browser command: enabled while its window is closed, and the window's options.
        /// </summary>
        public EcCoreCommand DiBrowser { get; private set; }

        public DatabaseSchema DatabaseSchema { get; private set; }

        /// <summary>
        /// The schema is a licensed type, so it is created on first use.
        /// </summary>
        public EcCoreDiSchema DiSchema
        {
            get { return mDiSchema ?? (mDiSchema = new EcCoreDiSchema(this)); }
        }

        public IEcCoreDataTable ENTITY_TableType { get; set; }
        public IEcCoreDataTable ASSOC_TableType { get; set; }
        public IEcCoreDataTable LINK_TableType { get; set; }
        public IEcCoreDataTable LOG_TableType { get; set; }

        /// <summary>
        /// Outcome or error of the last query, for the status line.
        /// </summary>
        public string StatusMessage { get; private set; }

        /// <summary>
        /// Rows of the last query.
        /// </summary>
        public DataTable Data { get; private set; }

        public EcCoreLinkData CurrentLinkData { get; private set; }

        /// <summary>
        /// Links are filtered by the vault of the connection.
        /// </summary>
        public string EcLinkFilter
        {
            get { return Connection?.Vault; }
        }

        private static string AppFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), EcAppName); }
        }

        /// <summary>
        /// The program log file, in the connector's folder.
        /// </summary>
        internal static string ProgLogFfn
        {
            get { return Path.Combine(AppFolder, "ProgLog.txt"); }
        }

        /// <summary>
        /// Folder of the request and reply files of the IO jobs.
        /// </summary>
        public string EcDocRoot
        {
            get { return Path.Combine(AppFolder, "Doc"); }
        }

        /// <summary>
        /// The DI database, from the user setting DiConnectionString.
        /// </summary>
        public SqlConnection DiCn
        {
            get { return new SqlConnection(Properties.Settings.Default.DiConnectionString); }
        }

        /// <summary>
        /// Runs one of the DI-Browser queries (see SqlQueries): the newest rows of its table, at most
        /// the configured row limit, in the column order of the table's type. The rows go to Data (none
        /// when the query fails), the row count or the error to StatusMessage.
        /// </summary>
        public void Sql(string queryName)
        {
            try
            {
                DiTableTypes tableType = SqlQueries[queryName];
                var tt = new[] { ENTITY_TableType, ASSOC_TableType, LINK_TableType, LOG_TableType }.FirstOrDefault(t => t != null && t.TableType == tableType);
                if (tt != null && tt.DataFields == null)
                    tt.CollectAdditionalDataFields();
                string columns = (tt == null || tt.DataFields.Count == 0) ? "*" : string.Join(", ", tt.DataFields.Select(f => "[" + f.Name + "]"));

                var data = new DataTable(tableType.ToString());
                this.Data = data;
                SqlRun($"SELECT TOP (@maxRecords) {columns} FROM [{tableType}] ORDER BY [id] DESC", data,
                    new SqlParameter("@maxRecords", this.Cfg.DI_Browse_LimitToMaxRecordsVal));
                this.StatusMessage = $"{tableType}: {data.Rows.Count} rows";
            }
            catch (Exception ex)
            {
                this.StatusMessage = $"{queryName}: {ex.GetBaseException().Message}";
            }
        }

        /// <summary>
        /// Runs SQL on the DI database: fills result with the rows it selects, or returns the number
        /// of rows changed when result is null.
        /// </summary>
        internal int SqlRun(string sql, DataTable result, params SqlParameter[] parameters)
        {
            using (var cn = DiCn)
            using (var cmd = new SqlCommand(sql, cn))
            {
                cmd.Parameters.AddRange(parameters);
                cn.Open();
                mRunningCmd = cmd;
                try
                {
                    return (result == null) ? cmd.ExecuteNonQuery() : new SqlDataAdapter(cmd).Fill(result);
                }
                finally
                {
                    mRunningCmd = null;
                }
            }
        }

        /// <summary>
        /// Escape cancels the SQL command that is running.
        /// </summary>
        public void CheckForCancelKey(Keys key)
        {
            if (key != Keys.Escape)
                return;
            mRunningCmd?.Cancel();
            this.StatusMessage = "Cancelled";
        }

        /// <summary>
        /// Starts the import: the scheduled ImportInitiate job of the job processor.
        /// </summary>
        public void ImportDI()
        {
            var job = Jobs.Common.SetImportInitiateSchedJob(this);
            this.StatusMessage = $"{job.Descr}: next run {job.ExecDate}";
        }

        /// <summary>
        /// Empties the staging tables, the ones that refer to entities first.
        /// </summary>
        public void PurgeDI()
        {
            int rows = SqlRun("DELETE FROM [EcLOG]; DELETE FROM [EcLINK]; DELETE FROM [EcASSOC]; DELETE FROM [EcENTITY]", null);
            this.StatusMessage = $"Purged {rows} rows";
        }

        /// <summary>
        /// Gives the console a background colour; returns the colours before, for RestoreBgndColor.
        /// </summary>
        public (int, int) SetBgndColor(ConsoleColor color)
        {
            var saved = ((int)Console.BackgroundColor, (int)Console.ForegroundColor);
            Console.BackgroundColor = color;
            return saved;
        }

        public void RestoreBgndColor((int, int) saved)
        {
            Console.BackgroundColor = (ConsoleColor)saved.Item1;
            Console.ForegroundColor = (ConsoleColor)saved.Item2;
        }

        /// <summary>
        /// UPLOAD: the connector's reply to the client app for the current link (CNN_ACAD_Reply) is
        /// written as reply file; it names the custom entity of the purchase request, arg or else the
        /// DI-Browser option SimulateRequestReplyCustEntId.
        /// </summary>
        public void GENERIC_Entity_IO(EntTransAction action, string arg)
        {
            var reply = new EcAcrRoot();
            reply.Request.UserName = Connection?.UserName;
            reply.Request.EntityData = new EcCoreAbstractRequestReply.RequestResult.EntityInfo();
            reply.Request.EntityData.CustEntityId = string.IsNullOrEmpty(arg) ? DiBrowser.Cfg.SimulateRequestReplyCustEntId : long.Parse(arg);

            this.CurrentLinkData.TRANS_NMBR++;
            this.CurrentLinkData.ACARR_RECORD = reply;
            new DiLinkExplorer(this).ExecuteLink(new Dictionary<Fields_EcLINK, object> { { Fields_EcLINK.comm_dir, EcCoreDiSchema.COMM_DIR.CNN_ACAD_Reply } });
            this.StatusMessage = $"{action}: {CurrentLinkData.RECORD_NAME}";
        }

        /// <summary>
        /// Gives every entity of the newest bulk a pending link (link_type -2), as the publisher does
        /// before it runs.
        /// </summary>
        public void SimulateSetBulkEntityIsPending()
        {
            int rows = SqlRun("INSERT INTO [EcLINK](ent_id, link_type) SELECT id, -2 FROM [EcENTITY] WHERE bulk_id=(SELECT MAX(bulk_id) FROM [EcENTITY])", null);
            this.StatusMessage = $"{rows} links pending";
        }

        /// <summary>
        /// Writes the status of a reply into its LINK row, among the links of the filter's vault.
        /// </summary>
        public void DoUpdateWriteIoInfoToLINK(Dictionary<Fields_EcLINK, object> linkData, string status, string vaultFilter)
        {
            SqlRun("UPDATE [EcLINK] SET [comm_status]=@status WHERE [id]=@id AND [vault]=@vault", null,
                new SqlParameter("@status", status), new SqlParameter("@id", linkData[Fields_EcLINK.id]), new SqlParameter("@vault", vaultFilter));
        }

        /// <summary>
        /// The request of a LINK row: the linked entity, its vault object and the link type as method.
        /// </summary>
        public EcCoreAbstractRequestReply.RequestResult HydrateRequestObject4SNDNTFY(Dictionary<Fields_EcLINK, object> linkData)
        {
            object val(Fields_EcLINK field) => linkData.TryGetValue(field, out object v) ? v : null;

            var request = new EcCoreAbstractRequestReply.RequestResult();
            request.EntityMethodId = Convert.ToInt32(val(Fields_EcLINK.link_type));
            request.UserName = Connection?.UserName;
            request.EntityData = new EcCoreAbstractRequestReply.RequestResult.EntityInfo();
            request.EntityData.EntityId = Convert.ToInt64(val(Fields_EcLINK.ent_id));
            request.EntityData.EntityClassId = Convert.ToString(val(Fields_EcLINK.object_type));
            request.EntityData.EntityName = Convert.ToString(val(Fields_EcLINK.object_name));
            return request;
        }

        /// <summary>
        /// The file names of the current transaction for a name part, e.g.
        /// "000001_CurLinkRequest_ConnectorAppToCurrCnncClientApp_.xml".
        /// </summary>
        public EcCoreFileNames GetFileNamesFromSettings(string namePart)
        {
            return new EcCoreFileNames { FileList = new List<string> { $"{CurrentLinkData.TRANS_NMBR:D6}{namePart}.xml" } };
        }
    }

    /// <summary>
    /// Direction of a transaction of GENERIC_Entity_IO.
    /// </summary>
    public enum EntTransAction
    {
        UPLOAD
    }

    /// <summary>
    /// Settings of the core that the DI-Browser reads; they are the browser's own options.
    /// </summary>
    public class EcConfig
    {
        /// <summary>
        /// Log level of program traces, above the levels 0 (off) to 6 (all).
        /// </summary>
        public const int LOG_LVL_7_PROGRAM = 7;

        private EcCore mEc;

        public EcConfig(EcCore ec)
        {
            mEc = ec;
        }

        public int DI_Browse_LimitToMaxRecordsVal
        {
            get { return mEc.DiBrowser.Cfg.LimitToMaxRecords; }
        }

        public bool DI_Browse_SortRevColumnsOverride
        {
            get { return mEc.DiBrowser.Cfg.UseReverseOrder; }
        }
    }

    /// <summary>
    /// An explorer command of the core with its options. Enabled goes to the command item, once the
    /// extension has given it.
    /// </summary>
    public class EcCoreCommand
    {
        private bool mEnabled = true;
        private DiBrowserCfg mCfg;

        internal CommandItem Command { get; set; }

        public bool Enabled
        {
            get { return (Command == null) ? mEnabled : Command.Enabled; }
            set
            {
                mEnabled = value;
                if (Command != null)
                    Command.Enabled = value;
            }
        }

        /// <summary>
        /// Loaded on first use.
        /// </summary>
        public DiBrowserCfg Cfg
        {
            get
            {
                if (mCfg == null)
                {
                    mCfg = new DiBrowserCfg();
                    mCfg.Load();
                }
                return mCfg;
            }
        }
    }

    /// <summary>
    /// The link in work: its request and reply records, the name of the file written last and the
    /// transaction number.
    /// </summary>
    public class EcCoreLinkData
    {
        public object ACR_RECORD { get; set; }
        public object ACARR_RECORD { get; set; }
        public string RECORD_NAME { get; set; }
        public long TRANS_NMBR { get; set; }
    }

    public class EcCoreFileNames
    {
        public IList<string> FileList { get; set; }
    }
}
