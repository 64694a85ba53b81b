/*
 * Flattens a Vault file's structured bill of materials into rows with summed quantities, reading
 * BOM data through the document service of a Vault connection. GetFileBOMRows loads a file's BOM,
 * walks the depth-1 occurrences of its structured scheme, skips phantoms, recurses into reference
 * components with a multiplied quantity, and turns other components into FileBOMRow objects.
 * GetQuantities computes each row's count and total by walking instances up through reference
 * parents, and SumUpToExisting merges rows of the same component. BOMs are cached per file id for
 * the lifetime of the retriever, so repeated references and structure lookups reuse one service
 * call per file.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Die Klasse ist noch nicht final getestet. --> Ist gestorben.
    /// </summary>
    [Obsolete("souborové kusovníky zpracovávat přes BOM zapsaný v iVlastnosti .iam (tdb)")]
    public class FileBOMRetriever
    {
        /// <summary>
        /// The Vault connection whose WebServiceManager.DocumentService supplies every BOM; set
        /// once in the constructor.
        /// </summary>
        private Connection VltCn { get; set; }

        /// <summary>
        /// Maps file id to the BOM returned by the document service; filled lazily by
        /// GetFileBOMByFileId and never cleared, so an instance keeps the Vault state seen at the
        /// first fetch of each file.
        /// </summary>
        private Dictionary<long, BOM> FileBOMCache;

        public FileBOMRetriever(Connection vaultConnection)
        {
            VltCn = vaultConnection;
            // The cache starts empty; one retriever can serve several top-level calls and shares
            // fetched BOMs between them.
            FileBOMCache = new Dictionary<long, BOM>();
        }

        private BOM GetFileBOMByFileId(long fileId)
        {
            // Caching is by key presence, so a null BOM returned by the service is cached too and
            // not fetched again.
            if (!FileBOMCache.ContainsKey(fileId))
            {
                FileBOMCache.Add(fileId, VltCn.WebServiceManager.DocumentService.GetBOMByFileId(fileId));
            }
            return FileBOMCache[fileId];
        }

        /// <summary>
        /// Returns top level BOM component of BOM component in params
        /// </summary>
        /// <param name="bomCompInParentsBOM"></param>
        /// <returns></returns>
        private BOMComp GetBOMCompAsTopBOMComp(BOMComp bomCompInParentsBOM)
        {
            BOMComp res = bomCompInParentsBOM;
            // Only file references with a valid id are resolved, to the component with a matching
            // UniqueId in the referenced file's BOM. Otherwise the component is returned as given.
            if (bomCompInParentsBOM.XRefTyp == XRefTypeEnum.kXRefTypeFile && bomCompInParentsBOM.XRefId > -1)
            {
                // The referenced file's BOM comes through the cache; the match is found by
                // checking whether the parent's UniqueId contains the child's UniqueId as a
                // substring, not by equality.
                var refFileBOM = GetFileBOMByFileId(bomCompInParentsBOM.XRefId);
                if (refFileBOM != null)
                    res = refFileBOM.CompArray.FirstOrDefault(c => bomCompInParentsBOM.UniqueId.Contains(c.UniqueId)) ?? bomCompInParentsBOM;
            }
            return res;
        }

        /// <summary>
        /// Recursively processes the structured BOM of the file and returns its rows, ordered by position.
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public IEnumerable<FileBOMRow> GetFileBOMRows(long fileId)
        {
            // The top-level file counts once, so the multiplier starts at 1 and only grows through
            // reference levels.
            return GetFileBOMRows(fileId, 1);
        }

        /// <summary>
        /// see GetFileBOMRows(long fileId) + cldQtyMultiplicator - quantity of file according to parent
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="cldQtyMultiplicator"></param>
        /// <returns></returns>
        private IEnumerable<FileBOMRow> GetFileBOMRows(long fileId, int cldQtyMultiplicator)
        {
            List<FileBOMRow> res = new List<FileBOMRow>();
            // itemExplanation records the step in progress so the exception built in the catch
            // names where the failure happened, e.g. "GetFileBOMRows/GetBOMQtys:" followed by the
            // inner message.
            string itemExplanation = "init";
            try
            {
                var fileBOM = GetFileBOMByFileId(fileId);
                // The loop body runs at most once: every path ends in break or throw, so break
                // acts as an early exit to the final ordering.
                while (fileBOM != null)
                {
                    itemExplanation = "GetTopBOMComp";
                    var topBOMComp = fileBOM.CompArray.FirstOrDefault();  //first occurence supposed as top level component
                    // A BOM whose first component is missing, normal or phantom yields no rows;
                    // any other top-level structure goes on to the scheme.
                    if (topBOMComp == null || topBOMComp.BOMStruct == BOMStructureEnum.kNormalBOMStructure || topBOMComp.BOMStruct == BOMStructureEnum.kPhantomBOMStructure)  //non-ref (only instance) file occurence located on very vault, nothing for subcomponents
                        break;



                    itemExplanation = "GetBOMSchm";
                    if (fileBOM.SchmArray == null)
                        break;

                    // A missing scheme list ends with no rows, but a list without a structured
                    // scheme is an error that surfaces through the catch.
                    var structSchm = fileBOM.SchmArray.FirstOrDefault(s => s.SchmTyp == SchemeTypeEnum.kStructuredScheme);  //there is only core scheme by default in the BOM
                    if (structSchm == null)
                        throw new Exception("StructuredScheme BOM not available");


                    itemExplanation = "GetBOMSchmOccurs";
                    if (fileBOM.SchmOccArray == null)
                        break;

                    // Only root occurrences at depth 1 of the structured scheme are taken; deeper
                    // levels are reached by recursing into referenced files, not through this
                    // file's occurrence tree.
                    var structSchmOccs = fileBOM.SchmOccArray.Where(o => o.ParOccurId == -1 && o.SchmId == structSchm.Id && o.Depth == 1).ToArray();
                    if (structSchmOccs == null || structSchmOccs.Length == 0)
                        break;

                    foreach (var schmOcc in structSchmOccs)
                    {
                        itemExplanation = "GetCldBOMComp";
                        var cldBOMComp_InParentsBOM = fileBOM.CompArray.FirstOrDefault(c => c.Id == schmOcc.CompId);
                        var cldBOMComp_asTopBOMComp = GetBOMCompAsTopBOMComp(cldBOMComp_InParentsBOM);

                        if (cldBOMComp_InParentsBOM == null) throw new Exception("cldBOMComp_InParentsBOM is null");

                        itemExplanation = "GetBOMStructureEnum";
                        var cldBOMCompStructureEnum = cldBOMComp_InParentsBOM.BOMStruct;
                        // A child whose structure is unknown in the parent's BOM takes the
                        // structure of the component resolved in its own file, so a sub-assembly
                        // set to reference there is still recursed.
                        if (cldBOMCompStructureEnum == BOMStructureEnum.kUnknownBOMStructure && cldBOMComp_asTopBOMComp != null)
                            cldBOMCompStructureEnum = cldBOMComp_asTopBOMComp.BOMStruct;
                        switch (cldBOMCompStructureEnum)
                        {
                            // Phantom ignorieren
                            case BOMStructureEnum.kPhantomBOMStructure:
                                // continue moves to the next occurrence, so nothing below a
                                // phantom is reached from here.
                                continue;
                            // Verarbeitung abhängig von Position, ggf. deepen
                            case BOMStructureEnum.kReferenceBOMStructure:
                                itemExplanation = "Recurse:SumUp";
                                // The child's top-level instance count (ParId 0), times this file's
                                // own multiplier, becomes the multiplier for the referenced file's
                                // rows. First() on a missing instance would throw here.
                                var itemQty = fileBOM.InstArray.FirstOrDefault(i => i.CldId == cldBOMComp_InParentsBOM.Id && i.ParId == 0).Quant;
                                // Recursion uses the referenced file id; e.g. a child used 2 times
                                // in a file that already carries multiplier 3 has its rows scaled
                                // by 6. Its rows are merged into res, and the reference assembly
                                // itself gets no row.
                                FileBOMRow[] recursiveFBRows = GetFileBOMRows(cldBOMComp_InParentsBOM.XRefId, itemQty * cldQtyMultiplicator).ToArray();
                                SumUpToExisting(res, recursiveFBRows);
                                break;
                            default:
                                itemExplanation = "CreateFileBOMRowInstance";
                                // A row carries the referenced file id and the component resolved
                                // in that file's BOM, which SumUpToExisting compares by UniqueId.
                                FileBOMRow fbRow = new FileBOMRow(cldBOMComp_InParentsBOM.XRefId, cldBOMComp_asTopBOMComp);
                                itemExplanation = "GetBOMPos";
                                fbRow.DtlId = schmOcc.DtlId;
                                fbRow.Order = schmOcc.Order;
                                itemExplanation = "GetBOMQtys";
                                double calculatedQty = 0;
                                // Both values are scaled by the inherited multiplier; e.g. a count
                                // of 4 and total 10.0 inside a sub-assembly used 3 times become 12
                                // and 30.0. calculatedQty starts at 0 because GetQuantities only
                                // adds to it.
                                fbRow.Quant = GetQuantities(fileBOM, fbRow.BOMComp, schmOcc, ref calculatedQty) * cldQtyMultiplicator;
                                fbRow.TotalQty = calculatedQty * cldQtyMultiplicator;
                                itemExplanation = "GetBOMCompAttrs";
                                // Attributes are read from this file's BOM by the occurrence's
                                // component id, not from the resolved component.
                                fbRow.PopulateBOMCompAttrs(schmOcc.CompId, fileBOM);
                                SumUpToExisting(res, new[] { fbRow });
                                break;
                        }
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                // The inner exception is kept; a failure in a nested call is wrapped again at each
                // recursion level, so messages stack with the outermost step first.
                throw new Exception($"{nameof(GetFileBOMRows)}/{itemExplanation}:{ex.Message}", ex);
            }
            // Sorting by scheme Order runs after merging, so a merged row keeps the Order of the
            // first row added for its component.
            return res.OrderBy(fbr => fbr.Order);
        }

        /// <summary>
        /// Sums over every component in the BOM sharing the occurrence's UniqueId and XRefId, so
        /// one part placed in several spots counts once per instance; the count is returned and the
        /// summed total goes out through totalQty.
        /// </summary>
        private int GetQuantities(BOM bom, BOMComp bomComp, BOMSchmOccur schmOcc, ref double totalQty)
        {
            int quant = 0;
            string uniqueID = bom.CompArray.First(c => c.Id == schmOcc.CompId).UniqueId;
            long xRefId = bom.CompArray.First(c => c.Id == schmOcc.CompId).XRefId;

            foreach (var bc in bom.CompArray.Where(c => c.UniqueId == uniqueID && c.XRefId == xRefId))
            {
                foreach (var iterBOMInst in bom.InstArray.Where(i => i.CldId == bc.Id))
                {
                    int instQuant = iterBOMInst.Quant;
                    var hasOverCompQty = iterBOMInst.QuantOverde > -1;
                    // bomComp is the component resolved in the referenced file, so its BaseQty
                    // applies; without it each instance weighs 1.
                    double baseQty = bomComp == null ? 1 : bomComp.BaseQty;
                    // A non-negative QuantOverde replaces the instance's computed total; otherwise
                    // the total is the instance count times the component's base quantity, e.g. 3
                    // instances with base 2.5 give 7.5.
                    double instTotalQty = hasOverCompQty ? iterBOMInst.QuantOverde : instQuant * baseQty;
                    // A phantom instance zeroes both sums and leaves the loop over this
                    // component's instances, dropping what earlier instances added; later matching
                    // components are still added.
                    if (GetCompBOMStruct(bom, iterBOMInst) == BOMStructureEnum.kPhantomBOMStructure)
                    {
                        quant = 0;
                        totalQty = 0;
                        break;
                    }

                    var iBOMInst = iterBOMInst;
                    var iBOMComp = bom.CompArray.FirstOrDefault(c => c.Id == iBOMInst.ParId);
                    // Walks up through reference parents and multiplies the instance's quantity by
                    // each parent's count, e.g. 2 parts in a reference assembly used 3 times give
                    // 6. The first override found on the way replaces the total; after that the
                    // total is only scaled. A top-level instance (no parent) is not walked.
                    while (iBOMInst.ParId != 0 && GetCompBOMStruct(iBOMComp) == BOMStructureEnum.kReferenceBOMStructure)
                    {
                        // Each step moves to the parent's own instance and that instance's parent
                        // component, ending at ParId 0 or at a parent that is not a reference.
                        iBOMInst = bom.InstArray.FirstOrDefault(i => i.CldId == iBOMInst.ParId);
                        iBOMComp = bom.CompArray.FirstOrDefault(c => c.Id == iBOMInst.ParId);
                        instQuant *= iBOMInst.Quant;
                        if (!hasOverCompQty && iBOMInst.QuantOverde > -1)
                        {
                            instTotalQty = iBOMInst.QuantOverde;
                            hasOverCompQty = true;
                        }
                        else
                        {
                            instTotalQty = instTotalQty * iBOMInst.Quant;
                        }
                    }
                    // Each instance adds its own walked quantity and total to the component's sums.
                    quant += instQuant;
                    totalQty += instTotalQty;
                }
            }
            return quant;
        }

        /// <summary>
        /// Returns the component's own structure unless it is unknown; then, for a file component
        /// with non-zero id, it takes the first component of the referenced file's BOM, which
        /// GetFileBOMRows also treats as the top level.
        /// </summary>
        private BOMStructureEnum GetCompBOMStruct(BOMComp bomComp)
        {
            BOMStructureEnum bomStruct = bomComp.BOMStruct;
            if (bomStruct != BOMStructureEnum.kUnknownBOMStructure)
                return bomStruct;
            if (bomComp.Id != 0 && bomComp.XRefTyp == XRefTypeEnum.kXRefTypeFile)
            {
                var refFileBOM = GetFileBOMByFileId(bomComp.XRefId);
                if (refFileBOM != null && refFileBOM.CompArray != null)
                    bomStruct = refFileBOM.CompArray.FirstOrDefault().BOMStruct;
            }
            return bomStruct;
        }

        private BOMStructureEnum GetCompBOMStruct(BOM bom, BOMInst bomInst)
        {
            // An instance-level structure override wins over the component's structure; with no
            // override the child component is resolved through GetCompBOMStruct(BOMComp).
            switch (bomInst.BOMStructOverde)
            {
                case BOMStructureOverrideEnum.kNormalBOMStructureOverride:
                    return BOMStructureEnum.kNormalBOMStructure;
                case BOMStructureOverrideEnum.kPhantomBOMStructureOverride:
                    return BOMStructureEnum.kPhantomBOMStructure;
                case BOMStructureOverrideEnum.kInseparableBOMStructureOverride:
                    return BOMStructureEnum.kInseparableBOMStructure;
                case BOMStructureOverrideEnum.kReferenceBOMStructureOverride:
                    return BOMStructureEnum.kReferenceBOMStructure;
                case BOMStructureOverrideEnum.kPurchasedBOMStructureOverride:
                    return BOMStructureEnum.kPurchasedBOMStructure;
                default:
                    var child = bom.CompArray.FirstOrDefault(c => c.Id == bomInst.CldId);
                    return GetCompBOMStruct(child);
            }
        }

        private void SumUpToExisting(List<FileBOMRow> fbrsExisting, IEnumerable<FileBOMRow> fbrsToAdd)
        {
            if (fbrsToAdd == null || fbrsToAdd.Count() == 0) { return; }

            if (fbrsExisting == null) fbrsExisting = new List<FileBOMRow>();
            foreach (FileBOMRow fbrToAdd in fbrsToAdd)
            {
                FileBOMRow fbrExisting = null;

                // File components merge only when both file id and UniqueId match; other component
                // types merge on UniqueId alone, across files.
                if (fbrToAdd.BOMComp.CompTyp == ComponentTypeEnum.kFileComponent)
                {
                    fbrExisting = fbrsExisting.FirstOrDefault(r => r.FileId == fbrToAdd.FileId && r.BOMComp.UniqueId.Equals(fbrToAdd.BOMComp.UniqueId));
                }
                else
                {
                    fbrExisting = fbrsExisting.FirstOrDefault(r => r.BOMComp.UniqueId.Equals(fbrToAdd.BOMComp.UniqueId));
                }
                if (fbrExisting == null)
                    fbrsExisting.Add(fbrToAdd);
                else
                {
                    // Merging adds quantities into the row already listed; the added row's Order,
                    // DtlId and attributes are dropped.
                    fbrExisting.TotalQty += fbrToAdd.TotalQty;
                    fbrExisting.Quant += fbrToAdd.Quant;
                }
            }
        }
    }

    /// <summary>
    /// One flattened BOM line: the file and resolved component it refers to, its position from the
    /// structured scheme, its summed count and total quantity, and its component attributes.
    /// </summary>
    public class FileBOMRow
    {
        public FileBOMRow(long fileId, BOMComp bomComp)
        {
            FileId = fileId;
            BOMComp = bomComp;
        }

        public long FileId { get; private set; }
        public BOMComp BOMComp { get; private set; }
        public string DtlId { get; set; }
        public int Order { get; set; }
        /// <summary>
        /// Holds the integer instance count from GetQuantities after scaling by the multiplier and
        /// summing across merged rows.
        /// </summary>
        public double Quant { get; set; }
        public double TotalQty { get; set; }
        public List<FileBOMCompAttr> BOMCompAttrs { get; private set; }

        public void PopulateBOMCompAttrs(long bomCompId, BOM bom)
        {
            // The list exists after any call, even when the BOM has no attributes; repeated calls
            // append to it.
            if (BOMCompAttrs == null) BOMCompAttrs = new List<FileBOMCompAttr>();
            if (bom == null || bom.CompAttrArray == null) return;

            var compAttrs = bom.CompAttrArray.Where(ca => ca.CompId == bomCompId);
            if (compAttrs == null)
                return;

            foreach (var bca in compAttrs)
            {
                // Each attribute value is paired with the BOM property of the same id, or with
                // null when none matches.
                var bomProp = bom.PropArray.FirstOrDefault(bp => bp.Id == bca.PropId);
                var fca = new FileBOMCompAttr(bomProp, bca.Val);
                BOMCompAttrs.Add(fca);
            }
        }
    }

    /// <summary>
    /// One component attribute value together with its BOM property definition.
    /// </summary>
    public class FileBOMCompAttr
    {
        public FileBOMCompAttr(BOMProp bomProp, string val)
        {
            BomProp = bomProp;
            Val = val;
        }
        public BOMProp BomProp { get; private set; }
        public string Val { get; private set; }
    }
}
