/*
 * Writes the outcome of a publisher job into an SQL Server database and, once a whole bulk of
 * entities is finished, enqueues a follow-up job. ReportJob parses the job's parameters into
 * instance properties. When pending publication is enabled, it turns each published file into one
 * or more link records, runs one generated SQL batch per record and keeps the bulk id returned by
 * the last batch. A bulk id above -1 leads to an ExportPostProcess job that carries that id. The
 * static helpers build the parameter set that ParseJobParameters later requires, so both sides
 * must agree on names and encodings.
 */
namespace Ixsato.EVVETIA.Common4VLT.VaultPublisher {

  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Data;
  using System.Data.SqlClient;
  using System.Linq;
  using System.Reflection;

  using JobParam = Autodesk.Connectivity.WebServices.JobParam;
  using Autodesk.Connectivity.JobProcessor.Extensibility;
  using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
  using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

  using Ixsato.EVVETIA.Common4VLT.Utilities;


  public class PendingReporter {

    Connection VltCn { get; set; }


    private Logger Logger = new Logger(Assembly.GetExecutingAssembly(), System.Diagnostics.TraceLevel.Verbose);

    bool PendingPublicationEnabled { get; set; }

    SqlConnection DiCn { get; set; }

    bool SqlUseUnicode { get; set; }

    /// <summary>
    /// Set by IsLastPublishingInBulk to the scalar of the last batch it runs. A value above -1 is
    /// the bulk id passed on to the post-process job. A value of -1 means either that no bulk was
    /// found or that, after a success, some link of the bulk still has link_type -2.
    /// </summary>
    long DI_EcEntity_bulkId { get; set; }

    long DI_EcEntity_id { get; set; }

    long DI_EcLink_id { get; set; }

    JobOutcome VpJobOutcome { get; set; } = JobOutcome.Failure;

    string VpMessage { get; set; } = string.Empty;

    IJob VpJob { get; set; }

    string DiCn_Server { get; set; }

    string DiCn_Database { get; set; }

    List<int> EcVaultClientLinkTypes { get; set; } = new List<int>();

    /// <summary>
    /// Published full file names paired with their file iteration ids. Keys match ignoring case
    /// under the current culture. An id below 0 sends the file down the out-of-Vault path of
    /// GetEcLinkDataByFfnAndFileId.
    /// </summary>
    Dictionary<string/*ffn*/, long/*fileIterId*/> PublishedFfn_FileIterId { get; set; } = new Dictionary<string, long>(StringComparer.CurrentCultureIgnoreCase);

    /// <summary>
    /// Every member must appear as a job parameter key (matched ignoring case), or
    /// ParseJobParameters throws; GetAdditionalJobParams writes exactly this set.
    /// </summary>
    public enum JobParmNamesEC {
      DI_Cn,
      DI_EcEntity_id,
      DI_EcLink_id,
      DI_UseUnicode,
      VaultClientLinkTypes,
      PendingPublication,
    }

    /// <summary>
    /// Both are optional: a missing PublishedEntityIds becomes "-1" and a missing
    /// PublishedFullFileNames becomes "N/A".
    /// </summary>
    public enum JobParmNamesVP {
      PublishedFullFileNames,
      PublishedEntityIds,
    }

    // Autodesk.VaultClient.Link.DataModel.EntityRepository.LinksDAO
    // uses var repo = new EntityRepository(connection);
    // and repo._dataAdapterFactory.GetAdapter<>() to get CAN IAdapter
    // which provide public IList<ILink> FindAll(long entityId)
    // to find stored link data to compare stored and published links of entity
    public enum LinkTypes_EcMirror {
      /// <summary>
      /// GetEcLinkDataByFfnAndFileId resolves only 4, 5, 6 and 12 through LinkMaster and uses 30
      /// and 40 as fallbacks. Any other requested value produces no record, because its ObjectName
      /// stays null.
      /// </summary>
      Other = 0,
      FullClientComposePublishedFile = 4,
      FullClientAcrContentsPublishedFile = 5,
      FullClientHttpRequestPublishedFile = 6,
      ThinClientMasterPublishedFile = 12,

