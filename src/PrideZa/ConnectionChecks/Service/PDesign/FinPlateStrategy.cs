/*
 * Works out fin plate connection data for a pre-design pass. PrepareCommandData must run first: it
 * caches the parameter, the connected beam and its plate, the related member and the fin plate
 * already made by the same operation, and the later overrides read these fields.
 * CalculateInitDesignEquations sets imperial or metric defaults. For site connections where every
 * material is steel and an existing fin plate exists, CalculatePreDesignEquations sizes the bolt
 * grid, plate offsets, thickness and weld sizes from plate and bolt resistance. It also writes the
 * new thickness back onto that existing plate. CalculateWeldsAutodesign hands the thickest fin
 * plate's welds to a caller-supplied action.
 */
using CI;
using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using CI.Mathematics;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Parameters;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    /// <summary>
    /// Represents FinPlateStrategy
    /// </summary>
    public class FinPlateStrategy : PDStrategyBase<FinPlateData, IFinPlateParam>
    {
        /// <summary>
        /// Fin plate parameters
        /// </summary>
        private IFinPlateParam finPlateParam;

        /// <summary>
        /// Connected member
        /// </summary>
        private IConnectedBeam member1;

        /// <summary>
        /// Connected plate
        /// </summary>
        private IPlate member1Plate;

        /// <summary>
        /// Old fin plate if found
        /// </summary>
        private IPlate oldFinPlate;

        /// <summary>
        /// Member the fin plate attaches to. The pre-design step reads the steel material of its
        /// first plate and returns early if that plate or its steel material is missing.
        /// </summary>
        private IConnectedBeam connectedToMember;

        /// <summary>
        /// Initializes a new instance of the <see cref="FinPlateStrategy"/> class.
        /// </summary>
        /// <param name="pDSettings">pDSettings</param>
        public FinPlateStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        /// <inheritdoc/>
        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // Precondition: pDInput.Parameter must be an IFinPlateParam. The as-cast yields null
            // otherwise, and the next line dereferences it.
            this.finPlateParam = pDInput.Parameter as IFinPlateParam;
            this.member1 = this.finPlateParam.Member1;
            this.member1Plate = this.finPlateParam.Member1Part as IPlate;

            this.connectedToMember = this.finPlateParam.RelatedMember;

            // Picks the fin plate that the same operation already created. It is null when
            // AllPlates is null or nothing matches, and the pre-design step then stops before any
            // sizing.
            this.oldFinPlate = pDInput.ConnectionModel.AllPlates?.Values?.FirstOrDefault(plt => plt.OperationId == this.finPlateParam.OperationId && plt.PartType == ConnectionPartType.FinPlate);
        }

        /// <inheritdoc/>
        protected override FinPlateData CalculateInitDesignEquations(FinPlateData newFinPlateData, IPDInput pDInput)
        {
            // Only the Factory preference gives Factory; every other value gives Site. The
            // pre-design step returns early for Factory, so only Site connections are sized
            // further.
            newFinPlateData.ConnectionType = pDSettings.ManufacturingPreference == ManufacturingPreference.Factory ? ConnectionType.Factory : ConnectionType.Site;
            newFinPlateData.CreateNotch = true;

            // Rounding
            double inchMetric = 0.0254;
            // All lengths are stored in metres, so the imperial branch multiplies inches by
            // 0.0254: 0.5 × 0.0254 = 0.0127 against 0.01 for metric.
            newFinPlateData.Gap = pDSettings.PreferredRounding == PreferredRounding.Imperial ? 0.5 * inchMetric : 0.01; // 0.5" or 10mm
            newFinPlateData.Overlap = pDSettings.PreferredRounding == PreferredRounding.Imperial ? 4d * inchMetric : 0.1; // 4" or 100mm
            // Top and bottom share one value here. The pre-design step later replaces both with
            // the position computed for the plate's part type.
            newFinPlateData.OffsetTop = newFinPlateData.OffsetBottom = pDSettings.PreferredRounding == PreferredRounding.Imperial ? -1.5 * inchMetric : -0.04; // -1.5" or -40mm
            newFinPlateData.PositionCode = PositionCode.Web;
            newFinPlateData.NotchOffset = pDSettings.PreferredRounding == PreferredRounding.Imperial ? 0.5 * inchMetric : 0.01; // 0.5" or 10mm
            newFinPlateData.PositionRelatedTo = PositionRelatedTo.PCL;

            return newFinPlateData;
        }

        /// <inheritdoc/>
        protected override FinPlateData CalculatePreDesignEquations(FinPlateData newFinPlateData, IPDInput pDInput)
        {
            // This is set before the Factory check, so even the early return carries PCL.
            newFinPlateData.PositionRelatedTo = PositionRelatedTo.PCL;

            if (newFinPlateData.ConnectionType == ConnectionType.Factory)
            {
                // standard spacing
                return newFinPlateData;
            }

            // The percentage scales both demand values computed below.
            double resistancePercentage = this.pDSettings.ResistancePercentage;
            double fyPlate = 0;
            double fuPlate = 0;

            // Three guards follow: the beam plate, the related member's first plate and the
            // existing fin plate must each have steel material. Otherwise the data returns with
            // only the init defaults.
            if (this.member1Plate?.Material is GALVENO.StructModel.Libraries.Material.IMatSteel plateMaterial)
            {
                fyPlate = plateMaterial.fy;
                fuPlate = plateMaterial.fu;
            }
            else
            {
                return newFinPlateData;
            }

            double plateThickness = this.member1Plate.Thickness;
            double plateHeight = PlateTools.PlateWidth(this.member1Plate);

            double fyWeb = 0;
            double fuWeb = 0;

            if (this.connectedToMember?.Plates?.Values?.FirstOrDefault() is IPlate member2Plate && member2Plate.Material is GALVENO.StructModel.Libraries.Material.IMatSteel webMaterial)
            {
                fyWeb = webMaterial.fy;
                fuWeb = webMaterial.fu;
            }
            else
            {
                return newFinPlateData;
            }

            double fyFinPlate = 0;
            double fuFinPlate = 0;

            if (this.oldFinPlate?.Material is GALVENO.StructModel.Libraries.Material.IMatSteel finPlateMaterial)
            {
                newFinPlateData.PlateMaterialName = $"#{finPlateMaterial.Id}";  // do not change fin plate material
                fyFinPlate = finPlateMaterial.fy;
                fuFinPlate = finPlateMaterial.fu;
            }
            else
            {
                return newFinPlateData;   // do not work with new fin plates yet
            }

            // Demand is plate height × thickness × fy × percentage, e.g. 0.2 × 0.01 × 235e6 × 1 =
            // 470000. The second value divides this by √3, giving about 271355.
            double eqNeededMezniNosnost = plateHeight * plateThickness * fyPlate * resistancePercentage;
            double eqNeededSmykovaNosnost = (plateHeight * plateThickness * fyPlate) / Math.Sqrt(3) * resistancePercentage;
            double beamHeight = this.member1.BoundingBoxInLcs.Height;

            // Each list pairs the beam's plates of one part type with their PlateWidth, sorted
            // ascending, so index 0 is the narrowest. The cast requires member1 to be an
            // ICompoundConnectionPart.
            IList<(IPlate x, double)> lstWeb = ((ICompoundConnectionPart)this.member1).Plates.Values.Where(plt => plt.PartType == ConnectionPartType.Web).Select(x => (x, PlateTools.PlateWidth(x))).OrderBy(val => val.Item2).ToList();
            IList<(IPlate x, double)> lstFlangeLeft = ((ICompoundConnectionPart)this.member1).Plates.Values.Where(plt => plt.PartType == ConnectionPartType.FlangeLeft).Select(x => (x, PlateTools.PlateWidth(x))).OrderBy(val => val.Item2).ToList();
            IList<(IPlate x, double)> lstFlangeRight = ((ICompoundConnectionPart)this.member1).Plates.Values.Where(plt => plt.PartType == ConnectionPartType.FlangeRight).Select(x => (x, PlateTools.PlateWidth(x))).OrderBy(val => val.Item2).ToList();

            // A web plate and at least one flange plate are required; without them the data
            // returns unsized.
            if (lstWeb.Count == 0 || (lstFlangeLeft.Count == 0 && lstFlangeRight.Count == 0))
            {
                return newFinPlateData;
            }

            // novy nastaveni desky
            double tw = 0;
            // Thicknesses come from the narrowest plate of each list, with 0 for a missing flange
            // side. The larger flange value is used wherever one flange thickness is needed.
            double tf = lstWeb[0].x.Thickness;
            double tfTw = lstFlangeLeft.Count == 0 ? 0 : lstFlangeLeft[0].x.Thickness;
            double tfL = lstFlangeRight.Count == 0 ? 0 : lstFlangeRight[0].x.Thickness;
            double tflange = Math.Max(tfTw, tfL);

            // Widths of the narrowest left and right flange plates; they are rounded down below
            // into the fin plate height and length.
            double tflanx = lstFlangeLeft.Count == 0 ? 0 : lstFlangeLeft[0].Item2;
            double tflanz = lstFlangeRight.Count == 0 ? 0 : lstFlangeRight[0].Item2;

            GALVENO.StructModel.Libraries.CrossSection.ICssComponent webComponent = this.member1.CrossSection.Components.Items[0];
            if (webComponent.Geometry is CssSteelShapeIrec webIrec)
            {
                tw = webIrec.Arc;
            }
            else if (webComponent.Geometry is CssSteelChannel webChannel)
            {
                tw = webChannel.Rw;
            }
            else if (tw.IsZero())
            {
                tw = 1.5 * Math.Max(tfTw, tfL);
            }

            newFinPlateData.PositionCode = this.member1Plate.PartType == ConnectionPartType.FlangeLeft || this.member1Plate.PartType == ConnectionPartType.FlangeRight ? PositionCode.Flange : PositionCode.Web;

            // Beam height / 30 is rounded down with the plate-thickness precision. For example, a
            // height of 0.3 gives 0.01 before rounding. The result becomes both Gap and
            // NotchOffset.
            double gapUpper = Rounding.Mround2(beamHeight / 30.0, this.pDSettings.PrecisionRoundingPltThickness, "down");

            double finPlateHeight = Rounding.Mround2(tflanx, this.pDSettings.PrecisionRoundingPlate, "down");
            double finPlateLength = Rounding.Mround2(tflanz, this.pDSettings.PrecisionRoundingPlate, "down");
            // Height left after removing (thicker flange + tw) twice. It limits how many columns
            // fit for a web-connected plate.
            double finPlateHWPlate = beamHeight - ((tflange + tw) * 2);

            IPlate[] connectedParts = { this.oldFinPlate, this.member1Plate };
            // Item2 of the resistance tuple, for the fin plate and beam plate as connected parts,
            // divides both demands into required bolt counts, e.g. 470000 / 90000 ≈ 5.22.
            double commandedBoltResistance = BoltStrategy.GetBoltResistance(this.finPlateParam.Fastening, this.pDSettings, false, connectedParts).Item2;
            double verticalBoltCount = eqNeededSmykovaNosnost / commandedBoltResistance; // number of horizontal bolt rows needed
            double horizontalBoltCount = eqNeededMezniNosnost / commandedBoltResistance; // number of vertical bolts needed

            (double finPlateEndDistanceBolt, double finPlateBottomDistanceBolt, double finPlateHeightBolt, double finPlateSideDistanceBolt) = BoltStrategy.GetDistances(this.finPlateParam.Fastening.GetConnectorProperties().Diameter, this.pDSettings);

            // Free space = extent − 2 × bottom distance − max(tf + 2 × side distance, pitch),
            // halved. Example: 0.2 − 2 × 0.03 − max(0.008 + 0.06, 0.07) = 0.07, halved to 0.035.
            double finPlateFreeHeightBolt = (finPlateHeight - (2 * finPlateBottomDistanceBolt) - Math.Max(tf + (2 * finPlateSideDistanceBolt), finPlateHeightBolt)) / 2;
            double finPlateFreeLengthBolt = (finPlateLength - (2 * finPlateBottomDistanceBolt) - Math.Max(tf + (2 * finPlateSideDistanceBolt), finPlateHeightBolt)) / 2;
            double finPlateFreeWidthBolt = finPlateHWPlate - (2 * finPlateEndDistanceBolt);

            // Rows that fit are truncate(free / pitch) + 1, or 0 when free space is negative. With
            // 0.035 and a pitch of 0.07 this is truncate(0.5) + 1 = 1.
            double singleWebRows = Extension.IsLesser(finPlateFreeHeightBolt, 0) ? 0 : (int)Math.Truncate(finPlateFreeHeightBolt / finPlateHeightBolt) + 1;
            double singleFlangeRows = Extension.IsLesser(finPlateFreeLengthBolt, 0) ? 0 : (int)Math.Truncate(finPlateFreeLengthBolt / finPlateHeightBolt) + 1;
            double singleWidthCols = Extension.IsLesser(finPlateFreeWidthBolt, 0) ? 0 : (int)Math.Truncate(finPlateFreeWidthBolt / finPlateHeightBolt) + 1;

            // Rows needed are ceil(count / (fitting rows × 2)), dividing by 2 alone when none fit.
            // For example, 5.22 bolts with 1 fitting row give ceil(2.61) = 3.
            double doubleWebRows = singleWebRows.IsZero() ? Math.Ceiling(horizontalBoltCount / 2.0) : Math.Ceiling(horizontalBoltCount / (singleWebRows * 2));
            double doubleFlangeRows = singleFlangeRows.IsZero() ? Math.Ceiling(horizontalBoltCount / 2.0) : Math.Ceiling(horizontalBoltCount / (singleFlangeRows * 2));
            double doubleWidthCols = singleWidthCols.IsZero() ? Math.Ceiling(verticalBoltCount) : Math.Ceiling(verticalBoltCount / singleWidthCols);

            // The column count is capped by the MaxNumberOfFinPlateBoltRows setting.
            double finPlateVertBoltRow = Math.Min(this.pDSettings.MaxNumberOfFinPlateBoltRows, doubleWidthCols);

            // When nothing fits, the fallbacks of 2 here and 1 for the flange value keep the later
            // (n/2 − 1) and (n − 1) terms at zero rather than negative.
            double verticalBoltCountWeb = singleWebRows.IsZero() ? 2 : singleWebRows * 2;
            double horizontalBoltCountWeb = singleFlangeRows.IsZero() ? 2 : singleFlangeRows * 2;
            // This takes the smaller of the columns that fit and ceil(count / capped rows), e.g.
            // min(5, ceil(3.1 / 2)) = 2.
            double verticalBoltCountFlange = singleWidthCols.IsZero() ? 1 : Math.Min(singleWidthCols, Math.Ceiling(verticalBoltCount / finPlateVertBoltRow));

            // Each extent is (n − 1) pitches plus two end distances, e.g. 3 rows, pitch 0.07, end
            // 0.04: 0.14 + 0.08 = 0.22.
            double plateHeightWeb = ((doubleWebRows - 1) * finPlateHeightBolt) + (finPlateEndDistanceBolt * 2);
            double plateHeightFlange = ((doubleFlangeRows - 1) * finPlateHeightBolt) + (finPlateEndDistanceBolt * 2);
            double plateLength = (2 * finPlateEndDistanceBolt) + ((finPlateVertBoltRow - 1) * finPlateHeightBolt);
            double boltGridHeight = ((verticalBoltCountFlange - 1) * finPlateHeightBolt) + (2 * finPlateEndDistanceBolt);

            // Flange offsets are the width lost by rounding down. The web offset centres the bolt
            // grid in the beam height: beam 0.3 and grid 0.22 give −0.04.
            double finPlatePositionVert = tflanx - finPlateHeight;
            double finPlatePositionHori = tflanz - finPlateLength;
            double finPlatePositionVertLocal = -(beamHeight - boltGridHeight) / 2;

            // od 1. stavu
            double sigFinPlate = eqNeededMezniNosnost / (finPlateHeight * fyFinPlate);
            // thickness × fuPlate / fuFinPlate gives the fin plate thickness whose fu × t equals
            // that of the beam plate. Each branch's thickness takes the larger candidate, rounded
            // up with the thickness precision.
            double tauFinPlate = plateThickness * fuPlate / fuFinPlate;
            double minnThickness = Rounding.Mround2(Math.Max(sigFinPlate, tauFinPlate), this.pDSettings.PrecisionRoundingPltThickness, "up");

            // od 2. stavu
            double sigFinPlateFlange = eqNeededMezniNosnost / (finPlateLength * fyFinPlate);
            double tauFinPlateHeightUpper = plateThickness * fuPlate / fuFinPlate;
            double minxThickness = Rounding.Mround2(Math.Max(sigFinPlateFlange, tauFinPlateHeightUpper), this.pDSettings.PrecisionRoundingPltThickness, "up");

            // od 3. stavu
            double shearForceDuePoint = (gapUpper + finPlateEndDistanceBolt + (((finPlateVertBoltRow - 1) * finPlateHeightBolt) / 2)) * eqNeededSmykovaNosnost;
            double achtung = (eqNeededSmykovaNosnost * Math.Sqrt(3) / (boltGridHeight * fyFinPlate)) * 1.5;
            // This is 6 × that product / (fy × grid height²). Its maximum with the two other
            // candidates gives the web thickness.
            double zendooWeldValue = (6 * shearForceDuePoint / (fyFinPlate * boltGridHeight * boltGridHeight));
            double zendooValueSM = plateThickness * fuPlate / fuFinPlate;
            double minxThicknessZendoo = Rounding.Mround2(Math.Max(Math.Max(achtung, zendooWeldValue), zendooValueSM), this.pDSettings.PrecisionRoundingPltThickness, "up");

            newFinPlateData.Gap = gapUpper;
            newFinPlateData.NotchOffset = gapUpper;
            newFinPlateData.CreateNotch = true;

            // The part type selects overlap, offset and thickness. The thickness is also assigned
            // to the existing fin plate object, so the model changes here, not only the returned
            // data. Any other part type keeps the init values.
            if (this.member1Plate.PartType == ConnectionPartType.FlangeLeft)
            {
                newFinPlateData.Overlap = plateHeightWeb;
                newFinPlateData.OffsetTop = newFinPlateData.OffsetBottom = finPlatePositionVert;
                newFinPlateData.Thickness = this.oldFinPlate.Thickness = minnThickness;
            }
            else if (this.member1Plate.PartType == ConnectionPartType.FlangeRight)
            {
                newFinPlateData.Overlap = plateHeightFlange;
                newFinPlateData.OffsetTop = newFinPlateData.OffsetBottom = finPlatePositionHori;
                newFinPlateData.Thickness = this.oldFinPlate.Thickness = minxThickness;
            }
            else if (this.member1Plate.PartType == ConnectionPartType.Web)
            {
                newFinPlateData.Overlap = plateLength;
                newFinPlateData.OffsetTop = newFinPlateData.OffsetBottom = finPlatePositionVertLocal;
                newFinPlateData.Thickness = this.oldFinPlate.Thickness = minxThicknessZendoo;
            }

            List<ValueCount> bolts1 = new List<ValueCount>();
            // bolts2 holds the single entry (0, 1). It stands in whenever a list below ends up
            // with no entries.
            List<ValueCount> bolts2 = new List<ValueCount>() { ValueCount.Create(0, 1) };

            if (this.member1Plate.PartType == ConnectionPartType.FlangeLeft)
            {
                if (singleWebRows.IsZero())
                {
                    StrategyHelper.AddBoltString(bolts1, tflanx / 4.0, 1);
                }
                else
                {
                    // The first entry is half the plate height minus the bottom distance and (n/2
                    // − 1) pitches, followed by n/2 − 1 pitch entries.
                    StrategyHelper.AddBoltString(bolts1, ((finPlateHeight / 2.0) - (finPlateBottomDistanceBolt + (((verticalBoltCountWeb / 2) - 1) * finPlateHeightBolt))), 1);
                    StrategyHelper.AddBoltString(bolts1, finPlateHeightBolt, (int)(verticalBoltCountWeb / 2) - 1);
                }
            }
            else if (this.member1Plate.PartType == ConnectionPartType.FlangeRight)
            {
                if (singleFlangeRows.IsZero())
                {
                    StrategyHelper.AddBoltString(bolts1, tflanz / 4.0, 1);
                }
                else
                {
                    StrategyHelper.AddBoltString(bolts1, ((finPlateLength / 2.0) - (finPlateBottomDistanceBolt + (((horizontalBoltCountWeb / 2) - 1) * finPlateHeightBolt))), 1);
                    StrategyHelper.AddBoltString(bolts1, finPlateHeightBolt, (int)(horizontalBoltCountWeb / 2) - 1);
                }
            }
            else if (this.member1Plate.PartType == ConnectionPartType.Web)
            {
                // An odd count gives 0 then (n − 1)/2 pitch entries, e.g. 3 gives 0 and one pitch.
                // An even count gives half a pitch then n/2 − 1 pitches, e.g. 4 gives pitch/2 and
                // one pitch. The same pattern is used for the column list below.
                if (singleWidthCols.IsZero())
                {
                    StrategyHelper.AddBoltString(bolts1, 0d, 1);
                }
                else if (Rounding.IsOdd((int)verticalBoltCountFlange))
                {
                    StrategyHelper.AddBoltString(bolts1, 0d, 1);
                    StrategyHelper.AddBoltString(bolts1, finPlateHeightBolt, (int)((verticalBoltCountFlange - 1) / 2));
                }
                else
                {
                    StrategyHelper.AddBoltString(bolts1, finPlateHeightBolt / 2, 1);
                    StrategyHelper.AddBoltString(bolts1, finPlateHeightBolt, (int)((verticalBoltCountFlange / 2) - 1));
                }
            }

            // Rows come from bolts1, or from the (0, 1) fallback when no part type branch added
            // entries.
            NumberGroups number1 = new NumberGroups();

            if (bolts1.Count == 0)
            {
                number1.Add(bolts2);
            }
            else
            {
                number1.Add(bolts1);
            }

            List<ValueCount> bolts3 = new List<ValueCount>();

            // Column entries follow the row counts needed for the flanges and the capped column
            // count for the web, cast to int before the odd test.
            if (this.member1Plate.PartType == ConnectionPartType.FlangeLeft)
            {
                if (Rounding.IsOdd((int)doubleWebRows))
                {
                    StrategyHelper.AddBoltString(bolts3, 0d, 1);
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt, (int)((doubleWebRows - 1) / 2));
                }
                else
                {
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt / 2, 1);
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt, (int)((doubleWebRows / 2) - 1));
                }
            }
            else if (this.member1Plate.PartType == ConnectionPartType.FlangeRight)
            {
                if (Rounding.IsOdd((int)doubleFlangeRows))
                {
                    StrategyHelper.AddBoltString(bolts3, 0d, 1);
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt, (int)((doubleFlangeRows - 1) / 2));
                }
                else
                {
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt / 2, 1);
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt, (int)((doubleFlangeRows / 2) - 1));
                }
            }
            else if (this.member1Plate.PartType == ConnectionPartType.Web)
            {
                if (Rounding.IsOdd((int)finPlateVertBoltRow))
                {
                    StrategyHelper.AddBoltString(bolts3, 0d, 1);
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt, (int)((finPlateVertBoltRow - 1) / 2));
                }
                else
                {
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt / 2, 1);
                    StrategyHelper.AddBoltString(bolts3, finPlateHeightBolt, (int)((finPlateVertBoltRow / 2) - 1));
                }
            }

            NumberGroups number2 = new NumberGroups();

            if (bolts3.Count == 0)
            {
                number2.Add(bolts2);
            }
            else
            {
                number2.Add(bolts3);
            }

            newFinPlateData.Fastening.Rows = number1;
            newFinPlateData.Fastening.Cols = number2;

            // The web weld is the first weld of this operation that does not touch the beam plate.
            // The plate weld is the first one that does, and falls back to the web weld.
            IWeld webWeld = pDInput.ConnectionModel.Welds?.Values?.Where(weld => weld.OperationId == this.finPlateParam.OperationId).FirstOrDefault(weld => !weld.ConnectedParts.Contains(this.member1Plate));
            IWeld plateWeld = pDInput.ConnectionModel.Welds?.Values?.Where(weld => weld.OperationId == this.finPlateParam.OperationId).FirstOrDefault(weld => weld.ConnectedParts.Contains(this.member1Plate)) ?? webWeld;

            // Without a web weld, weld material names and sizes stay as they were.
            if (StrategyHelper.HasValue(webWeld))
            {
                if (webWeld.Material is GALVENO.StructModel.Libraries.Material.IMatSteel steelMaterial)
                {
                    string finWeldMaterial = $"#{steelMaterial.Id}";
                    // Names are filled only when empty, so a name already present in the data
                    // takes precedence over the weld's steel id.
                    if (string.IsNullOrEmpty(newFinPlateData.PlateWeld.WeldMaterialName))
                    {
                        newFinPlateData.PlateWeld.WeldMaterialName = finWeldMaterial;
                    }

                    if (string.IsNullOrEmpty(newFinPlateData.MemberWeld.WeldMaterialName))
                    {
                        newFinPlateData.MemberWeld.WeldMaterialName = finWeldMaterial;
                    }
                }

                // Web plates use the shear-type demand, others the full demand. A null size from
                // the algorithm becomes 0.
                var weldCss = this.member1Plate.PartType == ConnectionPartType.Web ? eqNeededSmykovaNosnost : eqNeededMezniNosnost;
                var webApproxSize = WeldStrategy.WeldPreDesignAlgoritmus(webWeld, pDSettings, pDInput.CodeType, WeldDesignApproach.Resistance, WeldLoadType.Inhereted, weldCss, null);
                var plateApproxSize = WeldStrategy.WeldPreDesignAlgoritmus(plateWeld, pDSettings, pDInput.CodeType, WeldDesignApproach.Resistance, WeldLoadType.Inhereted, weldCss, null);
                newFinPlateData.PlateWeld.Size = webApproxSize ?? 0;
                newFinPlateData.MemberWeld.Size = plateApproxSize ?? 0;
            }
            return newFinPlateData;
        }

        /// <inheritdoc/>
        protected override FinPlateData CalculateWeldsAutodesign(FinPlateData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            // The thickest fin plate of this operation is used; with none, the data returns
            // unchanged. The member weld runs before the plate weld, and both calls share the same
            // check results.
            IPlate plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, this.finPlateParam.OperationId, ConnectionPartType.FinPlate);
            if (plate != null)
            {
                IDictionary<int, IBaseCheckResData> checkRes = GetWeldChecksOfPlate(pDInput, plate);
                var welds = GetWeldsByParam(plate.MyWelds, commandData.MemberWeld, pDInput);
                weldsAutodesignAction(welds, checkRes, commandData.MemberWeld, pDInput);

                welds = GetWeldsByParam(plate.MyWelds, commandData.PlateWeld, pDInput);
                weldsAutodesignAction(welds, checkRes, commandData.PlateWeld, pDInput);
            }

            return commandData;
        }
    }
}
