using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.ConnectionChecks
{
    // a connected member of the connection model with the values a test gives (a class: an interface
    // proxy of it does not load under Mono, one member returns a WPF 3D type); the rest are unset
    internal sealed class ConnectedBeam : IConnectedBeam
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int UniqueId { get; set; }
        public int OperationId { get; set; }
        public int OperationSubId { get; set; }
        public object Parameters { get; set; }
        public bool IsValidForAnalysis { get; set; }
        public ICompoundPartFactory Factory { get; set; }
        public IDictionary<int, IWeld> InternalWelds { get; set; }
        public IDictionary<int, IPlate> Plates { get; set; }
        public IDictionary<int, IRebar> Rebars { get; set; }
        public bool IsUncoiled { get; set; }
        public IMatrix44 LCS { get; set; }
        public IList<IUncoiledSegment> UncoiledSegments { get; set; }
        public bool IsAnyCutBegin { get; set; }
        public bool IsAnyCutEnd { get; set; }
        public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection { get; set; }
        public GALVENO.StructModel.Libraries.Material.IMaterial Material { get; set; }
        public IPoint3D ConnectionPoint { get; set; }
        public IPolyLine3D ReferenceLine { get; set; }
        public double PositionOnRefLine { get; set; }
        public double CalculatedPinPosition { get; set; }
        public IList<ICut> Cuts { get; set; }
        public IBeamSegmentStub Stub { get; set; }
        public IList<SupportedEdge> SupportedEdges { get; set; }
        public ICircumscribedBox BoundingBoxInLcs { get; set; }
        public BeamSegmentEndFlags StaticBehavior { get; set; }
        public bool IsBearingMember { get; set; }
        public string OriginalModelId { get; set; }
        public BeamType BeamType { get; set; }
        public ForcesIn ForcesIn { get; set; }
        public double ForcesAbsPosition { get; set; }
        public bool IsAutomaticLength { get; set; }
        public IList<ISolidBlock> Solids { get; set; }
        public IList<SolidModification> ModificationSequence { get; set; }
        public IPlate GetPlate(int key) => throw new NotSupportedException();
        public IPlate GetIndexPlate(int key) => throw new NotSupportedException();
        public void RemoveWeld(IWeld weld) => throw new NotSupportedException();
        public StraightLine GetToConnectionDir() => throw new NotSupportedException();
        public IBeamProperties GetBeamProperties() => throw new NotSupportedException();
        public void SetStub(IBeamSegmentStub stub) => throw new NotSupportedException();
        public void ResetDirection() => throw new NotSupportedException();
    }

    public class BoltsInternalForcesCalculatorTests
    {
        private sealed class Placement : IBoltsPlacement
        {
            public double PlateHeight { get; set; }
            public double PlateLength { get; set; }
            public int Rows { get; set; }
            public int Columns { get; set; }
            public double Spacing { get; set; }
            public double EdgeDistanceVertical { get; set; }
            public double EdgeDistanceHorizontal { get; set; }
            public int NumberOfBolts { get; set; }
        }

        private sealed class Eccentricity : IBoltsEccentricity
        {
            public Vector3D BoltsEccentricityVector { get; set; }
        }

        private sealed class Resistances : IBoltsResistances
        {
            public IDictionary<int, double> BoltBearingResistancesByPlateID { get; set; }
            public double BoltShearResistance { get; set; }
        }

        // 2 x 2 bolts at 100: each 70.71 from the centre, sum of r^2 = 20000
        internal static BoltsGroupGeometryCalculator SquareOfFour() => new BoltsGroupGeometryCalculator(new BoltsPlacementsGroup(
            new Placement { PlateHeight = 200, PlateLength = 200, Rows = 2, Columns = 2, Spacing = 100, NumberOfBolts = 4 }, 1, 1, 0, 0));

        private static IConnectedBeam Beam(ForcesIn forcesIn) => new ConnectedBeam { ForcesIn = forcesIn };

        // direct shear is shared equally (400 / 4 = 100); an in-plane moment gives each bolt
        // M r / sum r^2 = 20000 * 70.71 / 20000 = 70.71; one force a bolt for each load case, in order.
        // Forces taken at the connection position carry no extra moment of the vertical shear's
        // eccentricity; at the node it adds e V = 0.1 * 400 = 40
        [Fact]
        public void ShearIsSharedEquallyAndMomentInProportionToTheDistance()
        {
            var cases = new IBoltsGroupForces[] { new BoltsGroupForces(0, 0, 20000), new BoltsGroupForces(400, 0, 0) };
            var e = new Vector3D(0.1, 0, 0);

            var forces = new BoltsInternalForcesCalculator(SquareOfFour(), cases, new Eccentricity { BoltsEccentricityVector = e }, Beam(ForcesIn.Position));
            var fresh = new BoltsInternalForcesCalculatorNEW(SquareOfFour(), cases, e, Beam(ForcesIn.Position));

            foreach (var shear in new[] { forces.BoltShearForcesByBoltID, forces.BoltBearingForcesByBoltID, fresh.BoltShearForcesByBoltID })
            {
                Assert.Equal(new[] { 1, 2, 3, 4 }, shear.Keys.OrderBy(k => k));
                foreach (var bolt in shear.Values)
                {
                    Assert.Equal(2, bolt.Count);
                    Assert.Equal(70.710678, bolt[0], 5);
                    Assert.Equal(100.0, bolt[1], 9);
                }
            }

            Assert.Equal(0.0, BoltsInternalForcesCalculator.CalculateAdditionalMomentInPlane(400, 0, e, Beam(ForcesIn.Position)));
            Assert.Equal(40.0, BoltsInternalForcesCalculator.CalculateAdditionalMomentInPlane(400, 0, e, Beam(ForcesIn.Node)), 9);
            Assert.Equal(40.0, BoltsInternalForcesCalculatorNEW.CalculateAdditionalMomentInPlane(400, 0, e, Beam(ForcesIn.Node)), 9);
        }

        // a single bolt has no lever arm: it takes the whole direct shear and no moment share
        [Fact]
        public void SingleBoltTakesTheDirectShearAlone()
        {
            var one = new BoltsGroupGeometryCalculator(new BoltsPlacementsGroup(
                new Placement { PlateHeight = 100, PlateLength = 100, Rows = 1, Columns = 1, Spacing = 100, NumberOfBolts = 1 }, 1, 1, 0, 0));
            var cases = new IBoltsGroupForces[] { new BoltsGroupForces(400, 0, 20000) };

            var forces = new BoltsInternalForcesCalculator(one, cases, new Eccentricity { BoltsEccentricityVector = new Vector3D() }, Beam(ForcesIn.Position));
            var fresh = new BoltsInternalForcesCalculatorNEW(one, cases, new Vector3D(), Beam(ForcesIn.Position));

            Assert.Equal(400.0, forces.BoltShearForcesByBoltID[1].Single(), 9);
            Assert.Equal(400.0, fresh.BoltShearForcesByBoltID[1].Single(), 9);
        }

        // the new utilization takes the forces per call: the worst of force / bearing resistance and
        // force / shear resistance of any bolt, for each force set against the same resistances
        [Fact]
        public void UtilizationOfEachForceSetIsTheWorstBoltRatio()
        {
            var utilization = new BoltsUtilizationCalculatorNEW(new Resistances
            {
                BoltBearingResistancesByPlateID = new Dictionary<int, double> { { 7, 125.0 } },
                BoltShearResistance = 200.0,
            });
            var beam = Beam(ForcesIn.Position);
            var shear = new BoltsInternalForcesCalculatorNEW(SquareOfFour(), new[] { new BoltsGroupForces(400, 0, 0) }, new Vector3D(), beam);
            var moment = new BoltsInternalForcesCalculatorNEW(SquareOfFour(), new[] { new BoltsGroupForces(0, 0, 20000) }, new Vector3D(), beam);

            // 100 / 125 bearing over 100 / 200 shear
            Assert.Equal(0.8, utilization.MaximalUtilizationInShear(shear), 9);
            // 70.71 / 125
            Assert.Equal(0.565685, utilization.MaximalUtilizationInShear(moment), 6);
        }
    }
}