      /// <summary>
      /// Any use of this member by name is a compile error, though the number 13 still belongs to
      /// the enum.
      /// </summary>
      [Obsolete("discontinued by adesk in 2022", true)]
      ThinClientRevPublishedFile = 13,

      FfnNative = 20,
      FfnVisualization = 21,
      FfnThumbnail = 22,
      FfnPublished = 30,
      VaultFullName = 40,
    }


    #region C'tor
    public PendingReporter(Connection vltCn) {
      VltCn = vltCn;
    }
    #endregion

    /// <summary>
    /// Returns the enqueued post-process job, or null when pending publication is off or the bulk
    /// is not finished. The message and outcome are stored before the bulk check because the
    /// generated SQL reads both. Failures are logged and rethrown as a new exception that carries
    /// only the method, the step and the message.
    /// </summary>
    public Job ReportJob(IJob publishJob, JobOutcome jobOutcome = JobOutcome.Success, string logMessage = null) {
      string methodStep = "init";
      Job retVal = null;

      try {
        methodStep = "CheckPublishJob";
        if(null == publishJob) { throw new Exception("JobIsNull"); }

        methodStep = "DumpJob";
        LogJob(publishJob);

        methodStep = "ParseJobParams";
        // ParseJobParameters reads VpJob, so VpJob must be assigned first.
        VpJob = publishJob;  // parse publisher job parms in global vars
        ParseJobParameters();

        // if publishing done fill in parms and create SQL with params for creating PrintPdfPostProcess job
        VpMessage = logMessage;
        VpJobOutcome = jobOutcome;
        if(PendingPublicationEnabled) {
          methodStep = "EvaluatePublishJobIsTheLastOneInDiBulk";
          if(IsLastPublishingInBulk()) {
            methodStep = "CreatePostProcessJob";
            retVal = CreatePostProcessJob();
          }
        }

      } catch (Exception ex) {
        Logger.Log(MethodBase.GetCurrentMethod(), ex, methodStep);
        throw new Exception(string.Format("{0}/{1}: {2}", MethodBase.GetCurrentMethod().Name, methodStep, ex.Message));
      }

      return retVal;
    }

    /// <summary>
    /// Logs the job id, vault, type, description and every parameter at Info level. The DI_Cn value
    /// is replaced by *** so the encoded connection string does not reach the log.
    /// </summary>
    void LogJob(IJob job) {
      StringBuilder jobParam = new StringBuilder(string.Format("PendingPublication report for JobId: {0}; Vault: {1}\n", job.Id, job.VaultName));
      jobParam.AppendLine("JobType: " + job.JobType + "; Descr: " + job.Description);
      jobParam.AppendLine("JobParams");
      foreach(KeyValuePair<string, string> jp in job.Params) {
        string jpValue = jp.Key.Equals(JobParmNamesEC.DI_Cn.ToString(), StringComparison.InvariantCultureIgnoreCase) ? "***" : jp.Value;
        jobParam.AppendLine("\t- '" + jp.Key + "'='" + jpValue + "'");
      }
      Logger.Log(jobParam.ToString(), System.Diagnostics.TraceLevel.Info);
    }

