/*
 * Computes, once at construction, the eccentricity vector between a bolt group's existing centre
 * of gravity and the centre of gravity that a fin plate on an internal web would have when placed
 * from the fin plate data. The constructor copies the input into fields and immediately runs the
 * branch chosen by the position reference. Each branch places a first bolt in the original
 * fastener grid's local system and maps it through the global system into the determining system.
 * It then builds a new centre of gravity from the plate size and a web modifier's top offset and
 * subtracts two vectors that share that bolt.
 */
using System;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Tools;
using SyneLin.OpenModel.Parameters;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal class FinPlateOnWebBoltsEccentricityCalculator : IBoltsEccentricity
    {
        private readonly IFastenerGrid originalFastenerGrid;
        private readonly IBoltsPlacementsGroup boltsPlacementsGroup;
        private readonly ICrossSectionParameters cssParameters;
        private readonly IBoltsGroupGeometry originalBoltsGroupGeometry;
        private readonly IMatrix44 determiningLCS;
        private readonly IPlateBoundaryForInternalWeb plateBoundaryForInternalWeb;
        private readonly FinPlateData finPlateData;

        /// <summary>
        /// The calculation runs here, so an unsupported position reference makes construction throw
        /// NotImplementedException.
        /// </summary>
        public FinPlateOnWebBoltsEccentricityCalculator(IBoltsEccentricityCalculatorInput input, FinPlateData finPlateData)
        {
            originalFastenerGrid = input.OriginalFastenerGrid;
            boltsPlacementsGroup = input.BoltsPlacementsGroup;
            cssParameters = input.CssParameters;
            originalBoltsGroupGeometry = input.OriginalBoltsGroupGeometry;
            determiningLCS = input.DeterminingLCS;
            plateBoundaryForInternalWeb = input.PlateBoundaryForInternalWeb;
            this.finPlateData = finPlateData;

            ExecuteCalculations();
        }

        /// <summary>
        /// Assigned once during construction and read-only to callers afterwards.
        /// </summary>
        public Vector3D BoltsEccentricityVector { get; private set; }

        private void ExecuteCalculations()
        {
            switch (finPlateData.PositionRelatedTo)
            {
                case PositionRelatedTo.CenterLine:
                    BoltsEccentricityVector = CalculateEccentricityForCenterLine();
                    break;
                case PositionRelatedTo.TopOfSteel:
                    BoltsEccentricityVector = CalculateEccentricityForTopOfSteel();
                    break;
                default:
                    throw new NotImplementedException($"{nameof(FinPlateOnWebBoltsEccentricityCalculator)} - not implemented {finPlateData.PositionRelatedTo}");
            }
        }

        private Vector3D CalculateEccentricityForTopOfSteel()
        {
            // The first bolt is at X 0 and Y OffsetTop in the original fastener grid's local
            // system, mapped to the determining system so it matches the other points.
            Point3D pFirstBolt = new Point3D(0, finPlateData.OffsetTop, 0);
            IPoint3D pc1LCS = originalFastenerGrid.LCS.TransformToGCS(pFirstBolt);
            IPoint3D pFirstBoltDeterminingLCS = determiningLCS.TransformToLCS(pc1LCS);

            // The existing group centre of gravity is used as given, paired with the
            // determining-system bolt point.
            Vector3D vectorFirstBoltCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, originalBoltsGroupGeometry.CenterOfGravity);

            //CenterOfGravity
            double topOffset = FinPlateOnWebModifierTopOfSteel.CalculateTopOffset(plateBoundaryForInternalWeb);

            // In this branch the top offset comes from the web top-of-steel modifier, which only
            // needs the plate boundary. The centre of gravity moves up from the bolt by half the
            // plate height plus that offset.
            Point3D pCenterOfGravity = new Point3D(
                pFirstBolt.X + (boltsPlacementsGroup.OverallPlateLength / 2),
                pFirstBolt.Y + (boltsPlacementsGroup.OverallPlateHeight / 2) + topOffset, 0);

            IPoint3D pCoGLCS = originalFastenerGrid.LCS.TransformToGCS(pCenterOfGravity);
            IPoint3D pCenterOfGravityDeterminingLCS = determiningLCS.TransformToLCS(pCoGLCS);

            // Both vectors start at the same first bolt, so the result is the offset between the
            // two centres of gravity in the determining system.
            Vector3D vectorCenterOfGravityoBoltGroupCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, pCenterOfGravityDeterminingLCS);

            //EccentricityVector => target 
            return vectorFirstBoltCoG - vectorCenterOfGravityoBoltGroupCoG;
        }

        private Vector3D CalculateEccentricityForCenterLine()
        {
            // The width spans the section's total depth plus both offsets. For example, depth 300
            // and offsets 20 and 30 give 350.
            double endWidth = cssParameters.TotalDepth + finPlateData.OffsetTop + finPlateData.OffsetBottom;
            // The first bolt is centred on that width, so with 350 and OffsetTop 20 its Y is 175 -
            // 20 = 155. With Overlap 40 its X is -20.
            Point3D pFirstBolt = new Point3D(-finPlateData.Overlap / 2, (endWidth / 2) - finPlateData.OffsetTop, 0);
            IPoint3D pc1LCS = originalFastenerGrid.LCS.TransformToGCS(pFirstBolt);
            IPoint3D pFirstBoltDeterminingLCS = determiningLCS.TransformToLCS(pc1LCS);

            Vector3D vectorFirstBoltCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, originalBoltsGroupGeometry.CenterOfGravity);

            //CenterOfGravity
            double topOffset = FinPlateOnWebModifierCenterLine.CalculateTopOffset(boltsPlacementsGroup, plateBoundaryForInternalWeb);

            // The centre-line modifier also takes the bolt placements, and its offset is
            // subtracted together with half the plate height, placing the centre of gravity below
            // the first bolt.
            Point3D pCenterOfGravity = new Point3D(
                pFirstBolt.X + (boltsPlacementsGroup.OverallPlateLength / 2),
                pFirstBolt.Y - (boltsPlacementsGroup.OverallPlateHeight / 2) - topOffset, 0);

            IPoint3D pCoGLCS = originalFastenerGrid.LCS.TransformToGCS(pCenterOfGravity);
            IPoint3D pCenterOfGravityDeterminingLCS = determiningLCS.TransformToLCS(pCoGLCS);

            Vector3D vectorCenterOfGravityoBoltGroupCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, pCenterOfGravityDeterminingLCS);

            //EccentricityVector => target 
            return vectorFirstBoltCoG - vectorCenterOfGravityoBoltGroupCoG;
        }
    }
}
