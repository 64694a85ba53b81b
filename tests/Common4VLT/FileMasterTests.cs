using System;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class FileMasterTests
    {
        [Fact]
        public void UploadedFileDownloadsWithSameBytes()
        {
            var v = new TestVault();
            v.Server.AddFolder("$/Designs");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string src = Path.Combine(dir, "part.txt");
            byte[] bytes = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            System.IO.File.WriteAllBytes(src, bytes);

            string target = "$/Designs", err = null;
            Assert.True(FileMaster.FileUploadedIntoAdmsFolder(v.Cn, src, ref target, null, DateTime.MinValue, "first", FileClassification.None, false, ref err), err);

            var vaultFile = v.Cn.WebServiceManager.DocumentService.FindLatestFilesByPaths(new[] { "$/Designs/part.txt" })[0];
            string dst = Path.Combine(dir, "out", "part.txt");
            FileMaster.DownloadFile(v.Cn, vaultFile, dst);
            Assert.Equal(bytes, System.IO.File.ReadAllBytes(dst));
        }
    }
}