    /// <summary>
    /// Runs one batch per link record of every published file, opening the connection when needed
    /// and closing it after each batch. Every file yields at least one record, so at least one
    /// batch always runs. Each result overwrites the previous one, so only the batch run last
    /// decides the return value. The server and database names are captured afterwards for the job
    /// description.
    /// </summary>
    bool IsLastPublishingInBulk() {
			string methodStep = "init";
      string commandText = string.Empty;

      try {
        foreach(KeyValuePair<string/*ffn*/, long/*fileIterId*/> fileIter in PublishedFfn_FileIterId) {
          methodStep = "GetEcLinkDataByFfnAndFileId";
          foreach(EcLinkData ecLinkData in GetEcLinkDataByFfnAndFileId(fileIter.Key, fileIter.Value)) {
            methodStep = "GetSqlCommandTextByJobParams";
            commandText = GetSqlCommandTextByJobParams(ecLinkData);

            using(SqlCommand cmd = new SqlCommand(commandText, DiCn)) {
              // Only text values travel as SQL parameters, and null becomes DBNull so the matching
              // SQL variables are NULL. Numbers are formatted into the command text instead.
              cmd.Parameters.AddWithValue("@PublishMessageValue", (object)VpMessage ?? DBNull.Value);
              cmd.Parameters.AddWithValue("@VaultValue", (object)ecLinkData.Vault ?? DBNull.Value);
              cmd.Parameters.AddWithValue("@ObjectTypeValue", (object)ecLinkData.ObjectType ?? DBNull.Value);
              cmd.Parameters.AddWithValue("@ObjectNameValue", (object)ecLinkData.ObjectName ?? DBNull.Value);

              if(DiCn.State!=ConnectionState.Open) {
                methodStep = "OpenDiCn";
                DiCn.Open();
              }
              
              methodStep = "ExecuteDiCnQuery";
              DI_EcEntity_bulkId = cmd.ExecuteScalar().ToInt();

              methodStep = "CloseDiCn";
              DiCn.Close();
            }
          }

        }

        methodStep = "GetSqlInstanceAndDbName";
        DiCn_Server = DiCn.DataSource;
        DiCn_Database = DiCn.Database;
      }
      catch(SqlException sqlEx) {
				// SQL errors report the batch line number and the full command text; the parameter
				// values are not part of that text.
				throw new Exception(string.Format("{0}.{1}: sql line#{2} - {3}; CommandText: {4}", MethodBase.GetCurrentMethod().DeclaringType.FullName, methodStep, sqlEx.LineNumber, sqlEx.Message, commandText));
			}
			catch (Exception ex) {
				throw new Exception(AdminMaster.GetExceptionMessage(ex, methodStep, MethodBase.GetCurrentMethod()));
			}
			finally {
        // Closes again in case a batch threw while the connection was open; errors from closing
        // are ignored.
        try { DiCn.Close(); } catch { }
			}

      return (-1 < DI_EcEntity_bulkId);
    }

