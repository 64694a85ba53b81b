/*
 * Seeds an in-process VaultServer, logs in, and then either runs the folder clone form or a linear
 * chain of library calls. In the chain each step feeds the next: the uploaded file record is
 * downloaded, its Title is set, and the version returned by that update is the one read back and
 * queued as a job. Upload and clone failures come back as error text in err and are printed, not
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.Forms;
using VaultStub;

namespace Common4VLT.Example
{
    /// <summary>
    /// Does the host's part for the library: logs in to a fresh stand-in vault, seeds a folder and a
    /// file, then uploads, downloads, writes and reads a property, clones the folder and queues a job,
    /// printing what each call did. With the argument "form" it opens the folder clone screen instead.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment for the form branch.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var server = new VaultServer();
            server.AddUser("Administrator", "ManageSite", "UpdateACL");
            // The definition is kept because its Id is the key UpdateProperties takes later.
            var title = server.AddPropDef("Title", DataType.String, "FILE");
            server.AddFolder("$/Projects/Template/Drawings");
            server.AddFile("$/Projects/Template", "readme.txt", Encoding.UTF8.GetBytes("template"));
            var cn = Host.LogIn(server, "Administrator");
            Console.WriteLine($"Logged in to {cn.Vault} as {cn.UserName}; seeded $/Projects/Template/Drawings and $/Projects/Template/readme.txt");

            if (args.Length > 0 && args[0] == "form")
            {
                Application.EnableVisualStyles();
                // Application.Run blocks until the form closes; its DialogResult then tells
                // whether it was confirmed.
                var form = new FolderCloneForm("Clone a project folder", cn, "$/Projects/Template", "$/Projects", "Hall", true, 99, true, true, true);
                Application.Run(form);
                Console.WriteLine($"FolderCloneForm closed with {form.DialogResult}; $/Projects holds: {SubFolders(cn, "$/Projects")}");
                return;
            }

            // The folder is reused between runs, so part.txt is overwritten each time.
            string dir = Path.Combine(Path.GetTempPath(), "Common4VLT.Example");
            Directory.CreateDirectory(dir);
            string local = Path.Combine(dir, "part.txt");
            System.IO.File.WriteAllText(local, "part 100, steel");

            string target = "$/Projects/Template", err = null;
            // The vault folder is read back from target after the call, and err is printed only
            // when the upload returns false.
            bool ok = FileMaster.FileUploadedIntoAdmsFolder(cn, local, ref target, null, DateTime.MinValue, "first upload", FileClassification.None, false, ref err);
            // The file is looked up by the path the upload reported, to get its id, version and
            // size.
            var file = cn.WebServiceManager.DocumentService.FindLatestFilesByPaths(new[] { target + "/part.txt" })[0];
            Console.WriteLine($"Upload {local} -> {target}: {(ok ? "ok" : err)}; vault file {file.Name} version {file.VerNum}, {file.FileSize} bytes");

            string copy = Path.Combine(dir, "download", "part.txt");
            FileMaster.DownloadFile(cn, file, copy);
            Console.WriteLine($"Download -> {copy}: \"{System.IO.File.ReadAllText(copy)}\"");

            // file is replaced by the returned record, so the property read and the job both use
            // the version that carries the Title.
            file = FileMaster.UpdateProperties(cn, file, new Dictionary<long, object> { { title.Id, "Bracket" } }, "set title");
            // Values come back keyed by entity id, in the order of the asked names, so vals[0] is
            // Title.
            object[] vals = PropertyMaster.GetEntsPropVals(cn, Enums.ClassIds.FILE, new[] { file.Id }, new[] { "Title" })[file.Id];
            Console.WriteLine($"UpdateProperties Title=Bracket -> version {file.VerNum}; PropertyMaster reads Title = \"{vals[0]}\"");

            var cloner = new FolderCloner(cn, true, true);
            // CopyFolder takes folder records, so source and parent are first looked up by path.
            var source = cn.WebServiceManager.DocumentService.GetFolderByPath("$/Projects/Template");
            var parent = cn.WebServiceManager.DocumentService.GetFolderByPath("$/Projects");
            ok = cloner.CopyFolder(source, parent, "P-100 - Hall", out err);
            Console.WriteLine($"CopyFolder $/Projects/Template -> $/Projects/P-100 - Hall: {(ok ? "ok" : err)}; $/Projects holds: {SubFolders(cn, "$/Projects")}");
            if (ok)
                Console.WriteLine($"  the clone holds: {SubFolders(cn, "$/Projects/P-100 - Hall")}");

            var job = new Ixsato.EVVETIA.Common4VLT.Job("Ixsato.Export", new JobParams(new FileIteration(cn, file)), "Export " + file.Name);
            JobMaster.CreateJob(cn.WebServiceManager.JobService, job);
            // The server's queue is read directly to show what CreateJob stored.
            Console.WriteLine("CreateJob -> queue: " + string.Join("; ", server.Jobs.Select(j => $"{j.Typ} \"{j.Descr}\" ({string.Join(", ", j.ParamArray.Select(p => p.Name + "=" + p.Val))})")));
        }

        static string SubFolders(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection cn, string path)
        {
            var folder = cn.WebServiceManager.DocumentService.GetFolderByPath(path);
            // A folder without subfolders can yield null, which is replaced by an empty array so
            // the join gives an empty string.
            return string.Join(", ", (cn.WebServiceManager.DocumentService.GetFoldersByParentId(folder.Id, false) ?? new Autodesk.Connectivity.WebServices.Folder[0]).Select(f => f.Name));
        }
    }
}
