/*
 * Moves files between a Vault server and the local disk, and edits Vault file properties, through
 * static methods that take a Vault Connection or DocumentService. Each download first gets a
 * ticket, either from a checkout or from the document service, and passes it to
 * DownloadFileContents, which pulls the file from the filestore in parts. The callers then write
 * the bytes to disk and copy the Vault create and modify dates onto the local file. Upload uses
 * GetFoldersContainingFile to see where the name already exists, then adds a new file or checks
 * out and checks in a new version. The property updaters sort each value into embedded writes or
 * Vault-side writes, check the file out, apply both and check it in, trying to undo the checkout
 * on any failure.
 */
using Ixsato.EVVETIA.Common4VLT.Properties;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.Connectivity.WebServices.Folder;

namespace Ixsato.EVVETIA.Common4VLT
{
	/// <summary>
	/// Holds only static methods and no fields, so every call needs a live connection from the
	/// caller. DownloadFileContents changes headers on the connection's shared FilestoreService,
	/// and those headers stay set after it returns.
	/// </summary>
	public class FileMaster
	{

        /// <summary>
        /// Stáhne soubor v dané verzi
        /// </summary>
        /// <param name="vltCn">vaultní conenction</param>
        /// <param name="vaultedFile">stahovaný soubor</param>
        /// <param name="downloadAsFfn">cílový název na disku</param>
        public static void DownloadFile(Connection vltCn, File vaultedFile, string downloadAsFfn, bool allowSync = true)
        {
            // sStage names the step in progress. The catch passes it to
            // AdminMaster.GetExceptionMessage so the rethrown message says which step failed, for
            // example "Delete existing file: C:\work\a.ipt".
            string sStage = "init";

            try
            {
                sStage = "CheckDestinationFolderExists: " + downloadAsFfn;
                // CreateDirectory also creates any missing parent folders and does nothing when
                // the folder already exists, so the write below has a place to land.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(downloadAsFfn));

                sStage = "Get download ticket";
                // One file id is sent, so at most one ticket is expected. FirstOrDefault yields
                // null for an empty result, and a null ticket then fails inside
                // DownloadFileContents; that error is wrapped there and wrapped again by this
                // method's catch.
                ByteArray downloadTicket = vltCn.WebServiceManager.DocumentService
                    .GetDownloadTicketsByFileIds(new long[] { vaultedFile.Id })
                    .FirstOrDefault();

                sStage = string.Format("Download file contents: {0}, iterId={1}", vaultedFile.Name, vaultedFile.Id);
                // The whole file is held in memory before anything touches the disk, so an
                // existing local copy is removed only after the download has succeeded.
                byte[] fileContents = DownloadFileContents(vltCn, downloadTicket, allowSync);

                sStage = "Delete existing file: " + downloadAsFfn;
                // File.Delete does not throw when the file is missing, so this step only matters
                // when an older copy exists. It throws on a read-only or locked file, and the
                // download then ends with this stage in the message.
                System.IO.File.Delete(downloadAsFfn);

                sStage = "Write file contents to: " + downloadAsFfn;
                // WriteAllBytes creates or overwrites the file with the downloaded bytes. A
                // zero-length Vault file gives an empty local file.
                System.IO.File.WriteAllBytes(downloadAsFfn, fileContents);

                sStage = string.Format("Set creation and last write times: {0}", downloadAsFfn);
                // The Vault CreateDate and ModDate replace the download-time stamps, so the local
                // times match the Vault version. These calls must come after the write, because
                // writing the file would reset its last write time.
                System.IO.File.SetCreationTime(downloadAsFfn, vaultedFile.CreateDate);
                System.IO.File.SetLastWriteTime(downloadAsFfn, vaultedFile.ModDate);

                sStage = "Final check file was downloaded: " + downloadAsFfn;
                // If the file is missing at this point, the resource message and the path are
                // thrown and then wrapped by the catch below like any other error.
                if (!System.IO.File.Exists(downloadAsFfn))
                {
                    throw new Exception(Resources.FileNotFound + ": " + downloadAsFfn);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including one already wrapped by DownloadFileContents, is
                // rethrown as a plain Exception. Its message combines the original exception, the
                // current stage and this method, so callers receive no typed exceptions.
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                   , sStage
                   , System.Reflection.MethodBase.GetCurrentMethod()
                   ));
            }
        }

