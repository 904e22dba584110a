using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Common;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Same distribution as BoltsInternalForcesCalculator, but takes the eccentricity vector
    /// directly instead of an IBoltsEccentricity.
    /// </summary>
    internal class BoltsInternalForcesCalculatorNEW : IBoltsInternalForces
    {
        private readonly IBoltsGroupGeometry boltsPlacementGeometry;
        private readonly IEnumerable<IBoltsGroupForces> boltsGroupForces;
        private readonly Vector3D boltsEccentricityVector;
        private readonly IConnectedBeam loadedBeam;

        public BoltsInternalForcesCalculatorNEW(IBoltsGroupGeometry boltsPlacementGeometry, IEnumerable<IBoltsGroupForces> boltsGroupForces, Vector3D boltsEccentricityVector, IConnectedBeam loadedBeam)
        {
            this.boltsPlacementGeometry = boltsPlacementGeometry;
            this.boltsGroupForces = boltsGroupForces;
            this.boltsEccentricityVector = boltsEccentricityVector;
            this.loadedBeam = loadedBeam;
            // Results are fixed at construction, one entry per bolt and one force per load case.
            this.CalculateBoltInternalForces();
        }

        public IDictionary<int, IList<double>> BoltBearingForcesByBoltID
        {
            get
            {
                return BoltInternalForcesShearPlanesByBoltID.ToDictionary(x => x.Key, x => CalculatorUtil.CalculateBearForces(x.Value));
            }
        }

        public IDictionary<int, IList<double>> BoltShearForcesByBoltID
        {
            get
            {
                return BoltInternalForcesShearPlanesByBoltID.ToDictionary(x => x.Key, x => CalculatorUtil.CalculateShearForces(x.Value));
            }
        }

        private IDictionary<int, BoltInternalForcesShearPlanes> BoltInternalForcesShearPlanesByBoltID { get; } =
            new Dictionary<int, BoltInternalForcesShearPlanes>();

        private void CalculateBoltInternalForces()
        {

            // Sum of squared distances; zero for a single bolt or coincident bolts, in which case
            // the bolts take no moment share.
            var distanceSum = boltsPlacementGeometry.DistancesFromCOGByBoltID.Select(x => x.Value * x.Value).Sum();

            Matrix44 matrixY = new Matrix44(); //for now the X axis is our local Y axis, we could modify the calculation but the results are the same

            foreach (var boltDistanceFromCOG in boltsPlacementGeometry.DistancesFromCOGByBoltID)
            {
                // Signed angle of the radius vector from X, giving the direction of the
                // perpendicular moment force.
                var angle = boltDistanceFromCOG.Value == 0 ? 0 : AnalyticGeometryCalculator.GetSignedAngleBetweenVectors(boltsPlacementGeometry.DistancesVectorsByBoltID[boltDistanceFromCOG.Key],
                                                                                    matrixY.AxisX,
                                                                                    matrixY,
                                                                                    true);

                BoltInternalForcesShearPlanes boltInternalForcesShearPlanes = new BoltInternalForcesShearPlanes();

                foreach (var boltGroupForce in boltsGroupForces)
                {
                    var verticalShear = boltGroupForce.VerticalShear;
                    var horizontalShear = boltGroupForce.HorizontalShear;
                    var momentInPlane = boltGroupForce.MomentInPlane;

                    var boltInPlaneMomentFromBeamAtColumn = CalculateAdditionalMomentInPlane(verticalShear, horizontalShear, boltsEccentricityVector, loadedBeam);
                    momentInPlane += boltInPlaneMomentFromBeamAtColumn; //we add the additional force for moments in column when the beam is connected via web

                    // Equal share of direct shear per bolt, e.g. 120 over 6 bolts gives 20.
                    var normalForceSum = verticalShear / boltsPlacementGeometry.DistancesFromCOGByBoltID.Count;
                    var tangentialForceSum = horizontalShear / boltsPlacementGeometry.DistancesFromCOGByBoltID.Count;
                    // Force from moment is M times r over the sum of r squared, so the farthest
                    // bolts carry most.
                    var and = distanceSum > 0 ? momentInPlane * boltDistanceFromCOG.Value / distanceSum : 0; //resultant force from moment
                    var normalForceFromIM = normalForceSum + and * Math.Sin(angle);
                    var tangentialForceFromIM = tangentialForceSum + and * Math.Cos(angle);

                    boltInternalForcesShearPlanes.Add(new InternalForce(0, normalForceFromIM, tangentialForceFromIM, 0, 0, 0));

                }

                this.BoltInternalForcesShearPlanesByBoltID.Add(boltDistanceFromCOG.Key, boltInternalForcesShearPlanes);
            }
        }

        internal static double CalculateAdditionalMomentInPlane(double totalVerticalShear, double totalHorizontalShear, Vector3D boltsEccentricityVector
            , IConnectedBeam loadedBeam)
        {
            /*By Default we add moments in column as linked forces - moments in all bolts caused by beam, in model they are calculated in beam
             * and are linked to column. In this calculation we apply forces directly for web bolts - moment in all bolts caused by beam are transforms
             * into forces and are included to bolt placement independently on the number of bolts. It means that if one decide to add more than one
             * bolt row to web bolt placement, additional force for moments is same for bolt no.1 and for all other bolts in other rows.
             * 
             * E.g. for loadeam beams with normal force (the only force from beam to column in case of shear plate connection) do not have moment additional moment for
             * bolts.
             */

            return BoltsGroupForcesCalculator.CalculateMomentInPlane(loadedBeam.ForcesIn == ForcesIn.Position ? 0 : totalVerticalShear, totalHorizontalShear, boltsEccentricityVector);
        }
    }
}
