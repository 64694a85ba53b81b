// Stand-in for the vault server's document services (folders, files, versions, check-in/out,
// associations, BOM blobs, searches), answering from the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    public class DocumentService : ServiceBase
    {
        internal DocumentService(Autodesk.Connectivity.WebServicesTools.WebServiceManager manager) : base(manager) { }

        public string Url { get { return string.Format("http://{0}/AutodeskDM/Services/v29/DocumentService.svc", Server.ServerName); } }

        #region folders

        public Folder GetFolderRoot() { return Server.Root; }

        public Folder GetFolderByPath(string path)
        {
            var folder = Server.FolderByPath(path);
            if (folder == null)
                Server.Fail(1008, "Folder not found: " + path);
            return folder;
        }

        public Folder AddFolder(string name, long parentId, bool isLibrary)
        {
            return AddFolder(name, parentId, isLibrary, -1);
        }

        internal Folder AddFolder(string name, long parentId, bool isLibrary, long catId)
        {
            var parent = Server.Folders.FirstOrDefault(f => f.Id == parentId);
            if (parent == null)
                Server.Fail(1008, "Parent folder not found: " + parentId);
            string error = VaultServer.NameError(name);
            if (error != null)
                Server.Fail(1000, error);
            if (Server.Folders.Any(f => f.ParId == parentId && f.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                Server.Fail(1011, "Folder already exists: " + parent.FullName + "/" + name);
            var cat = Server.Categories.FirstOrDefault(c => c.Id == catId);
            var folder = new Folder { Id = Server.NewId(), Name = name, FullName = parent.FullName + "/" + name, ParId = parentId, IsLib = isLibrary, CreateDate = DateTime.Now, Cat = cat == null ? new CatInfo { CatId = -1 } : new CatInfo { CatId = cat.Id, CatName = cat.Name } };
            Server.Folders.Add(folder);
            return folder;
        }

        public Folder[] GetFoldersByParentId(long parentId, bool recurse)
        {
            var result = Server.Folders.Where(f => f.ParId == parentId).ToList();
            if (recurse)
                foreach (var child in result.ToArray())
                    result.AddRange(GetFoldersByParentId(child.Id, true));
            return result.ToArray();
        }

        public Folder[] GetFoldersByIds(long[] ids) { return ids.Select(id => Server.Folders.First(f => f.Id == id)).ToArray(); }

        public Folder[] GetFoldersByFileMasterId(long masterId)
        {
            return Server.Versions(masterId).Select(v => v.File.FolderId).Distinct().Select(id => Server.Folders.First(f => f.Id == id)).ToArray();
        }

        #endregion folders

        #region files

        public File[] GetFilesByIds(long[] ids) { return ids.Select(id => Server.Version(id)).Where(v => v != null).Select(v => v.File).ToArray(); }

        public File[] GetLatestFilesByMasterIds(long[] masterIds) { return masterIds.Select(id => Server.Latest(id)).Where(v => v != null).Select(v => v.File).ToArray(); }

        public FileArray[] GetFilesByMasterIds(long[] masterIds)
        {
            return masterIds.Select(id => new FileArray { Files = Server.Versions(id).Select(v => v.File).ToArray() }).ToArray();
        }

        public File[] GetLatestFilesByFolderId(long folderId, bool includeHidden)
        {
            return Server.LatestVersions().Where(v => v.File.FolderId == folderId && (includeHidden || !v.File.Hidden)).Select(v => v.File).ToArray();
        }

        /// <summary>A path that holds no file answers with a file record of Id -1.</summary>
        public File[] FindLatestFilesByPaths(string[] paths)
        {
            return paths.Select(p => Server.LatestVersions().FirstOrDefault(v => Server.FullPath(v).Equals(p, StringComparison.OrdinalIgnoreCase))?.File
                                     ?? new File { Id = -1, MasterId = -1 }).ToArray();
        }

        public bool GetUniqueFileNameRequired() { return Server.UniqueFileNames; }

        public ByteArray[] GetDownloadTicketsByFileIds(long[] fileIds)
        {
            return fileIds.Select(id => { if (Server.Version(id) == null) Server.Fail(1013, "File not found: " + id); return Ticket('D', id); }).ToArray();
        }

        public ByteArray[] GetDownloadTicketsByMasterIds(long[] masterIds)
        {
            return GetDownloadTicketsByFileIds(GetLatestFilesByMasterIds(masterIds).Select(f => f.Id).ToArray());
        }

        public File CheckoutFile(long fileId, CheckoutFileOptions option, string machine, string localPath, string comment, out ByteArray downloadTicket)
        {
            var v = Server.Version(fileId);
            if (v == null)
                Server.Fail(1013, "File not found: " + fileId);
            var latest = Server.Latest(v.File.MasterId).File;
            if (latest.Id != fileId)
                Server.Fail(1003, "Only the latest version can be checked out: " + v.File.Name);
            if (latest.CheckedOut)
                Server.Fail(1004, "File is checked out: " + v.File.Name, "FileCheckedOut", v.File.Name, Server.UserById(latest.CkOutUserId)?.Name);
            // No ACL or lifecycle-state security is checked before the check-out. The server
            // refuses a check-out that the file's security forbids.
            latest.CheckedOut = true;
            latest.CkOutUserId = UserId;
            latest.CkOutMach = machine;
            latest.CkOutSpec = localPath;
            downloadTicket = Ticket('D', latest.Id);
            return latest;
        }

        public File UndoCheckoutFile(long masterId, out ByteArray downloadTicket)
        {
            var latest = CheckedOutToMe(masterId);
            Server.PendingValues.Remove(masterId);
            latest.CheckedOut = false;
            latest.CkOutUserId = -1;
            latest.CkOutMach = null;
            downloadTicket = Ticket('D', latest.Id);
            return latest;
        }

        public File CheckinUploadedFile(long masterId, string comment, bool keepCheckedOut, DateTime lastWrite, FileAssocParam[] associations, BOM bom, bool copyBom,
            string newFileName, FileClassification classification, bool hidden, ByteArray uploadTicket)
        {
            var previous = Server.Latest(masterId);
            CheckedOutToMe(masterId);
            var blob = uploadTicket == null ? null : Blob(uploadTicket);
            var v = new FileVersion
            {
                File = NewFileRecord(previous.File.FolderId, newFileName ?? previous.File.Name, comment, lastWrite, classification, hidden),
                Content = blob == null ? previous.Content : blob.Content,
                Embedded = new Dictionary<string, object>(blob == null ? previous.Embedded : blob.Embedded ?? previous.Embedded),
                Bom = bom ?? (blob != null && blob.Bom != null ? blob.Bom : copyBom ? previous.Bom : null),
                Assocs = associations == null ? new List<FileAssocParam>() : associations.ToList(),
            };
            v.File.MasterId = masterId;
            v.File.VerNum = previous.File.VerNum + 1;
            v.File.VerName = v.File.VerNum.ToString();
            v.File.Cat = previous.File.Cat;
            v.File.FileLfCyc = previous.File.FileLfCyc;
            v.File.FileSize = v.Content.Length;
            previous.File.CheckedOut = false;
            if (keepCheckedOut)
            {
                v.File.CheckedOut = true;
                v.File.CkOutUserId = UserId;
                v.File.CkOutMach = previous.File.CkOutMach;
            }
            Server.Files.Add(v);
            Dictionary<long, object> pending;
            Server.PendingValues.TryGetValue(masterId, out pending);
            Server.PendingValues.Remove(masterId);
            foreach (var val in Server.Values(previous.File.Id).Concat(pending ?? new Dictionary<long, object>()))
                Server.Values(v.File.Id)[val.Key] = val.Value;
            Server.ApplyEmbedded(v);
            return v.File;
        }

        public File AddUploadedFile(long folderId, string fileName, string comment, DateTime lastWrite, FileAssocParam[] associations, BOM bom,
            FileClassification classification, bool hidden, ByteArray uploadTicket)
        {
            var blob = Blob(uploadTicket);
            return Add(folderId, fileName, comment, lastWrite, associations, bom ?? blob.Bom, classification, hidden, blob.Content, blob.Embedded);
        }

        internal File Add(long folderId, string fileName, string comment, DateTime lastWrite, IEnumerable<FileAssocParam> associations, BOM bom,
            FileClassification classification, bool hidden, byte[] content, Dictionary<string, object> embedded)
        {
            var folder = Server.Folders.FirstOrDefault(f => f.Id == folderId);
            if (folder == null)
                Server.Fail(1008, "Folder not found: " + folderId);
            if (Server.LatestVersions().Any(v => v.File.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase) && (Server.UniqueFileNames || v.File.FolderId == folderId)))
                Server.Fail(1009, "A file of this name exists already: " + fileName);
            var fv = new FileVersion
            {
                File = NewFileRecord(folderId, fileName, comment, lastWrite, classification, hidden),
                Content = content,
                Embedded = embedded == null ? new Dictionary<string, object>() : new Dictionary<string, object>(embedded),
                Bom = bom,
                Assocs = associations == null ? new List<FileAssocParam>() : associations.ToList(),
            };
            fv.File.MasterId = Server.NewId();
            fv.File.VerNum = 1;
            fv.File.VerName = "1";
            fv.File.FileSize = content.Length;
            Server.Files.Add(fv);
            Server.ApplyEmbedded(fv);
            return fv.File;
        }

        File NewFileRecord(long folderId, string name, string comment, DateTime lastWrite, FileClassification classification, bool hidden)
        {
            return new File
            {
                Id = Server.NewId(), Name = name, FolderId = folderId, Comm = comment, CreateDate = DateTime.Now, ModDate = lastWrite,
                FileClass = classification, Hidden = hidden, CkOutUserId = -1, CreateUserName = Server.UserById(UserId)?.Name,
                Cat = new CatInfo { CatId = -1 },
            };
        }

        File CheckedOutToMe(long masterId)
        {
            var latest = Server.Latest(masterId);
            if (latest == null)
                Server.Fail(1013, "File not found: " + masterId);
            if (!latest.File.CheckedOut || latest.File.CkOutUserId != UserId)
                Server.Fail(1005, "File is not checked out to this user: " + latest.File.Name);
            return latest.File;
        }

        public File[] UpdateFileProperties(long[] masterIds, PropInstParamArray[] values)
        {
            var result = new List<File>();
            for (int i = 0; i < masterIds.Length; i++)
            {
                var file = CheckedOutToMe(masterIds[i]);
                Dictionary<long, object> pending;
                if (!Server.PendingValues.TryGetValue(masterIds[i], out pending))
                    Server.PendingValues[masterIds[i]] = pending = new Dictionary<long, object>();
                foreach (var p in values[i].Items)
                    pending[p.PropDefId] = p.Val;
                result.Add(file);
            }
            return result.ToArray();
        }

        /// <summary>
        /// In this stub both delete calls behave alike, and no restriction such as a parent
        /// reference is checked. On the server, the checked variant refuses versions that have
        /// restrictions, and only the Unconditional variant skips those checks.
        /// </summary>
        public void DeleteFileVersions(long[] fileIds) { DeleteFileVersionsUnconditional(fileIds); }

        public void DeleteFileVersionsUnconditional(long[] fileIds)
        {
            foreach (var id in fileIds)
            {
                var v = Server.Version(id);
                if (v != null && Server.Latest(v.File.MasterId) != v)
                    Server.Files.Remove(v);
            }
        }

        /// <summary>
        /// As with the versions, no restriction is checked here. The server's checked variant
        /// refuses files that have restrictions, and only the Unconditional variant removes them
        /// regardless.
        /// </summary>
        public void DeleteFilesFromFolder(long[] masterIds, long folderId) { DeleteFilesFromFolderUnconditional(masterIds, folderId); }

        public void DeleteFilesFromFolderUnconditional(long[] masterIds, long folderId)
        {
            Server.Files.RemoveAll(v => masterIds.Contains(v.File.MasterId) && v.File.FolderId == folderId);
        }

        #endregion files

        #region associations, BOM, content sources

        public FileAssocLite[] GetFileAssociationLitesByIds(long[] fileIds, FileAssocAlg algorithm, FileAssociationTypeEnum parentType, bool parentRecurse,
            FileAssociationTypeEnum childType, bool childRecurse, bool includeLibraryContents, bool includeRelatedDocs, bool includeHidden)
        {
            var result = new List<FileAssocLite>();
            if (childType == FileAssociationTypeEnum.None)
                return result.ToArray();
            // Only the direct children of each file are listed. The algorithm, the parent type,
            // both recurse flags, library contents, related documents and hidden files are all
            // ignored, whereas the server honours each of them.
            foreach (var id in fileIds)
                foreach (var a in Server.Version(id).Assocs.Where(a => childType == FileAssociationTypeEnum.All || a.Typ == childType))
                    result.Add(new FileAssocLite { Id = Server.NewId(), ParFileId = id, CldFileId = a.CldFileId, ExpectedVaultPath = a.ExpectedVaultPath, RefId = a.RefId, Source = a.Source, Typ = a.Typ });
            return result.ToArray();
        }

        public FileAssocArray[] GetRevisionFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentType, bool parentRecurse,
            FileAssociationTypeEnum childType, bool childRecurse, bool includeRelatedDocs, bool includeHidden, bool releasedBiased)
        {
            return fileIds.Select(id =>
            {
                var list = new List<FileAssoc>();
                // Only children are collected, so parentType and parentRecurse have no effect
                // here. The includeRelatedDocs, includeHidden and releasedBiased flags are ignored
                // too, whereas the server honours them.
                CollectChildren(id, childType, childRecurse, list);
                return new FileAssocArray { FileAssocs = list.Count == 0 ? null : list.ToArray() };
            }).ToArray();
        }

        void CollectChildren(long fileId, FileAssociationTypeEnum childType, bool recurse, List<FileAssoc> list)
        {
            var parent = Server.Version(fileId);
            foreach (var a in parent.Assocs.Where(a => childType == FileAssociationTypeEnum.All || a.Typ == childType))
            {
                var child = Server.Version(a.CldFileId) ?? Server.Latest(a.CldFileId);
                if (child == null || list.Any(x => x.ParFile.Id == fileId && x.CldFile.Id == child.File.Id))
                    continue;
                list.Add(new FileAssoc { Id = Server.NewId(), ParFile = parent.File, CldFile = child.File, Typ = a.Typ });
                if (recurse)
                    CollectChildren(child.File.Id, childType, true, list);
            }
        }

        /// <summary>A copy of the version's BOM, so that changes of the caller reach the vault only through a check-in.</summary>
        public BOM GetBOMByFileId(long fileId)
        {
            var v = Server.Version(fileId);
            if (v == null)
                Server.Fail(1013, "File not found: " + fileId);
            if (v.Bom == null)
                return null;
            var xml = new System.Xml.Serialization.XmlSerializer(typeof(BOM));
            var ms = new System.IO.MemoryStream();
            xml.Serialize(ms, v.Bom);
            ms.Position = 0;
            return (BOM)xml.Deserialize(ms);
        }

        /// <summary>The values of the BOM's root component, each joined to the property definition mapped to its moniker.</summary>
        public CompProp[] GetComponentProperties(long fileId, long[] componentIds)
        {
            var bom = GetBOMByFileId(fileId);
            if (bom == null || bom.CompAttrArray == null)
                return new CompProp[0];
            return bom.CompAttrArray.Where(a => componentIds == null ? a.CompId == 0 : componentIds.Contains(a.CompId)).Select(a =>
            {
                var prop = bom.PropArray.First(p => p.Id == a.PropId);
                var def = Server.PropDefs.FirstOrDefault(d => d.Mappings.Any(m => m.CtntSrcPropDefArray.Any(c => c.Moniker == prop.Moniker)));
                return new CompProp { CompId = a.CompId, Moniker = prop.Moniker, DispName = prop.DispName, PropDefId = def == null ? -1 : def.Def.Id, Val = a.Val };
            }).ToArray();
        }

        public long[] GetContentSourceIdsByFileIds(long[] fileIds)
        {
            return fileIds.Select(id =>
            {
                var ext = System.IO.Path.GetExtension(Server.Version(id).File.Name).ToLower();
                var src = Server.ContentSources.FirstOrDefault(s => s.ReadSources.Contains(ext));
                return src == null ? 0 : src.Id;
            }).ToArray();
        }

        #endregion associations, BOM, content sources

        #region search

        public FileFolder[] FindFileFoldersBySearchConditions(SrchCond[] conditions, SrchSort[] sorts, long[] folderIds, bool recurse, bool latestOnly, ref string bookmark, out SrchStatus status)
        {
            var hits = Search(conditions, folderIds, recurse, latestOnly).Select(v => new FileFolder { File = v.File, Folder = Server.Folders.First(f => f.Id == v.File.FolderId) }).ToList();
            return Page(hits, ref bookmark, out status);
        }

        public File[] FindFilesBySearchConditions(SrchCond[] conditions, SrchSort[] sorts, long[] folderIds, bool recurse, bool latestOnly, ref string bookmark, out SrchStatus status)
        {
            var hits = Search(conditions, folderIds, recurse, latestOnly).Select(v => v.File).ToList();
            return Page(hits, ref bookmark, out status);
        }

        IEnumerable<FileVersion> Search(SrchCond[] conditions, long[] folderIds, bool recurse, bool latestOnly)
        {
            var folders = new HashSet<long>(folderIds ?? new[] { Server.Root.Id });
            if (recurse)
                foreach (var id in folders.ToArray())
                    folders.UnionWith(GetFoldersByParentId(id, true).Select(f => f.Id));
            // Every condition must hold, because the search rule of a condition (must, may or must
            // not) is ignored. The sorts are ignored as well, so hits come back in ascending
            // file-id order rather than in the order the server would sort them.
            return (latestOnly ? Server.LatestVersions() : Server.Files).Where(v => folders.Contains(v.File.FolderId))
                .Where(v => (conditions ?? new SrchCond[0]).All(c => Matches(v.File.Id, c))).OrderBy(v => v.File.Id).ToList();
        }

        internal bool Matches(long entityId, SrchCond cond)
        {
            var rec = Server.PropDefs.FirstOrDefault(p => p.Def.Id == cond.PropDefId);
            string val = rec == null ? null : Convert.ToString(Server.GetValue(entityId, rec.Def));
            string txt = cond.SrchTxt ?? "";
            double a, b;
            bool numeric = double.TryParse(val, out a) & double.TryParse(txt, out b);
            int cmp = numeric ? a.CompareTo(b) : string.Compare(val, txt, StringComparison.OrdinalIgnoreCase);
            switch (cond.SrchOper)
            {
                case 1: return val != null && val.IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0;
                case 2: return val == null || val.IndexOf(txt, StringComparison.OrdinalIgnoreCase) < 0;
                case 3: return val != null && cmp == 0;
                case 4: return string.IsNullOrEmpty(val);
                case 5: return !string.IsNullOrEmpty(val);
                case 6: return val != null && cmp > 0;
                case 7: return val != null && cmp >= 0;
                case 8: return val != null && cmp < 0;
                case 9: return val != null && cmp <= 0;
                case 10: return val == null || cmp != 0;
                default: Server.Fail(1100, "Unknown search operator: " + cond.SrchOper); return false;
            }
        }

        /// <summary>Hands out one page of hits; the bookmark holds the start of the next page.</summary>
        internal T[] Page<T>(List<T> hits, ref string bookmark, out SrchStatus status)
        {
            int start = string.IsNullOrEmpty(bookmark) ? 0 : int.Parse(bookmark);
            var page = hits.Skip(start).Take(Server.SearchPageSize).ToArray();
            bookmark = (start + page.Length).ToString();
            status = new SrchStatus { TotalHits = hits.Count };
            return page.Length == 0 ? null : page;
        }

        #endregion search
    }
}
