/*
 * Builds links for vault entities with LinkMaster and checks each form a link takes: server name,
 * object path, web client address, selection request URL and embedded XML contents. Files are
 * addressed by full path and items by master Id, while folders are rejected.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class LinkTests
    {
        [Fact]
        public void FileLinksNameServerVaultAndPath()
        {
            var v = new TestVault();
            var file = v.Server.AddFile("$/Designs/A B", "a&b.ipt", new byte[1]);
            var link = new LinkMaster(v.Cn, new FileIteration(v.Cn, file));
            Assert.Equal("localhost", link.VeLinkServer);
            Assert.Equal("$/Designs/A B/a&b.ipt", link.VeLinkObjectID);
            Assert.Equal("http://localhost/AutodeskTC/Vault/explore/file/" + file.MasterId, link.TcLinkMaster);
            // The path "$/Designs/A B/a&b.ipt" is form-encoded in the query: "$" becomes %24, "/"
            // becomes %2f, the space becomes "+" and "&" becomes %26.
            Assert.Equal("http://localhost/AutodeskDM/Services/EntityDataCommandRequest.aspx?Vault=Vault&ObjectId=%24%2fDesigns%2fA+B%2fa%26b.ipt&ObjectType=File&Command=Select", link.VeLinkAsHttp);
            var acr = XDocument.Parse(link.VeLinkAcrContents);
            Assert.Equal("$/Designs/A B/a&b.ipt", acr.Descendants().Single(e => e.Name.LocalName == "ObjectID").Value);
        }

        [Fact]
        public void ItemLinkUsesNumberAndFolderIsUnsupported()
        {
            var v = new TestVault();
            var item = new ItemRevision(v.Cn, new Item { Id = 5, MasterId = 4, ItemNum = "100-001" });
            var link = new LinkMaster(v.Cn, item);
            Assert.Equal("ItemRevision", link.VeLinkObjectType);
            // The item link uses MasterId 4, not the revision Id 5.
            Assert.Equal("http://localhost/AutodeskTC/Vault/items/item/4", link.TcLinkMaster);
            // A blank object id gives an empty contents string rather than XML.
            Assert.Equal(string.Empty, LinkMaster.GetAcrContents("s", "v", " ", "x"));
            Assert.Throws<Exception>(() => new LinkMaster(v.Cn, new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(v.Cn, v.Server.Root)));
        }
    }
}
