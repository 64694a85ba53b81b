/*
 * Resolves a Vault folder path to a folder, creating missing levels on the way. Both
 * FolderAvailable overloads first look up the whole path and, if that throws, walk it slash by
 * slash from the root, reusing existing levels and adding missing ones under the last level
 * reached. The Connection overload also checks each new name and picks library status.
 * FolderExists turns a failed lookup into false.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class FolderMaster
    {
        [Obsolete("preferovat variantu s VltCn - ta ošetřuje i platnost názvu složky")]
        static public long FolderAvailable(DocumentService oDocSvc, string sVaultFolder)
        {
            long lFoldId = 0;
            // The added trailing slash lets the loop below also reach the last segment.
            string sFolder = sVaultFolder.EndsWith("/") ? sVaultFolder : sVaultFolder + "/";

            try
            {
                lFoldId = oDocSvc.GetFolderByPath(sVaultFolder).Id;
                return lFoldId;
            }
            catch { }

            // The walk starts after the first two characters, so the path must begin with a
            // one-character root and a slash; for "$/A/B" the prefixes are "$/A" then "$/A/B", and
            // the names created if missing are "A" and "B".
            int n = 1;
            int n1 = sFolder.IndexOf("/", n + 1);
            lFoldId = oDocSvc.GetFolderRoot().Id;

            while (n1 > 0)
            {
                string tempFolder;
                long tempFolderId;

                try
                {
                    tempFolder = sFolder.Substring(0, n1);
                    tempFolderId = oDocSvc.GetFolderByPath(tempFolder).Id;
                }
                catch
                {
                    // Only a failed lookup creates a level, named by the text between the previous
                    // slash and this one, under the level reached before.
                    tempFolder = sFolder.Substring(n + 1, n1 - n - 1);
                    tempFolderId = oDocSvc.AddFolder(tempFolder, lFoldId, false).Id;
                }
                lFoldId = tempFolderId;
                n = n1;
                n1 = sFolder.IndexOf("/", n + 1);
            }
            return lFoldId;
        }

        static public Folder FolderAvailable(Connection vltCn, string fullName, bool libraryFolder = false)
        {
            Folder folder = null;
            string sFolder = fullName.EndsWith("/") ? fullName : fullName + "/";

            try
            {
                folder = vltCn.WebServiceManager.DocumentService.GetFolderByPath(fullName);
                return folder;
            }
            catch { }

            int n = 1;
            int n1 = sFolder.IndexOf("/", n + 1);
            folder = vltCn.WebServiceManager.DocumentService.GetFolderRoot();
            long lFoldId = folder.Id;

            while (n1 > 0)
            {
                string tempFolder;

                try
                {
                    tempFolder = sFolder.Substring(0, n1);
                    folder = vltCn.WebServiceManager.DocumentService.GetFolderByPath(tempFolder);
                    
                }
                catch
                {
                    tempFolder = sFolder.Substring(n + 1, n1 - n - 1);

                    string sError = null;
                    Autodesk.DataManagement.Client.Framework.Currency.ValidateNameErrorCode vErr = vltCn.FolderManager.ValidateFolderName(tempFolder, out sError);

                    if (vErr != Autodesk.DataManagement.Client.Framework.Currency.ValidateNameErrorCode.None)
                    {
                        // A name Vault rejects stops the walk with an exception; levels already
                        // created stay.
                        throw new Exception(String.Format(Properties.Resources.FolderNameDoesNotMeetVaultRulesForFolderNamesConsiderChange, tempFolder, vErr, sError));
                    }

                    bool lib = folder.IsLib;
                    // lFoldId keeps the root id, so only folders created directly under the root
                    // take libraryFolder; deeper new folders copy their parent's IsLib.
                    if (folder.Id == lFoldId)
                    {
                        lib = libraryFolder;
                    }
                    folder = vltCn.WebServiceManager.DocumentService.AddFolder(tempFolder, folder.Id, lib);
                }
                n = n1;
                n1 = sFolder.IndexOf("/", n + 1);
            }

            return folder;
        }

        static public bool FolderExists(DocumentService docSvc, string folderPath, out Folder folder)
        {
            // Any exception from the lookup, not only a missing folder, gives false and a null
            // folder.
            folder = null;
            try
            {
                folder = docSvc.GetFolderByPath(folderPath);
                return true;
            }
            catch { }

            return false;
        }
    }
}
