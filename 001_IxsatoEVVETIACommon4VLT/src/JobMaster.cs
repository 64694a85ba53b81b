/*
 * Static helpers for queuing and inspecting Job Processor work on a Vault server. Job type names
 * come from the Description attributes of JobTypes through GetJobTypeStringByJobTypeEnum, which
 * CreateJobSendMail and both IsJobType overloads use to build or match type strings. Queuing goes
 * through the bool CreateJob, which reports failure as a message, while the IJob overload turns
 * that message into an exception. Other helpers find the target entity from job parameters
 * (GetEntClassByJobParms, then GetEntityByJob), parse XML config files for registered job types
 * and processor settings, and reconcile or delete scheduled jobs per vault.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml;

using Autodesk.Connectivity.WebServices;
using Vault = Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

using Autodesk.Connectivity.JobProcessor.Extensibility;
using Ixsato.EVVETIA.Common4VLT.Utilities;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class JobMaster
    {
        #region Properties
        /// <summary>
        /// Each member's Description is the exact job type string sent to or matched against the
        /// server. Other has none, so its plain name "Other" is used instead.
        /// </summary>
        public enum JobTypes
        {
            [Description("Ixsato.VaultPublisher.Publish")] Publish,

            [Description("Ixsato.VaultPublisher.AutoCAD.Pdf")] PublishAutoCadPDF,
            [Description("Ixsato.VaultPublisher.AutoCAD.Dwg")] PublishAutoCadDWG,
            [Description("Ixsato.VaultPublisher.AutoCAD.Raster")] PublishAutoCadRaster,

            [Description("Ixsato.VaultPublisher.Office.Pdf")] PublishOfficePDF,

            [Description("Ixsato.VaultPublisher.Inventor.Pdf")] PublishInventorPDF,
            [Description("Ixsato.VaultPublisher.Inventor.Step")] PublishInventorSTEP,
            [Description("Ixsato.VaultPublisher.Inventor.Sat")] PublishInventorSAT,
            [Description("Ixsato.VaultPublisher.Inventor.Dxf")] PublishInventorDXF,
            [Description("Ixsato.VaultPublisher.Inventor.DrawingToAutoCadDwg")] PublishInventorDWG,
            [Description("Ixsato.VaultPublisher.Inventor.Raster")] PublishInventorRaster,
            [Description("Ixsato.VaultPublisher.Inventor.Geo")] PublishInventorGEO,
            [Description("Ixsato.VaultPublisher.Inventor.3dPdf")] PublishInventor3dPdf,

            [Description("Ixsato.VaultPublisher.CopyNativeFiles")] PublishCopyNativeFiles,            
            [Description("Ixsato.VaultPublisher.UpdateVisualization")] PublishUpdateVisualization,
            [Description("Ixsato.VaultPublisher.PublishVisualization")] PublishVisualization,
            [Description("Ixsato.VaultPublisher.PublishThumbnail")] PublishThumbnail,

            [Description("Ixsato.VaultPublisher.Eplan")] PublishEPLAN,

            [Description("Ixsato.Export")] Export,
            [Description("Ixsato.Export.EntityOnly")] ExportEntityOnly,
            [Description("Ixsato.Export.AssocOnly")] ExportAssocOnly,

            [Description("Ixsato.Flc")] Flc,
            [Description("Ixsato.Flc.EntityOnly")] FlcEntityOnly,
            [Description("Ixsato.Flc.AssocOnly")] FlcAssocOnly,

            [Description("Ixsato.Import")] Import,
            [Description("Ixsato.Import.Initiate")] ImportInitiate,

            [Description("Ixsato.Export.PostProcess")] ExportPostProcess,

            [Description("Ixsato.Error")] Error,
            [Description("Ixsato.AdminRequest")] AdminRequest,
            [Description("Ixsato.SendMail")] SendMail,

            Other
        };
        private const string JobNameBase = @"Ixsato.";
        #endregion Properties


        #region JobQueuing
        /// <summary>
        /// Throws with the message from the bool overload when queuing fails. A job already in the
        /// queue counts as success, so its message is dropped and nothing is thrown.
        /// </summary>
        public static void CreateJob(JobService jobSvc, IJob job)
        {
            string _msg = string.Empty;
            if (!CreateJob(jobSvc, job.JobType, new JobParams(job.Params).ToArray(), job.Priority, job.Description, out _msg))
                throw new Exception(_msg);
        }

        /// <summary>
        /// adds a job to the queue
        /// </summary>
        /// <param name="jobSvc"></param>
        /// <param name="jobType"></param>
        /// <param name="jobParams"></param>
        /// <param name="priority"></param>
        /// <param name="jobDescr"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool CreateJob(JobService jobSvc, string jobType, JobParam[] jobParams, int priority, string jobDescr, out string msg)
        {
            msg = "";
            bool _res = false;

            try
            {
                // Priorities below 1 are clamped, e.g. 0 or -5 becomes 1, while larger values pass
                // through unchanged.
                if (priority < 1) 
                    priority = 1;
                jobSvc.AddJob(jobType, jobDescr, jobParams, priority);
                _res = true;
            }
            catch (Exception _ex)
            {
                // Errors are sorted by the server error code. Only the already-queued case turns
                // the result into true; every other code leaves it false with a message.
                switch (Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(_ex))
                {
                    case "237":  //ERR QUEUE ALREADY CONTAIN THIS JOB
                        _res = true;
                        msg = jobType + "/" + jobDescr + " " + Properties.Resources.TheJobIsAlreadyInTheQueue + " - " + Properties.Resources.CheckTheProcessingStatus;
                        break;
                    case "240":  //JobQueue is disabled
                        msg = Properties.Resources.JobQueueDisabled;
                        break;
                    default:
                        msg = AdminMaster.GetExceptionMessage(_ex, "JobDescr: " + jobDescr, System.Reflection.MethodInfo.GetCurrentMethod());
                        break;
                }
            }
            return _res;
        }


        /// <summary>
        /// adds a job to send a notification mail to the queue
        /// </summary>
        /// <param name="jobSvc"></param>
        /// <param name="priority"></param>
        /// <param name="jobDescr"></param>
        /// <param name="sendToUserId">ID of the user which receives the email</param>
        /// <param name="textSubject"></param>
        /// <param name="textBody"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool CreateJobSendMail(JobService jobSvc, int priority, string jobDescr, Int64 sendToUserId, string textSubject, string textBody, out string msg)
        {
            msg = string.Empty;
            // Resolves to "Ixsato.SendMail" through the Description attribute.
            string _jobType = JobMaster.GetJobTypeStringByJobTypeEnum(JobTypes.SendMail);

            JobParams _jobParams = new JobParams();
            // The recipient is passed as the user id in decimal text, e.g. 1234 becomes "1234".
            _jobParams.Add("User", sendToUserId.ToString());
            _jobParams.Add("Subject", textSubject);
            _jobParams.Add("Body", textBody);

            // Priority clamping and error handling come from CreateJob.
            return JobMaster.CreateJob(jobSvc, _jobType, _jobParams.ToArray(), priority, jobDescr, out msg);
        }
        #endregion JobQueuing

        #region State
        /// <summary>
        /// see this: http://adndevblog.typepad.com/manufacturing/2012/12/scheduling-jobs-to-run-periodically-on-multiple-days-from-web-service-api.html
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="job"></param>
        /// <returns></returns>
        public static bool IsCreatedByNotExistingSchedJob(Vault.Currency.Connections.Connection vltCn, IJob job)
        {
            // Returns true only when an import job names a numeric ScheduledJobId that is absent
            // from the server's scheduled jobs. Every other case returns false.
            bool _res = false;
            //only for import jobs
            if ((!JobMaster.IsJobType(job, JobTypes.Import))
                || (job.Params == null)
                || (job.Params.Count() == 0)
                ) return _res;

            //is the job part of a scheduled job
            Dictionary<string, string> _jobParams = new Dictionary<string, string>(job.Params, StringComparer.InvariantCultureIgnoreCase);

            Int64 _schedJobID = -1;
            // The lookup runs on a case-insensitive copy, so "scheduledjobid" matches too. A
            // non-numeric value fails TryParse and the method returns false.
            if (_jobParams.ContainsKey("ScheduledJobId")
                && Int64.TryParse(_jobParams["ScheduledJobId"], out _schedJobID))
            {
                //try to find the scheduled job in the DB
                SchedJob[] _schedJobs = vltCn.WebServiceManager.JobService.GetScheduledJobs();
                // Example: ScheduledJobId "42" with scheduled jobs 7 and 9 gives true. A null list
                // from the server is also treated as the job being gone.
                if ((_schedJobs == null) || (!_schedJobs.Any(sj => sj.Id == _schedJobID)))
                {
                    _res = true;
                }
            }

            return _res;
        }

        /// <summary>
        /// Overload for server Job objects; the server job is taken over into a client Job with
        /// its type, parameters, description and priority.
        /// </summary>
        public static bool IsCreatedByNotExistingSchedJob(Vault.Currency.Connections.Connection vltCn, Autodesk.Connectivity.WebServices.Job job)
        {
            // A null server job becomes a null IJob, which IsJobType rejects, so the result is
            // false.
            return JobMaster.IsCreatedByNotExistingSchedJob(vltCn, job == null ? null : new Job(job.Typ, new JobParams(job.ParamArray), job.Descr, job.Priority));
        }


        /// <summary>
        /// Finds the target entity from job parameters in a fixed order: ItemId, then
        /// ChangeOrderId, then EntityId with EntityClassId. Null or empty parameters return N_A
        /// with ent_id -1 and do not throw.
        /// </summary>
        public static Enums.ClassIds GetEntClassByJobParms(Dictionary<string, string> jobParams, out Int64 ent_id)
        {
            Enums.ClassIds _entClass = Enums.ClassIds.N_A;
            ent_id = -1;
            if ((jobParams == null) || (jobParams.Count == 0))
                return _entClass;

            if (jobParams.ContainsKey("ItemId"))
            {
                _entClass = Enums.ClassIds.ITEM;
                // A present but non-numeric ItemId throws rather than falling back to the later
                // keys; ChangeOrderId behaves the same way.
                if (!Int64.TryParse(jobParams["ItemId"], out ent_id))
                    throw new Exception("ItemId" + " " + Properties.Resources.JobParameterIsInvalidOrMissing);
            }
            else if (jobParams.ContainsKey("ChangeOrderId"))
            {
                _entClass = Enums.ClassIds.CO;
                if (!Int64.TryParse(jobParams["ChangeOrderId"], out ent_id))
                    throw new Exception("ChangeOrderId" + " " + Properties.Resources.JobParameterIsInvalidOrMissing);
            }
            else if (jobParams.ContainsKey("EntityId")
                && Int64.TryParse(jobParams["EntityId"], out ent_id))
            {
                // A non-numeric EntityId skips this branch and lands in the final else, so it
                // throws the same EntityId error as a missing one.
                if (!jobParams.ContainsKey("EntityClassId"))
                    throw new Exception("EntityClassId" + " " + Properties.Resources.JobParameterIsInvalidOrMissing);
                // The class id text is turned into the enum by Enums.ParseClassId.
                _entClass = Enums.ParseClassId(jobParams["EntityClassId"]);
            }
            else
            {
                throw new Exception("EntityId" + " " + Properties.Resources.JobParameterIsInvalidOrMissing);
            }

            return _entClass;
        }

        /// <summary>
        /// Return entity object for ent_class referenced in job params
        /// EntityId and EntityClassId need to be refenced in the job params
        /// </summary>
        /// <returns></returns>
        public static Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity GetEntityByJob(Vault.Currency.Connections.Connection vltCn, IJob job)
        {
            long _entId = -1;
            // GetEntClassByJobParms throws on bad parameters. An N_A result from empty parameters
            // reaches the default case below and throws there.
            Enums.ClassIds _ec = JobMaster.GetEntClassByJobParms(job.Params, out _entId);

            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity _ent = null;
            switch (_ec)
            {
                // Each case fetches one object by id, throws if the server returns nothing, and
                // wraps the first element in the matching framework entity.
                case Enums.ClassIds.CO:
                    ChangeOrder[] _cos = vltCn.WebServiceManager.ChangeOrderService.GetChangeOrdersByIds(new long[] { _entId });
                    if ((_cos == null) || (_cos.Length < 1))  throw new Exception("ChangeOrder not found by Id=" + _entId.ToString());

                    _ent = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.ChangeOrder(vltCn, _cos[0]);
                    break;
                case Enums.ClassIds.CUSTENT:
                    CustEnt[] _ces = vltCn.WebServiceManager.CustomEntityService.GetCustomEntitiesByIds(new long[] { _entId });
                    if ((_ces == null) || (_ces.Length < 1)) throw new Exception("CustomEntity not found by Id=" + _entId.ToString());

                    _ent = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.CustomObject(vltCn, _ces[0]);
                    break;
                case Enums.ClassIds.ITEM:
                    Item[] _itms = vltCn.WebServiceManager.ItemService.GetItemsByIds(new long[] { _entId });
                    if ((_itms == null) || (_itms.Length < 1)) throw new Exception("Item not found by Id=" + _entId.ToString());

                    // An item is returned as an ItemRevision entity built from the fetched Item.
                    _ent = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.ItemRevision(vltCn, _itms[0]);
                    break;
                case Enums.ClassIds.FILE:
                    Autodesk.Connectivity.WebServices.File[] _fils = vltCn.WebServiceManager.DocumentService.GetFilesByIds(new long[] { _entId });
                    if ((_fils == null) || (_fils.Length < 1)) throw new Exception("File not found by Id=" + _entId.ToString());

                    _ent = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(vltCn, _fils[0]);
                    break;
                case Enums.ClassIds.FLDR:
                    Folder[] _fldrs = vltCn.WebServiceManager.DocumentService.GetFoldersByIds(new long[] { _entId });
                    if ((_fldrs == null) || (_fldrs.Length < 1)) throw new Exception("Folder not found by Id=" + _entId.ToString());

                    _ent = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(vltCn, _fldrs[0]);
                    break;
                default:
                    throw new Exception("Entity ClassID not implemented: " + _ec.ToString());
            }

            return _ent;
        }

        /// <summary>
        /// Reads the job types declared in the .vcet.config beside the given assembly and returns
        /// them keyed by setting name, so the value of a setting such as JobType1 is stored under
        /// "JobType1".
        /// </summary>
        public static IDictionary<string, string> GetAllRegisteredJobTypes(Assembly jobHandlerAssembly)
        {
            Dictionary<string, string> _res = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            string _vcetConfigFfn = string.Empty;
            string _stage = "init";
            try
            {
                // The name of the vcet.config file for the job handler assembly is 
                // the dll name with ".dll" replaced by ".vcet.config"
                _vcetConfigFfn = jobHandlerAssembly.Location.Replace(".dll", ".vcet.config");

                XmlDocument _vcetConfigXml = new XmlDocument();
                _vcetConfigXml.Load(_vcetConfigFfn);

                // Find all the job types indicated by JobType keys
                // NOTE: the XPath expression is case-sensitive.
                string _xPathExp = "/configuration/connectivity.ExtensionSettings3/extension";
                XmlNodeList _configs = _vcetConfigXml.SelectNodes(_xPathExp);
                if ((_configs == null) || (_configs.Count == 0))
                {
                    throw new Exception(string.Format("{0}  JobHandler config not found in {1}", _xPathExp, _vcetConfigFfn));
                }

                // _stage stays "init" if loading or the XPath query fails, so the wrapped error
                // shows how far reading got. Extensions whose interface does not name the
                // JobProcessor extensibility namespace are skipped, and the loop stops after the
                // first one that does, so later extensions are never read.
                foreach (XmlNode _node in _configs)
                {
                    //This JobHandler should be derived from Autodesk.Connectivity.JobProcessor.Extensibility.IJobHandler	
                    _stage = "GetJobTypes";

                    //extension interface is regularly: interface="Autodesk.Connectivity.JobProcessor.Extensibility.IJobHandler"
                    //but there are more periods collected in the job server: interface="Autodesk.Connectivity.JobProcessor.Extensibility.IJobHandler,Autodesk.VaultJobs, Version=22.0.0.0, Culture=neutral, PublicKeyToken=c9c2be8144c859d1"
                    if (!_node.Attributes["interface"].Value.Contains("Autodesk.Connectivity.JobProcessor.Extensibility"))
                        continue;

                    // Only setting children whose key starts with "JobType" (case-sensitive) and
                    // whose key and value are not blank are kept. A repeated key, compared
                    // ignoring case, keeps its first value.
                    foreach (XmlNode _kidNode in _node.ChildNodes)
                    {
                        if (_kidNode.Name.Equals("setting", StringComparison.CurrentCultureIgnoreCase))
                        {
                            string _attName = _kidNode.Attributes["key"].Value;
                            string _attVal = _kidNode.Attributes["value"].Value;

                            if (!string.IsNullOrWhiteSpace(_attName)
                                && (!string.IsNullOrWhiteSpace(_attVal))
                                && (!_res.ContainsKey(_attName))
                                && (_attName.StartsWith("JobType"))
                                )
                                _res.Add(_attName, _attVal);
                        }
                    }
                    //job type should only found be in jobs 
                    break;
                }

            }
            catch (Exception ex)
            {
                // Every failure, including a missing file, is rethrown with the stage, the inner
                // exception text and the config path.
                throw new Exception(string.Format("error reading registered job types\n{0}: {1}\n\nfile name:\n{2}", _stage, ex, _vcetConfigFfn));
            }

            return _res;
        }

        /// <summary>
        /// True when the job type string equals the enum's Description ignoring case, e.g.
        /// "ixsato.import" matches Import. A null job or a blank type gives false.
        /// </summary>
        public static bool IsJobType(IJob job, JobTypes jobType)
        {
            return ((job != null)
            && (!string.IsNullOrWhiteSpace(job.JobType))
            && (job.JobType.Equals(JobMaster.GetJobTypeStringByJobTypeEnum(jobType), StringComparison.InvariantCultureIgnoreCase)))
            ;
        }

        /// <summary>
        /// Same test for scheduled jobs, using the Typ field.
        /// </summary>
        public static bool IsJobType(SchedJob schedJob, JobTypes jobType)
        {
            return ((schedJob != null)
            && (!string.IsNullOrWhiteSpace(schedJob.Typ))
            && (schedJob.Typ.Equals(JobMaster.GetJobTypeStringByJobTypeEnum(jobType), StringComparison.InvariantCultureIgnoreCase)))
            ;
        }

        public static string GetJobTypeStringByJobTypeEnum(JobTypes jobType)
        {
            // Reads the Description attribute by reflection from the enum field whose name matches
            // the value.
            DescriptionAttribute[] _atts = (DescriptionAttribute[])jobType.GetType().GetField(jobType.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if ((_atts != null) && (_atts.Length > 0))
                return _atts[0].Description;
            // Fallback for members without a Description, such as Other.
            return jobType.ToString();
        }

        public static double GetJobProcessorPeriodInMinutes(Vault.Currency.Connections.Connection vltCn)
        {
            // 10 minutes is used when the setting is absent. A missing config file still throws
            // from GetJobProcessorAppSettings.
            double _res = 10;
            Dictionary<string, string> _jpAppSetting = GetJobProcessorAppSettings(vltCn);
            if (_jpAppSetting.ContainsKey("PeriodInMinutes"))
                _res = _jpAppSetting["PeriodInMinutes"].ToDouble();

            return _res;
        }

        /// <summary>
        /// Collects key/value pairs from every add element directly under appSettings in the Job
        /// Processor config. The element name is matched case-sensitively, and add elements lacking
        /// key or value are skipped. A key repeated, ignoring case, makes Add throw, and a missing
        /// file or missing appSettings section throws too.
        /// </summary>
        public static Dictionary<string, string> GetJobProcessorAppSettings(Vault.Currency.Connections.Connection vltCn)
        {
            Dictionary<string, string> _res = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            string _configFfn = GetJobProcessorConfigFfnByVaultProduct();
            if (System.IO.File.Exists(_configFfn))
            {
                XmlDocument _jpConfig = new XmlDocument();
                _jpConfig.Load(_configFfn);

                string _xPathExp = "/configuration/appSettings";
                XmlNodeList _appSettingsNodes = _jpConfig.SelectNodes(_xPathExp);
                if ((_appSettingsNodes == null) || (_appSettingsNodes.Count == 0))
                {
                    throw new Exception(string.Format("{0} JobProcessor config not found in {1}", _xPathExp, _configFfn));
                }

                foreach (XmlNode _node in _appSettingsNodes)
                {
                    foreach (XmlNode _c in _node.ChildNodes)
                    {
                        if ((_c.Name.Equals("add", StringComparison.InvariantCulture))
                        && (_c.Attributes != null)
                        && (_c.Attributes["key"] != null)
                        && (_c.Attributes["value"] != null))
                        {
                            _res.Add(_c.Attributes["key"].Value, _c.Attributes["value"].Value);
                        }
                    }
                }
            }
            else
                throw new Exception(string.Format("JobProcessor config file not found: {0}", _configFfn));

            return _res;
        }

        public static string GetJobProcessorConfigFfnByVaultProduct()
        {
            string _configFfn = @"Autodesk\Vault Client 2024\Explorer\JobProcessor.exe.config";
            // The relative path is joined to the Program Files folder of the current machine,
            // which gives one fixed location for the Job Processor config.
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), _configFfn);
        }

        /// <summary>
        /// checks if scheduled jobs already exist -> sets scheduled job params
        /// >> http://adndevblog.typepad.com/manufacturing/2012/12/scheduling-jobs-to-run-periodically-on-multiple-days-from-web-service-api.html
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="sJob"></param>
        /// <param name="removeObsoleteSchedJobs"></param>
        /// <returns></returns>
        public static SchedJob SetSchedJob(Vault.Currency.Connections.Connection vltCn, SchedJob sJob, bool removeObsoleteSchedJobs = false)
        {
            // Reconciles the wanted scheduled job with those on the server. An existing on-site
            // job for this vault with the same type, frequency, description and parameters is
            // reused; otherwise a new one is created. Other same-type jobs are collected but
            // deleted only when removeObsoleteSchedJobs is true, and the passed sJob is modified
            // in place.
            SchedJob _jobRes = null;
            string _stage = "init";
            List<Int64> _jobIdsToRemove = new List<Int64>();

            try
            {
                // The JobService of Vault webservice provides method for running jobs by request for the current vault.
                _stage = "CheckSchedJobRequirements";
                if ((sJob == null) || (string.IsNullOrWhiteSpace(sJob.Typ)))
                    throw new Exception("Invalid sJob argument passed");

                // Defaults are applied before comparison: a blank description becomes the type
                // name, and priority and frequency are raised to at least 1, so a stored job
                // created with the same defaults can match later.
                if (string.IsNullOrWhiteSpace(sJob.Descr)) sJob.Descr = sJob.Typ;
                if (sJob.Priority < 1) sJob.Priority = 1;
                if (sJob.ExecFreq < 1) sJob.ExecFreq = 1;

                _stage = "GetAllSchedJobs";
                SchedJob[] _schedJobs = vltCn.WebServiceManager.JobService.GetScheduledJobs();

                _stage = "GetCurrentVaultId";
                // The vault id is looked up by the connection's vault name ignoring case, so only
                // scheduled jobs of this vault are considered.
                long _currentVaultId = vltCn.WebServiceManager.FilestoreVaultService.GetAllKnowledgeVaults().FirstOrDefault(v => v.Name.Equals(vltCn.Vault, StringComparison.CurrentCultureIgnoreCase)).Id;

                if (_schedJobs == null) _schedJobs = new SchedJob[0];
                _stage = "EvaluateExistingSchedJobs";
                // Walks from the end. The first exact match met is kept, and every other same-type
                // job, including any further duplicate of the match, is marked. Example: identical
                // jobs at indexes 0 and 1 keep index 1 and mark index 0.
                for (int i = _schedJobs.Length - 1; i > -1; i--)
                {
                    if ((_schedJobs[i].IsOnSite) && (_schedJobs[i].VaultId == _currentVaultId)
                        && (sJob.Typ.Equals(_schedJobs[i].Typ, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // Description is compared case-sensitively here, while the type comparison
                        // above ignores case.
                        if ((_jobRes == null)
                            && (sJob.ExecFreq == _schedJobs[i].ExecFreq)
                            && (sJob.Descr.Equals(_schedJobs[i].Descr))
                            && (JobParams.JobsParamsEqual(sJob.ParamArray, _schedJobs[i].ParamArray)))
                        {
                            // job with same parameters found
                            _jobRes = _schedJobs[i];
                        }
                        else
                        {
                            // mark job for removing - different job params or there was already a job found
                            _jobIdsToRemove.Add(_schedJobs[i].Id);
                        }
                    }
                }

                if (removeObsoleteSchedJobs)
                {
                    _stage = "DeleteObsoleteSchedJobs";
                    foreach (long id in _jobIdsToRemove)
                    {
                        // Remove obsolete scheduled jobs of the same type for the current vault
                        vltCn.WebServiceManager.JobService.DeleteScheduledJob(id);
                    }
                }

                if (_jobRes == null)
                {
                    // no scheduled job found for current vault with same job parameters - 
                    _stage = "SetNextExecTime";
                    // next execution should be in at least one minute in future
                    if (sJob.ExecDate < DateTime.Now.AddSeconds(65)) sJob.ExecDate = DateTime.Now.AddSeconds(65);

                    _stage = "CreateSchedJob";
                    // The SchedJob returned by the server is what callers get back.
                    _jobRes = vltCn.WebServiceManager.JobService.AddScheduledJob(sJob.Typ, sJob.Descr, sJob.ParamArray, sJob.Priority, sJob.ExecDate, sJob.ExecFreq);
                }
            }
            catch (Exception ex)
            {
                // Errors are rewrapped with the stage name, so the message tells whether reading,
                // deleting or creating failed.
                throw new Exception(AdminMaster.GetExceptionMessage(ex, _stage, System.Reflection.MethodInfo.GetCurrentMethod()));
            }
            return _jobRes;
        }

        /// <summary>
        /// Deletes every on-site scheduled job of the given type in the current vault regardless of
        /// its parameters, and returns how many were deleted. Errors from the service propagate
        /// unwrapped.
        /// </summary>
        public static int DeleteSchedJobs(Vault.Currency.Connections.Connection vltCn, string schedJobTyp)
        {
            int _res = 0;

            long _currentVaultId = vltCn.WebServiceManager.FilestoreVaultService.GetAllKnowledgeVaults().FirstOrDefault(v => v.Name.Equals(vltCn.Vault, StringComparison.CurrentCultureIgnoreCase)).Id;

            SchedJob[] _schedJobs = vltCn.WebServiceManager.JobService.GetScheduledJobs();

            if (_schedJobs == null) _schedJobs = new SchedJob[0];

            for (int i = _schedJobs.Length - 1; i > -1; i--)
            {
                if ((_schedJobs[i].IsOnSite) && (_schedJobs[i].VaultId == _currentVaultId)
                    && (schedJobTyp.Equals(_schedJobs[i].Typ, StringComparison.InvariantCultureIgnoreCase)))
                {
                    vltCn.WebServiceManager.JobService.DeleteScheduledJob(_schedJobs[i].Id);
                    _res++;
                }
            }
            return _res;
        }
        #endregion State
    }
}
