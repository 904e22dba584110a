/*
 * Sizes the splice plates and lays out their bolt grid for a splice connection, and runs weld
 * autodesign for its two weld parameter sets. PrepareCommandData stores the splice parameter, its
 * member, connected plate and fastening, and the model plate built from that parameter, in fields.
 * The other overrides read those fields, so it must run first for the same input.
 * CalculateInitDesignEquations writes default widths, offsets and backing plate values, and for
 * bolted splices CalculatePreDesignEquations replaces them: it turns the connected plate's force
 * into a bolt count, fits the bolts into rows and columns, and sizes plate thickness.
 * CalculateWeldsAutodesign hands the connected plate's welds to a supplied action, one weld
 * parameter at a time.
 */
using CI;
using CI.ApplicationSettings.Commands;
using CI.ApplicationSettings.PreDesign;
using CI.CADCompute;
using CI.Geometry2D;
using CI.Geometry2D.Extensions;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using CI.Geometry3D.Extensions;
using CI.Mathematics;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Model;
using CrossSectionTools;
using CrossSectionTools.Profiles.SpEN1993;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks.Model.Prequalification;
using PrideZa.ConnectionCheckEN.LookupTables;
using PrideZa.ConnectionCheckService.Common;
using PrideZa.ConnectionCheckService.Strategies.CommandStrategies;
using PrideZa.ConnectionModel;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Extensions;
using PrideZa.ConnectionChecks.Service.SProponent.Converters;
using StructModelTools;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks.Model.PreDesign;
using PrideZa.ConnectionChecks.Service.PDesign;
using PrideZa.FEMDesign.Common.Extensions;
using PrideZa.Public.Connections.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.CrossSection;
using GALVENO.StructModel.Libraries.Bolt;
using CrossSectionTools.Profiles.SpISO28923_1;
using SyneLin.Connections.Common;
using PrideZa.ConnectionCheckEN.Utils;
using PrideZa.Public;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    /// <summary>
    /// Design strategy for splices: SpliceData is the command data it fills and ISpliceParam is the
    /// parameter read from the input.
    /// </summary>
    public class SpliceStrategy : PDStrategyBase<SpliceData, ISpliceParam>
    {
        /// <summary>
        /// Cached by PrepareCommandData and read by the later overrides, so these fields only hold
        /// meaningful values after that call.
        /// </summary>
        private ISpliceParam spliceParam;
        private IFastening fastening;
        private IConnectedBeam member1;
        private IPlate connectedPlate;
        /// <summary>
        /// Model plate whose Parameters is the same ISpliceParam instance; null when none matches,
        /// which stops CalculatePreDesignEquations after the grid settings.
        /// </summary>
        private IPlate oldSplicePlate;

        /// <summary>
        /// Settings are kept by the base class and read as pDSettings for rounding, precisions and
        /// bolt distances.
        /// </summary>
        public SpliceStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        /// <summary>
        /// This does all the command preparation for SProponent
        /// </summary>
        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // Parameter must be an ISpliceParam; otherwise the cast gives null and the next line
            // throws.
            spliceParam = pDInput.Parameter as ISpliceParam;
            member1 = spliceParam.Member;
            connectedPlate = spliceParam.ConnectedPlate as IPlate;
            fastening = spliceParam.Fastening;
            // The model plate is matched by comparing its Parameters to spliceParam by reference;
            // FirstOrDefault on the pair gives a default pair whose Value is null when nothing
            // matches.
            oldSplicePlate = pDInput.ConnectionModel.AllPlates.FirstOrDefault(p => p.Value.Parameters == spliceParam).Value;
        }

        /// <summary>
        /// This method defines the default equation params
        /// </summary>
        protected override SpliceData CalculateInitDesignEquations(SpliceData newSpliceData, IPDInput pDInput)
        {
            //units setting
            bool isUsingMetric = pDSettings.PreferredRounding == PreferredRounding.Metric;
            // Material of the member's first plate, used only if it is steel; a non-steel or
            // missing material leaves PlateMaterialName unchanged.
            IMatSteel connectedPlateMaterial = member1.Plates.Values.FirstOrDefault()?.Material as IMatSteel;
            if (connectedPlateMaterial != null)
            {
                // The material is referenced as "#" followed by its Id.
                newSpliceData.PlateMaterialName = "#" + connectedPlateMaterial.Id;
            }
            // Default widths and backing plate values depend on the metric or imperial rounding
            // preference: 150 mm and 10 mm, or 5" and 1/2". They are replaced by CalculatePreDesignEquations when the bolted design
            // runs.
            newSpliceData.B1 = newSpliceData.B2 = isUsingMetric ? 0.15 : 0.127;
            // Offsets start at zero, so the splice plates are centred until the pre-design sets an
            // offset.
            newSpliceData.Offset1 = newSpliceData.Offset2 = 0.0;
            newSpliceData.BackingPlateThickness = isUsingMetric ? 0.01 : 0.0127;
            newSpliceData.BackingPlateOffset = isUsingMetric ? 0.01 : 0.0127;

            return newSpliceData;
        }

        /// <summary>
        /// This method should be used to define all values that count with defines of splice
        /// </summary>
        protected override SpliceData CalculatePreDesignEquations(SpliceData newSpliceData, IPDInput pDInput)
        {
            // A welded splice has no bolt grid, so the defaults are returned without any bolt or
            // thickness sizing.
            if (newSpliceData.ConnectionType == ConnectionType.WeldedSplice)
            {
                return newSpliceData;
            }

            // These four grid settings are written before any early return below, so every bolted
            // splice gets them even when sizing stops.
            newSpliceData.Fastening.RowsPosition = PositionRelatedTo.Plate;
            newSpliceData.Fastening.ColsPosition = PositionRelatedTo.Plate;

            newSpliceData.Fastening.RowsGridType = ConnectorGridType.SinglePart;
            newSpliceData.Fastening.ColsGridType = ConnectorGridType.SinglePart;
            #region user_inputs
            //set MaterialName of Splice plates according to original plate material
            double originalPltFy = 0.0, originalPltFu = 0.0;
            // The new plate takes the old splice plate's material; without a steel material there
            // is no fy or fu for the thickness formulas, so the method returns.
            IMatSteel oriMaterial = oldSplicePlate?.Material as IMatSteel;
            if (oriMaterial != null)
            {
                newSpliceData.PlateMaterialName = "#" + oriMaterial.Id;
                originalPltFy = oriMaterial.fy;
                originalPltFu = oriMaterial.fu;
            }
            else
            {
                return newSpliceData;
            }

            // Reduction factor that scales the connected plate's yield force below.
            var pltReductionCoefForSlipsplice = pDSettings.ResistancePercentage;
            var endDistanceMultiplier = pDSettings.BoltsEndDistanceMultiplier;
            var edgeDistanceMultiplier = pDSettings.BoltsEdgeDistanceMultiplier;
            var boltSpacingMultiplier = pDSettings.BoltsSpacingMultiplier;
            var boltWallMultiplier = pDSettings.BoltsWallMultiplier;
            var boltOptimalVsManuMultiplier = pDSettings.ManufacturingPreference;

            double connectedPlateFy = 0.0, connectedPlateFu = 0.0;
            // The connected plate's fy sets the design force and its fu sets the minimum
            // thickness; without a steel material the method returns.
            IMatSteel connectedPlateMaterial = connectedPlate?.Material as IMatSteel;
            if (connectedPlateMaterial != null)
            {
                connectedPlateFy = connectedPlateMaterial.fy;
                connectedPlateFu = connectedPlateMaterial.fu;
            }
            else
            {
                return newSpliceData;
            }
            var connectedPlateW = connectedPlate.PlateWidth();
            var connectedPlateT = connectedPlate.Thickness;

            //bolt
            var bolt = pDInput.ConnectionModel.ConnectorGrids.Values.FirstOrDefault(x => x.Parameters == fastening);
            var boltProperties = bolt?.Fasteners?.FirstOrDefault()?.Properties;
            if (boltProperties != null)
            {
                double boltFy = boltProperties.fy;
                double boltFu = boltProperties.fu;
                double boltDiameter = boltProperties.Diameter;
                double boltDiameterBoreHole = boltProperties.BoreHole;
                double tensileBoltArea = boltProperties.ConnectorTensileArea;
                double grossBoltArea = boltProperties.ConnectorGrossArea;
            }
            else
            {
                return newSpliceData;
            }

            //welds
            var filletWeld = pDInput.ConnectionModel.Welds?.Values.Where(x => x.Parameters == spliceParam?.Weld).FirstOrDefault();
            var transverseWeld = pDInput.ConnectionModel.Welds?.Values.Where(x => x.Parameters == spliceParam?.TransversalWeld).FirstOrDefault();
            IMatSteel filletWeldMaterial = filletWeld?.Material as IMatSteel;
            if (filletWeldMaterial != null)
            {
                double filletWeldFy = filletWeldMaterial.fy;
                double filletWeldFu = filletWeldMaterial.fu;
            }
            else
            {
                IWeldingMaterial filletWeldingMaterial = filletWeld?.Material as IWeldingMaterial;
                if (filletWeldingMaterial != null)
                {
                    double filletWeldFy = filletWeldingMaterial.fy;
                    double filletWeldFu = filletWeldingMaterial.fu;
                }
            }
            IMatSteel transverseWeldMaterial = transverseWeld?.Material as IMatSteel;
            if (transverseWeldMaterial != null)
            {
                double transverseWeldFy = transverseWeldMaterial.fy;
                double transverseWeldFu = transverseWeldMaterial.fu;
            }
            else
            {
                IWeldingMaterial transverseWeldingMaterial = transverseWeld?.Material as IWeldingMaterial;
                if (transverseWeldingMaterial != null)
                {
                    double transverseWeldFy = transverseWeldingMaterial.fy;
                    double transverseWeldFu = transverseWeldingMaterial.fu;
                }
            }

            ConnectionType connectionType = spliceParam.ConnectionType;
            bool isBackingPlate = spliceParam.IsBackingPlate;

            // Member plates are grouped by part type and each group is sorted by width, so index 0
            // is the narrowest plate of that type.
            var beamHeight = member1.BoundingBoxInLcs.Height;
            var webs = member1.Plates.Values.Where(plt => plt.PartType == ConnectionPartType.Web).Select(x => (x, x.PlateWidth())).OrderBy(val => val.Item2).ToList();
            var bottomFlanges = member1.Plates.Values.Where(plt => plt.PartType == ConnectionPartType.BottomFlange).Select(x => (x, x.PlateWidth())).OrderBy(val => val.Item2).ToList();
            var topFlanges = member1.Plates.Values.Where(plt => plt.PartType == ConnectionPartType.TopFlange).Select(x => (x, x.PlateWidth())).OrderBy(val => val.Item2).ToList();

            // filletT comes from the narrowest bottom flange, sweepT from the narrowest top
            // flange; a missing group gives zero.
            double webT = webs.Count > 0 ? webs[0].x.Thickness : 0.0, filletT = bottomFlanges.Count == 0 ? 0.0 : bottomFlanges[0].x.Thickness, sweepT = topFlanges.Count == 0 ? 0.0 : topFlanges[0].x.Thickness;
            double tMax = Math.Max(filletT, sweepT);
            double webW = webs.Count > 0 ? webs[0].Item2 : 0.0, filletW = bottomFlanges.Count == 0 ? 0.0 : bottomFlanges[0].Item2, sweepW = topFlanges.Count == 0 ? 0.0 : topFlanges[0].Item2;
            double bff = 0.0;
            // Sizing needs a web and at least one flange; otherwise the method returns.
            bool isUsingWSprofile = bottomFlanges.Count > 0 || topFlanges.Count > 0;
            if (webs.Count > 0 && isUsingWSprofile)
            {
                // The first cross-section component must exist; its shape supplies bff.
                var webProfile = member1.CrossSection.Components.Items[0];
                CssSteelShapeIrec ariProfile = webProfile.Geometry as CssSteelShapeIrec;
                if (ariProfile != null)
                {
                    // For the Irec shape bff is its Arc value.
                    bff = ariProfile.Arc;
                }
                else
                {
                    //ari Profile and channels
                    var channelProfile = webProfile.Geometry as CssSteelChannel;
                    if (channelProfile != null)
                    {
                        // For a channel bff is its Rw value.
                        bff = channelProfile.Rw;
                    }
                    else if (bff.IsZero(tolerance: 1e-9))
                    {
                        //for default ari
                        bff = 1.5 * Math.Max(filletT, sweepT);
                    }
                }
            }
            else
            {
                return newSpliceData;
            }
            #endregion

            // This is a flag test: any part type carrying a TopFlange or BottomFlange bit counts
            // as a flange, while the branches further down compare part types exactly.
            if ((connectedPlate.PartType & (ConnectionPartType.TopFlange | ConnectionPartType.BottomFlange)) > 0)
            {
                newSpliceData.NewSplicePosition = PlateSideCode.AtFlange;
            }
            else
            {
                newSpliceData.NewSplicePosition = PlateSideCode.AtWeb;
            }

            //Double rounding para start
            double filletWmr = CI.Mathematics.Rounding.Mround2(filletW, pDSettings.PrecisionRoundingPlate, "down");
            double sweepWmr = CI.Mathematics.Rounding.Mround2(sweepW, pDSettings.PrecisionRoundingPlate, "down");
            // Clear web height between the flange fillets, e.g. height 0.3, tMax 0.015 and bff
            // 0.015 give 0.3 - 0.06 = 0.24.
            double webH = beamHeight - (tMax + bff) * 2;
            // Width on each side of the web beside the fillet, e.g. rounded width 0.2, web 0.01
            // and bff 0.015 give (0.2 - 0.01 - 0.03) / 2 = 0.08.
            double spliceWebC = (filletWmr - webT - 2 * bff) / 2;
            double spliceWebWtoadd = (sweepWmr - webT - 2 * bff) / 2; //for future use
            double spliceWebR1 = webH;
            // Design force of the connected plate, e.g. 0.2 × 0.015 × 355e6 × 1.0 = 1.065e6 in the
            // model's units.
            double plateforce = connectedPlateW * connectedPlateT * connectedPlateFy * pltReductionCoefForSlipsplice;

            // Among the grids of the same operation, a grid that joins a WebSplice plate is
            // preferred, otherwise the first; without any grid the method returns.
            var fasteners = pDInput.ConnectionModel.ConnectorGrids.Values.Where(cg => cg.OperationId == spliceParam.OperationId);
            var splicebolt = fasteners.FirstOrDefault(g => g.ConnectedParts.Any(pl => pl.Plate.PartType == ConnectionPartType.WebSplice)) ?? fasteners.FirstOrDefault();
            if (splicebolt == null)
            {
                return newSpliceData;
            }

            // webSplicePlt holds the plate typed TopFlangeSplice, flangeSplicePlt the one typed
            // WebSplice, and splicePlt the first plate that is neither.
            var webSplicePlt = splicebolt != null ? splicebolt.ConnectedParts.Select(cp => cp.Plate).FirstOrDefault(pl => pl.PartType == ConnectionPartType.TopFlangeSplice) : null;
            var flangeSplicePlt = splicebolt != null ? splicebolt.ConnectedParts.Select(cp => cp.Plate).FirstOrDefault(pl => pl.PartType == ConnectionPartType.WebSplice) : null;
            var splicePlt = splicebolt != null ? splicebolt.ConnectedParts.Select(cp => cp.Plate).FirstOrDefault(pl => pl != webSplicePlt && pl != flangeSplicePlt) : null;
            // The plates are collected in that order, each only when StrategyHelper.HasValue
            // accepts it, and the array is passed to the resistance calculation.
            List<IPlate> spliceplts = new List<IPlate>();
            if (StrategyHelper.HasValue(webSplicePlt))
            {
                spliceplts.Add(webSplicePlt);
            }
            if (StrategyHelper.HasValue(splicePlt))
            {
                spliceplts.Add(splicePlt);
            }
            if (StrategyHelper.HasValue(flangeSplicePlt))
            {
                spliceplts.Add(flangeSplicePlt);
            }

            var spliceplates = spliceplts.ToArray();
            var splicingPlateFasteinig = splicebolt.Parameters as IFastening;
            // The chosen grid must use the same fastening instance as the parameter; otherwise
            // sizing stops with only the grid settings and material name written.
            if (spliceParam.Fastening != splicingPlateFasteinig)
            {
                return newSpliceData;
            }
            // The Rbpb value from BoltStrategy.GetBoltResistance is used as the resistance of one
            // bolt over these plates.
            double pltfy = BoltStrategy.GetBoltResistance(splicingPlateFasteinig, pDSettings, false, spliceplates).Rbpb;

            // Fractional bolt count, rounded up only where rows are derived, e.g. 1.065e6 / 1.0e5
            // = 10.65.
            double boltCount = plateforce / pltfy;
            //bolt calc
            var (boltEdgeDistEndWeld, boltEdgeDistEdgeWeld, minVerDistOrEdgeDist, minHorDist) = BoltStrategy.GetDistances(spliceParam.Fastening.GetConnectorProperties().Diameter, pDSettings);
            // The horizontal distance is measured from the web centre, so half the web thickness
            // is added before rounding up to half the bolt grid precision.
            minHorDist = CI.Mathematics.Rounding.Mround2(minHorDist + webT / 2, (pDSettings.PrecisionRoundingBoltGrid / 2), "up");

            //required calc
            double filletRequiredLengthSpaceForBolt = (filletWmr - 2.0 * boltEdgeDistEdgeWeld - Math.Max(2.0 * minHorDist, minVerDistOrEdgeDist)) / 2;
            // With a backing plate the bolts sit on the width beside the fillet, so the space
            // comes from spliceWebC instead of the full flange width.
            double filletRequiredLengthSpaceForBoltForBosPlate = spliceWebC - 2.0 * boltEdgeDistEdgeWeld;
            double sweepRequiredLengthSpaceForBolt = (sweepWmr - 2.0 * boltEdgeDistEdgeWeld - Math.Max(2.0 * minHorDist, minVerDistOrEdgeDist)) / 2;
            double sweepRequiredLengthSpaceForBoltForBosPlate = spliceWebC - 2.0 * boltEdgeDistEdgeWeld;
            // reqLengthSpaceForBolt feeds the bottom flange count and
            // reqLengthSpaceForBoltForBosPlate the top flange count; each takes the backing plate
            // variant when IsBackingPlate is set.
            double reqLengthSpaceForBolt = newSpliceData.IsBackingPlate ? filletRequiredLengthSpaceForBoltForBosPlate : filletRequiredLengthSpaceForBolt;
            double reqLengthSpaceForBoltForBosPlate = newSpliceData.IsBackingPlate ? sweepRequiredLengthSpaceForBoltForBosPlate : sweepRequiredLengthSpaceForBolt;

            // Web height left for bolts after both end distances.
            double bolttothecorner = spliceWebR1 - 2.0 * boltEdgeDistEndWeld;

            // illogical to have negative value or too small for 1 bolt
            double filletRequiredColsCount = reqLengthSpaceForBolt.IsLesser(0.0, tolerance: 1e-10) ? 0 : (int)(Math.Truncate(reqLengthSpaceForBolt / minVerDistOrEdgeDist)) + 1;

            // illogical to have negative value or too small for 1 bolt
            double sweepRequiredColsCount = reqLengthSpaceForBoltForBosPlate.IsLesser(0.0, tolerance: 1e-10) ? 0 : (int)(Math.Truncate(reqLengthSpaceForBoltForBosPlate / minVerDistOrEdgeDist)) + 1;

            // illogical to have negative value or too small for 1 bolt
            double numberOfNeededCols = bolttothecorner.IsLesser(0.0, tolerance: 1e-10) ? 0 : (int)(Math.Truncate(bolttothecorner / minVerDistOrEdgeDist)) + 1;

            // Flange columns are doubled because bolts sit on both sides of the web, e.g. 10.65
            // bolts with 1 column per side give ceil(5.325) = 6 rows; zero columns falls back to
            // two bolts per row.
            double filletNumberOfRows = filletRequiredColsCount.IsZero(tolerance: 1e-9) ? Math.Ceiling(boltCount / 2.0) : Math.Ceiling(boltCount / (filletRequiredColsCount * 2));
            double sweepNumberOfRows = sweepRequiredColsCount.IsZero(tolerance: 1e-9) ? Math.Ceiling(boltCount / 2.0) : Math.Ceiling(boltCount / (sweepRequiredColsCount * 2));
            // Web rows divide the bolt count over the bolts that fit in the web height, e.g. 10.65
            // / 4 gives 3 rows.
            double numberOfRows = numberOfNeededCols.IsZero(tolerance: 1e-9) ? Math.Ceiling(boltCount) : Math.Ceiling(boltCount / numberOfNeededCols);
            double numberOfColumns = filletRequiredColsCount.IsZero(tolerance: 1e-9) ? 2 : filletRequiredColsCount * 2;
            double sweepNumberOfColumns = sweepRequiredColsCount.IsZero(tolerance: 1e-9) ? 2 : sweepRequiredColsCount * 2;
            // Bolts across the web for the chosen row count, e.g. ceil(10.65 / 3) = 4.
            double numberOfColumnSplice = Math.Ceiling(boltCount / numberOfRows);

            //filletgridHeight
            double filletSpliceQantityGridHeight = (filletNumberOfRows - 1.0) * minVerDistOrEdgeDist + boltEdgeDistEndWeld + Math.Max(boltEdgeDistEndWeld, minVerDistOrEdgeDist / 2);
            double sweepSpliceQantityGridHeight = (sweepNumberOfRows - 1.0) * minVerDistOrEdgeDist + boltEdgeDistEndWeld + Math.Max(boltEdgeDistEndWeld, minVerDistOrEdgeDist / 2);
            //splicePlateQantityGridHeight
            double splicePlateQantityGridHeight = (numberOfRows - 1.0) * minVerDistOrEdgeDist + boltEdgeDistEndWeld + Math.Max(boltEdgeDistEndWeld, minVerDistOrEdgeDist / 2);
            //webGridHeight
            double webSpliceQantityGridHeight = (numberOfColumnSplice - 1.0) * minVerDistOrEdgeDist + 2.0 * boltEdgeDistEndWeld;

            //required 2D length
            double requiredThicknessFillet2D = filletW - filletWmr;
            double requiredThicknessFillet3D = requiredThicknessFillet2D;
            double requiredThicknessSweep2D = sweepW - sweepWmr;
            double requiredThicknessSweep3D = requiredThicknessSweep2D;
            // Web offset is half of how far the grid height exceeds the web width, e.g. webW 0.24
            // and grid 0.26 give 0.01; a smaller grid gives a negative offset.
            double requiredThicknessWeb2D = -(webW - webSpliceQantityGridHeight) / 2.0;
            double requiredThicknessWeb3D = requiredThicknessWeb2D;

            // Backing plates on flanges are offset by bff, on the web by zero.
            double requiredOffsetFillet3D = bff;
            double requiredOffsetSweep3D = bff;
            int requiredBackOffset = 0;

            //required contact plate thickness
            double requiredThicknessFilletPlate = newSpliceData.IsBackingPlate ? (plateforce / (filletWmr * originalPltFy * 2.0)) : (plateforce / (filletWmr * originalPltFy));
            // Second lower bound: the connected plate thickness (halved with a backing plate)
            // scaled by the ratio of ultimate strengths, e.g. 0.015 with equal fu.
            double requiredThicknessForceYwithoutStiffner1 = (newSpliceData.IsBackingPlate ? (connectedPlateT / 2.0) : connectedPlateT) * connectedPlateFu / originalPltFu;
            // The larger bound is rounded up to the thickness precision; the top flange and web
            // lines below follow the same pattern.
            double requiredThicknessFilletPlateMrouned = CI.Mathematics.Rounding.Mround2(Math.Max(requiredThicknessFilletPlate, requiredThicknessForceYwithoutStiffner1), pDSettings.PrecisionRoundingPltThickness, "up");
            double requiredThicknessSweepPlate = newSpliceData.IsBackingPlate ? (plateforce / (sweepWmr * originalPltFy * 2.0)) : (plateforce / (sweepWmr * originalPltFy));
            double requiredThicknessForceYwithoutStiffner2 = (newSpliceData.IsBackingPlate ? (connectedPlateT / 2.0) : connectedPlateT) * connectedPlateFu / originalPltFu;
            double requiredThicknessSweepPlateMrouned = CI.Mathematics.Rounding.Mround2(Math.Max(requiredThicknessSweepPlate, requiredThicknessForceYwithoutStiffner2), pDSettings.PrecisionRoundingPltThickness, "up");
            // The web plate width is taken as the web grid height.
            double requiredThicknessWebPlate = newSpliceData.IsBackingPlate ? (plateforce / (webSpliceQantityGridHeight * originalPltFy * 2.0)) : (plateforce / (webSpliceQantityGridHeight * originalPltFy));
            double requiredThicknessForceYwithoutStiffner3 = (newSpliceData.IsBackingPlate ? (connectedPlateT / 2.0) : connectedPlateT) * connectedPlateFu / originalPltFu;
            double requiredThicknessWebPlateMrouned = CI.Mathematics.Rounding.Mround2(Math.Max(requiredThicknessWebPlate, requiredThicknessForceYwithoutStiffner3), pDSettings.PrecisionRoundingPltThickness, "up");

            //Applying in the GUI
            if (connectedPlate.PartType == ConnectionPartType.BottomFlange)
            {
                // Width comes from the grid length along the splice, and the same rounded
                // thickness is used for the splice and the backing plate.
                newSpliceData.B1 = newSpliceData.B2 = filletSpliceQantityGridHeight;
                newSpliceData.Offset1 = requiredThicknessFillet2D;
                newSpliceData.Offset2 = requiredThicknessFillet3D;
                newSpliceData.BackingPlateOffset = requiredOffsetFillet3D;
                newSpliceData.Thickness = requiredThicknessFilletPlateMrouned;
                newSpliceData.BackingPlateThickness = requiredThicknessFilletPlateMrouned;
            }
            else if (connectedPlate.PartType == ConnectionPartType.TopFlange)
            {
                newSpliceData.B1 = newSpliceData.B2 = sweepSpliceQantityGridHeight;
                newSpliceData.Offset1 = requiredThicknessSweep2D;
                newSpliceData.Offset2 = requiredThicknessSweep3D;
                newSpliceData.BackingPlateOffset = requiredOffsetSweep3D;
                newSpliceData.Thickness = requiredThicknessSweepPlateMrouned;
                newSpliceData.BackingPlateThickness = requiredThicknessSweepPlateMrouned;
            }
            else if (connectedPlate.PartType == ConnectionPartType.Web)
            {
                // Web width uses the row-based grid length while the offset uses the web grid
                // height.
                newSpliceData.B1 = newSpliceData.B2 = splicePlateQantityGridHeight;
                newSpliceData.Offset1 = requiredThicknessWeb2D;
                newSpliceData.Offset2 = requiredThicknessWeb3D;
                newSpliceData.BackingPlateOffset = requiredBackOffset;
                newSpliceData.Thickness = requiredThicknessWebPlateMrouned;
                newSpliceData.BackingPlateThickness = requiredThicknessWebPlateMrouned;
            }

            #region MultipleBoltGridAssignments

            // cols and cols2 hold transverse bolt positions on either side of the web; rows is a
            // single zero position used when no other list is filled.
            List<ValueCount> cols = new List<ValueCount>();
            List<ValueCount> cols2 = new List<ValueCount>();
            List<ValueCount> rows = new List<ValueCount> { ValueCount.Create(0.0) };

            if (connectedPlate.PartType == ConnectionPartType.BottomFlange)
            {
                if (filletRequiredColsCount.IsZero(tolerance: 1e-9))
                {
                    // With no room for columns each side gets one bolt string at a quarter of the
                    // unrounded width, mirrored in cols2.
                    StrategyHelper.AddBoltString(cols, filletW / 4.0);
                    StrategyHelper.AddBoltString(cols2, -(filletW / 4.0));
                }
                else
                {
                    // The first string sits one edge distance inside the rounded edge, then
                    // numberOfColumns / 2 - 1 spacings step toward the web, e.g. 4 columns give
                    // 0.07 and one spacing of -0.06; cols2 mirrors the signs.
                    StrategyHelper.AddBoltString(cols, (filletWmr / 2) - boltEdgeDistEdgeWeld);
                    StrategyHelper.AddBoltString(cols, -minVerDistOrEdgeDist, ((int)(numberOfColumns / 2.0)) - 1);
                    StrategyHelper.AddBoltString(cols2, -((filletWmr / 2) - boltEdgeDistEdgeWeld));
                    StrategyHelper.AddBoltString(cols2, minVerDistOrEdgeDist, ((int)(numberOfColumns / 2.0)) - 1);
                }
            }
            else if (connectedPlate.PartType == ConnectionPartType.TopFlange)
            {
                if (sweepRequiredColsCount.IsZero(tolerance: 1e-9))
                {
                    StrategyHelper.AddBoltString(cols, sweepW / 4.0);
                    StrategyHelper.AddBoltString(cols2, -(sweepW / 4.0));
                }
                else
                {
                    StrategyHelper.AddBoltString(cols, (sweepWmr / 2) - boltEdgeDistEdgeWeld);
                    StrategyHelper.AddBoltString(cols, -minVerDistOrEdgeDist, ((int)(sweepNumberOfColumns / 2.0)) - 1);
                    StrategyHelper.AddBoltString(cols2, -((sweepWmr / 2) - boltEdgeDistEdgeWeld));
                    StrategyHelper.AddBoltString(cols2, minVerDistOrEdgeDist, ((int)(sweepNumberOfColumns / 2.0)) - 1);
                }
            }
            else if (connectedPlate.PartType == ConnectionPartType.Web)
            {
                if (numberOfNeededCols.IsZero(tolerance: 1e-9))
                {
                    // With no room the web gets a single string on the centre line.
                    StrategyHelper.AddBoltString(cols, 0.0);
                }
                else
                {
                    // The start equals (numberOfColumnSplice - 1) × minVerDistOrEdgeDist / 2, half
                    // the span of the strings, e.g. 4 strings at 0.06 start at 0.09 and step by
                    // -0.06.
                    StrategyHelper.AddBoltString(cols, webSpliceQantityGridHeight / 2 - boltEdgeDistEndWeld);
                    StrategyHelper.AddBoltString(cols, -minVerDistOrEdgeDist, (int)(numberOfColumnSplice - 1));
                }
            }

            NumberGroups boltRow = new NumberGroups();
            // Each filled list becomes its own group, so flanges get two mirrored groups and the
            // web one; neither being filled falls back to the zero position.
            if (cols.Count == 0 && cols2.Count == 0)
            {
                boltRow.Add(rows);
            }
            else
            {
                if (cols.Count > 0)
                {
                    boltRow.Add(cols);
                }

                if (cols2.Count > 0)
                {
                    boltRow.Add(cols2);
                }
            }

            List<ValueCount> Rows = new List<ValueCount>();
            if (connectedPlate.PartType == ConnectionPartType.BottomFlange)
            {
                // Along the splice the first bolt sits one end distance in, followed by rows minus
                // one spacings, e.g. 6 rows give 0.04 and five spacings of 0.06.
                StrategyHelper.AddBoltString(Rows, boltEdgeDistEndWeld);
                StrategyHelper.AddBoltString(Rows, minVerDistOrEdgeDist, (int)(filletNumberOfRows - 1.0));
            }
            else if (connectedPlate.PartType == ConnectionPartType.TopFlange)
            {
                StrategyHelper.AddBoltString(Rows, boltEdgeDistEndWeld);
                StrategyHelper.AddBoltString(Rows, minVerDistOrEdgeDist, (int)(sweepNumberOfRows - 1.0));
            }
            else if (connectedPlate.PartType == ConnectionPartType.Web)
            {
                StrategyHelper.AddBoltString(Rows, boltEdgeDistEndWeld);
                StrategyHelper.AddBoltString(Rows, minVerDistOrEdgeDist, (int)(numberOfRows - 1.0));
            }

            NumberGroups boltCol = new NumberGroups();
            // Rows stays empty when the part type matched none of the three branches, so the zero
            // position is used instead.
            if (Rows.Count == 0)
            {
                boltCol.Add(rows);
            }
            else
            {
                boltCol.Add(Rows);
            }
            #endregion

            // Fastening.Rows receives the transverse groups built from cols and cols2, and
            // Fastening.Cols the positions along the splice.
            newSpliceData.Fastening.Rows = boltRow;
            newSpliceData.Fastening.Cols = boltCol;


            return newSpliceData;
        }

        /// <summary>
        /// Runs the supplied weld autodesign for the connected plate, once for the Weld parameter
        /// and once for TransversalWeld, and returns commandData itself.
        /// </summary>
        protected override SpliceData CalculateWeldsAutodesign(SpliceData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, SyneLin.Connections.Data.WeldData, IPDInput> weldsAutodesignAction)
        {
            // Reads the cached spliceParam; if its connected plate is not an IPlate nothing is
            // designed.
            IPlate plate = spliceParam?.ConnectedPlate as IPlate;
            if (plate == null)
                return commandData;

            // Both passes share one dictionary of the plate's weld checks.
            IDictionary<int, IBaseCheckResData> plateWeldChecks = GetWeldChecksOfPlate(pDInput, plate);
            // Only the plate's welds matching the given weld parameter are passed to each run of
            // the action.
            var welds = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);
            weldsAutodesignAction(welds, plateWeldChecks, commandData.Weld, pDInput);
            welds = GetWeldsByParam(plate.MyWelds, commandData.TransversalWeld, pDInput);
            weldsAutodesignAction(welds, plateWeldChecks, commandData.TransversalWeld, pDInput);

            return commandData;
        }
    }
}
