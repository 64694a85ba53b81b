/*
 * Checks how PropertyMaster reads property values by display name, handles enumerated values,
 * finds category assignments, takes item numbers from file BOM data, lists editable definitions
 * and makes thumbnails. Each test sets up definitions and values on the test vault's server. It
 * then compares what the methods return with what the server holds.
 */
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class PropertyMasterTests
    {
        [Fact]
        public void ValuesByDisplayNameFallBackToTypeDefaults()
        {
            var v = new TestVault();
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var qty = v.Server.AddPropDef("Qty", DataType.Numeric, "FILE");
            v.Server.AddPropDef("Approved", DataType.Bool, "FILE");
            var a = v.Server.AddFile("$/A", "a.txt", new byte[0]);
            var b = v.Server.AddFile("$/B", "b.txt", new byte[0]);
            v.Server.Values(a.Id)[title.Id] = "Plate";
            v.Server.Values(a.Id)[qty.Id] = 4.0;

            // Names match regardless of case, so "title" finds Title. Values come back per entity
            // Id, in the order of the requested names.
            var vals = PropertyMaster.GetEntsPropVals(v.Cn, Enums.ClassIds.FILE, new[] { a.Id, b.Id }, new[] { "title", "Qty", "Approved" });
            Assert.Equal(new object[] { "Plate", 4.0, false }, vals[a.Id]);
            // File b has no values, so each falls back to the default of its type: an empty
            // string, 0 and false.
            Assert.Equal(new object[] { "", 0, false }, vals[b.Id]);
            // GetPropVals for one file also follows the requested order, here Qty before Title.
            Assert.Equal(new object[] { 4.0, "Plate" }, PropertyMaster.GetPropVals(v.Cn, new FileIteration(v.Cn, a), new[] { "Qty", "Title" }));

            // One unknown name fails the whole call. The message names the property, the vault and
            // the entity class.
            var ex = Assert.Throws<Exception>(() => PropertyMaster.GetEntsPropVals(v.Cn, Enums.ClassIds.FILE, new[] { a.Id }, new[] { "Title", "Colour" }));
            Assert.Equal("Property 'Colour' not found in vault 'Vault' for entity type 'FILE'", ex.Message);
        }

        [Fact]
        public void EnumeratedValueKeptOnlyWhenInList()
        {
            var v = new TestVault();
            var def = v.Server.AddPropDef("Finish", DataType.String, "FILE");
            def.ListValArray = new object[] { "Matt", "Gloss" };
            def.DfltVal = "Matt";
            var propDef = v.Cn.PropertyManager.GetPropertyDefinitions("FILE", null, PropertyDefinitionFilter.IncludeAll)["Finish"];

            // With the check turned on, a value in the list is kept and any other value is
            // replaced by the definition's default, Matt.
            Assert.Equal("Gloss", PropertyMaster.GetEnumeratedPropVal(propDef, "Gloss", true));
            Assert.Equal("Matt", PropertyMaster.GetEnumeratedPropVal(propDef, "Satin", true));
            // Without the check, the value passes through unchanged.
            Assert.Equal("Satin", PropertyMaster.GetEnumeratedPropVal(propDef, "Satin"));
        }

        [Fact]
        public void UserDefinedPropDefIdsOfOneCategory()
        {
            var v = new TestVault();
            var part = v.Server.AddCategory("Part", "FILE");
            var doc = v.Server.AddCategory("Document", "FILE");
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var cost = v.Server.AddPropDef("Cost", DataType.Numeric, "FILE");
            var cs = v.Cn.WebServiceManager.CategoryService;
            cs.UpdateCategoriesBehaviorAssignmentTypes("UserDefinedProperty", title.Id, new[] { part.Id, doc.Id }, new[] { BehaviorAssignmentType.Default, BehaviorAssignmentType.Default });
            cs.UpdateCategoriesBehaviorAssignmentTypes("UserDefinedProperty", cost.Id, new[] { doc.Id }, new[] { BehaviorAssignmentType.Default });
            // A LifeCycle assignment on Part is not a user-defined property, so Part yields only
            // Title.
            cs.UpdateCategoriesBehaviorAssignmentTypes("LifeCycle", 5, new[] { part.Id }, new[] { BehaviorAssignmentType.Default });

            Assert.Equal(new[] { title.Id }, PropertyMaster.GetUserDefinedPropDefIdsByCategory(v.Cn.WebServiceManager, part.Id));
            // Document has both properties assigned, returned as Title then Cost.
            Assert.Equal(new[] { title.Id, cost.Id }, PropertyMaster.GetUserDefinedPropDefIdsByCategory(v.Cn.WebServiceManager, doc.Id));
        }

        [Fact]
        public void ItemNumberReadFromTheMappedBomValue()
        {
            var v = new TestVault();
            var src = v.Server.AddContentSource("Inventor", ".ipt");
            // Maps the item Number property to the PartNumber moniker of the content source that
            // handles .ipt files.
            v.Server.AddMapping(v.Server.PropDefBySysName("Number").Def, "ITEM", src, "PartNumber", AllowedMappingDirection.FileToVault);
            var part = v.Server.AddFile("$/P", "p.ipt", new byte[0]);
            var text = v.Server.AddFile("$/P", "p.txt", new byte[0]);
            // The BOM has one component with two attributes. PropId 2 is the PartNumber moniker,
            // so its value P-100 becomes the item number, and Description's value Bracket is
            // ignored.
            v.Server.Version(part.Id).Bom = new BOM
            {
                CompArray = new[] { new BOMComp { Id = 0, UniqueId = "p" } },
                PropArray = new[] { new BOMProp { Id = 1, Moniker = "Description" }, new BOMProp { Id = 2, Moniker = "PartNumber" } },
                CompAttrArray = new[] { new BOMCompAttr { Id = 1, CompId = 0, PropId = 2, Val = "P-100" }, new BOMCompAttr { Id = 2, CompId = 0, PropId = 1, Val = "Bracket" } },
            };

            Assert.Equal("P-100", PropertyMaster.GetItemNumberByFileProperties(new FileIteration(v.Cn, part)));
            // A .txt file has no mapped content source, so no number is found and the result is
            // null.
            Assert.Null(PropertyMaster.GetItemNumberByFileProperties(new FileIteration(v.Cn, text)));
        }

        [Fact]
        public void DefinitionsWithFriendlyDataTypeAreEditableAndSorted()
        {
            var v = new TestVault();
            v.Server.AddPropDef("Zeta", DataType.String, "FILE");
            v.Server.AddPropDef("Alpha", DataType.Numeric, "FILE");
            v.Server.AddPropDef("Preview", DataType.Image, "FILE");
            v.Server.AddPropDef("Other", DataType.Bool, "ITEM");

            // Image definitions and definitions of other entity classes are left out. The rest
            // come sorted by display name, Alpha before Zeta.
            Assert.Equal(new[] { "Alpha", "Zeta" }, PropertyMaster.GetPropertyDefinitionsWithFriendlyDataType(v.Cn, Enums.ClassIds.FILE).Select(d => d.DisplayName));
        }

        [Fact]
        public void ThumbnailFromImageBytes()
        {
            var ms = new System.IO.MemoryStream();
            using (var bmp = new System.Drawing.Bitmap(8, 8))
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

            // The 8x8 image is scaled to exactly the requested 4x3, so the aspect ratio is not
            // kept.
            var thumb = PropertyMaster.GetThumbnail(ms.ToArray(), 4, 3);
            Assert.Equal(new System.Drawing.Size(4, 3), thumb.Size);
            // Input that is not image bytes yields null instead of an exception.
            Assert.Null(PropertyMaster.GetThumbnail("not an image", 4, 3));
        }
    }
}
