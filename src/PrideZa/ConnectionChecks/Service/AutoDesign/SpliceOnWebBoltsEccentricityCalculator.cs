/*
 * Web-splice counterpart of the flange calculator. It picks a reference point on the fastener grid
 * by PositionRelatedTo and maps it through global coordinates into the determining LCS. It then
 * returns the difference between the vectors from that point to the original bolt group's centre
 * of gravity and to the new plate centre. The vertical shift of the new centre comes from
 * SpliceOnWebModifierCenterLine.CalculateTopOffset, using the internal web plate boundary.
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
    internal class SpliceOnWebBoltsEccentricityCalculator : IBoltsEccentricityCalculator
    {
        private readonly IBoltsEccentricityCalculatorInput input;
        private readonly SpliceData spliceData;

        public SpliceOnWebBoltsEccentricityCalculator(IBoltsEccentricityCalculatorInput input, SpliceData spliceData)
        {
            this.input = input;
            this.spliceData = spliceData;
        }

        /// <summary>
        /// Any PositionRelatedTo other than CenterLine or TopOfSteel throws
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
                    throw new NotImplementedException($"{nameof(SpliceOnWebBoltsEccentricityCalculator)} - not implemented {spliceData.PositionRelatedTo}");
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
            // The vector runs from the mapped top-of-steel point to the original centre of
            // gravity, both in the determining LCS.
            Vector3D vectorGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, input.OriginalBoltsGroupGeometry.CenterOfGravity);


            double topOffset = SpliceOnWebModifierCenterLine.CalculateTopOffset(boltsPlacementsGroup, input.PlateBoundaryForInternalWeb);
            // Half the plate length goes along X, and half the plate height plus the top offset is
            // added to TopOfSteelOffset; e.g. offset 0, height 200 and top offset 20 give Y = 120.
            Point3D pointNewGridLcs = new Point3D(pointGridLcs.X + boltsPlacementsGroup.OverallPlateLength / 2, pointGridLcs.Y + boltsPlacementsGroup.OverallPlateHeight / 2 + topOffset, 0);
            IPoint3D pointNewGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointNewGridLcs);
            IPoint3D pointCBPgNewGridLcs = input.DeterminingLCS.TransformToLCS(pointNewGridGcs);
            Vector3D vectorNewGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, pointCBPgNewGridLcs);

            // The common reference point cancels, leaving the offset between the new plate centre
            // and the original centre of gravity.
            return vectorGridCbpLcs - vectorNewGridCbpLcs;
        }

        /// <summary>
        /// The reference point sits at half the section's total depth along grid Y.
        /// </summary>
        private Vector3D CalculateEccentricityForCenterLine(IBoltsPlacementsGroup boltsPlacementsGroup)
        {
            // assume fastener grid is placed at the top of steel 
            Point3D pointGridLcs = new Point3D(0, input.CssParameters.TotalDepth / 2, 0);

            // point in fasteners grid to global CS
            IPoint3D pointGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointGridLcs);

            // transform point to character basic plate LCS
            IPoint3D pointCBPgGridLcs = input.DeterminingLCS.TransformToLCS(pointGridGcs);
            Vector3D vectorGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, input.OriginalBoltsGroupGeometry.CenterOfGravity);

            double topOffset = SpliceOnWebModifierCenterLine.CalculateTopOffset(boltsPlacementsGroup, input.PlateBoundaryForInternalWeb);
            // Unlike the top-of-steel path, half the plate height and the top offset are
            // subtracted here. This moves the centre down from the TotalDepth/2 reference; e.g.
            // depth 400, height 200 and offset 20 give Y = 200 - 100 - 20 = 80.
            Point3D pointNewGridLcs = new Point3D(pointGridLcs.X + boltsPlacementsGroup.OverallPlateLength / 2, pointGridLcs.Y - boltsPlacementsGroup.OverallPlateHeight / 2 - topOffset, 0);
            IPoint3D pointNewGridGcs = input.OriginalFastenerGrid.LCS.TransformToGCS(pointNewGridLcs);
            IPoint3D pointCBPgNewGridLcs = input.DeterminingLCS.TransformToLCS(pointNewGridGcs);
            Vector3D vectorNewGridCbpLcs = AnalyticGeometryCalculator.GetVectorFromPoints(pointCBPgGridLcs, pointCBPgNewGridLcs);

            // Subtracting vectors from the same reference point gives the offset between the new
            // plate centre and the original centre of gravity.
            return vectorGridCbpLcs - vectorNewGridCbpLcs;
        }
    }
}
