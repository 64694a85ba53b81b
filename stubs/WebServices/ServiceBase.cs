// Stand-in for the common part of the stand-in web services (session, tickets, uploads, role permissions), answering from the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public abstract class ServiceBase
    {
        protected ServiceBase(WebServiceManager manager) { Manager = manager; }

        protected WebServiceManager Manager { get; private set; }
        protected VaultServer Server { get { return Manager.Server; } }
        protected long UserId { get { return Manager.UserId; } }

        /// <summary>A ticket names a file version ('D', for download) or an uploaded blob ('U').</summary>
        internal static ByteArray Ticket(char kind, long id) { return new ByteArray { Bytes = Encoding.ASCII.GetBytes(kind + ":" + id) }; }

        internal static long TicketId(byte[] ticket, char kind)
        {
            string text = Encoding.ASCII.GetString(ticket ?? new byte[0]);
            long id;
            if (text.Length < 3 || text[0] != kind || !long.TryParse(text.Substring(2), out id))
                throw new VaultServerException(1012, "Invalid ticket");
            return id;
        }

        internal UploadBlob Blob(ByteArray ticket)
        {
            UploadBlob blob = null;
            if (ticket == null || !Server.Blobs.TryGetValue(TicketId(ticket.Bytes, 'U'), out blob))
                Server.Fail(1012, "Unknown upload ticket");
            return blob;
        }

        internal ByteArray Upload(byte[] content, Dictionary<string, object> embedded, BOM bom)
        {
            long id = Server.NewId();
            Server.Blobs[id] = new UploadBlob { Content = content, Embedded = embedded, Bom = bom };
            return Ticket('U', id);
        }

        /// <summary>Role permissions of the session's user, one answer per permission name.</summary>
        public bool[] CheckRolePermissions(string[] permissions) { return permissions.Select(p => Server.HasPermission(UserId, p)).ToArray(); }

        public bool[] CheckRolePermissions(string[] permissions, string entityClassId) { return CheckRolePermissions(permissions); }
    }
}