    /// <summary>
    /// Turns one published file into link records for entity DI_EcEntity_id and never returns an
    /// empty list. An iteration id of 0 or more must resolve to a Vault file iteration, otherwise
    /// the method throws. Each requested client link type then takes its value from a LinkMaster
    /// built for that iteration. If no type yields a record, one VaultFullName record holding the
    /// file name is returned. Example: types 5|12 with a blank thin-client link give a single
    /// type-5 record.
    /// </summary>
    List<EcLinkData> GetEcLinkDataByFfnAndFileId(string fullFileName, long fileIterId) {
      List<EcLinkData> retVal = new List<EcLinkData>();
      string methodStep = "init";

			try {

        if(-1 < fileIterId) {
          methodStep = "PublishedFileIsInVault";
          if(!VltCn.FileManager.GetFilesByIterationIds(new long[] { fileIterId })
            .TryGetValue(fileIterId, out FileIteration fileIter)) {
            throw new Exception(string.Format("File iteration id={0} provided by VaultPublisher is not returning FileIteration object by FileManager ('{1}')", fileIterId, fullFileName));
          }

          LinkMaster linkMaster = new LinkMaster(VltCn, fileIter);

          methodStep = "ForEachEcVaultClientLinkType";
          foreach(int ecLinkType in EcVaultClientLinkTypes) {

            EcLinkData ecLinkData = new EcLinkData {
              EntId = DI_EcEntity_id,
              LinkType = ecLinkType
            };

            methodStep = "ParseLnkTypeAndGetLinkMasterData";
            if(ecLinkType == (int)LinkTypes_EcMirror.FullClientAcrContentsPublishedFile) {
              ecLinkData.ObjectName = linkMaster.VeLinkAcrContents;
            }
            else if(ecLinkType == (int)LinkTypes_EcMirror.FullClientComposePublishedFile) {
              ecLinkData.Vault = linkMaster.VeLinkVault;
              ecLinkData.ObjectType = linkMaster.VeLinkObjectType;
              ecLinkData.ObjectName = linkMaster.VeLinkObjectID;
            }
            else if(ecLinkType == (int)LinkTypes_EcMirror.FullClientHttpRequestPublishedFile) {
              ecLinkData.ObjectName = linkMaster.VeLinkAsHttp;
            }
            else if(ecLinkType == (int)LinkTypes_EcMirror.ThinClientMasterPublishedFile) {
              ecLinkData.ObjectName = linkMaster.TcLinkMaster;
            }

            // Type 4 also needs ObjectName, taken from VeLinkObjectID; if it is blank the whole
            // record is dropped even when Vault and ObjectType are set.
            if(!string.IsNullOrWhiteSpace(ecLinkData.ObjectName)) {
              retVal.Add(ecLinkData);
            }

          } // foreach link types

          methodStep = "AddLinkDataToRetval";
          if(0 == retVal.Count) {
            retVal.Add(new EcLinkData {
              EntId = DI_EcEntity_id,
              LinkType = (int)LinkTypes_EcMirror.VaultFullName,
              ObjectName = fullFileName
            });
          }
        }
        else {
          methodStep = "PublishedFileIsOutOfVault";
          EcLinkData ecLinkData = new EcLinkData {
            EntId = DI_EcEntity_id,
            LinkType = (int)LinkTypes_EcMirror.FfnPublished,
            ObjectName = fullFileName,
          };
          retVal.Add(ecLinkData);
        }
      }
      catch (Exception ex) {
				throw new Exception(AdminMaster.GetExceptionMessage(ex, methodStep, MethodBase.GetCurrentMethod()));
			}

      return retVal;
    }

