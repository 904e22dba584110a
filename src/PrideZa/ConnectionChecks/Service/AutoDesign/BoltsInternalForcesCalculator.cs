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
    /// All results are computed once in the constructor; later changes to the inputs are not picked
    /// up.
    /// </summary>
    internal class BoltsInternalForcesCalculator : IBoltsInternalForces
    {
        private readonly IBoltsGroupGeometry boltsPlacementGeometry;
        private readonly IEnumerable<IBoltsGroupForces> boltsGroupForces;
        private readonly IBoltsEccentricity boltsEccentricity;
        private readonly IConnectedBeam loadedBeam;
        
        public BoltsInternalForcesCalculator(IBoltsGroupGeometry boltsPlacementGeometry, IEnumerable<IBoltsGroupForces> boltsGroupForces, IBoltsEccentricity boltsEccentricity, IConnectedBeam loadedBeam)
        {
            this.boltsPlacementGeometry = boltsPlacementGeometry;
            this.boltsGroupForces = boltsGroupForces;
            this.boltsEccentricity = boltsEccentricity;
            this.loadedBeam = loadedBeam;
            this.CalculateBoltInternalForces();
        }

        public IDictionary<int, IList<double>> BoltBearingForcesByBoltID
        {
            get
            {
                // Each bolt's list holds one value per load case, in the order of
                // boltsGroupForces.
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
            
            // Polar moment of the group, sum of r squared; e.g. four bolts at distance 50 give
            // 10000. Zero when there is one bolt or all coincide, in which case the moment share
            // is taken as zero.
            var distanceSum = boltsPlacementGeometry.DistancesFromCOGByBoltID.Select(x => x.Value * x.Value).Sum();

            Matrix44 matrixY = new Matrix44(); //for now the X axis is our local Y axis, we could modify the calculation but the results are the same

            foreach (var boltDistanceFromCOG in boltsPlacementGeometry.DistancesFromCOGByBoltID)
            {
                // Angle of the bolt's radius vector from the X axis, used to resolve the moment
                // force into the two components.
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

                    // Eccentricity of the beam shear adds to the in-plane moment before it is
                    // shared among bolts.
                    var boltInPlaneMomentFromBeamAtColumn = CalculateAdditionalMomentInPlane(verticalShear, horizontalShear, boltsEccentricity.BoltsEccentricityVector, loadedBeam);
                    momentInPlane += boltInPlaneMomentFromBeamAtColumn; //we add the additional force for moments in column when the beam is connected via web

                    // Direct shear is split equally over all bolts, e.g. 100 over 4 bolts gives 25
                    // each.
                    var normalForceSum = verticalShear / boltsPlacementGeometry.DistancesFromCOGByBoltID.Count;
                    var tangentialForceSum = horizontalShear / boltsPlacementGeometry.DistancesFromCOGByBoltID.Count;
                    // Moment share grows linearly with distance: M times r over the sum of r
                    // squared, e.g. M 1000, r 50, sum 10000 gives 5.
                    var and = distanceSum == 0 ? 0 : momentInPlane * boltDistanceFromCOG.Value / distanceSum; //resultant force from moment
                    // Moment force acts perpendicular to the radius, so its sine and cosine parts
                    // add to the direct shear components.
                    var normalForceFromIM = normalForceSum + and * Math.Sin(angle);
                    var tangentialForceFromIM = tangentialForceSum + and * Math.Cos(angle);

                    // Only the two in-plane shear components are filled; the rest stay zero.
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
