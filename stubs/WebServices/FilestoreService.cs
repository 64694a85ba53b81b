// Stand-in for the vault server's FilestoreService, answering from the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class FilestoreService : ServiceBase
    {
        internal FilestoreService(WebServiceManager manager) : base(manager) { }

        public int MaximumPartSize = 1024;

        public CompressionHeader CompressionHeaderValue { get; set; }
        public FileTransferHeader FileTransferHeaderValue { get; set; }

        public long GetMaximumPartSize() { return MaximumPartSize; }

        /// <summary>Bytes from start to end (inclusive) of the version named by the ticket; the header says how many and whether it was the last part.</summary>
        public Stream DownloadFilePart(byte[] downloadTicket, long start, long end, bool allowSync)
        {
            var v = Server.Version(TicketId(downloadTicket, 'D'));
            if (v == null)
                Server.Fail(1013, "File not found");
            int from = (int)Math.Min(start, v.Content.Length);
            int count = (int)Math.Max(0, Math.Min(end + 1, v.Content.Length) - from);
            FileTransferHeaderValue = new FileTransferHeader { Identity = Guid.NewGuid(), UncompressedSize = count, IsComplete = from + count >= v.Content.Length, Compression = Compression.None };
            return new MemoryStream(v.Content, from, count);
        }

        public byte[] UploadFilePart(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return Upload(ms.ToArray(), null, null).Bytes;
        }

        /// <summary>Copies the content behind a download ticket with the write requests applied as embedded properties (and the BOM, if given).</summary>
        public byte[] CopyFile(byte[] downloadTicket, string extension, bool allowSync, PropWriteRequests writeRequests, out PropWriteResults results)
        {
            var v = Server.Version(TicketId(downloadTicket, 'D'));
            var embedded = new Dictionary<string, object>(v.Embedded);
            var written = new List<string>();
            foreach (var req in (writeRequests == null ? null : writeRequests.Requests) ?? new PropWriteReq[0])
            {
                if (!embedded.ContainsKey(req.Moniker) && !req.CanCreate)
                    continue;
                embedded[req.Moniker] = req.Val;
                written.Add(req.Moniker);
            }
            results = new PropWriteResults { Monikers = written.ToArray() };
            return Upload((byte[])v.Content.Clone(), embedded, writeRequests == null ? null : writeRequests.Bom).Bytes;
        }
    }
}
