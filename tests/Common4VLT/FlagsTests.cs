/*
 * Tests Flags, which reads flags written as |NAME| tokens in the text given when categories and
 * lifecycle states are created. xUnit builds a fresh instance per test, so each test gets its own
 * TestVault with the fixtures from the constructor.
 */
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class FlagsTests
    {
        readonly TestVault v = new TestVault();
        readonly Cat bought, made, plain;
        readonly LfCycDef release, draft;

        public FlagsTests()
        {
            // Bought carries PURCH and NOBOM after free text, Made carries MFG, and Plain has
            // none. The ITEM category with PURCH must not show up in file-class lookups.
            bought = v.Server.AddCategory("Bought", "FILE", "Purchased part |PURCH|NOBOM|");
            made = v.Server.AddCategory("Made", "FILE", "|MFG|");
            plain = v.Server.AddCategory("Plain", "FILE");
            v.Server.AddCategory("Bought item", "ITEM", "|PURCH|");
            // After name and description, the arguments alternate state name and flag text.
            // Release gets three states (WIP, INREV, and empty for Released); Draft gets one WIP
            // state.
            release = v.Server.AddLifeCycle("Release", "engineering release", "Work in progress", "|WIP|", "In review", "|INREV|", "Released", "");
            draft = v.Server.AddLifeCycle("Draft", "", "Work in progress", "|WIP|");
        }

        [Fact]
        public void CategoryFlagsMustAllBePresent()
        {
            var flags = new Flags(v.Cn);
            Assert.True(flags.CatIsPurchased(bought.Id));
            // Combined flags require every flag to be present: PURCH|MFG fails for Bought because
            // MFG is missing.
            Assert.True(flags.HasFlag(bought.Id, Flags.CategoryFlags.PURCH | Flags.CategoryFlags.NOBOM));
            Assert.False(flags.HasFlag(bought.Id, Flags.CategoryFlags.PURCH | Flags.CategoryFlags.MFG));
            Assert.False(flags.CatIsPurchased(made.Id));
            // NoFlag matches only a category that has no flag at all.
            Assert.True(flags.HasFlag(plain.Id, Flags.CategoryFlags.NoFlag));
            Assert.False(flags.HasFlag(bought.Id, Flags.CategoryFlags.NoFlag));
            // An unknown category id throws.
            Assert.Throws<Exception>(() => flags.HasFlag(999999L, Flags.CategoryFlags.PURCH));
        }

        [Fact]
        public void CategoriesOfClassWithFlag()
        {
            var cats = new Flags(v.Cn).GetCatsByClassIdAndCatFlag(Enums.ClassIds.FILE, Flags.CategoryFlags.PURCH);
            Assert.Equal(new[] { "Bought" }, cats.Select(c => c.Name));
        }

        [Fact]
        public void StateAndLifecycleFlags()
        {
            var flags = new Flags(v.Cn);
            Assert.True(flags.HasFlag(release.StateArray[1].Id, Flags.LfCycStateFlags.INREV));
            Assert.True(flags.HasFlag(release.StateArray[2].Id, Flags.LfCycStateFlags.NoFlag));
            Assert.True(flags.AnyStateInLfCycDefContainsFlag(release.Id, Flags.LfCycStateFlags.INREV));
            Assert.False(flags.AnyStateInLfCycDefContainsFlag(draft.Id, Flags.LfCycStateFlags.INREV));
            // Draft's own description is empty, so the lifecycle itself reports NoFlag.
            Assert.True(flags.HasFlag(draft.Id, Flags.LfCycleFlags.NoFlag));
        }
    }
}
