/*
 * Wraps the change-order service for one Vault connection. It checks whether a change order exists
 * and obtains an editable one, creating it when needed with a number taken literally or generated
 * from a numbering scheme. The default workflow, its default routing and the info of all active
 * workflows are loaded lazily and kept for the object's lifetime. DefaultRouting depends on
 * DefaultWorkflow, so the first access to it loads both.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class CoMaster
    {
        public CoMaster(Connection vaultConnection)
        {
            VltCn = vaultConnection;
        }

        private Connection VltCn { get; set; }

        /// <summary>
        /// If the workflow has no default routing this stays null, and every access queries the
        /// server again.
        /// </summary>
        private Routing _defaultRouting = null;

        public Routing DefaultRouting
        {
            get
            {
                if (_defaultRouting == null)
                {
                    var rtgs = VltCn.WebServiceManager.ChangeOrderService.GetRoutingsByWorkflowId(DefaultWorkflow.Id);
                    _defaultRouting = rtgs.FirstOrDefault(r => r.IsDflt);
                }
                return _defaultRouting;
            }
        }

        /// <summary>
        /// CO mit Angegebenem Num abfragen
        /// return:
        ///    true .. vorhanden
        ///    false .. nicht vorhanden
        /// </summary>
        /// <param name="coNumber">CO Num, bei dem abgefragt wird</param>
        /// <param name="co">out parameter: CO, falls vorhanden</param>
        public bool CoExists(string coNumber, out ChangeOrder co)
        {
            // Any lookup exception counts as "does not exist".
            co = null;
            try
            {
                co = VltCn.WebServiceManager.ChangeOrderService.GetChangeOrderByNumber(coNumber);
            }
            catch
            {
            }
            return co != null;
        }

        public bool CoExists(string coNumber)
        {
            ChangeOrder co = null;
            return CoExists(coNumber, out co);
        }

        /// <summary>
        /// zu vergegebener CO-Nummer (oder falls leer zu einer automatischen CO-Nummer) editierbare CO ermitteln, evtl. auch neu anlegen;
        /// ACHTUNG: editableCo.Close(..) muss im Anschluss aufgerufen werden - sonst ist die CO für die Vault Anwender gesperrt !
        /// </summary>
        /// <param name="coNumber"></param>
        /// <param name="editableCo">out-Parameter : aktuell editierbare CO</param>
        /// <param name="coCreated">out-Parameter : wurde CO neu angelegt? (dann true)</param>
        /// <param name="msg">out-Parameter : Meldung, falls Fehler auftrat</param>
        /// <param name="routingId">Standard: DefaultRouting.Id</param>
        /// <returns></returns>
        public bool EditableCoAvailable(string coNumber, out ChangeOrder editableCo, out bool coCreated, out string msg, long routingId = -1)
        {
            // How coNumber is resolved: an existing unlocked change order with that number is
            // reused. If the number is empty, the application-default scheme generates one.
            // Otherwise, if the value matches an activated scheme name case-insensitively, that
            // scheme generates the number. If not, the value is used as the new number. Existence
            // is checked before the scheme-name lookup. Returns false with msg set on any failure.
            bool isOK = true;
            editableCo = null;
            coCreated = false;
            msg = "";

            // Task names the current step and is passed as the stage into the error message built
            // in the outer catch.
            string task = "Init";
            try
            {
                ChangeOrder co = null;
                if (!String.IsNullOrWhiteSpace(coNumber) && CoExists(coNumber, out co))
                {
                    // CO existiert bereits
                    task = $"reserve CO [{co.Num}] for edit I";
                    if (co.Locked)
                    {
                        // Thrown into the outer catch, so the caller gets false with a message
                        // naming the reserve stage.
                        throw new Exception(String.Format("CO locked: {0}", coNumber));
                    }
                }
                else
                {
                    if (String.IsNullOrWhiteSpace(coNumber))
                    {
                        //CO-Nummer ist leer, d.h. es soll die nächst 
                        task = "get next coNumber";
                        // If no default scheme exists, scheme is null and the following line
                        // throws, which the outer catch reports under "get next coNumber".
                        NumSchm scheme = (VltCn.WebServiceManager.NumberingService.GetNumberingSchemes(Enums.ClassIds.CO.ToString(),
                                                                                      NumSchmType.ApplicationDefault)).FirstOrDefault();
                        coNumber = VltCn.WebServiceManager.ChangeOrderService.GetChangeOrderNumberBySchemeId(scheme.SchmID);
                    }
                    else
                    {
                        // coNumber ist Name eines Numering Schemas und nicht CO-Nummer, daher wird erst über Numbering Schemes die CO-Nummer ermittelt
                        NumSchm scheme = VltCn.WebServiceManager.NumberingService.GetNumberingSchemes(Enums.ClassIds.CO.ToString(), NumSchmType.Activated)
                                                                                 .FirstOrDefault(s => s.Name.Equals(coNumber, StringComparison.OrdinalIgnoreCase));
                        if (scheme != null)
                        {
                            coNumber = VltCn.WebServiceManager.ChangeOrderService.GetChangeOrderNumberBySchemeId(scheme.SchmID);
                        }
                    }

                    task = "create new CO";
                    if (routingId < 0)
                    {
                        // A negative routingId falls back to the default routing, which also loads
                        // the default workflow on first use.
                        routingId = DefaultRouting.Id;
                    }
                    co = VltCn.WebServiceManager.ChangeOrderService.AddChangeOrder(routingId, coNumber, "", "", DateTime.Now,
                                                                                   null, null, null, null, null, null, null);
                    coCreated = true; // Flag, ob co vorher schon existiert hat oder neu angelegt werden musste
                }

                task = $"reserve CO [{co.Num}] for edit II";

                //bei Vault 2023.1 / 2024 kommt manchmal folgende Fehlermeldung:
                //InvalidUniqueConstraintException: ChangeOrder : could not insert: [Vault.ChangeOrder#4]
                string coEditResult = "N/A";
                // Retries EditChangeOrder once per second until it succeeds or 60 seconds have
                // passed since the first attempt. Only the last error message is kept for the
                // report.
                int seconds = 60;
                DateTime dt = DateTime.Now;
                do
                {
                    try
                    {
                        editableCo = VltCn.WebServiceManager.ChangeOrderService.EditChangeOrder(co.Id);
                        break;
                    }
                    catch (Exception exEditCo)
                    {
                        coEditResult = ExceptionParser.GetMessage(exEditCo);
                    }
                    Thread.Sleep(1000);
                } while ((DateTime.Now - dt).TotalSeconds < seconds);
                // After a timeout a newly created change order still exists and coCreated stays
                // true, but isOK is false and msg reports seconds, number and last error.
                if (editableCo == null)
                {
                    isOK = false;
                    msg = String.Format(Properties.Resources.CoMaster_TimeoutExpiredCouldGetEditableCo, seconds, co.Num, coEditResult);
                }
            }
            catch (Exception ex)
            {
                isOK = false;
                msg = AdminMaster.GetExceptionMessage(ex, task, MethodInfo.GetCurrentMethod());
            }
            return isOK;
        }

        private Dictionary<long, WorkflowInfo> _allLcStatesAndActivities = null;

        /// <summary>
        /// Keyed by workflow id and built with one info request per active workflow on first
        /// access. It is never refreshed, and Add throws if an id occurs twice.
        /// </summary>
        public Dictionary<long, WorkflowInfo> AllLcStatesAndActivities
        {
            get
            {
                if (_allLcStatesAndActivities == null)
                {
                    _allLcStatesAndActivities = new Dictionary<long, WorkflowInfo>();
                    Workflow[] wfs = VltCn.WebServiceManager.ChangeOrderService.GetAllActiveWorkflows();
                    foreach (Workflow wf in wfs)
                    {
                        _allLcStatesAndActivities.Add(wf.Id, VltCn.WebServiceManager.ChangeOrderService.GetWorkflowInfo(wf.Id));
                    }
                }
                return _allLcStatesAndActivities;
            }
        }

        private Workflow _defaultWorkflow = null;

        public Workflow DefaultWorkflow
        {
            get
            {
                if (_defaultWorkflow == null)
                {
                    // Fetched once and never reset, so a default workflow changed on the server is
                    // not seen by this instance.
                    _defaultWorkflow = VltCn.WebServiceManager.ChangeOrderService.GetDefaultWorkflow();
                }
                return _defaultWorkflow;
            }
        }
    }
}
