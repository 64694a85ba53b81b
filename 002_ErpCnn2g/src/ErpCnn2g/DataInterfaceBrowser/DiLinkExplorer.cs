/*
 * Turns a LINK record into an ACR XML file on disk, choosing what to write from the record's
 * communication direction. ExecuteLink dispatches on that direction. Requests from the ACAD side
 * are rebuilt from the LINK data via Ec.HydrateRequestObject4SNDNTFY, and replies from that side
 * update the LINK record through Ec. The CNN-to-ACAD cases serialize the ACR or ACARR record
 * already held in Ec.CurrentLinkData. Each write first calls GetAcrFfn, which builds the target
 * path under Ec.EcDocRoot and stores its file name in Ec.CurrentLinkData.RECORD_NAME, then goes
 * through Common.ObjSer and Common.EnsureDataIsWrittenToDisk.
 */
using ErpCnn2g.IO;
using static ErpCnn2g.IO.EcCoreDiSchema;
using System.Collections.Generic;
using System.ComponentModel;
using static ErpCnn2g.IO.EcCoreDiSchema.Fields_EcLINK;
using System.Diagnostics;
using ErpCnn2g.Utilities;
using System.IO;
using System.Xml.Serialization;
using System;
using System.Linq;
using ErpCnn2g.Interfaces;

namespace ErpCnn2g.DataInterfaceBrowser
{
    [LicenseProvider(typeof(Ixsato.Licence.Common.LicenseStatusProvider))]
    public class DiLinkExplorer
    {
        EcCore mEc;
        /// <summary>
        /// The setter is private and is used only by the constructor.
        /// </summary>
        public EcCore Ec { get => mEc; private set => mEc = value; }

        static DiLinkExplorer()
        {
            LicenseManager.Validate(typeof(DiLinkExplorer));
        }

        public DiLinkExplorer(EcCore ec)
        {
            this.Ec = ec;
        }

        /// <summary>
        /// A null dictionary is ignored. A dictionary without a comm_dir key throws, and a
        /// direction not listed below does nothing.
        /// </summary>
        public void ExecuteLink(Dictionary<Fields_EcLINK, object> linkData)
        {
            if (linkData == null) return;

            // The stored value is an object, so a case matches only when it holds the boxed
            // COMM_DIR member; the same direction stored as a plain int matches nothing.
            switch (linkData[comm_dir])
            {
                case EcCoreDiSchema.COMM_DIR.ACAD_CNN_Request:
                case EcCoreDiSchema.COMM_DIR.ACAD_CNN_FileRequest:
                    {
                        WriteAcrFile(linkData);
                        break;
                    }
                case EcCoreDiSchema.COMM_DIR.ACAD_CNN_Reply:
                    {
                        // A non-string status throws InvalidCastException here; a null status
                        // passes through to the update call.
                        var status = (string)linkData[EcCoreDiSchema.Fields_EcLINK.comm_status];

                        this.Ec.DoUpdateWriteIoInfoToLINK(linkData, status, Ec.EcLinkFilter);
                        break;
                    }
                case EcCoreDiSchema.COMM_DIR.CNN_ACAD_Request:
                    {
                        // Unlike the two ACAD-side request cases, this writes the record already
                        // on Ec.CurrentLinkData and ignores linkData.
                        WriteAcrFile(this.Ec.CurrentLinkData.ACR_RECORD);
                        break;
                    }
                case EcCoreDiSchema.COMM_DIR.CNN_ACAD_Reply:
                    {
                        // Write Reply File only
                        this.WriteAcrFile(this.Ec.CurrentLinkData.ACARR_RECORD);
                        break;
                    }
            }
        }

        /// <summary>
        /// Serialize the given ACR contents to XML then write them to an external ACR file
        /// </summary>
        /// <param name="acrContents"></param>
        /// <returns></returns>
        private string WriteAcrFile(object acrContents)
        {
            var ffn = GetAcrFfn();
            // The cast throws InvalidCastException unless the argument is an EcAcrRoot; because
            // the path is fetched first, RECORD_NAME has already been updated when that happens.
            string serAcr = Common.ObjSer((EcAcrRoot)acrContents);
            return Common.EnsureDataIsWrittenToDisk(ffn, serAcr);
        }

