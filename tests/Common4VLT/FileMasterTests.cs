/*
 * Exercises the file helpers of FileMaster against an in-memory TestVault: upload and download of
 * content, checkout rules on download, same-name uploads, paged searches, folder lookups, model
 * dependency walks, and property and BOM updates that produce a new version. Each test builds its
 * own TestVault, seeds it through v.Server, calls the library through the connection v.Cn, then
 * checks server state or local files. The helpers TempDir, LocalFile, Upload and Latest wrap the
 * repeated setup and lookups so each test reads as one scenario.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;

namespace Tests.Common4VLT
{
    public class FileMasterTests
    {
        /// <summary>
        /// Returns a new directory under the system temp path named by a fresh GUID, so tests never
        /// clash on local file names.
        /// </summary>
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string LocalFile(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Uploads src into the vault folder target with the comment "c", no classification and
        /// DateTime.MinValue. Because target is a by-value parameter here, a change the library
        /// makes through ref stays local. err is passed by ref, so it must be assigned before the
        /// call.
        /// </summary>
        static bool Upload(TestVault v, string src, string target, out string err)
        {
            err = null;
            return FileMaster.FileUploadedIntoAdmsFolder(v.Cn, src, ref target, null, DateTime.MinValue, "c", FileClassification.None, false, ref err);
        }

        /// <summary>
        /// Collects the latest version of every vault file with exactly this name, across all
        /// folders; tests use it to count versions and distinct masters.
        /// </summary>
        static File[] Latest(TestVault v, string name)
        {
            return v.Server.LatestVersions().Where(f => f.File.Name == name).Select(f => f.File).ToArray();
        }

        [Fact]
        public void UploadedFileDownloadsWithSameBytes()
        {
            var v = new TestVault();
            v.Server.AddFolder("$/Designs");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string src = Path.Combine(dir, "part.txt");
            // 3000 bytes of the repeating sequence 0..255: the byte cast wraps, so i = 256 becomes
            // 0. The comparison therefore checks binary content rather than text.
            byte[] bytes = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            System.IO.File.WriteAllBytes(src, bytes);

            string target = "$/Designs", err = null;
            Assert.True(FileMaster.FileUploadedIntoAdmsFolder(v.Cn, src, ref target, null, DateTime.MinValue, "first", FileClassification.None, false, ref err), err);

            var vaultFile = v.Cn.WebServiceManager.DocumentService.FindLatestFilesByPaths(new[] { "$/Designs/part.txt" })[0];
            // The download goes into a subfolder "out" that does not exist yet, so the test also
            // requires DownloadFile to create missing directories.
            string dst = Path.Combine(dir, "out", "part.txt");
            FileMaster.DownloadFile(v.Cn, vaultFile, dst);
            Assert.Equal(bytes, System.IO.File.ReadAllBytes(dst));
        }

        [Fact]
        public void DownloadToLocalDirByPathChecksOutOrNot()
        {
            var v = new TestVault();
            var a = v.Server.AddFile("$/A", "a.txt", new byte[] { 1, 2, 3 });
            var b = v.Server.AddFile("$/B", "b.txt", new byte[] { 4, 5 });
            string dir = TempDir(), err;

            // By vault path with checkout on: the file lands in dir under its vault name and ends
            // checked out to the admin account behind v.Cn.
            Assert.True(FileMaster.FileDownloadedToLocalDir(v.Cn, "$/A/a.txt", true, dir, out err), err);
            Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(Path.Combine(dir, "a.txt")));
            Assert.True(a.CheckedOut && a.CkOutUserId == v.Admin.Id);

            // By File object with checkout off and a full local file path that includes a new
            // subfolder; the file must stay not checked out.
            Assert.True(FileMaster.FileDownloadedToLocalDir(v.Cn, b, false, Path.Combine(dir, "sub", "b.txt"), out err), err);
            Assert.Equal(new byte[] { 4, 5 }, System.IO.File.ReadAllBytes(Path.Combine(dir, "sub", "b.txt")));
            Assert.False(b.CheckedOut);
        }

        [Fact]
        public void DownloadWithCheckoutRefusedWhenCheckedOutToAnother()
        {
            var v = new TestVault();
            var mine = v.Server.AddFile("$/A", "a.txt", new byte[] { 1 });
            var theirs = v.Server.AddFile("$/A", "b.txt", new byte[] { 2 });
            // The admin connection checks out a.txt on PC1, and a second login checks out b.txt on
            // PC2, so each side holds one file.
            v.Cn.WebServiceManager.DocumentService.CheckoutFile(mine.Id, CheckoutFileOptions.None, "PC1", null, null, out _);
            v.LogIn("jdoe").WebServiceManager.DocumentService.CheckoutFile(theirs.Id, CheckoutFileOptions.None, "PC2", null, null, out _);
            string dir = TempDir(), err;

            // an administrator is told who holds the file, another user is not
            Assert.False(FileMaster.FileDownloadedToLocalDir(v.Cn, theirs, true, Path.Combine(dir, "b.txt"), out err));
            Assert.Contains("'jdoe' on machine 'PC2'", err);
            // The second user asking to check out the admin's file gets a message that names only
            // 'another user'.
            Assert.False(FileMaster.FileDownloadedToLocalDir(v.LogIn("jdoe"), mine, true, Path.Combine(dir, "a.txt"), out err));
            Assert.Contains("'another user'", err);
            // checked out to oneself: downloaded without a new checkout
            Assert.True(FileMaster.FileDownloadedToLocalDir(v.Cn, mine, true, Path.Combine(dir, "a.txt"), out err), err);
        }

        [Fact]
        public void DownloadOfUnknownVaultPathThrowsFileNotFound()
        {
            var v = new TestVault();
            v.Server.AddFile("$/A", "a.txt", new byte[] { 1 });
            string err;
            // An unknown vault path makes the call throw instead of returning false with err set;
            // the message carries the missing path.
            var ex = Assert.Throws<Exception>(() => FileMaster.FileDownloadedToLocalDir(v.Cn, "$/A/x.txt", false, TempDir(), out err));
            Assert.Contains("File not found: $/A/x.txt", ex.Message);
        }

        [Fact]
        public void UploadOfSameNameAddsVersionOrNewFileOrIsRefused()
        {
            var v = new TestVault();
            v.Server.AddFolder("$/A");
            v.Server.AddFolder("$/B");
            string dir = TempDir(), err;
            string src = LocalFile(dir, "p.txt", "one");
            // The first upload creates p.txt in $/A as version 1.
            Assert.True(Upload(v, src, "$/A", out err), err);

            // same folder: a new version of the same file
            System.IO.File.WriteAllText(src, "two");
            Assert.True(Upload(v, src, "$/A", out err), err);
            // Single() also asserts that the re-upload did not create a second file of that name.
            var file = Latest(v, "p.txt").Single();
            Assert.Equal(2, file.VerNum);
            Assert.False(file.CheckedOut);
            // Content is read back from the server's version store to confirm that the second
            // upload carried the new bytes.
            Assert.Equal("two", System.Text.Encoding.ASCII.GetString(v.Server.Version(file.Id).Content));

            // unique names required: refused, the error names the folder that holds the name
            v.Server.UniqueFileNames = true;
            // With server-wide unique names, the same name cannot go into another folder, and the
            // error points to $/A, where the name already lives.
            Assert.False(Upload(v, src, "$/B", out err));
            Assert.Contains("uploaded into the folder $/A", err);

            // names unique per folder only: a new file in the target folder
            v.Server.UniqueFileNames = false;
            Assert.True(Upload(v, src, "$/B", out err), err);
            // Two distinct master ids show that $/B received a separate file rather than a new
            // version of the one in $/A.
            Assert.Equal(2, Latest(v, "p.txt").Select(f => f.MasterId).Distinct().Count());
        }

        [Fact]
        public void UploadMistakesAreReported()
        {
            var v = new TestVault();
            var held = v.Server.AddFile("$/A", "p.txt", new byte[] { 1 });
            v.LogIn("jdoe").WebServiceManager.DocumentService.CheckoutFile(held.Id, CheckoutFileOptions.None, "PC2", null, null, out _);
            string dir = TempDir(), err;

            // Three refusals in turn: a missing local file, a missing target folder, and a file
            // held by another user. Each returns false with its own message.
            Assert.False(Upload(v, Path.Combine(dir, "none.txt"), "$/A", out err));
            Assert.Contains("File not found", err);
            Assert.False(Upload(v, LocalFile(dir, "q.txt", "q"), "$/Missing", out err));
            Assert.Contains("The target folder does not exist: $/Missing", err);
            Assert.False(Upload(v, LocalFile(dir, "p.txt", "p"), "$/A", out err));
            Assert.Contains("checked out by another user", err);
            // The refused upload must leave the held file at version 1.
            Assert.Equal(1, Latest(v, "p.txt").Single().VerNum);
        }

        [Fact]
        public void SearchesCollectEveryPage()
        {
            var v = new TestVault();
            // A page size of 2 with five matches forces three result pages (2 + 2 + 1), so a
            // helper that reads only the first page fails here.
            v.Server.SearchPageSize = 2;
            for (int i = 1; i <= 5; i++)
                v.Server.AddFile("$/F" + i, "x.txt", new byte[0]);
            // y.txt in $/F1 does not match, so $/F1 still appears only once in the folder list.
            v.Server.AddFile("$/F1", "y.txt", new byte[0]);

            List<string> folders;
            Assert.Equal(5, FileMaster.GetFoldersContainingFile(v.Cn, "x.txt", out folders));
            Assert.Equal(new[] { "$/F1", "$/F2", "$/F3", "$/F4", "$/F5" }, folders.OrderBy(f => f));

            // Looks up the id of the property definition whose system name is ClientFileName, so
            // the search condition can target file names.
            long nameId = v.Cn.PropertyManager.GetPropertyDefinitionBySystemName("ClientFileName").Id;
            File[] found;
            var cond = new SrchCond { PropDefId = nameId, PropTyp = PropertySearchType.SingleProperty, SrchOper = 3, SrchTxt = "x.txt", SrchRule = SearchRuleType.Must };
            Assert.True(FileMaster.FilesFoundInVault(v.Cn.WebServiceManager.DocumentService, new[] { cond }, null, out found));
            Assert.Equal(5, found.Length);
            cond.SrchTxt = "z.txt";
            // No match returns false and leaves found null, not an empty array.
            Assert.False(FileMaster.FilesFoundInVault(v.Cn.WebServiceManager.DocumentService, new[] { cond }, null, out found));
            Assert.Null(found);
        }

        [Fact]
        public void FileExistsInSpecifiedFolderByPath()
        {
            var v = new TestVault();
            var a = v.Server.AddFile("$/A", "a.txt", new byte[0]);
            v.Server.AddFolder("$/B");
            var ds = v.Cn.WebServiceManager.DocumentService;
            long id, masterId;
            File found;

            Assert.True(FileMaster.FileExistsInSpecifiedFolder(ds, "a.txt", "$/A", out id, out masterId));
            Assert.Equal(new[] { a.Id, a.MasterId }, new[] { id, masterId });
            // A trailing slash on the folder path still matches, and this overload returns the
            // File itself.
            Assert.True(FileMaster.FileExistsInSpecifiedFolder(ds, "a.txt", "$/A/", out found));
            Assert.Equal(a.Id, found.Id);
            Assert.False(FileMaster.FileExistsInSpecifiedFolder(ds, "a.txt", "$/B", out id, out masterId));
            // When the file is absent from the folder, both overloads return false, and the File
            // overload sets found to null.
            Assert.False(FileMaster.FileExistsInSpecifiedFolder(ds, "a.txt", "$/B", out found));
            Assert.Null(found);
        }

        [Fact]
        public void ModelDependenciesGoThroughPresentations()
        {
            var v = new TestVault();
            // add creates an empty file in $/M; dep attaches dependency associations from the
            // parent's version to each child file.
            Func<string, File> add = n => v.Server.AddFile("$/M", n, new byte[0]);
            File top = add("top.ipn"), asm = add("a.iam"), dwg = add("d.dwg"), ipn = add("p.ipn"), part1 = add("p1.ipt"), part2 = add("p2.ipt");
            Action<File, File[]> dep = (par, clds) => v.Server.Version(par.Id).Assocs.AddRange(clds.Select(c => new FileAssocParam { CldFileId = c.Id, Typ = FileAssociationTypeEnum.Dependency }));
            // Graph: top depends on a.iam, d.dwg and p.ipn; p.ipn on p1.ipt and a.iam; a.iam on
            // p2.ipt.
            dep(top, new[] { asm, dwg, ipn });
            dep(ipn, new[] { part1, asm });
            dep(asm, new[] { part2 });

            var flat = new List<File>();
            // Non-recursive: a.iam comes directly and p1.ipt through p.ipn. The drawing is left
            // out, and a.iam, reached twice, appears once, in that asserted order.
            FileMaster.GetModelsFileIsDependentOn(v.Cn.WebServiceManager.DocumentService, top.Id, false, ref flat);
            Assert.Equal(new[] { "a.iam", "p1.ipt" }, flat.Select(f => f.Name));

            // A null list is accepted; the method assigns a filled list through ref.
            List<File> deep = null;
            FileMaster.GetModelsFileIsDependentOn(v.Cn.WebServiceManager.DocumentService, top.Id, true, ref deep);
            // Recursive mode also follows a.iam down to p2.ipt; only the set is asserted, not the
            // order.
            Assert.Equal(new[] { "a.iam", "p1.ipt", "p2.ipt" }, deep.Select(f => f.Name).OrderBy(n => n));
        }

        [Fact]
        public void ModelDependenciesOfAFileWithoutDependenciesAreEmpty()
        {
            var v = new TestVault();
            File part = v.Server.AddFile("$/M", "alone.ipt", new byte[0]);

            var models = new List<File>();
            // A file without associations leaves the given list empty.
            FileMaster.GetModelsFileIsDependentOn(v.Cn.WebServiceManager.DocumentService, part.Id, false, ref models);

            Assert.Empty(models);
        }

        [Fact]
        public void UpdatePropertiesWritesFileAndVaultPropertiesByMappingDirection()
        {
            var v = new TestVault();
            // Setup: an .ipt content source and three file properties. Title is mapped TwoWay,
            // Material VaultToFile, and Cost has no mapping.
            var src = v.Server.AddContentSource("Inventor", ".ipt");
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var material = v.Server.AddPropDef("Material", DataType.String, "FILE");
            var cost = v.Server.AddPropDef("Cost", DataType.Numeric, "FILE");
            v.Server.AddMapping(title, "FILE", src, "Title", AllowedMappingDirection.TwoWay);
            v.Server.AddMapping(material, "FILE", src, "Material", AllowedMappingDirection.VaultToFile);
            var file = v.Server.AddFile("$/P", "p.ipt", new byte[] { 7 }, new Dictionary<string, object> { { "Title", "old" }, { "Material", "Steel" } });

            // New values are keyed by property definition id; Cost takes the numeric value 12.5.
            var newFile = FileMaster.UpdateProperties(v.Cn, file, new Dictionary<long, object> { { title.Id, "Bracket" }, { material.Id, "Alu" }, { cost.Id, 12.5 } });

            // The result is version 2 of the same master, checked in, with its content unchanged.
            Assert.Equal(2, newFile.VerNum);
            Assert.Equal(file.MasterId, newFile.MasterId);
            Assert.False(newFile.CheckedOut);
            var nv = v.Server.Version(newFile.Id);
            Assert.Equal(new byte[] { 7 }, nv.Content);
            // The embedded Title takes the new value while the embedded Material keeps Steel, even
            // though all three vault values change.
            Assert.Equal("Bracket", nv.Embedded["Title"]);
            Assert.Equal("Steel", nv.Embedded["Material"]);
            Assert.Equal(new object[] { "Bracket", "Alu", 12.5 }, new[] { title, material, cost }.Select(d => v.Server.GetValue(newFile.Id, d)));
            // The earlier version keeps its old vault value, so the update adds a version instead
            // of editing the old one.
            Assert.Equal("old", v.Server.GetValue(file.Id, title));
        }

        [Fact]
        public void UpdatePropertiesAndBomWritesRootComponentValue()
        {
            var v = new TestVault();
            var src = v.Server.AddContentSource("Inventor", ".ipt");
            var pn = v.Server.AddPropDef("Part Number", DataType.String, "FILE");
            var note = v.Server.AddPropDef("Note", DataType.String, "FILE");
            v.Server.AddMapping(pn, "FILE", src, "PartNumber", AllowedMappingDirection.TwoWay);
            var file = v.Server.AddFile("$/P", "p.ipt", new byte[] { 7 }, new Dictionary<string, object> { { "PartNumber", "P-1" } });
            // The BOM has one root component whose PartNumber attribute holds P-1, matching the
            // embedded value.
            v.Server.Version(file.Id).Bom = new BOM
            {
                CompArray = new[] { new BOMComp { Id = 0, UniqueId = "p" } },
                PropArray = new[] { new BOMProp { Id = 1, Moniker = "PartNumber" } },
                CompAttrArray = new[] { new BOMCompAttr { Id = 1, CompId = 0, PropId = 1, Val = "P-1" } },
            };

            // Note has no mapping, so only its vault value is expected to change.
            var newFile = FileMaster.UpdatePropertiesAndBOM(v.Cn, file, new Dictionary<long, object> { { pn.Id, "P-2" }, { note.Id, "n" } });

            var nv = v.Server.Version(newFile.Id);
            Assert.Equal(2, newFile.VerNum);
            // The new version's BOM root attribute becomes P-2 while the old version keeps P-1.
            Assert.Equal("P-2", nv.Bom.CompAttrArray.Single().Val);
            Assert.Equal("P-1", v.Server.Version(file.Id).Bom.CompAttrArray.Single().Val);
            Assert.Equal("P-2", nv.Embedded["PartNumber"]);
            Assert.Equal(new object[] { "P-2", "n" }, new[] { pn, note }.Select(d => v.Server.GetValue(newFile.Id, d)));
        }
    }
}
