/*
 * Tests the Restrictions helpers: merging messages into a result dictionary, the admin dialog that
 * can clear every restriction, and static restrictions taken from an external rules assembly. The
 * dialog test closes the modal form from a Windows Forms timer, because the call blocks until the
 * form closes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class RestrictionsTests
    {
        [Fact]
        public void ResultListJoinsMessagesPerKeyWithoutRepeats()
        {
            var list = new Dictionary<string, string>();
            // The three overloads take a key and a message, a pair, or a whole dictionary.
            // Messages under one key are joined with "; ".
            Restrictions.AddToResultList(ref list, "A", "first");
            Restrictions.AddToResultList(ref list, new KeyValuePair<string, string>("A", "second"));
            // The dictionary's "first" is already held under A, so only B is added.
            Restrictions.AddToResultList(ref list, new Dictionary<string, string> { { "A", "first" }, { "B", "other" } });
            Assert.Equal("first; second", list["A"]);
            Assert.Equal("other", list["B"]);

            // whole messages are compared: the last or only one repeated is skipped, a tail of another is added
            Restrictions.AddToResultList(ref list, "A", "second");
            Restrictions.AddToResultList(ref list, "B", "other");
            Restrictions.AddToResultList(ref list, "C", "not released; checked out");
            // "released" is only the tail of "not released" and not a whole message, so it is
            // appended.
            Restrictions.AddToResultList(ref list, "C", "released");
            Assert.Equal("first; second", list["A"]);
            Assert.Equal("other", list["B"]);
            Assert.Equal("not released; checked out; released", list["C"]);
        }

        [Fact]
        public void AdminIgnoringTheDialogClearsTheRestrictions()
        {
            var list = new Dictionary<string, string> { { "Part-1", "state Released" } };
            // Without the dialog, the same dictionary comes back untouched.
            Assert.Same(list, Restrictions.GetAdminDialogResultRestrictions(list, false));
            Assert.Single(list);

            // The forms timer ticks on the message loop that the modal dialog runs. It polls every
            // 200 ms until the form exists and then answers Ignore.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<Ixsato.EVVETIA.Common4VLT.Forms.RestrictionsResultForm>().FirstOrDefault();
                if (form != null) { timer.Stop(); form.DialogResult = DialogResult.Ignore; }
            };
            timer.Start();
            Restrictions.GetAdminDialogResultRestrictions(list, true);
            // Ignore clears the dictionary that was passed in.
            Assert.Empty(list);
        }

        [Fact]
        public void StaticRestrictionsComeFromTheRulesAssemblyOrAsOneError()
        {
            var v = new TestVault();
            var file = v.Server.AddFile("$/A", "a.ipt", new byte[1]);
            var entities = new List<IEntity> { new FileIteration(v.Cn, file) };
            string dll = Ixsato.EVVETIA.Common4VLT.VaultTools.Restrictions.VtrDllFfn;
            // Removing the rules assembly makes the lookup report one error entry instead of
            // throwing.
            if (System.IO.File.Exists(dll)) System.IO.File.Delete(dll);

            var missing = Ixsato.EVVETIA.Common4VLT.VaultTools.Restrictions.GetStaticRestrictions(v.Cn, entities).Single();
            Assert.Equal(Enums.Result.Error, missing.Level);
            Assert.Contains("not found", missing.Message);

            ExternalAssembly.Install("ASC.Rules.cs", dll);
            // With the rules installed, the one entity gives one warning whose source is its file
            // name.
            var found = Ixsato.EVVETIA.Common4VLT.VaultTools.Restrictions.GetStaticRestrictions(v.Cn, entities).Single();
            Assert.Equal("a.ipt", found.Source);
            Assert.Equal(Enums.Result.Warning, found.Level);
        }
    }
}