    /// <summary>
    /// Fills the instance state from VpJob.Params, comparing keys ignoring case; the first matching
    /// key wins. It throws on a missing EC parameter, an empty decoded connection string, a link
    /// type that is not an integer, mismatched file and id counts, or a file name listed with two
    /// different ids.
    /// </summary>
    void ParseJobParameters() {
			string methodStep = "init";

			try {
        // Reset first so a parsing failure can never leave pending publication enabled, nor the
        // published files of an earlier call.
        PendingPublicationEnabled = false;
        PublishedFfn_FileIterId.Clear();

        methodStep = "GetJobParmNamesEC";
        Dictionary<JobParmNamesEC, string> jobParms = new Dictionary<JobParmNamesEC, string>();
        foreach(JobParmNamesEC prmName in Enum.GetValues(typeof(JobParmNamesEC))) {
          string prmValue = null;
          foreach(KeyValuePair<string/*param name*/, string/*param value*/> jp in VpJob.Params) {
            if(jp.Key.Equals(prmName.ToString(), StringComparison.InvariantCultureIgnoreCase)) {
              prmValue = jp.Value;
              break;
            }
          }
					if(null == prmValue) {
						throw new Exception(string.Format("Job parameter '{0}' is missing", prmName));
					}
					jobParms.Add(prmName, prmValue);
        }

        methodStep = "GetJobParmNamesVP";
        Dictionary<JobParmNamesVP, string> vpParms = new Dictionary<JobParmNamesVP, string>();
        foreach(JobParmNamesVP prmName in Enum.GetValues(typeof(JobParmNamesVP))) {
          string prmValue = null;
          foreach(KeyValuePair<string/*param name*/, string/*param value*/> jp in VpJob.Params) {
            if(jp.Key.Equals(prmName.ToString(), StringComparison.InvariantCultureIgnoreCase)) {
              prmValue = jp.Value;
              break;
            }
          }
					if(null == prmValue) {
            // PublishedEntityIds param can be missing, other not!
            prmValue = (JobParmNamesVP.PublishedEntityIds == prmName) ? "-1" : "N/A";
					}
					vpParms.Add(prmName, prmValue);
        }

        // If this parses as false, ReportJob stops after parsing and no SQL runs.
        PendingPublicationEnabled = jobParms[JobParmNamesEC.PendingPublication].ToBool();

        methodStep = "GetDataInterfaceSqlConnectionString";
        // StringDecode reverses the StringEncode applied in GetAdditionalJobParams. The connection
        // is only created here; it is opened later, once per batch.
        string DiCn_Str = jobParms[JobParmNamesEC.DI_Cn].StringDecode();
        if(string.IsNullOrWhiteSpace(DiCn_Str)) { 
          throw new Exception(string.Format("Job parameter '{0}' is missing, corrupted or empty", JobParmNamesEC.DI_Cn));
        }
        DiCn = new SqlConnection(DiCn_Str);

        methodStep = "SqlUseUnicode";
        if(string.IsNullOrWhiteSpace(jobParms[JobParmNamesEC.DI_UseUnicode])) {
          SqlUseUnicode = true;
        }
        SqlUseUnicode = jobParms[JobParmNamesEC.DI_UseUnicode].ToBool();

        methodStep = "Parse DI_EcLink_id";
        DI_EcLink_id = jobParms[JobParmNamesEC.DI_EcLink_id].ToLong();

        methodStep = "Parse DI_EcEntity_id";
        DI_EcEntity_id = jobParms[JobParmNamesEC.DI_EcEntity_id].ToLong();

        methodStep = "ParseVaultClientLinkTypes"; // = who VC client reads the link
        EcVaultClientLinkTypes.Clear();
        // Pipe-separated integers with empty parts skipped, so "4||12" gives 4 and 12. An empty
        // value gives no types, which leads Vault files to the VaultFullName fallback.
        foreach(string ecLt in jobParms[JobParmNamesEC.VaultClientLinkTypes].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) {
          if(int.TryParse(ecLt, out int _ecLt)) {
            EcVaultClientLinkTypes.Add(_ecLt);
          }
          else { throw new Exception(string.Format("Invalid parameter '{0}' value: '{1}'", JobParmNamesEC.VaultClientLinkTypes, ecLt)); }
        }

        methodStep = "GetFileFullNames";
        string[] pbFileFullNames = vpParms[JobParmNamesVP.PublishedFullFileNames].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        string[] pbEntityIdsStr = vpParms[JobParmNamesVP.PublishedEntityIds].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        // Example: one file name without PublishedEntityIds pairs with the default "-1" and is
        // treated as out of Vault. Two file names without ids fail this count check.
        if(0 >= pbFileFullNames.Length || pbFileFullNames.Length != pbEntityIdsStr.Length) { throw new Exception(string.Format("Unprocessable job parameter values: '{0}' X '{1}'", 
          JobParmNamesVP.PublishedFullFileNames, JobParmNamesVP.PublishedEntityIds)); }

        // Names and ids pair by position. A repeated name (equal ignoring case) is accepted only
        // with the same id and is stored once.
        for(int i = 0; i < pbFileFullNames.Length; i++) {
          string key = pbFileFullNames[i];
          long val = pbEntityIdsStr[i].ToLong();
          if(PublishedFfn_FileIterId.ContainsKey(key)) {
            if(PublishedFfn_FileIterId[key] != val) { throw new Exception(string.Format("non-unique parameter '{0}' value: '{1}'", JobParmNamesVP.PublishedFullFileNames, pbFileFullNames[i])); }
          }
          else { PublishedFfn_FileIterId.Add(key, val); }
        }
      }
			catch (Exception ex) {
        throw new Exception(AdminMaster.GetExceptionMessage(ex, methodStep, MethodBase.GetCurrentMethod()));
			}
    }

