/*
 * Computes a bill of materials for a structural model, optionally limited to a selection of items,
 * and supplies its tables to an HTML protocol report. All the computation happens in the
 * constructor, and the getters only return results held in the view model or the rib flag. The
 * summary getters wrap one totals record in a list so that it can be used like the other tables.
 */
using GALVENO.StructModel;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.BillOfMaterial;
using GALVENO.UI.Services.BillOfMaterial.Document;
using System.Collections.Generic;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM
{
    public class BOMReportModel : ProtocolModelBase
    {
        private IStructuralModel structModel;
        private BillOfMaterialVM bomVM;
        private bool isAnyRib;

        public BOMReportModel(IStructuralModel structModel, string outputDir, bool printPrice, IEnumerable<CI.DataModel.IModelItem> selection = null) : base(outputDir)
        {
            this.PrintBOMPrice = printPrice;
            this.structModel = structModel;
            var bom = new BillOfMaterial(structModel, selection);
            // The view model keeps only the steel, concrete group, concrete summary and 2D member
            // lists, and the bill itself is not stored.
            bomVM = new BillOfMaterialVM(bom.DesignMembersBOMSteelCss, bom.DesignGroupsBOMConcrete, 
                bom.DesignGroupsBOMConcreteForSummary, bom.DesignMembersBOM2D);
            // The rib flag is copied here because the bill object is not kept after the
            // constructor ends.
            isAnyRib = bom.IsAnyRib;
        }

        public bool PrintBOMPrice { get; set; }
        
        internal IList<GALVENO.Services.Common.BOMRecord> GetBOMForConcreteGroups()
        {
            return bomVM.BomConcrete;
        }

        internal IList<GALVENO.Services.Common.BOMRecord> GetBOMForConcrete2DMembers()
        {
            return bomVM.Bom2D;
        }

        internal IList<GALVENO.Services.Common.BOMRecord> GetBOMForSteelMembers()
        {
            return bomVM.BomSteel;
        }

        internal List<GALVENO.Services.Common.BOMRecord> GetBOMSummaryConcrete()
        {
            // Each call builds a new one-element list around the same summation record.
            return new List<GALVENO.Services.Common.BOMRecord>() { bomVM.SummationConcrete };
        }

        internal List<GALVENO.Services.Common.BOMRecord> GetBOMSummarySteel()
        {
            return new List<GALVENO.Services.Common.BOMRecord>() { bomVM.SummationSteel };
        }

        internal List<GALVENO.Services.Common.BOMRecord> GetBOMSummary2D()
        {
            return new List<GALVENO.Services.Common.BOMRecord>() { bomVM.Summation2D };
        }

        internal List<PriceTableItem> GetPriceTableModel()
        {
            return bomVM.GetPriceTableData();
        }

        internal bool IsAnyRibInBOM()
        {
            return isAnyRib;
        }
    }
}