        /// <summary>
        /// Copies the hydrated request's fields one by one into a new EcAcrRoot and serializes
        /// that, so only the fields listed here reach the file.
        /// </summary>
        private string WriteAcrFile(Dictionary<Fields_EcLINK, object> linkData)
        {
            var ffn = GetAcrFfn();
            EcAcrRoot acr = new EcAcrRoot();
            var request = this.Ec.HydrateRequestObject4SNDNTFY(linkData); // ACR_RECORD = LINK record (serialized as <Request>)

            acr.Request.EntityMethodId = request.EntityMethodId;
            acr.Request.EntityData = new EcCoreAbstractRequestReply.RequestResult.EntityInfo();
            acr.Request.EntityData.EntityId = request.EntityData.EntityId;
            acr.Request.EntityData.EntityClassId = request.EntityData.EntityClassId;
            acr.Request.EntityData.EntityName = request.EntityData.EntityName;
            acr.Request.EntityData.ParentClassId = request.EntityData.ParentClassId;
            acr.Request.EntityData.ParentEntityId = request.EntityData.ParentEntityId;
            acr.Request.EntityData.MasterId = request.EntityData.MasterId;
            acr.Request.EntityData.RevisionId = request.EntityData.RevisionId;
            acr.Request.EntityData.State = request.EntityData.State;
            acr.Request.EntityData.StateString = request.EntityData.StateString;
            acr.Request.EntityData.StateColor = request.EntityData.StateColor;
            acr.Request.EntityData.Version = request.EntityData.Version;
            acr.Request.EntityData.FolderID = request.EntityData.FolderID;
            acr.Request.EntityData.FilePath = request.EntityData.FilePath;
            acr.Request.EntityData.FullFileName = request.EntityData.FullFileName;
            acr.Request.EntityData.Thumb = request.EntityData.Thumb;
            acr.Request.EntityData.IsPromoted = request.EntityData.IsPromoted;
            acr.Request.EntityData.MaturityCount = request.EntityData.MaturityCount;
            acr.Request.EntityData.PreviousMaster = request.EntityData.PreviousMaster;
            acr.Request.EntityData.MaturityRev = request.EntityData.MaturityRev;
            acr.Request.EntityData.CreationDate = request.EntityData.CreationDate;
            acr.Request.EntityData.Properties = new List<KeyValuePair<string, object>>();
            // A null Properties list on the hydrated request throws here.
            foreach (var x in request.EntityData.Properties)
            {
                acr.Request.EntityData.Properties.Add(new KeyValuePair<string, object>(x.Key, x.Value));
            }
            acr.Request.UserName = request.UserName;

            // The properties are copied again so that two entries can be appended; e.g. A=1 and
            // B=2 with CustEntityId 42 and FileNames x.dwg and y.dwg end as A=1, B=2,
            // CUST_ENTITY_ID="42", FILENAMES="x.dwg,y.dwg".
            var keyVals = new List<KeyValuePair<string, object>>();
            foreach (var x in acr.Request.EntityData.Properties)
            {
                keyVals.Add(new KeyValuePair<string, object>(x.Key, x.Value));
            }

            keyVals.Add(new KeyValuePair<string, object>("CUST_ENTITY_ID", Convert.ToString(request.EntityData.CustEntityId)));
            // string.Join throws ArgumentNullException when FileNames is null; an empty list gives
            // an empty string.
            keyVals.Add(new KeyValuePair<string, object>("FILENAMES", string.Join(",",request.EntityData.FileNames)));

            acr.Request.EntityData.Properties = keyVals;

            string serAcr = Common.ObjSer(acr);
            return Common.EnsureDataIsWrittenToDisk(ffn, serAcr);
        }

        /// <summary>
        /// Determine / build full external-file-path and external-file-name for externally-communicating (inbound) "LINK-level serialized-ACR-xml-file"
        /// </summary>
        /// <returns></returns>
        private string GetAcrFfn()
        {
            Ec.Log.WriteProgLog("Entering... GetAcrFfn");
            // Only the first name in FileList is used; an empty list throws.
            var frec = this.Ec.GetFileNamesFromSettings(EcCore._FileName_Part_CurLinkRequest_ConnectorAppToCurrCnncClientApp_);

            var fp = this.Ec.EcDocRoot; // Each IO-Job
            // Path.Combine drops the document root when that name is already rooted; otherwise,
            // e.g., root jobs and name req.xml give jobs\req.xml, and RECORD_NAME becomes req.xml.
            string currReqAcrFfn = System.IO.Path.Combine(fp, frec.FileList[0]);
            this.Ec.CurrentLinkData.RECORD_NAME = System.IO.Path.GetFileName(currReqAcrFfn);

            return currReqAcrFfn;
        }

        private void ShellExecute(object path, string args = null)
        {
            var pInfo = new ProcessStartInfo(
                $"\"{path}\"",
                ((!string.IsNullOrWhiteSpace(args)) && (!string.IsNullOrEmpty(args))) ? args : ""
                );
            Ec.Log.WriteProgLog($"In DiLnkExp.ShellExecute... Trans# {Ec.CurrentLinkData.TRANS_NMBR}." + "\r\n<br/>" + $"Path = {path}", true, 0, EcConfig.LOG_LVL_7_PROGRAM);
            pInfo.UseShellExecute = true;
            pInfo.WindowStyle = ProcessWindowStyle.Normal;
            pInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path.tos());

            var process = new Process();
            process.StartInfo = pInfo;

            bool isStarted = false;
            try
            {
                isStarted = process.Start();
            }
            catch (System.Exception exp) when (exp is System.ComponentModel.Win32Exception || exp is System.IO.FileNotFoundException)
            {
                Ec.Log.WriteProgLog($"DiLnkExp.ShellExecute... Path = {path} was not opened: {exp.Message}", true, 0, 1);
            }

            if (isStarted)
            {
                process.WaitForExit(4000);
            }
            process.Dispose();
        }
    }
}