    /// <summary>
    /// Builds an ExportPostProcess job whose single parameter DI_bulk_id holds the bulk id found by
    /// IsLastPublishingInBulk. The description names the DI server and database. The job is
    /// enqueued through the Vault job service with a numeric priority one less than the publisher
    /// job's.
    /// </summary>
    Job CreatePostProcessJob() {
      string methodStep = "init";
      Job job = null;

      try {
        methodStep = "CombineJobDescription";
        string jobDescription = string.Format("{0}: {1}.{2} EcENTITY.bulk_id={3}", JobMaster.GetJobTypeStringByJobTypeEnum(JobMaster.JobTypes.ExportPostProcess),
          DiCn_Server, DiCn_Database, DI_EcEntity_bulkId);

        methodStep = "CreateJobParameter";
        JobParams jobParm = new JobParams("DI_bulk_id", DI_EcEntity_bulkId.ToString());

        methodStep = "CreateJobInstance";
        job = new Job(JobMaster.GetJobTypeStringByJobTypeEnum(JobMaster.JobTypes.ExportPostProcess), jobParm, jobDescription, VpJob.Priority - 1);

        methodStep = "EnqueueJob";
        JobMaster.CreateJob(VltCn.WebServiceManager.JobService, job);
      } catch(Exception ex) {
        throw new Exception(AdminMaster.GetExceptionMessage(ex, methodStep, MethodBase.GetCurrentMethod()));
      }
      finally {
        try { DiCn.Close(); } catch { }
      }
      return job;
    }

    /// <summary>
    /// Uses the enum member name as the key, which is the same text ParseJobParameters looks for.
    /// </summary>
    public static JobParam CreateJobParam(JobParmNamesEC name, string prmValue) {
      return new JobParam { Name = name.ToString(), Val = prmValue };
    }

    /// <summary>
    /// Produces all six JobParmNamesEC parameters, with PendingPublication always true. Link types
    /// are joined with '|' as ParseJobParameters splits them, so [4, 12] becomes "4|12". The
    /// connection string is encoded here and decoded on the reporting side. The VP parameters are
    /// not part of this list.
    /// </summary>
    public static List<JobParam> GetAdditionalJobParams(string diCnString, bool useUnicode, IEnumerable<int> ecPublishedLinkTypes, long ecLink_id, long ecEntity_id) {
      return new List<JobParam> {
        CreateJobParam(JobParmNamesEC.PendingPublication, bool.TrueString),
        CreateJobParam(JobParmNamesEC.DI_Cn, diCnString.StringEncode()),
        CreateJobParam(JobParmNamesEC.DI_UseUnicode, useUnicode.ToString()),
        CreateJobParam(JobParmNamesEC.DI_EcLink_id, ecLink_id.ToString()),
        CreateJobParam(JobParmNamesEC.VaultClientLinkTypes, string.Join<int>("|", ecPublishedLinkTypes)),
        CreateJobParam(JobParmNamesEC.DI_EcEntity_id, ecEntity_id.ToString()),
      };
    }

