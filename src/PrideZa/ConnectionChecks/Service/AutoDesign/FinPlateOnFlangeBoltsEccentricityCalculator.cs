/*
 * Computes, once at construction, the eccentricity vector between a bolt group's existing centre
 * of gravity and the centre of gravity that a fin plate on an outstand flange would have when
 * placed from the fin plate data. The constructor copies the input into fields and then runs the
 * calculation, so the result is ready as soon as the object exists. Each branch builds a
 * first-bolt point in the original fastener grid's local system. It carries that point through the
 * global system into the determining system and places the new centre of gravity relative to that
 * bolt.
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
    internal class FinPlateOnFlangeBoltsEccentricityCalculator : IBoltsEccentricity
    {
        private readonly IFastenerGrid originalFastenerGrid;
        private readonly IBoltsPlacementsGroup boltsPlacementsGroup;
        private readonly ICrossSectionParameters cssParameters;
        private readonly IConnectedBeam connectedMember;
        private readonly IBoltsGroupGeometry originalBoltsGroupGeometry;
        private readonly IMatrix44 determiningLCS;
        private readonly IPlateBoundaryForOutstandFlange plateBoundaryForOutstandFlange;
        private readonly FinPlateData finPlateData;

        /// <summary>
        /// Because the calculation runs inside the constructor, a position reference other than
        /// CenterLine or TopOfSteel makes construction itself throw NotImplementedException.
        /// </summary>
        public FinPlateOnFlangeBoltsEccentricityCalculator(IBoltsEccentricityCalculatorInput input, FinPlateData finPlateData)
        {
            originalFastenerGrid = input.OriginalFastenerGrid;
            boltsPlacementsGroup = input.BoltsPlacementsGroup;
            cssParameters = input.CssParameters;
            connectedMember = input.ConnectedMember;
            originalBoltsGroupGeometry = input.OriginalBoltsGroupGeometry;
            determiningLCS = input.DeterminingLCS;
            plateBoundaryForOutstandFlange = input.PlateBoundaryForOutstandFlange;
            this.finPlateData = finPlateData;

            ExecuteCalculations();
        }

        /// <summary>
        /// Set exactly once by ExecuteCalculations; the private setter keeps it fixed after
        /// construction.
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
                    throw new NotImplementedException($"{nameof(FinPlateOnFlangeBoltsEccentricityCalculator)} - not implemented {finPlateData.PositionRelatedTo}");
            }
        }

        private Vector3D CalculateEccentricityForTopOfSteel()
        {
            // The first bolt sits at X 0 and Y OffsetTop in the original fastener grid's local
            // system. Going through the global system lets it be compared with points in the
            // determining system.
            Point3D pFirstBolt = new Point3D(0, finPlateData.OffsetTop, 0);
            IPoint3D pc1LCS = originalFastenerGrid.LCS.TransformToGCS(pFirstBolt);
            IPoint3D pFirstBoltDeterminingLCS = determiningLCS.TransformToLCS(pc1LCS);

            // The group's existing centre of gravity is used as given, next to a point already
            // expressed in the determining system.
            Vector3D vectorFirstBoltCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, originalBoltsGroupGeometry.CenterOfGravity);

            //CenterOfGravity
            double topOffset = FinPlateOnFlangeModifierCenterLine
                .CalculateTopOffset(boltsPlacementsGroup, plateBoundaryForOutstandFlange, connectedMember, cssParameters);

            // The new centre of gravity is shifted along X by half the plate length and upward in
            // Y by half the plate height plus the top offset. The centre-line branch moves it the
            // other way in Y.
            Point3D pCenterOfGravity = new Point3D(
                pFirstBolt.X + (boltsPlacementsGroup.OverallPlateLength / 2),
                pFirstBolt.Y + (boltsPlacementsGroup.OverallPlateHeight / 2) + topOffset, 0);

            IPoint3D pCoGLCS = originalFastenerGrid.LCS.TransformToGCS(pCenterOfGravity);
            IPoint3D pCenterOfGravityDeterminingLCS = determiningLCS.TransformToLCS(pCoGLCS);

            // Both vectors start at the same first bolt, so their difference reduces to the offset
            // between the two centres of gravity in the determining system.
            Vector3D vectorCenterOfGravityoBoltGroupCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, pCenterOfGravityDeterminingLCS);

            //EccentricityVector => target 
            return vectorFirstBoltCoG - vectorCenterOfGravityoBoltGroupCoG;
        }

        private Vector3D CalculateEccentricityForCenterLine()
        {
            // When outstand flanges are one-sided, the flange width is reduced by half the web
            // thickness before the top and bottom offsets are added. For example, flange width
            // 200, web thickness 10 and offsets 20 and 30 give 195 + 50 = 245.
            double endWidth
                = (cssParameters.HasOneSidedOutstandFlanges ? plateBoundaryForOutstandFlange.FlangeWidth - cssParameters.WebThickness / 2 : plateBoundaryForOutstandFlange.FlangeWidth)
                                                         + finPlateData.OffsetTop + finPlateData.OffsetBottom;
            // The first bolt is centred on that width. With 245 and OffsetTop 20 its Y is 122.5 -
            // 20 = 102.5, and with Overlap 40 its X is -20.
            Point3D pFirstBolt = new Point3D(-finPlateData.Overlap / 2, endWidth / 2 - finPlateData.OffsetTop, 0);
            IPoint3D pc1LCS = originalFastenerGrid.LCS.TransformToGCS(pFirstBolt);
            IPoint3D pFirstBoltDeterminingLCS = determiningLCS.TransformToLCS(pc1LCS);

            Vector3D vectorFirstBoltCoG = AnalyticGeometryCalculator.GetVectorFromPoints(pFirstBoltDeterminingLCS, originalBoltsGroupGeometry.CenterOfGravity);

            //CenterOfGravity
            double topOffset = FinPlateOnFlangeModifierCenterLine
                .CalculateTopOffset(boltsPlacementsGroup, plateBoundaryForOutstandFlange, connectedMember, cssParameters);

            // Here half the plate height and the top offset are subtracted, so the centre of
            // gravity lies below the first bolt in Y. The same flange centre-line modifier
            // supplies the offset in both branches.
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
