/*
 * Computes a component's quantity from a Vault file BOM by walking its instances and multiplying
 * through phantom parent assemblies up to the root. Component types are decided by a server call
 * that reads each component file's own BOM structure. GetFileBomChildData is the entry point that
 * combines position, rolled-up quantity and unit for one schema occurrence.
 */
using Autodesk.Connectivity.WebServices;
using System;
using System.Linq;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Bom und related (ItemBomRow) werden hier verarbeitet
    /// </summary>
    [Obsolete("dále nepoužívat !! (zrušit po přechodu Contoso-Ceramics na položky), v nouzi nahradit pomocí FileBOMRetriever, jinak pro soubory preferovat TDB", false)]
    public class Bomings
    {
        /// <summary>
        /// Marking Obsolete with error set to true makes any use a compile error, and the
        /// constructor throws in any case.
        /// </summary>
        [Obsolete("přesunuto do VaultCommon.ItemBomRow", true)]
        public class ItemBomRow
        {
            [Obsolete("použij VaultCommon.ItemBomRow", true)]
            public ItemBomRow(Item item)
            {
                throw new Exception();
            }

            public Item Item { get; set; }
            public string Pos { get; set; }
            public double Qty { get; set; }
            public string Uom { get; set; }
        }

        /// <summary>
        /// The position is the detail id. When that is empty and the flag is set, the row order
        /// number is used instead. The unit comes from Single, which throws unless exactly one
        /// component matches the occurrence's component id.
        /// </summary>
        public static void GetFileBomChildData(DocumentService docSvc, BOM bom, BOMSchmOccur schmOcc, bool useBomRowLineIfDetailIdIsMissing
                                             , out string pozice, out double qty, out string uom)
        {
            pozice = schmOcc.DtlId;
            if (String.IsNullOrEmpty(pozice) & useBomRowLineIfDetailIdIsMissing)
            {
                pozice = schmOcc.Order.ToString();
            }
            qty = Bomings.GetCldCompQty(docSvc, bom, schmOcc);
            uom = bom.CompArray.Single(c => c.Id == schmOcc.CompId).BaseUOM;
        }

        /// <summary>
        /// Sums over every component sharing the occurrence's UniqueId and XRefId, which covers the
        /// same part appearing as several components. Instances directly under the root (ParId 0)
        /// add their own quantity. Instances under a phantom parent are multiplied up the chain of
        /// phantom parents until the root. Instances under any other parent add nothing. Example:
        /// quantity 2 inside phantom P, with P placed 3 times at the root, gives 2 × 3 = 6.
        /// </summary>
        internal static double GetCldCompQty(DocumentService docSvc, BOM bom, BOMSchmOccur schmOcc)
        {
            double qty = 0.0;
            string uniqueID = bom.CompArray.First(c => c.Id == schmOcc.CompId).UniqueId;
            long xRefId = bom.CompArray.First(c => c.Id == schmOcc.CompId).XRefId;
            foreach (BOMComp bc in bom.CompArray.Where(c => c.UniqueId == uniqueID && c.XRefId == xRefId))
            {
                double singleInstQty = 0.0;
                foreach (BOMInst compBOMInst in bom.InstArray.Where(i => i.CldId == bc.Id))
                {
                    // A repeat-current-level override sets this component's total to zero and
                    // stops, discarding quantities already summed from its earlier instances.
                    if (compBOMInst.BOMStructOverde == BOMStructureOverrideEnum.BSO_RepeatCurLvlSubAssy)
                    {
                        singleInstQty = 0;
                        break;
                    }
                    if (compBOMInst.ParId == 0)
                    {
                        singleInstQty += GetOverdeQty(compBOMInst);
                        continue;
                    }
                    var parXRefId = bom.CompArray.Single(c => c.Id == compBOMInst.ParId).XRefId;
                    long phantomBOMCompId = compBOMInst.ParId;
                    // A negative XRefId on the parent skips the phantom test, so that instance
                    // contributes nothing.
                    if (parXRefId >= 0L && IsPhantomComponent(docSvc, bom, phantomBOMCompId))
                    {
                        double singleLayerInstQty = GetOverdeQty(compBOMInst);
                        bool repeat;
                        do
                        {
                            repeat = false;
                            // Each branch below ends with break, so only the first instance of the
                            // current phantom component is followed at each level. Repeat is set
                            // only when climbing one level further.
                            foreach (BOMInst phantomBOMInst in bom.InstArray.Where(i => i.CldId == phantomBOMCompId))
                            {
                                if (phantomBOMInst.BOMStructOverde == BOMStructureOverrideEnum.BSO_RepeatCurLvlSubAssy)
                                {
                                    break;
                                }
                                if (phantomBOMInst.ParId == 0)
                                {
                                    // The root is reached, so the product of quantities along the
                                    // phantom chain is added.
                                    singleInstQty += singleLayerInstQty * GetOverdeQty(phantomBOMInst);
                                    break;
                                }
                                // A chain that hits a non-phantom parent before the root
                                // contributes nothing.
                                if (!IsPhantomComponent(docSvc, bom, phantomBOMInst.ParId))
                                {
                                    break;
                                }
                                singleLayerInstQty *= GetOverdeQty(phantomBOMInst);
                                phantomBOMCompId = phantomBOMInst.ParId;
                                repeat = true;
                                break;
                            }
                        }
                        while (repeat);
                    }
                }
                qty += singleInstQty;
            }
            return qty;
        }

        /// <summary>
        /// A QuantOverde of -1.0 means no override, so the plain Quant is used. A null instance
        /// gives 0.
        /// </summary>
        internal static double GetOverdeQty(BOMInst bomInst)
        {
            double qty = 0;
            if (bomInst != null)
            {
                qty = (bomInst.QuantOverde != -1.0) ? bomInst.QuantOverde : bomInst.Quant;
            }
            return qty;
        }

        /// <summary>
        /// The component's XRefId is used as a file id for the server lookup. A missing component
        /// or a server failure is rethrown with the method name prefixed and the original kept as
        /// inner exception.
        /// </summary>
        internal static bool IsPhantomComponent(DocumentService docSvc, BOM bom, long bomCompId)
        {
            bool isPhantom = false;
            try
            {
                long fileId = bom.CompArray.Single(c => c.Id == bomCompId).XRefId;
                // A file without BOM counts as not phantom; a failed server call is thrown
                // instead.
                isPhantom = (GetCompBomStructure(docSvc, fileId) == BOMStructureEnum.kPhantomBOMStructure);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(IsPhantomComponent)}: {ex.Message}", ex);
            }

            return isPhantom;
        }

        internal static bool IsReferenceComponent(DocumentService docSvc, BOM bom, long bomCompId)
        {
            bool isReference = false;
            try
            {
                long fileId = bom.CompArray.Single(c => c.Id == bomCompId).XRefId;
                // A file without BOM counts as not reference; a failed server call is thrown
                // instead.
                isReference = (GetCompBomStructure(docSvc, fileId) == BOMStructureEnum.kReferenceBOMStructure);
            }
            catch (Exception ex)
            {
                throw new Exception($"{nameof(IsReferenceComponent)}: {ex.Message}", ex);
            }

            return isReference;
        }

        /// <summary>
        /// Takes the structure from the first component of the file's own BOM. When there is no BOM
        /// or its component array is empty, the enum's default value is returned.
        /// </summary>
        internal static BOMStructureEnum GetCompBomStructure(DocumentService docSvc, long fileId)
        {
            BOMStructureEnum bomStruct = default(BOMStructureEnum);
            BOM bom = docSvc.GetBOMByFileId(fileId);
            if (bom != null && bom.CompArray != null && bom.CompArray.Count() > 0)
            {
                bomStruct = bom.CompArray[0].BOMStruct;
            }

            return bomStruct;
        }
    }
}
