/*
 * Checks how the suite's BOM helpers total part quantities. Each BOM is built by hand from
 * components, instances and occurrences and attached to file versions on the in-memory server.
 * Each test asks FileBOMRetriever for the flattened rows of an assembly, or Bomings for the
 * position, quantity and unit of one occurrence. The results are compared with quantities worked
 * out in the comments. Reference sub-assemblies are expected to be dissolved, with their children
 * multiplied by the instance count, and phantom layers to be counted through. A component's
 * structure is expected to come from its own file's BOM when one is attached.
 */
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
#pragma warning disable 618 // FileBOMRetriever and Bomings are marked obsolete, still public
    public class BomTests
    {
        /// <summary>
        /// In most BOMs below, component 0 is the owning file itself, and its structure there is
        /// the one expected to be read for that file.
        /// </summary>
        static BOMComp Comp(long id, File f, BOMStructureEnum structure, double baseQty = 1)
        {
            return new BOMComp { Id = id, UniqueId = f.Name, XRefId = f.Id, XRefTyp = XRefTypeEnum.kXRefTypeFile, BOMStruct = structure, BaseQty = baseQty, BaseUOM = "Each", CompTyp = ComponentTypeEnum.kFileComponent };
        }

        /// <summary>
        /// QuantOverde stays at the type's -1; only ChildDataCountsThroughPhantomLayersOnly sets an
        /// override.
        /// </summary>
        static BOMInst Inst(long parId, long cldId, int quant) { return new BOMInst { ParId = parId, CldId = cldId, Quant = quant }; }

        /// <summary>
        /// Every occurrence lies in scheme 1 at depth 1. DtlId is the position text and Order the
        /// sort order.
        /// </summary>
        static BOMSchmOccur Occ(long compId, string dtlId, int order) { return new BOMSchmOccur { SchmId = 1, CompId = compId, DtlId = dtlId, Order = order, Depth = 1 }; }

        /// <summary>
        /// Gives a single structured scheme with id 1, matching Occ, and empty rather than null
        /// property and attribute arrays.
        /// </summary>
        static BOM Bom(BOMComp[] comps, BOMInst[] insts, params BOMSchmOccur[] occs)
        {
            return new BOM { CompArray = comps, InstArray = insts, SchmOccArray = occs, SchmArray = new[] { new BOMSchm { Id = 1, SchmTyp = SchemeTypeEnum.kStructuredScheme } }, PropArray = new BOMProp[0], CompAttrArray = new BOMCompAttr[0] };
        }

        [Fact]
        public void FileBomRowsMultiplyReferenceSubassembliesAndSkipPhantoms()
        {
            var v = new TestVault();
            File asm = v.Server.AddFile("$/A", "asm.iam", new byte[0]), sub = v.Server.AddFile("$/A", "sub.iam", new byte[0]), ph = v.Server.AddFile("$/A", "ph.iam", new byte[0]);
            File bolt = v.Server.AddFile("$/P", "bolt.ipt", new byte[0]), plate = v.Server.AddFile("$/P", "plate.ipt", new byte[0]);
            // In asm's BOM the sub-assembly is unknown and ph is phantom. The sub's structure is
            // set by its own BOM below.
            var main = Bom(new[] { Comp(0, asm, BOMStructureEnum.kUnknownBOMStructure), Comp(1, bolt, BOMStructureEnum.kNormalBOMStructure), Comp(2, sub, BOMStructureEnum.kUnknownBOMStructure), Comp(3, ph, BOMStructureEnum.kPhantomBOMStructure) },
                new[] { Inst(0, 1, 1), Inst(0, 2, 3), Inst(0, 3, 1) }, Occ(1, "1", 1), Occ(2, "2", 2), Occ(3, "3", 3));
            main.PropArray = new[] { new BOMProp { Id = 1, Moniker = "Description" } };
            main.CompAttrArray = new[] { new BOMCompAttr { Id = 5, CompId = 1, PropId = 1, Val = "Bolt M8" } };
            v.Server.Version(asm.Id).Bom = main;
            // sub marks itself reference in its own BOM, so its 2 bolts and 4 plates are folded
            // into asm's rows, times the 3 instances of sub.
            v.Server.Version(sub.Id).Bom = Bom(new[] { Comp(0, sub, BOMStructureEnum.kReferenceBOMStructure), Comp(1, bolt, BOMStructureEnum.kNormalBOMStructure), Comp(2, plate, BOMStructureEnum.kNormalBOMStructure, 0.5) },
                new[] { Inst(0, 1, 2), Inst(0, 2, 4) }, Occ(1, "1", 1), Occ(2, "2", 2));

            // Only bolt and plate are expected, in that order; sub and ph give no row of their
            // own.
            var rows = new FileBOMRetriever(v.Cn).GetFileBOMRows(asm.Id).ToArray();

            // bolt: 1 in the assembly + 2 in each of 3 reference sub-assemblies; plate: 4 x 3, base quantity 0.5
            Assert.Equal(new[] { bolt.Id, plate.Id }, rows.Select(r => r.FileId));
            Assert.Equal(new[] { 7.0, 12.0 }, rows.Select(r => r.Quant));
            // TotalQty is Quant times base quantity: 7 x 1 for the bolt and 12 x 0.5 for the
            // plate.
            Assert.Equal(new[] { 7.0, 6.0 }, rows.Select(r => r.TotalQty));
            // The Description attribute set on bolt's component in asm's BOM travels with the row.
            Assert.Equal("Bolt M8", rows[0].BOMCompAttrs.Single().Val);
        }

        [Fact]
        public void NestedReferenceSubassembliesMultiplyThroughEveryLevel()
        {
            var v = new TestVault();
            File asm = v.Server.AddFile("$/A", "asm2.iam", new byte[0]), sub1 = v.Server.AddFile("$/A", "sub1.iam", new byte[0]), sub2 = v.Server.AddFile("$/A", "sub2.iam", new byte[0]);
            File nut = v.Server.AddFile("$/P", "nut.ipt", new byte[0]);
            v.Server.Version(asm.Id).Bom = Bom(new[] { Comp(0, asm, BOMStructureEnum.kUnknownBOMStructure), Comp(1, sub1, BOMStructureEnum.kUnknownBOMStructure) }, new[] { Inst(0, 1, 3) }, Occ(1, "1", 1));
            // sub1 and sub2 each mark themselves reference in their own BOMs, while their parents
            // list them as unknown.
            v.Server.Version(sub1.Id).Bom = Bom(new[] { Comp(0, sub1, BOMStructureEnum.kReferenceBOMStructure), Comp(1, sub2, BOMStructureEnum.kUnknownBOMStructure) }, new[] { Inst(0, 1, 2) }, Occ(1, "1", 1));
            v.Server.Version(sub2.Id).Bom = Bom(new[] { Comp(0, sub2, BOMStructureEnum.kReferenceBOMStructure), Comp(1, nut, BOMStructureEnum.kNormalBOMStructure) }, new[] { Inst(0, 1, 1) }, Occ(1, "1", 1));

            var row = new FileBOMRetriever(v.Cn).GetFileBOMRows(asm.Id).Single();

            // 1 nut in each of 2 sub2 in each of 3 sub1
            Assert.Equal(nut.Id, row.FileId);
            Assert.Equal(new[] { 6.0, 6.0 }, new[] { row.Quant, row.TotalQty });
        }

        [Fact]
        public void InstancesAfterATopLevelInstanceAreCounted()
        {
            var v = new TestVault();
            File asm = v.Server.AddFile("$/A", "asm.iam", new byte[0]), sub = v.Server.AddFile("$/A", "sub.iam", new byte[0]), ph = v.Server.AddFile("$/A", "ph.iam", new byte[0]);
            File bolt = v.Server.AddFile("$/P", "bolt.ipt", new byte[0]);
            // ph's own BOM marks it phantom; only the Bomings call below uses it.
            v.Server.Version(ph.Id).Bom = Bom(new[] { Comp(0, ph, BOMStructureEnum.kPhantomBOMStructure) }, new BOMInst[0]);
            // 1 bolt directly, then 2 bolts in each of 3 sub (reference) or 3 ph (phantom)
            v.Server.Version(asm.Id).Bom = Bom(new[] { Comp(0, asm, BOMStructureEnum.kUnknownBOMStructure), Comp(1, bolt, BOMStructureEnum.kNormalBOMStructure), Comp(2, sub, BOMStructureEnum.kReferenceBOMStructure) },
                new[] { Inst(0, 1, 1), Inst(0, 2, 3), Inst(2, 1, 2) }, Occ(1, "1", 1));
            // A separate BOM for Bomings, in which the bolt is component 2, the one the occurrence
            // below points at.
            var bom = Bom(new[] { Comp(0, asm, BOMStructureEnum.kNormalBOMStructure), Comp(1, ph, BOMStructureEnum.kUnknownBOMStructure), Comp(2, bolt, BOMStructureEnum.kNormalBOMStructure) },
                new[] { Inst(0, 1, 3), Inst(0, 2, 1), Inst(1, 2, 2) });
            string pos, uom;
            double qty;

            var row = new FileBOMRetriever(v.Cn).GetFileBOMRows(asm.Id).Single();
            Bomings.GetFileBomChildData(v.Cn.WebServiceManager.DocumentService, bom, Occ(2, "1", 1), true, out pos, out qty, out uom);

            // Both helpers must keep counting past the first top-level instance: 1 + 3 x 2 = 7.
            Assert.Equal(new[] { 7.0, 7.0, 7.0 }, new[] { row.Quant, row.TotalQty, qty });
        }

        [Fact]
        public void PartUnderSeveralReferenceParentsCountsEachParentOnce()
        {
            var v = new TestVault();
            File asm = v.Server.AddFile("$/A", "asm.iam", new byte[0]), sub1 = v.Server.AddFile("$/A", "sub1.iam", new byte[0]), sub2 = v.Server.AddFile("$/A", "sub2.iam", new byte[0]);
            File bolt = v.Server.AddFile("$/P", "bolt.ipt", new byte[0]);
            v.Server.Version(asm.Id).Bom = Bom(new[] { Comp(0, asm, BOMStructureEnum.kUnknownBOMStructure), Comp(1, bolt, BOMStructureEnum.kNormalBOMStructure, 0.5), Comp(2, sub1, BOMStructureEnum.kReferenceBOMStructure), Comp(3, sub2, BOMStructureEnum.kReferenceBOMStructure) },
                new[] { Inst(0, 2, 3), Inst(0, 3, 2), Inst(2, 1, 2), Inst(3, 1, 1) }, Occ(1, "1", 1));

            // Each reference parent adds its own instances once: 3 x 2 + 2 x 1 = 8, then 8 x 0.5 =
            // 4.
            var row = new FileBOMRetriever(v.Cn).GetFileBOMRows(asm.Id).Single();

            // 2 bolts in each of 3 sub1 and 1 bolt in each of 2 sub2, base quantity 0.5
            Assert.Equal(new[] { 8.0, 4.0 }, new[] { row.Quant, row.TotalQty });
        }

        [Fact]
        public void ComponentMissingInTheReferencedFileBomKeepsTheParentsCopy()
        {
            var v = new TestVault();
            File asm = v.Server.AddFile("$/A", "asm.iam", new byte[0]), bolt = v.Server.AddFile("$/P", "bolt.ipt", new byte[0]), plate = v.Server.AddFile("$/P", "plate.ipt", new byte[0]);
            v.Server.Version(asm.Id).Bom = Bom(new[] { Comp(0, asm, BOMStructureEnum.kUnknownBOMStructure), Comp(1, bolt, BOMStructureEnum.kNormalBOMStructure) }, new[] { Inst(0, 1, 2) }, Occ(1, "1", 1));
            // bolt's own BOM has no component for bolt, only one for plate. So nothing there
            // replaces the component from asm's BOM, and plate gives no row.
            v.Server.Version(bolt.Id).Bom = Bom(new[] { Comp(0, plate, BOMStructureEnum.kNormalBOMStructure) }, new BOMInst[0]);

            var row = new FileBOMRetriever(v.Cn).GetFileBOMRows(asm.Id).Single();

            Assert.Equal("bolt.ipt", row.BOMComp.UniqueId);
            // Quant is 2 from the single instance, and TotalQty is the same because the base
            // quantity is 1.
            Assert.Equal(new[] { 2.0, 2.0 }, new[] { row.Quant, row.TotalQty });
        }

        [Fact]
        public void ChildDataCountsThroughPhantomLayersOnly()
        {
            var v = new TestVault();
            File asm = v.Server.AddFile("$/A", "asm.iam", new byte[0]), sub = v.Server.AddFile("$/A", "sub.iam", new byte[0]), ph = v.Server.AddFile("$/A", "ph.iam", new byte[0]);
            File bolt = v.Server.AddFile("$/P", "bolt.ipt", new byte[0]), nut = v.Server.AddFile("$/P", "nut.ipt", new byte[0]);
            v.Server.Version(ph.Id).Bom = Bom(new[] { Comp(0, ph, BOMStructureEnum.kPhantomBOMStructure) }, new BOMInst[0]);
            v.Server.Version(sub.Id).Bom = Bom(new[] { Comp(0, sub, BOMStructureEnum.kReferenceBOMStructure) }, new BOMInst[0]);
            var boltInPhantom = Inst(1, 2, 2);
            // The override of 2.5 is expected to take the place of this instance's quantity of 2.
            boltInPhantom.QuantOverde = 2.5;
            // Here ph and sub are unknown; their own BOMs make them phantom and reference.
            var bom = Bom(new[] { Comp(0, asm, BOMStructureEnum.kNormalBOMStructure), Comp(1, ph, BOMStructureEnum.kUnknownBOMStructure), Comp(2, bolt, BOMStructureEnum.kNormalBOMStructure), Comp(3, sub, BOMStructureEnum.kUnknownBOMStructure), Comp(4, nut, BOMStructureEnum.kNormalBOMStructure) },
                new[] { Inst(0, 1, 3), boltInPhantom, Inst(0, 3, 1), Inst(3, 4, 5) });
            var ds = v.Cn.WebServiceManager.DocumentService;
            string pos, uom;
            double qty;

            // DtlId is null, so the position is expected from Order 4, and the quantity is 3 ph x
            // 2.5 = 7.5.
            Bomings.GetFileBomChildData(ds, bom, Occ(2, null, 4), true, out pos, out qty, out uom);
            Assert.Equal(new object[] { "4", 7.5, "Each" }, new object[] { pos, qty, uom });
            // With false, no position is returned.
            Bomings.GetFileBomChildData(ds, bom, Occ(2, null, 4), false, out pos, out qty, out uom);
            Assert.Null(pos);
            // a part inside a reference sub-assembly is not counted at this level
            Bomings.GetFileBomChildData(ds, bom, Occ(4, "7", 5), true, out pos, out qty, out uom);
            Assert.Equal(new object[] { "7", 0.0 }, new object[] { pos, qty });
        }
    }
#pragma warning restore 618
}