        /// <summary>
        /// DownloadFileContents
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="downloadTicket"></param>
        /// <returns></returns>
        public static byte[] DownloadFileContents(Connection vltCn, ByteArray downloadTicket, bool allowSync = true)
        {
            // bReturn stays null only on the exception path, and that path throws. A caller
            // therefore gets an array or an exception, and the array is zero-length for an empty
            // file.
            byte[] bReturn = null;
            string sStage = "init";

            try
            {
                // The server's maximum part size fixes the byte range of each request. For
                // example, with a maximum of 4,194,304 the first request covers bytes 0 to
                // 4,194,303.
                long lMaxPartSize = vltCn.WebServiceManager.FilestoreService.GetMaximumPartSize();

                sStage = "Set FilestoreService headers";
                // These headers are set on the connection's shared FilestoreService object and are
                // still set for any later call made through it. Setting Compression.None tells the
                // service that the client accepts no compressed parts.
                vltCn.WebServiceManager.FilestoreService.CompressionHeaderValue = new CompressionHeader();
                vltCn.WebServiceManager.FilestoreService.CompressionHeaderValue.Supported = Compression.None;
                vltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue = new FileTransferHeader();
                // The transfer header is set to null so that the loop condition is true on the
                // first pass. The code reads the header again after each DownloadFilePart call to
                // get the part's size and whether the file is complete.
                vltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue = null;

                using (var fileMemoryStream = new MemoryStream())
                {
                    // lStartPosition is both the offset of the next requested part and the running
                    // count of bytes copied, so after the loop it equals the length of the file.
                    long lStartPosition = 0;
                    // The loop keeps going while no transfer header has come back yet or while the
                    // last header reports the file as incomplete. It stops after the part whose
                    // header has IsComplete set.
                    while ((vltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue == null || !vltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue.IsComplete))
                    {
                        sStage = "DownloadFilePart";

                        // Each request asks for the inclusive range from lStartPosition to
                        // lStartPosition + lMaxPartSize - 1. Worked example with a maximum of 100
                        // and a 250-byte file: the ranges are 0-99, 100-199 and 200-299, the
                        // headers report 100, 100 and 50, lStartPosition goes 100, 200, 250, and
                        // the third header is complete. allowSync is passed to the service
                        // unchanged.
                        using (System.IO.Stream content = vltCn.WebServiceManager.FilestoreService.DownloadFilePart(downloadTicket.Bytes, lStartPosition, lStartPosition + lMaxPartSize - 1, allowSync))
                        {

                            // The size comes from the header that the call just set. A null header
                            // counts as 0.
                            int chunkSize = vltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue?.UncompressedSize ?? 0;

                            // A part reported as 0 bytes is not copied and does not move the
                            // offset. The loop condition is checked again next, so for an empty
                            // file whose first header says 0 bytes and complete, the loop ends
                            // with lStartPosition still 0.
                            if (chunkSize <= 0)
                            {
                                continue;
                            }

                            sStage = "CopyContentsChunk";
                            // CopyTo appends the part at the memory stream's current end, so the
                            // parts are stored in the order they are received.
                            content.CopyTo(fileMemoryStream);
                            // The offset moves by the size the header reports, not by the
                            // requested range. This keeps the next request aligned with the bytes
                            // actually received, including a short last part.
                            lStartPosition += chunkSize;
                        }
                    }
                    
                    // The result array is sized from the total byte count. An empty file gives a
                    // zero-length array and skips the copy below.
                    bReturn = new byte[lStartPosition];
                    if (lStartPosition > 0)
                    {
                        sStage = "StreamSeekAndRead";
                        // After the copies the stream position sits at its end, so it is rewound
                        // before reading. MemoryStream.Read returns all the requested bytes that
                        // are in memory in one call, which fills the whole array.
                        fileMemoryStream.Seek(0, SeekOrigin.Begin);
                        fileMemoryStream.Read(bReturn, 0, (int)lStartPosition);
                    }
                }
            }
            catch (Exception ex)
            {
                // The stage shows where the failure happened: "init" for the part-size query, then
                // header setup, DownloadFilePart, CopyContentsChunk or StreamSeekAndRead.
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                   , sStage
                   , System.Reflection.MethodBase.GetCurrentMethod()
                   ));
            }
            return bReturn;
        }
        #region DownloadFileToTemp

        /// <summary>
        /// Stáhne a zapíše soubor na disk.
        /// </summary>
        /// <param name="vltCn">vaultí connection</param>
        /// <param name="vaultedFile">soubor ve Vaultu</param>
        /// <param name="checkoutFile">vyvolat checkout?</param>
        /// <param name="downloadAsFfn">Cílový název na disku</param>
        /// <param name="errMsg">Prípadná chybová hláška</param>
        /// <returns></returns>
        public static bool FileDownloadedToLocalDir(Connection vltCn, File vaultedFile, bool checkoutFile, string downloadAsFfn, out string errMsg)
        {
            // Failures are reported through the return value and errMsg, not by throwing. The
            // catch turns any exception into false plus the wrapped message.
            bool result = true;
            errMsg = "";
            string sStage = "init";

            try
            {
                sStage = "CheckDestinationFolderExists";
                // Creates the destination folder and any missing parents. A folder that already
                // exists is left as it is.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(downloadAsFfn));

                sStage = "DeleteExistingFile";
                // Filer.DeleteFile signals failure by returning false and filling errMsg, and that
                // text is thrown so the catch records it with this stage. The target must be gone
                // at this point because the File.Copy below does not overwrite.
                if (!Filer.DeleteFile(downloadAsFfn, ref errMsg))
                    throw new Exception(errMsg);

                sStage = "GetTempFileName";
                // GetTempFileName creates a uniquely named empty file in the user's temp folder
                // and returns its path. Only the unique name is needed here.
                string tempName = System.IO.Path.GetTempFileName();

                sStage = "DelTempFileName";
                // Deleting the placeholder frees the name. WriteAllBytes below creates the file
                // again under the same name.
                System.IO.File.Delete(tempName);

                // ticket is set only when this call performs a checkout. If it is still null
                // later, an ordinary download ticket is fetched.
                ByteArray ticket = null;
                if (checkoutFile)
                {
                    sStage = "CheckoutFile";
                    
                    // The checkout state comes from the File object the caller passed in. The
                    // method does not reload it from the server before deciding.
                    if (vaultedFile.CheckedOut)
                    {
                        //pokud je soubor checkout u někoho jinýho, tak nemá cenu pokračovat
                        //zjistíme kdo
                        if (vaultedFile.CkOutUserId != vltCn.UserID)
                        {
                            // The name of the user holding the checkout is looked up only when the
                            // current user is an administrator. Other users see the
                            // Resources.Another text in its place.
                            string sUserNameCkOut = Resources.Another;

                            if (PermissionMaster.UserIsAdministrator(vltCn))
                            {
                                sUserNameCkOut = AdminMaster.GetUserNameByUserId(vltCn, vaultedFile.CkOutUserId);
                            }

                            // The message resource is formatted with three arguments: the file
                            // name, the user text and the machine that holds the checkout.
                            throw new Exception(
                                string.Format(
                                    Resources.FileIsCheckedOutToUserOnMachine
                                    , vaultedFile.Name, sUserNameCkOut, vaultedFile.CkOutMach));
                        }
                    }
                    else
                    {
                        // The checkout records this machine's name and downloadAsFfn as the local
                        // path, and it returns a download ticket through the out parameter, so no
                        // second ticket request is needed.
                        ByteArray ba;
                        vltCn.WebServiceManager.DocumentService.CheckoutFile(
                            vaultedFile.Id
                            , CheckoutFileOptions.None
                            , System.Environment.MachineName
                            , downloadAsFfn
                            , string.Empty
                            , out ba);
                        ticket = ba;
                    }
                }

                // A null ticket means either no checkout was requested or the file was already
                // checked out to the current user. In both cases the contents of the given file id
                // are fetched with a plain download ticket.
                if (ticket == null)
                {
                    sStage = "GetDownloadTicket";
                    ticket = vltCn.WebServiceManager.DocumentService.GetDownloadTicketsByFileIds(new long[] { vaultedFile.Id }).FirstOrDefault();
                }

                sStage = "DownloadFileToTempFolder";
                // The bytes go to the temp name first and reach the destination only through the
                // copy below. DownloadFileContents runs with its default allowSync of true.
                System.IO.File.WriteAllBytes(tempName, FileMaster.DownloadFileContents(vltCn, ticket));

                sStage = string.Format("CopyToDestinationFolder|{0}>{1}", tempName, downloadAsFfn);
                // File.Copy without the overwrite flag throws if downloadAsFfn already exists,
                // which is why the earlier delete step has to succeed.
                System.IO.File.Copy(tempName, downloadAsFfn);

                sStage = string.Format("SetAttributes|{0}", downloadAsFfn);
                // FileAttributes.Normal clears all other attributes, including read-only, so the
                // downloaded file can be edited.
                System.IO.File.SetAttributes(downloadAsFfn, System.IO.FileAttributes.Normal);

                sStage = string.Format("SetCreationTime|{0}", downloadAsFfn);
                // The Vault dates are applied after the copy, because the copy itself would set
                // the file's timestamps.
                System.IO.File.SetCreationTime(downloadAsFfn, vaultedFile.CreateDate);
                System.IO.File.SetLastWriteTime(downloadAsFfn, vaultedFile.ModDate);

                sStage = string.Format("DeleteTempFile|{0}", tempName);
                // The temp file is removed through Filer.DeleteFile. If that fails, the method
                // returns false even though the destination file has already been written.
                if (!Filer.DeleteFile(tempName, ref errMsg))
                    throw new Exception(errMsg);

                sStage = "FinalCheckFileDownloaded";
                // The final existence check turns a missing destination into the resource message
                // with the path.
                if (!System.IO.File.Exists(downloadAsFfn))
                {
                    throw new Exception(Resources.FileNotFound + ": " + downloadAsFfn);
                }

                // errMsg is cleared here because Filer.DeleteFile writes into the same variable. A
                // successful run always ends with an empty message.
                errMsg = string.Empty;
            }
            catch (Exception ex)
            {
                // The wrapped message records the last stage reached, such as
                // CopyToDestinationFolder with both paths, so the caller can see which file
                // operation failed.
                errMsg = AdminMaster.GetExceptionMessage(ex
                   , sStage
                   , System.Reflection.MethodBase.GetCurrentMethod()
                   );
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Stáhne soubor verze latest a zapíše jej na disk do zadané cesty.
        /// </summary>
        /// <param name="vltCn">vaultí connection</param>
        /// <param name="vaultFileFullName">plný název souboru ve Vaultu</param>
        /// <param name="checkoutFile">vyvolat checkout?</param>
        /// <param name="downloadPath">složka kam soubor stáhnout</param>
        /// <param name="errMsg">Případná chybová hláška</param>
        /// <returns></returns>
        public static bool FileDownloadedToLocalDir(Connection vltCn, string vaultFileFullName, bool checkoutFile, string downloadPath, out string errMsg)
        {
            bool result = true;

            try
            {
                // Looks up the latest version by its full Vault path. A null or empty result, or
                // an Id of -1 in the first entry, is treated as "not found" and thrown.
                File[] vFiles = vltCn.WebServiceManager.DocumentService.FindLatestFilesByPaths(new string[] { vaultFileFullName });

                if (vFiles == null || vFiles.Length == 0 || vFiles[0].Id == -1)
                {
                    throw new Exception(Resources.FileNotFound + ": " + vaultFileFullName);
                }

                string sVaultFileName = vFiles[0].Name;
                // The local name is the file name stored in Vault, placed inside downloadPath. For
                // example, "C:\Temp" and "a.ipt" give "C:\Temp\a.ipt".
                string downloadAsFfn = System.IO.Path.Combine(downloadPath, sVaultFileName);

                // The other overload catches its own errors and reports them through errMsg and
                // its return value, so failures during download come back as false rather than as
                // exceptions.
                result = FileDownloadedToLocalDir(vltCn, vFiles[0], checkoutFile, downloadAsFfn, out errMsg);
            }
            catch (Exception ex)
            {
                // Only errors from the lookup or from building the path reach this catch, and they
                // are rethrown wrapped without a stage. This overload therefore returns false for
                // download failures but throws for lookup failures.
                result = false;
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                   , null
                   , System.Reflection.MethodBase.GetCurrentMethod()
                   ));
            }


            return result;
        }

        #endregion DownloadFileToTemp

        #region UploadFileIntoVault

        /// <summary>
        /// Nahraje zadaný soubor do Vaultu do určené složky.
        /// </summary>
        /// <param name="vltCn">Připojení k Vaultu</param>
        /// <param name="sourceFullFileName">cesta a název souboru v systému</param>
        /// <param name="targetVaultPath">cesta ve Vaultu kam soubor ukládáme</param>
        /// <param name="vaultFileName">jak bude soubor ve Vaultu pojmenován</param>
        /// <param name="lastWrite">poslední změna souboru</param>
        /// <param name="vaultComment">poznámka, ktero bude zapsaná u verze souboru</param>
        /// <param name="mFileType">Typ souboru definovaný ve Vaultu</param>
        /// <param name="sErrMsg">chybová hláška</param>
        /// <returns></returns>
        public static bool FileUploadedIntoAdmsFolder(Connection vltCn, string sourceFullFileName
            , ref string targetVaultPath, string vaultFileName, DateTime lastWrite, string vaultComment, FileClassification mFileType
            , bool bUserCanInteract, ref string sErrMsg)
        {
            // result starts true and is set to false only in the catch, so any thrown step,
            // including a user cancel, ends as false with sErrMsg filled.
            bool result = true;
            string sStage = "init";
            // dlgResult holds the answer from the Yes/No/Cancel dialog in the case where names
            // only need to be unique within a folder.
            DialogResult dlgResult = DialogResult.None;

            try
            {
                if (string.IsNullOrEmpty(vaultComment))
                {
                    vaultComment = string.Empty;     //it can't be null
                }

                sStage = "verify source file";
                // The local source must exist before any Vault call is made.
                if (!System.IO.File.Exists(sourceFullFileName))
                {
                    throw new Exception(Resources.FileNotFound + ": " + sourceFullFileName);
                }

                if (string.IsNullOrEmpty(vaultFileName))
                {
                    // Without an explicit Vault name, the local file name including its extension
                    // is used. For example, "C:\work\a.ipt" becomes "a.ipt".
                    vaultFileName = System.IO.Path.GetFileName(sourceFullFileName);
                 }

                if (lastWrite == DateTime.MinValue)
                {
                    // DateTime.MinValue means "not given" for lastWrite. In that case the local
                    // file's last write time is used, and it is passed to AddFile.
                    lastWrite = System.IO.File.GetLastWriteTime(sourceFullFileName);
                }

                sStage = "verify target folder";
                Folder vFolder = null;
                try
                {
                    // Any failure of GetFolderByPath, whatever its cause, is reported as a missing
                    // target folder, and the original exception is dropped.
                    vFolder = vltCn.WebServiceManager.DocumentService.GetFolderByPath(targetVaultPath);
                }
                catch
                {
                    throw new Exception(Resources.TargetFolderDoesNotExist + ": " + targetVaultPath);
                }


                //verify unique names
                bool bCreateNew = false;
                List<string> folderList;
                // The count is the number of files with exactly this name anywhere in the Vault,
                // and folderList holds the folder of each. No match adds a new file. A match in
                // targetVaultPath leaves bCreateNew false, so a new version of that file is
                // checked in. Matches only in other folders lead to the branches below.
                if (FileMaster.GetFoldersContainingFile(vltCn, vaultFileName, out folderList) == 0) // if the file does not exist at all => create new
                {
                    bCreateNew = true;
                }
                else if (!folderList.Contains(targetVaultPath))
                {
                    // This branch runs when none of the folders found equals targetVaultPath.
                    // List.Contains compares strings exactly, so a trailing slash or a difference
                    // in letter case counts as another folder. Only folderList[0], the first hit,
                    // is offered to the user.
                    StringBuilder sbMessage = new StringBuilder(vaultFileName + Environment.NewLine + Environment.NewLine);

                    // The server reports whether file names must be unique across the whole Vault.
                    // If they must, the file can only go into the folder that already holds that
                    // name.
                    if (vltCn.WebServiceManager.DocumentService.GetUniqueFileNameRequired())  //name has to be unique in the whole vault
                    {
                        if (bUserCanInteract)
                        {
                            sbMessage.Append(Resources.UniqueFileNamesRequiredInTheVault + " ");
                            sbMessage.AppendFormat(Resources.TheFileNameAlreadyExistsInAnotherFolder + Environment.NewLine + Environment.NewLine
                                , folderList[0]);
                            sbMessage.Append(Resources.UploadTheFileIntoThisFolder);

                            // OK moves the target to the existing file's folder while bCreateNew
                            // stays false, so the upload becomes a new version of that file.
                            // Cancel, or closing the dialog, throws and aborts the upload.
                            if (MessageBox.Show(sbMessage.ToString(), Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            {
                                // targetVaultPath is a ref parameter, so the caller sees the
                                // folder that was actually used.
                                targetVaultPath = folderList[0];                       //upload file into the same folder
                            }
                            else
                            {
                                throw new Exception(Resources.UploadCancelledByTheUser);                  //cancel upload
                            }
                        }
                        else
                        {
                            // Without user interaction the upload fails, and the message names the
                            // only folder the file could go into.
                            throw new Exception(string.Format(Resources.TheFileCanOnlyBeUploadedIntoTheFolder,folderList[0]));
                        }
                    }
                    else                                                                //name has to be unique only in the current folder
                    {
                        if (bUserCanInteract)
                        {
                            sbMessage.AppendFormat(Resources.TheFileNameAlreadyExistsInAnotherFolder + Environment.NewLine + Environment.NewLine
                                , folderList[0]);
                            sbMessage.Append(Resources.UploadTheFileIntoThisFolder + Environment.NewLine + Environment.NewLine);
                            sbMessage.AppendLine(Resources.UploadFile_YesChangeTheTargetFolder);
                            sbMessage.AppendLine(Resources.UploadFile_NoKeepTheTargetFolder);
                            sbMessage.AppendLine(Resources.UploadFile_ExitAbortFileUpload);

                            // Yes checks in a new version of the existing file in its own folder.
                            // No adds a separate new file in the original target. Cancel aborts,
                            // and closing a Yes/No/Cancel box also returns Cancel.
                            dlgResult = MessageBox.Show(sbMessage.ToString(), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                            switch (dlgResult)
                            {
                                case DialogResult.Yes:                          //upload file into the other folder
                                    targetVaultPath = folderList[0];
                                    break;

                                case DialogResult.No:                           //upload new version of old file
                                    bCreateNew = true;
                                    break;

                                case DialogResult.Cancel:                       //cancel upload
                                    throw new Exception(Resources.UploadCancelledByTheUser);
                            }

                        }
                        else
                        {
                            // A caller that cannot interact always gets a new file added in the
                            // original target folder in this case.
                            bCreateNew = true;
                        }
                    }
                }

                //upload actions
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder folder = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(vltCn, vFolder);

                // vFolder was loaded for the original targetVaultPath. It is used only in this add
                // branch, and every path that sets bCreateNew leaves the target folder unchanged.
                if (bCreateNew)
                {
                    sStage = "upload file (Add)";
                    // The stream is opened read-only and disposed right after AddFile, also when
                    // AddFile fails.
                    using (Stream mStreamToAdd = System.IO.File.Open(sourceFullFileName, FileMode.Open, FileAccess.Read))
                    {
                        //tohle nemusi projit kvuli robuststnimu kontroly ktere neumi vsechny filetypy
                        Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration newFile = vltCn.FileManager.AddFile(
                            folder, vaultFileName, vaultComment, lastWrite, null, null
                            , mFileType, false, mStreamToAdd);
                    }

                    // The FileIteration returned by AddFile is not used further. Success is
                    // signalled only by reaching this point without an exception.
                    result = true;
                }
                else
                {
                    // The check-in branch covers three cases: a name already in the target folder,
                    // a Yes in the folder dialog, and an OK under the Vault-wide unique-name rule.
                    sStage = "upload file (checkout the old version)";

                    // The Vault path joins the folder and the name with "/". For example,
                    // "$/Designs" and "a.ipt" give "$/Designs/a.ipt". Only the first entry of the
                    // result is used.
                    File mFileToReplace = vltCn.WebServiceManager.DocumentService.FindLatestFilesByPaths(new string[] { targetVaultPath + "/" + vaultFileName }).FirstOrDefault();
                    Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration oldFile = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(vltCn, mFileToReplace);
                    // A file already checked out by the current user is checked in as it is. A
                    // file checked out by anyone else stops the upload with the resource message.
                    if (oldFile.IsCheckedOut)
                    {
                        if (oldFile.CheckedOutUserId != vltCn.UserID)
                        {
                            throw new Exception(oldFile.EntityName + " " + Resources.TheFileCheckedOutByAnotherUser);
                        }
                    }
                    else
                    {
                        Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration iterForCheckout =
                            new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(vltCn, mFileToReplace);

                        // Checkout is requested through the framework's acquire-files call with
                        // Checkout as both the default and the per-file option.
                        AcquireFilesSettings mAcqSettings = new AcquireFilesSettings(vltCn, true);
                        mAcqSettings.DefaultAcquisitionOption = AcquireFilesSettings.AcquisitionOption.Checkout;
                        mAcqSettings.AddFileToAcquire(iterForCheckout, AcquireFilesSettings.AcquisitionOption.Checkout);
                        AcquireFilesResults mAcqResults = vltCn.FileManager.AcquireFiles(mAcqSettings);

                        // A cancelled acquisition is thrown as "cannot be checked out", so nothing
                        // is checked in.
                        if (mAcqResults.IsCancelled)
                        {
                            throw new Exception(Resources.TheFileCannotBeCheckedOut);
                        }

                        // The first file result's NewFileIteration is the checked-out iteration.
                        // It replaces oldFile so the check-in applies to that iteration.
                        oldFile = mAcqResults.FileResults.FirstOrDefault().NewFileIteration;
                    }

                    sStage = "upload file (checkin)";

                    // Checks in the local source file as the new version, together with the
                    // comment, the Vault name and the file classification passed by the caller.
                    vltCn.FileManager.CheckinFile(oldFile, vaultComment, false, null, null, true, vaultFileName, mFileType, false, new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(sourceFullFileName));
                }

            }
            catch (Exception ex)
            {
                // The failing stage and exception go into sErrMsg. A user cancel ends here too,
                // with its resource text inside the message.
                sErrMsg = AdminMaster.GetExceptionMessage(ex
                   , sStage
                   , System.Reflection.MethodBase.GetCurrentMethod()
                   );
                result = false;
            }


            return result;
        }

        #endregion UploadFileIntoVault


        /// <summary>
        /// Obtains all models in that is dependent on the specified file.
        /// </summary>
        /// <param name="docSvc">The document svc.</param>
        /// <param name="fileId">The file id.</param>
        /// <param name="childRecurse">Will recursively get referenced models.</param>
        /// <param name="modelFiles">The model files.</param>
        public static void GetModelsFileIsDependentOn(DocumentService docSvc, long fileId, bool childRecurse, ref List<File> modelFiles)
        {
            // A null list is created here. Through the ref parameter, the first caller and every
            // recursive call add to this one list.
            if (modelFiles == null)
                modelFiles = new List<File>();

            // Requests dependency children of the file and no parents. childRecurse tells the
            // service whether to follow the children beyond the first level.
            FileAssocArray[] assocFiles = docSvc.GetRevisionFileAssociationsByIds(
                new long[] { fileId }
                , FileAssociationTypeEnum.None
                , false
                , FileAssociationTypeEnum.Dependency
                , childRecurse
                , false
                , false
                , true);

            // A file without dependencies gets no association list, and nothing is added.
            if (assocFiles != null && assocFiles.FirstOrDefault().FileAssocs != null)
            {
                foreach (FileAssoc fileAssoc in assocFiles.FirstOrDefault().FileAssocs)
                {
                    // Only the child's extension decides what happens: .ipt and .iam files are
                    // collected, .ipn files are searched further, and all other types are skipped.
                    // The extension is lowercased first, so ".IPT" also matches.
                    switch (Path.GetExtension(fileAssoc.CldFile.Name).ToLower())
                    {
                        case ".ipt":
                        case ".iam":
                            // Duplicates are detected by MasterId, so two versions of the same
                            // file are stored once, and the first one found is the one kept.
                            if (modelFiles.Select(f => f.MasterId).Contains(fileAssoc.CldFile.MasterId))
                                continue;
                            modelFiles.Add(fileAssoc.CldFile);
                            continue;
                        case ".ipn":
                            // break leaves only the switch, so an .ipn child reaches the recursive
                            // call below. The continue statements in the other cases skip it.
                            break;
                        default:
                            continue;
                    }
                    // When childRecurse is false the service returned one level, so each .ipn
                    // child is searched by calling this method on its id. Example: for a file that
                    // depends on p.ipn, which depends on b.iam, b.iam is collected only through
                    // this call.
                    if (!childRecurse)
                        GetModelsFileIsDependentOn(docSvc, fileAssoc.CldFile.Id, childRecurse, ref modelFiles);
                }
            }
        }

        /// <summary>
        /// Vrátí počet souborů stejného jména, které se nacházejí ve Vaultu.
        /// </summary>
        /// <param name="vltCn">Vaultní Connection</param>
        /// <param name="fileName">název souboru, poldle kterého hledáme</param>
        /// <param name="folderList">List cest kde se daný soubor vuskytuje</param>
        /// <returns>počet sobouborů stejného jména ve Vaultu, don't forget to take off 1 - an actual file (can be renamed to number 0 at least)</returns>
        public static int GetFoldersContainingFile(Connection vltCn, string fileName, out List<string> folderList)
        {
            // The search runs on the property definition that has the system name
            // "ClientFileName".
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition nameProperty = vltCn.PropertyManager.GetPropertyDefinitionBySystemName("ClientFileName");

            folderList = new List<string>();

            // A single condition compares that property with fileName, using the operator
            // IsExactlyOrEquals from Enums.SearchOpers.
            SrchCond[] searchConds = new SrchCond[1];
            searchConds[0] = new SrchCond();
            searchConds[0].PropDefId = nameProperty.Id;
            searchConds[0].PropTyp = PropertySearchType.SingleProperty;
            searchConds[0].SrchOper = (long)Enums.SearchOpers.IsExactlyOrEquals;
            searchConds[0].SrchTxt = fileName;
            // bookmark and status carry the paging state between calls. The service advances the
            // bookmark and reports the total number of hits in status.
            string bookmark = string.Empty;
            SrchStatus status = null;

            List<FileFolder> resultSets = new List<FileFolder>();

            // The search starts at the root folder, and the recurse flag below extends it to every
            // folder.
            long lRootFolderId = vltCn.WebServiceManager.DocumentService.GetFolderRoot().Id;
            long[] folderIds = new long[] { lRootFolderId };

            // The first pass always runs because status is null. Later passes continue until the
            // collected count reaches TotalHits. For example, 250 hits returned in pages of 100
            // take three calls.
            while (status == null || resultSets.Count < status.TotalHits)
            {
                // The two true flags ask for recursion into subfolders and for latest versions
                // only, and null means no sort order.
                FileFolder[] results = vltCn.WebServiceManager.DocumentService.FindFileFoldersBySearchConditions(searchConds, null, folderIds, true, true, ref bookmark, out status);

                if (results != null)
                {
                    resultSets.AddRange(results);

                    for (int i = 0; i < results.Length; i++)
                    {
                        // Each hit adds its folder's FullName, so folderList has one entry per hit
                        // in the order returned, and index 0 is the first hit.
                        folderList.Add(results[i].Folder.FullName);
                    }
                }
            }

            // The result is the number of hits, which equals folderList.Count.
            return resultSets.Count;
        }

        /// <summary>
        /// Zjistí, zda se v daném Vaultu nachlací soubor v daný složce.
        /// </summary>
        /// <param name="oDocSvc">ADMS 'Document Services' web service reference (AFP)</param>
        /// <param name="sFileName">file name</param>
        /// <param name="sFolderToSearchIn">AFP folder path; if "/Designs/12-10-008/", "/" will be appended</param>
        /// <param name="lFileId">out: file id</param>
        /// <param name="lFileMasterId">out: file master id</param>
        /// <returns>true if the file exists in the folder</returns>
        /// <remarks>The function does not work with "unsaved" files.</remarks>
        public static bool FileExistsInSpecifiedFolder(
            DocumentService oDocSvc,
            string sFileName,
            string sFolderToSearchIn,
            out Int64 lFileId,
            out Int64 lFileMasterId)
        {
            // A trailing slash is added if missing. For example, "/Designs" and "a.ipt" give
            // "/Designs/a.ipt", and "/Designs/" is used unchanged.
            if (!sFolderToSearchIn.EndsWith("/"))
                sFolderToSearchIn += "/";

            // One path is requested and index 0 is read. Both out values are filled from that
            // entry even when the file is not found.
            File[] mFiles = oDocSvc.FindLatestFilesByPaths(new string[] { sFolderToSearchIn + sFileName });

            lFileId = mFiles[0].Id;
            lFileMasterId = mFiles[0].MasterId;

            // An Id of -1 is the not-found result, so the method returns true for any other id.
            return lFileId != -1;
        }

        /// <summary>
        /// Zjistí, zda se v daném Vaultu nachlací soubor v daný složce.
        /// </summary>
        /// <param name="oDocSvc">ADMS 'Document Services' web service reference (AFP)</param>
        /// <param name="sFileName">file name</param>
        /// <param name="sFolderToSearchIn">AFP folder path; if "/Designs/12-10-008/", "/" will be appended</param>
        /// <param name="mFoundFile">out: file</param>
        /// <returns>true if the file exists in the folder</returns>
        public static bool FileExistsInSpecifiedFolder(
            DocumentService oDocSvc,
            string sFileName,
            string sFolderToSearchIn,
            out File mFoundFile)
        {
            // mFoundFile stays null whenever the method returns false.
            mFoundFile = null;

            if (!sFolderToSearchIn.EndsWith("/"))
                sFolderToSearchIn += "/";

            File[] mFiles = oDocSvc.FindLatestFilesByPaths(new string[] { sFolderToSearchIn + sFileName });
            // An Id of -1 in the single result means there is no latest version at that path.
            if (mFiles[0].Id == -1)
            {
                return false;
            }

            mFoundFile = mFiles[0];
            return true;
        }

        /// <summary>
        /// Hledá soubory ve vaultu.
        /// </summary>
        /// <param name="oDocSvc">ADMS 'Document Services' web service reference (AFP)</param>
        /// <param name="searchConds">Použitá výběrová kritéria</param>
        /// <param name="searchSorts">Řazení výsledků</param>
        /// <param name="filesFound">Nalezené soubory</param>
        /// <returns>true, pokud bylo nalezeno nějaké soubory</returns>
        public static bool FilesFoundInVault(
            DocumentService oDocSvc,
            SrchCond[] searchConds,
            SrchSort[] searchSorts,
            out File[] filesFound)
        {
            // bFound and filesFound keep their defaults, false and null, unless at least one file
            // is found.
            bool bFound = false;
            filesFound = null;

            //locate the root folder so we can specify where we want to search
            Folder Root = oDocSvc.GetFolderRoot();
            // Results from all pages are collected in lstFiles before they are turned into an
            // array.
            List<File> lstFiles = new List<File>();
            string bookmark = string.Empty;
            SrchStatus status = null;

            while (status == null || lstFiles.Count < status.TotalHits)
            {
                // Searches from the root folder with recursion into subfolders and latest versions
                // only. The caller's conditions and sort order are passed through unchanged.
                File[] results =
                    oDocSvc.FindFilesBySearchConditions(searchConds, searchSorts, new long[] { Root.Id }
                    , true, true, ref bookmark, out status);

                if (results != null)
                {
                    lstFiles.AddRange(results);
                }
            }

            // With no hits, filesFound stays null rather than becoming an empty array.
            if (lstFiles.Count > 0)
            {
                bFound = true;
                filesFound = lstFiles.ToArray();
            }

            return bFound;
        }


        /// <summary>
        /// Update Properties on a newer version of file or create a new version.
        /// </summary>
        /// <param name="vltCn">The VaultConnection</param>
        /// <param name="file">The file</param>
        /// <param name="propDefId_PropVal">The Vault Properties.</param>
        /// <param name="checkinComment">The checkin comment.</param>
        public static File UpdateProperties(Connection vltCn, File file, Dictionary<long, Object> propDefId_PropVal, string checkinComment = null)
        {
            // recentFile starts as the input and is returned unchanged when there is nothing to
            // write. Otherwise it is replaced first by the checked-out File and then by the
            // checked-in File.
            File recentFile = file;

            string sStage = "init";

            try
            {

                // A null, empty or whitespace-only comment is replaced by the
                // Resources.UpdateProperties text.
                if (string.IsNullOrWhiteSpace(checkinComment))
                {
                    checkinComment = Resources.UpdateProperties;
                }

                // Update embedded File Properties (iFile (.ide), Inventor (.ipt/.iam) and AutoCad (.dwg) documents only)
                sStage = "GetFileContentProvider";

                // Only build propWriteRequests if we are doing embedded properties. Check to see if file supports embedded properties by getting the source
                string ext = (System.IO.Path.GetExtension(file.Name).ToLower());
                // The provider is the first content source whose WriteSources list contains the
                // lowercased extension, for example ".ipt". If there is none, the provider is null
                // and every value is written as a Vault property.
                ContentSourceProvider provider = vltCn.ConfigurationManager.GetContentSourceProviders().FirstOrDefault(p => p.WriteSources.Contains(ext));

                // A null or empty dictionary skips all work: there is no checkout and no check-in,
                // and the input File is returned.
                if ((propDefId_PropVal != null) && (propDefId_PropVal.Count >= 1))
                {
                    List<PropWriteReq> propWriteRequests = new List<PropWriteReq>();

                    List<PropInstParam> vaultProps = new List<PropInstParam>();

                    // Get the service property definition infos by entity class id 'FILE'
                    sStage = "GetPropDefInfos";
                    // The definitions for all keys are fetched in one call. Each key is matched
                    // back to its info by PropDef.Id in the loop.
                    PropDefInfo[] propDefInfos = vltCn.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId("FILE", propDefId_PropVal.Keys.ToArray());
                    foreach (var item in propDefId_PropVal)
                    {
                        sStage = "GetFileOrVaultProp";
                        // propDefInfo is the info whose definition id equals the current key.
                        var propDefInfo = propDefInfos.FirstOrDefault(i => i.PropDef.Id == item.Key);
                        // For the current property, this list collects the chosen provider's
                        // mappings whose direction is FileToVault or TwoWay, with at most one
                        // entry per moniker.
                        List<CtntSrcPropDef> ctntPropDefsWritable = new List<CtntSrcPropDef>();

                        // Check This file type  supports embedded properties and it is writable
                        if (provider != null)
                        {
                            if (propDefInfo.EntClassCtntSrcPropCfgArray != null)
                            {
                                foreach (EntClassCtntSrcPropCfg classDefn in propDefInfo.EntClassCtntSrcPropCfgArray)
                                {
                                    CtntSrcPropDef[] ctntPropDefs = classDefn.CtntSrcPropDefArray;
                                    for (int i = 0; i < ctntPropDefs.Length; i++)
                                    {
                                        CtntSrcPropDef ctntPropDef = ctntPropDefs[i];
                                        // Only mappings of the provider chosen for this extension
                                        // are considered. Mappings to other content sources are
                                        // ignored.
                                        if (ctntPropDef.CtntSrcId == provider.Id)
                                        {
                                            // This test reads the direction stored on each
                                            // mapping. The second scan below reads
                                            // MapDirectionArray by index instead.
                                            if (ctntPropDef.MapDirection == AllowedMappingDirection.FileToVault || ctntPropDef.MapDirection == AllowedMappingDirection.TwoWay)
                                            {
                                                if (!ctntPropDefsWritable.Any(d => d.Moniker == ctntPropDef.Moniker))
                                                {
                                                    // Only want a single instance of a property definition
                                                    ctntPropDefsWritable.Add(ctntPropDef);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A property with at least one such mapping is written into the file. A
                        // property without one goes only to the Vault property list in the else
                        // branch.
                        if (ctntPropDefsWritable.Any())
                        {
                            sStage = "AddToFileProp";

                            // The moniker check covers all properties. If two keys map to the same
                            // moniker, the key that comes first in the dictionary's enumeration
                            // supplies the value written.
                            foreach (CtntSrcPropDef filePropDefinition in ctntPropDefsWritable)
                            {
                                // Only want a single instance of a property definition
                                if (!propWriteRequests.Any(p => p.Moniker == filePropDefinition.Moniker))
                                {
                                    // Add the standard file property to the property write requests
                                    PropWriteReq propWriteRequest = new PropWriteReq()
                                    {
                                        CanCreate = filePropDefinition.CanCreateNew,
                                        Moniker = filePropDefinition.Moniker,
                                        Val = item.Value
                                    };
                                    propWriteRequests.Add(propWriteRequest);
                                }
                            }

                            // Properties with a MapDirection only writable from vault to file will never be written with property write requests, so 
                            // must check if it will not be written before deciding whether to add it to vault properties.
                            bool mapDirVaulToFileWritable = false;
                            // The same provider's mappings are scanned again, this time through
                            // each class configuration's MapDirectionArray at the same index. A
                            // None entry at any index sets the flag.
                            if (propDefInfo.EntClassCtntSrcPropCfgArray != null)
                            {
                                foreach (EntClassCtntSrcPropCfg classDefn in propDefInfo.EntClassCtntSrcPropCfgArray)
                                {
                                    CtntSrcPropDef[] ctntPropDefs = classDefn.CtntSrcPropDefArray;
                                    for (int i = 0; i < ctntPropDefs.Length; i++)
                                    {
                                        CtntSrcPropDef ctntPropDef = ctntPropDefs[i];
                                        if (ctntPropDef.CtntSrcId == provider.Id)
                                        {
                                            if (classDefn.MapDirectionArray[i] == AllowedMappingDirection.None)
                                            {
                                                mapDirVaulToFileWritable = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // If no None entry was found, the value is also queued as a Vault
                            // property, so it is written twice. A None entry means the value is
                            // written into the file only.
                            if (!mapDirVaulToFileWritable)
                            {
                                sStage = "AddToVaultPropForOnlyMapDirVaulToFile";
                                // Add the file to vault property to the propWriteRequests
                                PropInstParam vaultProp = new PropInstParam()
                                {
                                    PropDefId = item.Key,
                                    Val = item.Value
                                };
                                vaultProps.Add(vaultProp);
                            }
                        }
                        else
                        {
                            // This covers properties with no writable mapping for the provider,
                            // and every property when there is no provider. Each such value is
                            // written only as a Vault property.
                            sStage = "AddToVaultProp";

                            // Add the file to vault property to the propWriteRequests
                            PropInstParam vaultProp = new PropInstParam()
                            {
                                PropDefId = item.Key,
                                Val = item.Value
                            };
                            vaultProps.Add(vaultProp);
                        }
                    }

                    // The file is checked out only when at least one write has been queued.
                    if (propWriteRequests.Count != 0 ||
                        vaultProps.Count != 0)
                    {
                        // Get the file references
                        sStage = "GetFileRefs";
                        // The file's current references are read so that the same list can be
                        // handed to CheckinUploadedFile below.
                        List<FileAssocParam> fileAssocs = new List<FileAssocParam>();
                        var assocs =
                            vltCn.WebServiceManager.DocumentService.GetFileAssociationLitesByIds(
                                 new long[] { file.Id },
                                 FileAssocAlg.LatestTip,
                                 FileAssociationTypeEnum.None,
                                 false,
                                 FileAssociationTypeEnum.All,
                                 false,
                                 true,
                                 false,
                                 true);
                        // If there are no associations, the list stays empty and the check-in gets
                        // an empty array.
                        if (assocs != null && assocs.Length != 0)
                        {
                            sStage = "GatherFileRefs";
                            foreach (var assoc in assocs)
                            {
                                // Each lite association is copied field by field into the
                                // parameter type that the check-in call accepts.
                                FileAssocParam fParam = new FileAssocParam()
                                {
                                    CldFileId = assoc.CldFileId,
                                    ExpectedVaultPath = assoc.ExpectedVaultPath,
                                    RefId = assoc.RefId,
                                    Source = assoc.Source,
                                    Typ = assoc.Typ
                                };
                                fileAssocs.Add(fParam);
                            }
                        }

                        // Checkout file
                        sStage = "CheckoutFile";
                        // CheckoutFile returns the checked-out File, which becomes recentFile, and
                        // also returns a download ticket in fileBytes. That ticket is the input
                        // for the embedded write. The local path passed here is only the file
                        // name.
                        recentFile = vltCn.WebServiceManager.DocumentService.CheckoutFile(recentFile.Id, CheckoutFileOptions.None, System.Environment.MachineName, recentFile.Name, Resources.CheckoutForPropertyUpdate, out var fileBytes);

                        // newFileBytes stays null when only Vault properties change, and the
                        // check-in then receives null for the uploaded contents.
                        ByteArray newFileBytes = null;

                        // Process any embedded file properties
                        if (propWriteRequests.Any())
                        {
                            // Embedded writes use only the checkout ticket and do not need the
                            // file on local disk.
                            sStage = "WriteFileProps";

                            // Write the property to the file  and add to a new byte
                            newFileBytes = new ByteArray();
                            var objWriteRequests = new PropWriteRequests { Requests = propWriteRequests.ToArray() };
                            // CopyFile receives the checkout ticket, the file's extension and the
                            // write requests. Its result becomes the ticket passed to
                            // CheckinUploadedFile.
                            newFileBytes.Bytes = vltCn.WebServiceManager.FilestoreService.CopyFile(fileBytes.Bytes, System.IO.Path.GetExtension(file.Name), true, objWriteRequests, out _);
                        }


                        // Process any Non-embedded file properties
                        if (vaultProps.Any())
                        {
                            sStage = "WriteVaultProps";

                            // write the non embedded properties
                            PropInstParamArray props = new PropInstParamArray();
                            // UpdateFileProperties takes one PropInstParamArray per master id.
                            // Here there is a single id and a single array, so every queued value
                            // goes onto this file.
                            props.Items = vaultProps.ToArray();
                            PropInstParamArray[] propInstParamArray = new PropInstParamArray[1];
                            propInstParamArray[0] = props;
                            vltCn.WebServiceManager.DocumentService.UpdateFileProperties(
                                                                        new long[] { recentFile.MasterId },
                                                                        propInstParamArray);

                        }


                        //note the CheckinUploadedFile doesn't accept comments "\n\n\8 and is cut to 128 chars 
                        sStage = "CheckinFile";
                        // The check-in uses the master id, DateTime.Now as the time, the gathered
                        // references and no BOM, and it keeps the current name, file class and
                        // hidden flag. The File it returns is the method's result.
                        recentFile = vltCn.WebServiceManager.DocumentService.CheckinUploadedFile(recentFile.MasterId, checkinComment, false, DateTime.Now, fileAssocs.ToArray(), null, true, recentFile.Name, recentFile.FileClass, recentFile.Hidden, newFileBytes);
                    }
                }


            }
            catch (Exception ex)
            {
                // Undo Checkout file when error happens
                try { vltCn.WebServiceManager.DocumentService.UndoCheckoutFile(file.MasterId, out _); } catch { }
                // The undo runs for every failure, whether it happened before or after the
                // checkout step. Errors from the undo are swallowed, so the exception rethrown is
                // the original one, wrapped with the stage.
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                    , sStage
                    , System.Reflection.MethodBase.GetCurrentMethod()
                    ));
            }

            // On success this is the checked-in File when something was written, or the input File
            // when nothing was.
            return recentFile;
        }

        /// <summary>
        /// Follows the same flow as UpdateProperties and also edits the file's BOM, which is passed
        /// to both the embedded write and the check-in. updateByMonikerOnly chooses how a key finds
        /// its component properties: by the monikers of its writable mappings, or by a PropDefId
        /// equal to the key. A blank comment is kept as given; only an omitted argument gets the
        /// default text.
        /// </summary>
        public static File UpdatePropertiesAndBOM(Connection vltCn, File file, Dictionary<long, Object> propDefId_PropVal, string checkinComment = "Update properties", bool updateByMonikerOnly = false)
        {
            // recentFile is handled as in UpdateProperties: it is the input when nothing is
            // written, otherwise the checked-out and then the checked-in File.
            File recentFile = file;

            string sStage = "init";

            try
            {
                // Update embedded File Properties (iFile (.ide), Inventor (.ipt/.iam) and AutoCad (.dwg) documents only)
                sStage = "GetFileContentProvider";

                // Only build propWriteRequests if we are doing embedded properties. Check to see if file supports embedded properties by getting the source
                string ext = (System.IO.Path.GetExtension(file.Name).ToLower());
                ContentSourceProvider provider = vltCn.ConfigurationManager.GetContentSourceProviders().FirstOrDefault(p => p.WriteSources.Contains(ext));

                // A null or empty dictionary returns the input without any checkout or BOM read.
                if ((propDefId_PropVal != null) && (propDefId_PropVal.Count >= 1))
                {
                    List<PropWriteReq> propWriteRequests = new List<PropWriteReq>();
                    List<PropInstParam> vaultProps = new List<PropInstParam>();
                    // componentProps maps each key to its writable mappings. Only moniker mode
                    // reads it, so in that mode keys without a writable mapping never change the
                    // BOM.
                    var componentProps = new Dictionary<long, List<CtntSrcPropDef>>();

                    // Get the service property definition infos by entity class id 'FILE'
                    //
                    sStage = "GetPropDefInfos";
                    // The definitions for all keys are fetched in one call, as in
                    // UpdateProperties.
                    PropDefInfo[] propDefInfos = vltCn.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId("FILE", propDefId_PropVal.Keys.ToArray());
                    foreach (var item in propDefId_PropVal)
                    {
                        sStage = "GetFileOrVaultProp";
                        var propDefInfo = propDefInfos.FirstOrDefault(i => i.PropDef.Id == item.Key);
                        List<CtntSrcPropDef> ctntPropDefsWritable = new List<CtntSrcPropDef>();
                        // The flag is reset for each property. Here it is set in the same pass
                        // that collects the writable mappings.
                        bool mapDirVaulToFileWritable = false;

                        // Check This file type  supports embedded properties and it is writable
                        //
                        if (provider != null)
                        {
                            if (propDefInfo.EntClassCtntSrcPropCfgArray != null)
                            {
                                foreach (EntClassCtntSrcPropCfg classDefn in propDefInfo.EntClassCtntSrcPropCfgArray)
                                {
                                    CtntSrcPropDef[] ctntPropDefs = classDefn.CtntSrcPropDefArray;
                                    for (int i = 0; i < ctntPropDefs.Length; i++)
                                    {
                                        CtntSrcPropDef ctntPropDef = ctntPropDefs[i];
                                        if (ctntPropDef.CtntSrcId == provider.Id)
                                        {
                                            // Any mapping of the provider whose MapDirectionArray
                                            // entry is None sets the flag. This is checked before
                                            // the writable test, so the flag can be set whether or
                                            // not that mapping is added to the list.
                                            if (classDefn.MapDirectionArray[i] == AllowedMappingDirection.None)
                                            {
                                                // Mark that if no Vault to file exists the write to Vault property needs to be added separately
                                                //
                                                mapDirVaulToFileWritable = true;
                                            }

                                            // Only FileToVault and TwoWay mappings count as
                                            // writable, at most one per moniker.
                                            if (ctntPropDef.MapDirection == AllowedMappingDirection.FileToVault || ctntPropDef.MapDirection == AllowedMappingDirection.TwoWay)
                                            {
                                                if (!ctntPropDefsWritable.Any(d => d.Moniker == ctntPropDef.Moniker))
                                                {
                                                    // Only want a single instance of a property definition
                                                    //
                                                    ctntPropDefsWritable.Add(ctntPropDef);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Property
                        //
                        if (ctntPropDefsWritable.Any())
                        {
                            // Keys come from a dictionary, so each key is added to componentProps
                            // at most once.
                            componentProps.Add(item.Key, ctntPropDefsWritable);
                            sStage = "AddToFileProp";

                            foreach (CtntSrcPropDef filePropDefinition in ctntPropDefsWritable.ToArray())
                            {
                                // Only want a single instance of a property definition
                                if (!propWriteRequests.Any(p => p.Moniker == filePropDefinition.Moniker))
                                {
                                    // Add the standard file property to the property write requests
                                    PropWriteReq propWriteRequest = new PropWriteReq()
                                    {
                                        CanCreate = filePropDefinition.CanCreateNew,
                                        Moniker = filePropDefinition.Moniker,
                                        Val = item.Value
                                    };
                                    propWriteRequests.Add(propWriteRequest);
                                }
                            }

                            // Without a None entry the value is also written as a Vault property,
                            // which matches the rule in UpdateProperties.
                            if (!mapDirVaulToFileWritable)
                            {
                                sStage = "AddToVaultPropForOnlyMapDirVaulToFile";
                                // Add the file to vault property to the propWriteRequests
                                PropInstParam vaultProp = new PropInstParam()
                                {
                                    PropDefId = item.Key,
                                    Val = item.Value
                                };
                                vaultProps.Add(vaultProp);
                            }
                        }
                        else
                        {
                            // Properties without a writable mapping, or every property when there
                            // is no provider, go only to the Vault property list.
                            sStage = "AddToVaultProp";

                            // Add the file to vault property to the propWriteRequests
                            PropInstParam vaultProp = new PropInstParam()
                            {
                                PropDefId = item.Key,
                                Val = item.Value
                            };
                            vaultProps.Add(vaultProp);
                        }
                    }

                    // The checkout, BOM edit and check-in happen only when at least one write is
                    // queued.
                    if (propWriteRequests.Count != 0 ||
                        vaultProps.Count != 0)
                    {

                        // Get the file references
                        //
                        sStage = "GetFileRefs";
                        List<FileAssocParam> fileAssocs = new List<FileAssocParam>();
                        // The references are collected in the same way as in UpdateProperties and
                        // are passed back at check-in.
                        var assocs =
                            vltCn.WebServiceManager.DocumentService.GetFileAssociationLitesByIds(
                                 new long[] { file.Id },
                                 FileAssocAlg.LatestTip,
                                 FileAssociationTypeEnum.None,
                                 false,
                                 FileAssociationTypeEnum.All,
                                 false,
                                 true,//get latest including references that are not matched
                                 false,
                                 true);
                        if (assocs != null && assocs.Length != 0)
                        {
                            sStage = "GatherFileRefs";
                            foreach (var assoc in assocs)
                            {
                                FileAssocParam fParam = new FileAssocParam()
                                {
                                    CldFileId = assoc.CldFileId,
                                    ExpectedVaultPath = assoc.ExpectedVaultPath,
                                    RefId = assoc.RefId,
                                    Source = assoc.Source,
                                    Typ = assoc.Typ
                                };
                                fileAssocs.Add(fParam);
                            }
                        }

                        // Checkout file
                        //
                        sStage = "CheckoutFile";
                        // The checkout returns the checked-out File and the ticket used for the
                        // embedded write.
                        recentFile = vltCn.WebServiceManager.DocumentService.CheckoutFile(recentFile.Id, CheckoutFileOptions.None, System.Environment.MachineName, recentFile.Name, Resources.CheckoutForPropertyUpdate, out var fileBytes);

                        ByteArray newFileBytes = null;
                        // bom stays null if GetBOMByFileId returns null. A null BOM then goes into
                        // the write requests and the check-in unchanged.
                        BOM bom = null;

                        // Process any embedded file properties or any custom BOM updates
                        if (propWriteRequests.Any() || vaultProps.Any())
                        {
                            // Get component props
                            sStage = "GetComponentProperties";
                            // Component properties are read for the input file's id. Both reads
                            // happen after the checkout.
                            var compProperties = vltCn.WebServiceManager.DocumentService.GetComponentProperties(file.Id, null);

                            sStage = "GetBOMByFileId";
                            // The BOM is read for the checked-out file's id, and its arrays are
                            // edited in place by UpdateBOMBlob.
                            bom = vltCn.WebServiceManager.DocumentService.GetBOMByFileId(recentFile.Id);
                            if (bom != null)
                            {
                                sStage = "UpdateBOMValue";
                                // Every key in the dictionary is tried against the BOM, including
                                // keys that were queued only as Vault properties.
                                foreach (var key in propDefId_PropVal.Keys)
                                {
                                    // In moniker mode, only keys with writable embedded mappings
                                    // can match, through their mapping monikers.
                                    if (updateByMonikerOnly)
                                    {
                                        if (componentProps.TryGetValue(key, out var properties))
                                        {
                                            foreach (var sourcePropDef in properties)
                                            {
                                                // Every component property whose moniker equals one
                                                // of the key's writable mapping monikers updates the
                                                // BOM, so one key can change several BOM entries.
                                                foreach (var compProperty in compProperties.Where(w => w.Moniker == sourcePropDef.Moniker))
                                                {
                                                    UpdateBOMBlob(propDefId_PropVal, ref sStage, ref bom, key, compProperty);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In PropDefId mode, a component property matches when its
                                        // PropDefId equals the key, whether or not the key has a
                                        // writable mapping.
                                        foreach (var compProperty in compProperties.Where(w => w.PropDefId == key))
                                        {
                                            UpdateBOMBlob(propDefId_PropVal, ref sStage, ref bom, key, compProperty);
                                        }
                                    }
                                }
                            }
                        }

                        // Process any embedded file properties
                        if (propWriteRequests.Any())
                        {
                            // The embedded write happens after the BOM edit, so it uses the edited
                            // BOM.
                            sStage = "WriteFileProps";

                            // Write the property to the file  and add to a new byte
                            newFileBytes = new ByteArray();
                            // The edited BOM is sent to CopyFile together with the property write
                            // requests.
                            var objWriteRequests = new PropWriteRequests { Bom = bom, Requests = propWriteRequests.ToArray() };
                            newFileBytes.Bytes = vltCn.WebServiceManager.FilestoreService.CopyFile(fileBytes.Bytes, System.IO.Path.GetExtension(file.Name), true, objWriteRequests, out _);
                        }


                        // Process any Non-embedded file properties
                        if (vaultProps.Any())
                        {
                            sStage = "WriteVaultProps";

                            // write the non embedded properties
                            PropInstParamArray props = new PropInstParamArray();
                            props.Items = vaultProps.ToArray();
                            PropInstParamArray[] propInstParamArray = new PropInstParamArray[1];
                            propInstParamArray[0] = props;
                            // The Vault-side values are written to the checked-out master id
                            // before the check-in.
                            vltCn.WebServiceManager.DocumentService.UpdateFileProperties(
                                                                        new long[] { recentFile.MasterId },
                                                                        propInstParamArray);

                        }


                        //note the CheckinUploadedFile doesn't accept comments "\n\n\8 and is cut to 128 chars 
                        sStage = "CheckinFile";
                        // Unlike UpdateProperties, this check-in passes the edited BOM as well as
                        // the references and the new contents ticket.
                        recentFile = vltCn.WebServiceManager.DocumentService.CheckinUploadedFile(recentFile.MasterId, checkinComment, false, DateTime.Now, fileAssocs.ToArray(), bom, true, recentFile.Name, recentFile.FileClass, recentFile.Hidden, newFileBytes);
                    }
                }


            }
            catch (Exception ex)
            {
                // Undo Checkout file when error happens
                try { vltCn.WebServiceManager.DocumentService.UndoCheckoutFile(file.MasterId, out _); } catch { }
                // Every failure triggers an undo attempt whose own errors are ignored, and the
                // original error is rethrown wrapped with the stage. That includes failures raised
                // inside UpdateBOMBlob, which has no catch of its own.
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                    , sStage
                    , System.Reflection.MethodBase.GetCurrentMethod()
                    ));
            }

            return recentFile;
        }

        /// <summary>
        /// Writes the value of one key into the BOM's value entries for CompId 0, locating BOM
        /// properties by the component property's moniker. If no BOM property has that moniker, a
        /// Text property and its value entry are appended. Otherwise the existing entries are
        /// overwritten, or one entry is added if none exists. stage is passed by ref, so the
        /// caller's catch reports the last step reached here.
        /// </summary>
        private static void UpdateBOMBlob(Dictionary<long, object> propDefId_PropVal, ref string stage, ref BOM bom, long key, CompProp compProperty)
        {
            // Where is evaluated lazily, so Count, foreach and Last each scan the current
            // PropArray again.
            var bomPropDefs = bom.PropArray.Where(w => w.Moniker.Equals(compProperty.Moniker));
            if (bomPropDefs != null)
            {
                // No BOM property with this moniker exists yet, so one is created together with
                // its value entry.
                if (bomPropDefs.Count() == 0)
                {
                    // This component prop id does not exist in the BOM, add it
                    stage = "UpdatePropArray";

                    // The new id is one above the current maximum. For example, property ids 1 to
                    // 7 give 8. Max throws on an empty PropArray, and that exception reaches the
                    // caller's catch.
                    var lastBOMProp = bom.PropArray.Max(m => m.Id);
                    BOMProp bomProp = new BOMProp();
                    // The chained assignment also stores the new id in lastBOMProp, so the value
                    // entry below points to the new property through PropId.
                    bomProp.Id = lastBOMProp = lastBOMProp + 1;
                    bomProp.Moniker = compProperty.Moniker;
                    bomProp.Name = compProperty.DispName;
                    bomProp.DispName = compProperty.DispName;
                    // New BOM properties are always typed Text, which fits the string values
                    // written for them.
                    bomProp.Typ = PropertyTypeEnum.Text;

                    // Add BOM Prop to array
                    var props = bom.PropArray.ToList();
                    // Arrays cannot grow, so the property is added to a list copy and the copy
                    // replaces PropArray.
                    props.Add(bomProp);
                    bom.PropArray = props.ToArray();

                    // Add BOM Comp Attr to array
                    stage = "UpdateBOMCompAttr";

                    // The new value entry's id is one above the largest existing entry id. For
                    // example, entries up to 12 give 13.
                    var lastBOMCompAttr = bom.CompAttrArray.Max(m => m.Id);
                    BOMCompAttr comptAttr = new BOMCompAttr();
                    comptAttr.Id = lastBOMCompAttr = lastBOMCompAttr + 1;
                    // CompId 0 is the component that receives the value in every branch of this
                    // method.
                    comptAttr.CompId = 0;
                    comptAttr.PropId = lastBOMProp;
                    // A null value is stored as an empty string. Any other value is stored with
                    // ToString, so a double 12.5 becomes "12.5" in the current culture's format.
                    comptAttr.Val = propDefId_PropVal[key] == null ? string.Empty : propDefId_PropVal[key].ToString();

                    var comptAttrs = bom.CompAttrArray.ToList();
                    comptAttrs.Add(comptAttr);
                    bom.CompAttrArray = comptAttrs.ToArray();
                }
                else
                {
                    // nothingMatched stays true only if no existing entry with CompId 0 points at
                    // any of the matching BOM properties.
                    bool nothingMatched = true;
                    // should be only 0 or 1 matches, but one Fusion issue is: Displayed BOM includes multiple "Source" attr for the same root prop id 
                    foreach (var bomProp in bomPropDefs)
                    {
                        // Every value entry is checked against every matching BOM property, so
                        // there can be more than one match.
                        for (int i = 0; i < bom.CompAttrArray.Length; ++i)
                        {
                            // Every matching entry is overwritten, so BOM properties that share a
                            // moniker all receive the value.
                            if (bom.CompAttrArray[i].CompId == 0 && bom.CompAttrArray[i].PropId == bomProp.Id)
                            {
                                // existing value
                                bom.CompAttrArray[i].Val = propDefId_PropVal[key] == null ? string.Empty : propDefId_PropVal[key].ToString();
                                nothingMatched = false;
                            }
                        }
                    }

                    // When matching properties exist but none has a value for CompId 0, one new
                    // entry is added, and it is linked to the last matching property.
                    if (nothingMatched)
                    {
                        // Add BOM Comp Attr to array
                        var last = bomPropDefs.Last();
                        stage = "UpdateBOMCompAttr";

                        // The new id is one above the largest existing entry id, as in the branch
                        // above.
                        var lastBOMCompAttr = bom.CompAttrArray.Max(m => m.Id);
                        BOMCompAttr comptAttr = new BOMCompAttr();
                        comptAttr.Id = lastBOMCompAttr = lastBOMCompAttr + 1;
                        comptAttr.CompId = 0;
                        // The entry points at the last BOM property that has the moniker, as the
                        // order of PropArray gives it.
                        comptAttr.PropId = last.Id;
                        comptAttr.Val = propDefId_PropVal[key] == null ? string.Empty : propDefId_PropVal[key].ToString();

                        List<BOMCompAttr> comptAttrs = bom.CompAttrArray.ToList();
                        comptAttrs.Add(comptAttr);
                        bom.CompAttrArray = comptAttrs.ToArray();
                    }
                }
            }
       }

        /// <summary>
        /// Returns true if  property can be read according to the map direction.
        /// </summary>
        /// <param name="propDefInfo">The property definition.</param>
        /// <param name="provider">The provider.</param>
        /// <returns>Returns true if  property can be read according to the map direction.</returns>
        private static bool IsPossibleReadPropByMapDirection(PropDefInfo propDefInfo, ContentSourceProvider provider)
        {
            // The try only wraps any exception with this method's details, without a stage.
            try
            {
                // The result starts true, so a null definition or one without class configurations
                // counts as readable.
                bool result = true;
                if (propDefInfo != null && propDefInfo.EntClassCtntSrcPropCfgArray != null && propDefInfo.EntClassCtntSrcPropCfgArray.Count() > 0)
                {
                    foreach (EntClassCtntSrcPropCfg classDefn in propDefInfo.EntClassCtntSrcPropCfgArray)
                    {
                        if (classDefn.CtntSrcPropDefArray != null && classDefn.CtntSrcPropDefArray.Length > 0)
                        {
                            for (int i = 0, n = classDefn.CtntSrcPropDefArray.Length; i < n; i++)
                            {
                                // Any mapping of the given provider whose direction at that index
                                // is None makes the result false, regardless of the other
                                // mappings.
                                if (classDefn.CtntSrcPropDefArray[i].CtntSrcId.Equals(provider.Id) && classDefn.MapDirectionArray[i] == AllowedMappingDirection.None)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Errors, such as a failure to read the provider's id, are rethrown wrapped, with
                // no stage.
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                   , null
                   , System.Reflection.MethodBase.GetCurrentMethod()
                   ));
            }
        }

        /// <summary>
        /// Update Properties on a newer version of file or create a new version.
        /// </summary>
        /// <param name="vltCn">The VaultConnection</param>
        /// <param name="file">The file</param>
        /// <param name="propDefId_PropVal">The Vault Properties.</param>
        /// <param name="checkinComment">The checkin comment.</param>
        [Obsolete("Použít \"UpdateProperties\",", true)]
        public static File UpdateProperties2(Connection vltCn, File file, Dictionary<long, Object> propDefId_PropVal, string checkinComment = "Update properties")
        {
            // The Obsolete attribute has its error flag set, so any call to this method is a
            // compile error. The body follows UpdateProperties, except that a property with a
            // writable embedded mapping is written only into the file and never also as a Vault
            // property, and the checkout comment is fixed text.
            File recentFile = file;
        
            string sStage = "init";

            try
            {
                // Update embedded File Properties (iFile (.ide), Inventor (.ipt/.iam) and AutoCad (.dwg) documents only)
                sStage = "GetFileContentProvider";

                // Only build propWriteRequests if we are doing embedded properties. Check to see if file supports embedded properties by getting the source
                string ext = (System.IO.Path.GetExtension(file.Name).ToLower());
                // The provider is chosen by the lowercased extension, in the same way as in
                // UpdateProperties.
                ContentSourceProvider provider = vltCn.ConfigurationManager.GetContentSourceProviders().FirstOrDefault(p => p.WriteSources.Contains(ext));

                if ((propDefId_PropVal != null) && (propDefId_PropVal.Count >= 1))
                {
                    List<PropWriteReq> propWriteRequests = new List<PropWriteReq>();

                    List<PropInstParam> vaultProps = new List<PropInstParam>();

                    // Get the service property definition infos by entity class id 'FILE'
                    sStage = "GetPropDefInfos";
                    PropDefInfo[] propDefInfos = vltCn.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId("FILE", propDefId_PropVal.Keys.ToArray());
                    foreach (var item in propDefId_PropVal)
                    {
                        sStage = "GetFileOrVaultProp";
                        // Each key is matched to its definition info by PropDef.Id.
                        var propDefInfo = propDefInfos.FirstOrDefault(i => i.PropDef.Id == item.Key);
                        List<CtntSrcPropDef> ctntPropDefsWritable = new List<CtntSrcPropDef>();

                        // Check This file type  supports embedded properties and it is writable
                        if (provider != null)
                        {
                            if (propDefInfo.EntClassCtntSrcPropCfgArray != null)
                            {
                                foreach (EntClassCtntSrcPropCfg classDefn in propDefInfo.EntClassCtntSrcPropCfgArray)
                                {
                                    CtntSrcPropDef[] ctntPropDefs = classDefn.CtntSrcPropDefArray;
                                    for (int i = 0; i < ctntPropDefs.Length; i++)
                                    {
                                        CtntSrcPropDef ctntPropDef = ctntPropDefs[i];
                                        // Only mappings of the chosen provider with the
                                        // FileToVault or TwoWay direction are collected, at most
                                        // one per moniker.
                                        if (ctntPropDef.CtntSrcId == provider.Id)
                                        {
                                            if (ctntPropDef.MapDirection == AllowedMappingDirection.FileToVault || ctntPropDef.MapDirection == AllowedMappingDirection.TwoWay)
                                            {
                                                if (!ctntPropDefsWritable.Any(d => d.Moniker == ctntPropDef.Moniker))
                                                {
                                                    // Only want a single instance of a property definition
                                                    ctntPropDefsWritable.Add(ctntPropDef);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }

                        // A writable mapping sends the value only into the file. Unlike the
                        // current UpdateProperties, there is no None check that would also queue
                        // it as a Vault property.
                        if (ctntPropDefsWritable.Any())
                        {
                            sStage = "AddToFileProp";

                            // The first key that claims a moniker supplies the written value, as
                            // in UpdateProperties.
                            foreach (CtntSrcPropDef filePropDefinition in ctntPropDefsWritable)
                            {
                                // Only want a single instance of a property definition
                                if (!propWriteRequests.Any(p => p.Moniker == filePropDefinition.Moniker))
                                {
                                    // Add the standard file property to the property write requests
                                    PropWriteReq propWriteRequest = new PropWriteReq()
                                    {
                                        CanCreate = filePropDefinition.CanCreateNew,
                                        Moniker = filePropDefinition.Moniker,
                                        Val = item.Value
                                    };
                                    propWriteRequests.Add(propWriteRequest);
                                }
                            }
                        }
                        else
                        {
                            // Values without a writable mapping, or all values when there is no
                            // provider, become Vault properties.
                            sStage = "AddToVaultProp";

                            // Add the file to vault property to the propWriteRequests
                            PropInstParam vaultProp = new PropInstParam()
                            {
                                PropDefId = item.Key,
                                Val = item.Value
                            };
                            vaultProps.Add(vaultProp);
                        }
                    }

                    // Nothing is checked out when both lists are empty.
                    if (propWriteRequests.Count != 0 ||
                        vaultProps.Count != 0)
                    {

                        // Get the file references
                        sStage = "GetFileRefs";
                        List<FileAssocParam> fileAssocs = new List<FileAssocParam>();
                        // The references are read so they can be passed back unchanged at
                        // check-in.
                        var assocs =
                            vltCn.WebServiceManager.DocumentService.GetFileAssociationLitesByIds(
                                 new long[] { file.Id },
                                 FileAssocAlg.LatestTip,
                                 FileAssociationTypeEnum.None,
                                 false,
                                 FileAssociationTypeEnum.All,
                                 false,
                                 true,
                                 false,
                                 true);
                        if (assocs != null && assocs.Length != 0)
                        {
                            sStage = "GatherFileRefs";
                            foreach (var assoc in assocs)
                            {
                                FileAssocParam fParam = new FileAssocParam()
                                {
                                    CldFileId = assoc.CldFileId,
                                    ExpectedVaultPath = assoc.ExpectedVaultPath,
                                    RefId = assoc.RefId,
                                    Source = assoc.Source,
                                    Typ = assoc.Typ
                                };
                                fileAssocs.Add(fParam);
                            }
                        }

                       
                        // Checkout file
                        sStage = "CheckoutFile";
                        // The checkout comment here is a fixed string, not the Resources text used
                        // by the other updaters.
                        recentFile = vltCn.WebServiceManager.DocumentService.CheckoutFile(recentFile.Id, CheckoutFileOptions.None, System.Environment.MachineName, recentFile.Name, "Checkout for property update", out var fileBytes);

                        // newFileBytes stays null when only Vault properties change.
                        ByteArray newFileBytes = null;

                        // Process any embedded file properties
                        if (propWriteRequests.Any())
                        {
                            sStage = "WriteFileProps";

                            // Write the property to the file  and add to a new byte
                            newFileBytes = new ByteArray();
                            // Bom is set to null explicitly, so no BOM is sent with the write
                            // requests.
                            var objWriteRequests = new PropWriteRequests { Bom = null, Requests = propWriteRequests.ToArray() };
                            // CopyFile's result becomes the ticket passed to the check-in.
                            newFileBytes.Bytes = vltCn.WebServiceManager.FilestoreService.CopyFile(fileBytes.Bytes, System.IO.Path.GetExtension(file.Name), true, objWriteRequests, out _);
                        }


                        // Process any Non-embedded file properties
                        if (vaultProps.Any())
                        {
                            sStage = "WriteVaultProps";

                            // write the non embedded properties
                            PropInstParamArray props = new PropInstParamArray();
                            props.Items = vaultProps.ToArray();
                            PropInstParamArray[] propInstParamArray = new PropInstParamArray[1];
                            propInstParamArray[0] = props;
                            // Vault-side values go onto the checked-out master id before the
                            // check-in.
                            vltCn.WebServiceManager.DocumentService.UpdateFileProperties(
                                                                        new long[] { recentFile.MasterId },
                                                                        propInstParamArray);

                        }


                        //note the CheckinUploadedFile doesn't accept comments "\n\n\8 and is cut to 128 chars 
                        sStage = "CheckinFile";
                        // The check-in passes no BOM and keeps the current name, file class and
                        // hidden flag. The File it returns is the result.
                        recentFile = vltCn.WebServiceManager.DocumentService.CheckinUploadedFile(recentFile.MasterId, checkinComment, false, DateTime.Now, fileAssocs.ToArray(), null, true, recentFile.Name, recentFile.FileClass, recentFile.Hidden, newFileBytes);
                    }
                }


            }
            catch (Exception ex)
            {
                // Undo Checkout file when error happens
                try { vltCn.WebServiceManager.DocumentService.UndoCheckoutFile(file.MasterId, out _); } catch { }
                // The undo is attempted with its own errors ignored, and the error is then
                // rethrown wrapped with the last stage.
                throw new Exception(AdminMaster.GetExceptionMessage(ex
                    , sStage
                    , System.Reflection.MethodBase.GetCurrentMethod()
                    ));
            }

            // Returns the input File when nothing was written, or the checked-in File otherwise.
            return recentFile;
        }
    }
}
