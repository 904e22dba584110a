/*
 * Contract exposing a design-operations service, a data contract and a 2D model builder.
 */
using System.Collections.Generic;
using CI.Presentation2D;
using DRDModeler.Data;
using DRDModeler.DataProviderService;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
    public interface IDRDesignDataRepository
    {
        SyneLin.DRDesignService.IDRDesignOperations DRDesignOperations { get; }
        DRDDataContract DataWs { get; }

        /// <summary>
        /// Builds the 2D model from an integer operation filter plus drawing setup.
        /// </summary>
        IDRModel2D CreateDRDesignModel2D(List<int> operationsfilter, DRDDrawingSetup drawSetup);
    }
}
