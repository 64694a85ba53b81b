/*
 * Records and reads a last-run time in Vault, either as a Vault option or as a small hidden text
 * file, and uses it to decide whether a scheduled action is due. The SaveAs choice is fixed in the
 * constructor, and every read, write and delete method branches on it. SetTimeStamp writes the
 * current or a given time in a fixed 14-digit format. GetTimeStamp parses it back, giving
 * DateTime.MinValue when nothing is stored. IsTimeToAction and IsValidTimeWindow combine that
 * value with the clock, a mode, a limit and an optional window. Together they tell the caller
 * whether to act and whether to write a new stamp.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class TimeStamp
    {
        private const string DefaultFileName = "EVBERA.TimeStamp.txt";
        private Folder Folder;
        private Connection VltCn { get; set; }
        private string FileName = TimeStamp.DefaultFileName;
        /// <summary>
        /// Default full path, a file in the Vault root; it stays in step with FileName until the
        /// SaveAsVaultFullFileName setter replaces both.
        /// </summary>
        private string mSaveAsVaultFullFileName = "$/EVBERA.TimeStamp.txt";

        public enum EvaluateTimeStampMode
        {
            Disabled,
            Daily,
            PeriodInMinutes,
            PeriodInHours,
            DayOfWeek,
            OnJobProcessorActivity // always true to be used when the method is called on a JobProcessor Action
        }

        public enum SaveAsEnum
        {
            VaultOption,
            File
        }
        
        /// <summary>
        /// Bit flags so several days can be combined, e.g. Monday | Friday = 34; Sunday is 1 so
        /// that 2 raised to System.DayOfWeek (Sunday = 0) yields the matching flag.
        /// </summary>
        public enum TimeStampDayOfWeek
        {
            Monday = 2,
            Tuesday = 4,
            Wednesday = 8,
            Thursday = 16,
            Friday = 32,
            Saturday = 64,
            Sunday = 1
        }

        /// <summary>
        /// SaveAs cannot change after construction; new instances default to a hidden file and to
        /// the option name "EVBERA.TimeStamp".
        /// </summary>
        public TimeStamp(Connection vaultConnection, SaveAsEnum saveAs)
        {
            VltCn = vaultConnection;
            this.SaveAs = saveAs;
            this.SaveAsHiddenFile = true;
            this.SaveAsVaultOptionName = "EVBERA.TimeStamp";
            CreateUserName = string.Empty;
        }

        private void ThrowUnimplementedSaveAsEnumException()
        {
            throw new Exception("SaveAsEnum not implemented: " + this.SaveAs.ToString());
        }

        public SaveAsEnum SaveAs { get; private set; }
        public bool SaveAsHiddenFile { get; set; }
        public string SaveAsVaultFullFileName 
        {
            get
            {
                return this.mSaveAsVaultFullFileName;
            }
            set
            {
                // Splits at the last slash: "$/Config/ts.txt" gives FileName "ts.txt" and folder
                // "$/Config", which is created in Vault if missing before the path is stored.
                int i = value.LastIndexOf('/');
                if (string.IsNullOrWhiteSpace(value) || value.StartsWith("$/") == false || i < 0 || i > value.Length)
                    throw new Exception(Properties.Resources.InvalidVaultFullFileName + ": " + value);
                this.FileName = value.Substring(i + 1);
                FolderPathAbsolute vaultPath = new FolderPathAbsolute(value.Substring(0, i));
                var folders = VltCn.FolderManager.EnsureFolderPathsExist(new [] { vaultPath});
                // The last folder returned is kept as the target for a first upload in
                // SetTimeStamp.
                this.Folder = folders.Values.LastOrDefault();
                this.mSaveAsVaultFullFileName = value;
            }
        }
        public string SaveAsVaultOptionName { get; set; }

        public string SaveAsName
        {
            get
            {
                switch (this.SaveAs)
                {
                    case SaveAsEnum.VaultOption:
                        return this.SaveAsVaultOptionName;
                    default:
                        return this.SaveAsVaultFullFileName;
                }
            }
        }

        /// <summary>
        /// Fourteen digits with a 24-hour clock, so the text sorts in time order and GetTimeStamp
        /// can parse it back exactly.
        /// </summary>
        public string TimeStampFormat
        {
            get { return "yyyyMMddHHmmss"; }
        }

        public string CreateUserName { get; private set; }

        public void SetTimeStamp()
        {
            SetTimeStamp(DateTime.Now);
        }

        public void SetTimeStamp(DateTime timeStamp)
        {
            string timeStampString = timeStamp.ToString(this.TimeStampFormat);
            switch (this.SaveAs)
            {
                case SaveAsEnum.VaultOption:
                    // Checks the SetVaultOption role permission first, so a user without it gets a
                    // clear exception instead of a service error.
                    if(VltCn.WebServiceManager.KnowledgeVaultService.CheckRolePermissions(new string[] { "SetVaultOption" }).FirstOrDefault() == false)
                        throw new Exception(VltCn.UserName + ": user has not permission to set TimeStamp as VaultOption");
                    VltCn.WebServiceManager.KnowledgeVaultService.SetVaultOption(this.SaveAsVaultOptionName, timeStampString);
                    break;
                case SaveAsEnum.File:
                    {
                        // The stamp is uploaded as ASCII bytes in a single uncompressed part
                        // marked complete, so one UploadFilePart call carries the whole content.
                        byte[] byteArray = Encoding.ASCII.GetBytes(timeStampString);
                        MemoryStream memStream = new MemoryStream(byteArray);
                        FileTransferHeader transferHeader = new FileTransferHeader();
                        VltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue = transferHeader;
                        transferHeader.Identity = Guid.NewGuid();
                        transferHeader.Extension = Path.GetExtension(this.FileName);
                        transferHeader.Vault = VltCn.Vault;
                        transferHeader.Compression = Autodesk.Connectivity.WebServices.Compression.None;
                        transferHeader.UncompressedSize = byteArray.Length;
                        transferHeader.IsComplete = true;

                        File tsFile = null;
                        // An existing file gets a new version; otherwise the file is added fresh
                        // below.
                        bool newCheckIn = TimeStampFileExists(out tsFile);
                        if (newCheckIn)
                        {
                            ByteArray bytes = null;
                            // A checkout left over from an earlier run is undone and the file is
                            // looked up again, so the checkout below starts from the current
                            // latest version.
                            if (tsFile.CheckedOut == true) // old undo-checkout 
                            {
                                VltCn.WebServiceManager.DocumentService.UndoCheckoutFile(tsFile.MasterId, out bytes);
                                this.TimeStampFileExists(out tsFile);
                            }

                            // Checkout
                            tsFile = VltCn.WebServiceManager.DocumentService.CheckoutFile(tsFile.Id, CheckoutFileOptions.None, 
                                                                                          Environment.MachineName, string.Empty, string.Empty, out bytes);
                            //  Upload the edited content.
                            byte[] updatedBytes = VltCn.WebServiceManager.FilestoreService.UploadFilePart(memStream);
                            ByteArray uploadedBytes = new ByteArray() { Bytes = updatedBytes };
                            //  Check back into the Vault.
                            tsFile = VltCn.WebServiceManager.DocumentService.CheckinUploadedFile(tsFile.MasterId, "TimeStamp update", false, timeStamp, null, null, false,
                                                                                                 this.FileName, FileClassification.None, this.SaveAsHiddenFile, uploadedBytes);
                            // Purge File ( previous version ) ...
                            PurgeTimeStampFile(tsFile.MasterId);
                        }
                        else
                        {   if(this.Folder == null)
                                this.Folder = VltCn.FolderManager.RootFolder;
                            ByteArray uploadedFile = new ByteArray();
                            uploadedFile.Bytes = new byte[byteArray.Length];
                            uploadedFile.Bytes = VltCn.WebServiceManager.FilestoreService.UploadFilePart(memStream);

                            //  Upload this new file
                            tsFile = VltCn.WebServiceManager.DocumentService.AddUploadedFile(this.Folder.Id, this.FileName, "TimeStamp created",
                                                                                             timeStamp, null, null, FileClassification.None, this.SaveAsHiddenFile, uploadedFile);
                        }
                        memStream.Dispose();
                    }
                    break;
                default:
                    ThrowUnimplementedSaveAsEnumException();
                    break;
            }
        }

        /// <summary>
        /// Orders versions newest first and deletes all but the first; with versions 1, 2 and 3,
        /// versions 2 and 1 are removed. Administrators use the unconditional delete; other users
        /// use the plain one.
        /// </summary>
        private void PurgeTimeStampFile(long fileMasterId)
        {
            var files = VltCn.WebServiceManager.DocumentService.GetFilesByMasterIds(new long[] { fileMasterId });        
            var file = files.FirstOrDefault();        
            if (file.Files.Length > 1)
            {
                long[] fileIds = file.Files.OrderByDescending(f => f.VerNum).Select(f => f.Id).ToArray();
                long[] purgedFileIds = new long[fileIds.Length - 1];
                Array.Copy(fileIds, 1, purgedFileIds, 0, purgedFileIds.Length);
                ////  Use administrative permissions to force-destroy.
                if (PermissionMaster.UserIsAdministrator(VltCn, -1))
                    VltCn.WebServiceManager.DocumentService.DeleteFileVersionsUnconditional(purgedFileIds);
                else
                    VltCn.WebServiceManager.DocumentService.DeleteFileVersions(purgedFileIds);
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when no option or file exists or the text does not parse,
        /// which the scheduling methods treat as "never run". CreateUserName is cleared first and
        /// filled only from an existing file.
        /// </summary>
        public DateTime GetTimeStamp()
        {
            DateTime timeStampDate = DateTime.MinValue;
            string timeStampString = null;
            this.CreateUserName = string.Empty;
            switch (this.SaveAs)
            {
                case SaveAsEnum.VaultOption:                    
                    timeStampString = VltCn.WebServiceManager.KnowledgeVaultService.GetVaultOption(this.SaveAsVaultOptionName);
                    break;
                case SaveAsEnum.File:
                    File tsFile = null;
                    if (TimeStampFileExists(out tsFile))
                    {
                        this.CreateUserName = tsFile.CreateUserName;
                        // trying to get timeStampString
                        ByteArray tick = VltCn.WebServiceManager.DocumentService.GetDownloadTicketsByFileIds(new long[] { tsFile.Id }).FirstOrDefault();
                        // Only the leading bytes of the file are requested, sized from the stamp
                        // format length.
                        using (Stream strmDownloaded = VltCn.WebServiceManager.FilestoreService.DownloadFilePart(tick.Bytes, 0, this.TimeStampFormat.Length - 1, true))
                        {
                            StreamReader r = new StreamReader(strmDownloaded);
                            timeStampString = r.ReadToEnd();
                        }
                        
                    }
                    break;
                default:
                    ThrowUnimplementedSaveAsEnumException();
                    break;
            }

            // On failure TryParseExact sets timeStampDate to MinValue, so both return paths give
            // the same result.
            if (DateTime.TryParseExact(timeStampString, this.TimeStampFormat, System.Globalization.CultureInfo.CurrentCulture,
                                       System.Globalization.DateTimeStyles.None, out timeStampDate))
            {
                return timeStampDate;
            }
            return timeStampDate;
        }

        public void DeleteTimeStamp()
        {
            switch (this.SaveAs)
            {
                case SaveAsEnum.VaultOption:
                    if (VltCn.WebServiceManager.KnowledgeVaultService.CheckRolePermissions(new string[] { "SetVaultOption" }).FirstOrDefault() == false)
                        throw new Exception(VltCn.UserName + ": user has not permission to delete TimeStamp as VaultOption");
                    // Writing null for the option counts as deleting the stamp here.
                    VltCn.WebServiceManager.KnowledgeVaultService.SetVaultOption(this.SaveAsVaultOptionName, null);
                    break;
                case SaveAsEnum.File:
                    File tsFile = null;
                    if (TimeStampFileExists(out tsFile))
                    {
                        // Administrators remove the file unconditionally; other users go through
                        // the normal delete.
                        if (PermissionMaster.UserIsAdministrator(VltCn, -1))
                            VltCn.WebServiceManager.DocumentService.DeleteFilesFromFolderUnconditional(new[] { tsFile.MasterId }, tsFile.FolderId);
                        else
                            VltCn.WebServiceManager.DocumentService.DeleteFilesFromFolder(new[] { tsFile.MasterId }, tsFile.FolderId);
                    }
                    break;
                default:
                    ThrowUnimplementedSaveAsEnumException();
                    break;
            }
        }

        private bool TimeStampFileExists(out File tsFile)
        {
            tsFile = null;
            // Looks up the latest version by full path; a result whose Id is zero or less is
            // treated as not found.
            File[] tsFiles = VltCn.WebServiceManager.DocumentService.FindLatestFilesByPaths(new string[] { this.SaveAsVaultFullFileName });
            if (tsFiles != null && tsFiles.Any() && tsFiles.FirstOrDefault().Id > 0)
                tsFile = tsFiles.FirstOrDefault();
            return tsFile != null;
        }

        /// <summary>
        /// With no stored stamp the base is MinValue, so any positive period is already out.
        /// </summary>
        public bool TimeIsOut(double periodInSeconds)
        {
            bool timeIsOut = false;
            DateTime dtTs = GetTimeStamp();
            timeIsOut = DateTime.Now > dtTs.AddSeconds(periodInSeconds);
            return timeIsOut;
        }

        /// <summary>
        /// Dispatches on the mode: Disabled is never due, OnJobProcessorActivity always is, the
        /// period modes compare elapsed time with timeLimit, and Daily and DayOfWeek compare the
        /// clock with a time of day.
        /// </summary>
        public bool IsTimeToAction(EvaluateTimeStampMode evaluateTimeStampMode, double timeLimit = 0, 
                                   TimeStampDayOfWeek daysWeek = 0)
        {
        
            bool timeIsOut = false;
            switch (evaluateTimeStampMode)
            {
                case EvaluateTimeStampMode.Disabled:
                    timeIsOut = false;
                    break;
                case EvaluateTimeStampMode.OnJobProcessorActivity:
                    timeIsOut = true;
                    break;
                case EvaluateTimeStampMode.PeriodInMinutes:
                    if (TimeIsOut(timeLimit * 60))
                        timeIsOut = true;
                    break;
                case EvaluateTimeStampMode.PeriodInHours:
                    if (TimeIsOut(timeLimit * 3600))
                        timeIsOut = true;
                    break;
                case EvaluateTimeStampMode.Daily:
                    timeIsOut = CanBeStarted(timeLimit);
                    break;
                case EvaluateTimeStampMode.DayOfWeek:
                    DateTime now = DateTime.Now;
                    // Maps today to a flag, e.g. Wednesday (3) gives 8; the AND with daysWeek
                    // leaves that flag only if the day was selected.
                    TimeStampDayOfWeek day = (TimeStampDayOfWeek)Math.Pow(2, (int)now.DayOfWeek);
                    if (day == (daysWeek & day))
                        timeIsOut = CanBeStarted(timeLimit);
                    else timeIsOut = false;
                    break;
                default:
                    throw new Exception("unknown time plan pattern");
            }
            return timeIsOut;
        }

        /// <summary>
        /// updateTimeStamp reports whether the schedule is due; the return value also requires the
        /// time window to be open, so a due action can still be refused for a missed window.
        /// </summary>
        public bool IsTimeToAction(out bool updateTimeStamp, EvaluateTimeStampMode evaluateTimeStampMode, double timeLimit = 0, 
                                   int lenghtTimeWindow = 0, TimeStampDayOfWeek daysWeek = 0)
        {
            updateTimeStamp = IsTimeToAction(evaluateTimeStampMode, timeLimit, daysWeek);
            return (updateTimeStamp && IsValidTimeWindow(evaluateTimeStampMode, timeLimit, lenghtTimeWindow));
        }

        /// <summary>
        /// Checks whether now lies within timeWindow minutes after the moment the action became
        /// due; a window of zero or less means no restriction.
        /// </summary>
        private bool IsValidTimeWindow(EvaluateTimeStampMode evaluateTimeStampMode, double timeLimit, int timeWindow)
        {
            bool isValidWindow;
            if (timeWindow <= 0)
                return true;
            DateTime now = DateTime.Now;
            DateTime todayLimit = DateTime.MinValue;
            switch (evaluateTimeStampMode)
            {
                case EvaluateTimeStampMode.PeriodInMinutes:
                    DateTime lastAction = GetTimeStamp();
                    todayLimit = LatestDuePoint(lastAction, TimeSpan.FromMinutes(timeLimit), now);
                    break;
                case EvaluateTimeStampMode.PeriodInHours:
                    todayLimit = LatestDuePoint(GetTimeStamp(), TimeSpan.FromHours(timeLimit), now);
                    break;
                case EvaluateTimeStampMode.Daily:
                case EvaluateTimeStampMode.DayOfWeek:
                    int hour = (int)timeLimit;
                    // timeLimit is read as hours.minutes, not as decimal hours: 6.30 gives hour 6,
                    // minute 30.
                    int minute = (int)Math.Round((timeLimit - (int)timeLimit) * 100);
                    // An out-of-range time of day closes the window, unlike CanBeStarted, which
                    // falls back to midnight.
                    if (timeLimit < 0 || hour > 23 || minute > 59)
                        return false;
                    todayLimit = new DateTime(now.Year, now.Month, now.Day, hour, minute, 0);
                    break;
                case EvaluateTimeStampMode.OnJobProcessorActivity:
                    return true;
                case EvaluateTimeStampMode.Disabled:
                default:
                    return false;
            }
            // E.g. due at 06:30 with a 15-minute window: valid up to 06:45 inclusive.
            todayLimit = todayLimit.AddMinutes(timeWindow);
            isValidWindow = (now <= todayLimit);
            return isValidWindow;
        }

        private static DateTime LatestDuePoint(DateTime lastAction, TimeSpan period, DateTime now)
        {
            // Never run (MinValue) or no period: the window starts now. Otherwise the due points
            // recur each period after the last run, and the window runs from the latest one, so a
            // missed window moves on to the next due point as the daily modes move on to the next
            // day.
            if (lastAction == DateTime.MinValue || period <= TimeSpan.Zero)
                return now;
            // Last run 10:00, period 60 minutes, now 12:25: 145 elapsed minutes divide to 2 whole
            // periods, so the due point is 12:00.
            return lastAction.AddTicks((now - lastAction).Ticks / period.Ticks * period.Ticks);
        }

        /// <summary>
        /// Due once today's limit time has passed and the last stamp is from an earlier day. A
        /// stamp from yesterday at 23:00 gives a bound of today's midnight, so 06:30 qualifies
        /// after 06:30. A stamp from today moves the bound to tomorrow.
        /// </summary>
        private bool CanBeStarted(double timeLimit)
        {
            DateTime dtTs = GetTimeStamp();
            DateTime now = DateTime.Now;
            int hour = (int)timeLimit;
            int minute = (int)Math.Round((timeLimit - (int)timeLimit) * 100);
            // An invalid limit becomes 00:00, so the action is due at the first check of a new
            // day.
            if (timeLimit < 0 || hour > 23 || minute > 59)
            {
                hour = 0;
                minute = 0;
            }
            DateTime todayLimit = new DateTime(now.Year, now.Month, now.Day, hour, minute, 0);
            return (now >= todayLimit && todayLimit >= dtTs.Date.AddDays(1));
        }
    }
}
