/*
 * Computes the eccentricity vector of a bolt group on a flange splice plate, using a reference
 * point on the fastener grid that depends on the splice's PositionRelatedTo. Each path maps that
 * point from the grid's LCS to global coordinates and then into the determining LCS. It measures
 * the vector from the point to the original bolt group's centre of gravity, then the vector to the
 * new plate centre. That centre is shifted by half the plate length and half the plate height plus
 * an offset from SpliceOnFlangeModifierCenterLine. The method returns the difference of the two
 * vectors.
 */
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using System;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal class SpliceOnFlangeBoltsEccentricityCalculator : IBoltsEccentricityCalculator
    {
        private readonly IBoltsEccentricityCalculatorInput input;
        private readonly SpliceData spliceData;

        public SpliceOnFlangeBoltsEccentricityCalculator(IBoltsEccentricityCalculatorInput input, SpliceData spliceData)
        {
            this.input = input;
            this.spliceData = spliceData;
        }

        /// <summary>
        /// Only CenterLine and TopOfSteel are handled; any other value throws
        /// NotImplementedException.
        /// </summary>
        public Vector3D CalculateBoltsEccentricityVector(IBoltsPlacementsGroup boltsPlacementsGroup)
        {
            switch (spliceData.PositionRelatedTo)
            {
                case PositionRelatedTo.CenterLine:
                    return CalculateEccentricityForCenterLine(boltsPlacementsGroup);
                case PositionRelatedTo.TopOfSteel:
                    return CalculateEccentricityForTopOfSteel(boltsPlacementsGroup);
                default:
                    throw new NotImplementedException($"{nameof(SpliceOnFlangeBoltsEccentricityCalculator)} - not implemented {spliceData.PositionRelatedTo}");
            }
        }

        private Vector3D CalculateEccentricityForTopOfSteel(IBoltsPlacementsGroup boltsPlacementsGroup)
        {
            // assume fastener grid is placed at the top of steel 
            Point3D pointGridLcs = new Point3D(0, spliceData.TopOfSteelOffset, 0);

            // point in fasteners grid to global CS
            IPoint3D pointGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointGridLcs);

            // transform point to character basic plate LCS
            IPoint3D pointCBPgGridLcs = input.DeterminingLCS.TransformToLCS(pointGridGcs);
            // Both ends of this vector are in the determining LCS: the mapped reference point and
            // the original bolt group's centre of gravity.
            Vector3D vectorGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, input.OriginalBoltsGroupGeometry.CenterOfGravity);

            // The bottom offset pushes the new plate centre further along grid Y from the
            // top-of-steel point.
            double bottomOffset = SpliceOnFlangeModifierCenterLine.CalculateBottomOffset(boltsPlacementsGroup, input.PlateBoundaryForOutstandFlange, input.ConnectedMember, input.CssParameters);
            // The new centre is half the plate length along X and half the plate height plus the
            // bottom offset along Y; e.g. TopOfSteelOffset 50, height 200 and bottom offset 10
            // give Y = 160.
            Point3D pointNewGridLcs = new Point3D(pointGridLcs.X + boltsPlacementsGroup.OverallPlateLength / 2, pointGridLcs.Y + boltsPlacementsGroup.OverallPlateHeight / 2 + bottomOffset, 0);
           
            // point in fasteners grid to global CS
            IPoint3D pointNewGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointNewGridLcs);

            // transform point to character basic plate LCS
            IPoint3D pointCBPgNewGridLcs = input.DeterminingLCS.TransformToLCS(pointNewGridGcs);
            Vector3D vectorNewGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, pointCBPgNewGridLcs);

            // Both vectors start at the same reference point, so it cancels and the result is the
            // offset between the new plate centre and the original centre of gravity.
            return vectorGridCbpLcs - vectorNewGridCbpLcs;
        }

        /// <summary>
        /// The reference Y is minus half the flange width. With one-sided outstand flanges, half
        /// the web thickness is first removed from the boundary width; e.g. width 150 and web 10
        /// give 145, so Y = -72.5.
        /// </summary>
        private Vector3D CalculateEccentricityForCenterLine(IBoltsPlacementsGroup boltsPlacementsGroup)
        {
            // calculate flange widt 
            double flangeWidth = input.CssParameters.HasOneSidedOutstandFlanges
                ? input.PlateBoundaryForOutstandFlange.FlangeWidth - input.CssParameters.WebThickness / 2
                : input.PlateBoundaryForOutstandFlange.FlangeWidth;

            // assume fastener grid is placed at the top of steel 
            Point3D pointGridLcs = new Point3D(0, -flangeWidth / 2, 0);

            // point in fasteners grid to global CS
            IPoint3D pointGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointGridLcs);

            // transform point to character basic plate LCS
            IPoint3D pointCBPgGridLcs = input.DeterminingLCS.TransformToLCS(pointGridGcs);
            Vector3D vectorGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, input.OriginalBoltsGroupGeometry.CenterOfGravity);

            // The top offset comes from the same center-line helper used by the flange modifier,
            // with the outstand flange boundary and section parameters.
            double topOffset = SpliceOnFlangeModifierCenterLine.CalculateTopOffset(boltsPlacementsGroup, input.PlateBoundaryForOutstandFlange, input.ConnectedMember, input.CssParameters);
            // Half the plate height plus the top offset is added to the negative reference Y; e.g.
            // -72.5 + 100 + 5 gives Y = 32.5.
            Point3D pointNewGridLcs = new Point3D(pointGridLcs.X + boltsPlacementsGroup.OverallPlateLength / 2, pointGridLcs.Y + boltsPlacementsGroup.OverallPlateHeight / 2 + topOffset, 0);
            IPoint3D pointNewGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointNewGridLcs);
            IPoint3D pointCBPgNewGridLcs = input.DeterminingLCS.TransformToLCS(pointNewGridGcs);
            Vector3D vectorNewGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, pointCBPgNewGridLcs);

            // The shared reference point cancels in this subtraction, just as in the top-of-steel
            // path.
            return vectorGridCbpLcs - vectorNewGridCbpLcs;
        }
    }
}
