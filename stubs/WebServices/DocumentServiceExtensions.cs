// Stand-in for the vault server's DocumentServiceExtensions, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// This stub works on the stub server's in-memory vault instead of calling a vault server.
    /// Category and lifecycle changes check out and check in each file through the stub's own
    /// document service, so every changed file gets a new version. Folder property values are
    /// written directly into memory.
    /// </summary>
    public class DocumentServiceExtensions : ServiceBase
    {
        internal DocumentServiceExtensions(WebServiceManager manager) : base(manager) { }

        public Folder AddFolderWithCategory(string name, long parentId, bool isLibrary, long catId)
        {
            return Manager.DocumentService.AddFolder(name, parentId, isLibrary, catId);
        }

        public void UpdateFolderProperties(long[] folderIds, PropInstParamArray[] values)
        {
            for (int i = 0; i < folderIds.Length; i++)
                foreach (var p in values[i].Items)
                    Server.Values(folderIds[i])[p.PropDefId] = p.Val;
        }

        public File[] UpdateFileCategories(long[] masterIds, long[] catIds, string comment)
        {
            if (!Server.HasPermission(UserId, "UpdateFileCategories"))
                Server.Fail(303, "Permission denied: UpdateFileCategories");
            return masterIds.Select((id, i) =>
            {
                var cat = Server.Categories.First(c => c.Id == catIds[i]);
                var file = NewVersion(id, comment);
                file.Cat = new CatInfo { CatId = cat.Id, CatName = cat.Name };
                return file;
            }).ToArray();
        }

        public File[] UpdateFileLifeCycleDefinitions(long[] masterIds, long[] lfCycDefIds, long[] stateIds, string comment)
        {
            if (!Server.HasPermission(UserId, "UpdateFileLifeCycleDefinitions"))
                Server.Fail(303, "Permission denied: UpdateFileLifeCycleDefinitions");
            return masterIds.Select((id, i) =>
            {
                var state = Server.LifeCycles.First(l => l.Id == lfCycDefIds[i]).StateArray.First(s => s.Id == stateIds[i]);
                var file = NewVersion(id, comment);
                file.FileLfCyc = new FileLfCyc { LfCycDefId = lfCycDefIds[i], LfCycStateId = state.Id, LfCycStateName = state.Name };
                return file;
            }).ToArray();
        }

        /// <summary>A change of behaviour makes a new version of a file that is not checked out.</summary>
        File NewVersion(long masterId, string comment)
        {
            var latest = Server.Latest(masterId);
            if (latest.File.CheckedOut)
                Server.Fail(1004, "File is checked out: " + latest.File.Name);
            ByteArray ticket;
            Manager.DocumentService.CheckoutFile(latest.File.Id, CheckoutFileOptions.None, Environment.MachineName, null, comment, out ticket);
            return Manager.DocumentService.CheckinUploadedFile(masterId, comment, false, latest.File.ModDate, latest.Assocs.ToArray(), latest.Bom, true, latest.File.Name, latest.File.FileClass, latest.File.Hidden, null);
        }
    }
}