    /// <summary>
    /// Builds a T-SQL batch that returns one bulk_id. Numbers are written into the text, and
    /// strings come from the four parameters that IsLastPublishingInBulk binds. On success it
    /// updates the link row if it still has link_type -2, otherwise it inserts a new row. On
    /// failure it logs the message, sets comm_status 9 on the bulk's entities unless this entity
    /// has status 8, and returns the bulk id as found.
    /// </summary>
    internal string GetSqlCommandTextByJobParams(EcLinkData ecLinkData) {
      StringBuilder retVal = new StringBuilder();

      retVal.AppendLine(string.Format("SET NOCOUNT ON"));
      retVal.AppendLine(string.Format("DECLARE @PublishResult BIT={0}", (VpJobOutcome==JobOutcome.Success ? 1 : 0)));
      retVal.AppendLine("DECLARE @PublishMessage NVARCHAR(MAX)=@PublishMessageValue");
      retVal.AppendLine(string.Format("DECLARE @EcLINK_ID BIGINT={0}", DI_EcLink_id));
      retVal.AppendLine(string.Format("DECLARE @EcENTITY_ID BIGINT={0}", DI_EcEntity_id));
      retVal.AppendLine(string.Format("DECLARE @BulkID INT={0}", -1));
      retVal.AppendLine(string.Format("DECLARE @LinkType SMALLINT={0}", ecLinkData.LinkType.ToString()));
      // Vault and ObjectType are held as NVARCHAR(20), so T-SQL cuts longer values to 20
      // characters on assignment.
      retVal.AppendLine("DECLARE @Vault NVARCHAR(20)=@VaultValue");
      retVal.AppendLine("DECLARE @ObjectType NVARCHAR(20)=@ObjectTypeValue");
      retVal.AppendLine("DECLARE @ObjectName NVARCHAR(MAX)=@ObjectNameValue");
      retVal.AppendLine();

      // @BulkID stays -1 when no EcENTITY row has this id.
      retVal.AppendLine("SELECT TOP 1 @BulkID=bulk_id FROM EcENTITY WHERE id=@EcENTITY_ID");

      retVal.AppendLine("IF @PublishResult=1");
      retVal.AppendLine("  BEGIN");
      retVal.AppendLine("    IF EXISTS(SELECT id FROM EcLINK WHERE id=@EcLINK_ID AND link_type=-2)");
      retVal.AppendLine("      BEGIN");
      retVal.AppendLine("        UPDATE EcLINK SET link_type=@LinkType, vault=@Vault, object_type=@ObjectType, object_name=@ObjectName WHERE id=@EcLINK_ID");
      // A NULL or empty message writes no log row in the success branch.
      retVal.AppendLine("        IF LEN(@PublishMessage)>0");
      retVal.AppendLine("          INSERT INTO EcLOG(ent_id, level, message) VALUES(@EcENTITY_ID, 4, @PublishMessage)");
      retVal.AppendLine("      END");
      retVal.AppendLine("    ELSE");
      retVal.AppendLine("      INSERT INTO EcLINK(ent_id, link_type, vault, object_type, object_name) VALUES(@EcENTITY_ID, @LinkType, @Vault, @ObjectType, @ObjectName)");
      // Example: bulk 7 has two entities, each with a link at -2. The first success returns -1
      // because the other link is still -2; the second success returns 7.
      retVal.AppendLine("    IF EXISTS(SELECT ee.id FROM EcENTITY AS ee RIGHT JOIN EcLINK AS el ON ee.id=el.ent_id WHERE ee.bulk_id=@BulkID AND el.link_type=-2)");
      retVal.AppendLine("      SET @BulkID=-1");
      retVal.AppendLine("  END");
      retVal.AppendLine("ELSE"); // default VP jobOutcome == failure

      // EcENTITY.id is equals to job_id (VP.Job.Id == EC.Entity.Id == EC.EntityLinkBulkPendingObject.ID)
      retVal.AppendLine("  BEGIN");
      retVal.AppendLine("    INSERT INTO EcLOG(ent_id, level, message) VALUES(@EcENTITY_ID, 1, @PublishMessage)");
      retVal.AppendLine("    IF 8 <> (SELECT TOP 1 comm_status FROM EcENTITY WHERE id=@EcENTITY_ID)");
      retVal.AppendLine("      UPDATE EcENTITY SET comm_status=9 WHERE bulk_id=@BulkID AND comm_status NOT IN(8, -7)"); // comm_status __not__ in (-7=stopped|8=complete)!
      retVal.AppendLine("  END");
      retVal.AppendLine("SELECT @BulkID as bulk_id");

      return retVal.ToString();
    }
  }
}
