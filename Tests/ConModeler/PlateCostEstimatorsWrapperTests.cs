using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;
using Plate = Tests.Report.PlateCostEstimatorTests.Plate;

namespace Tests.ConModeler
{
    public class PlateCostEstimatorsWrapperTests
    {
        // a fake of any interface: members give their value by name, else the default; setters store
        internal sealed class Fake : RealProxy, IRemotingTypeInfo
        {
            private readonly Dictionary<string, object> v;
            private Fake(Type t, Dictionary<string, object> v) : base(t) { this.v = v; }
            public string TypeName { get; set; }
            public bool CanCastTo(Type t, object o) => t.IsInterface;

            public static T Of<T>(params (string, object)[] p) => (T)new Fake(typeof(T), p.ToDictionary(x => x.Item1, x => x.Item2)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var m = (IMethodCallMessage)msg;
                var mi = (System.Reflection.MethodInfo)m.MethodBase;
                string n = mi.Name.StartsWith("get_") || mi.Name.StartsWith("set_") ? mi.Name.Substring(4) : mi.Name;
                object r = null;
                if (mi.Name.StartsWith("set_")) v[n] = m.Args[0];
                else if (!v.TryGetValue(n, out r) && mi.ReturnType.IsValueType && mi.ReturnType != typeof(void)) r = Activator.CreateInstance(mi.ReturnType);
                return new ReturnMessage(r, null, 0, m.LogicalCallContext, m);
            }
        }

        // a member of the connection (a proxy of IConnectedBeam can't be made under Mono: one of its
        // members returns a geometry type that holds a WPF point)
        internal sealed class Member : IConnectedBeam
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
            public ICompoundPartFactory Factory => null;
            public IDictionary<int, IWeld> InternalWelds { get; set; }
            public IDictionary<int, IPlate> Plates { get; set; } = new Dictionary<int, IPlate>();
            public IDictionary<int, IRebar> Rebars { get; set; }
            public bool IsUncoiled { get; set; }
            public IMatrix44 LCS { get; set; }
            public IPlate GetPlate(int key) => null;
            public IPlate GetIndexPlate(int key) => null;
            public IList<IUncoiledSegment> UncoiledSegments { get; set; }
            public bool IsAnyCutBegin { get; set; }
            public bool IsAnyCutEnd { get; set; }
            public void RemoveWeld(IWeld weld) { }
            public ICrossSection CrossSection { get; set; }
            public IMaterial Material => null;
            public IPoint3D ConnectionPoint { get; set; }
            public IPolyLine3D ReferenceLine { get; set; }
            public double PositionOnRefLine => 0;
            public double CalculatedPinPosition { get; set; }
            public IList<ICut> Cuts => null;
            public IBeamSegmentStub Stub => null;
            public IList<SupportedEdge> SupportedEdges { get; set; }
            public ICircumscribedBox BoundingBoxInLcs { get; set; }
            public BeamSegmentEndFlags StaticBehavior => default;
            public bool IsBearingMember { get; set; }
            public StraightLine GetToConnectionDir() => throw new NotSupportedException();
            public IBeamProperties GetBeamProperties() => null;
            public void SetStub(IBeamSegmentStub stub) { }
            public string OriginalModelId { get; set; }
            public void ResetDirection() { }
            public BeamType BeamType { get; set; }
            public ForcesIn ForcesIn { get; set; }
            public double ForcesAbsPosition { get; set; }
            public bool IsAutomaticLength { get; set; }
            public IList<ISolidBlock> Solids { get; set; }
            public IList<SolidModification> ModificationSequence { get; set; }
        }

        internal sealed class Prices : IUnitCostService
        {
            public double GetButtWeldUnitCost(IWeld weld) => 3.0;
            public double GetConnectorUnitCost(IConnector connector) => 4.0;
            public double GetFilletWeldUnitCost(IWeld weld) => 5.0;
            public double GetSteelUnitCost(IPlate plate) => 2.0;
        }

        private static Plate Of(int id, ConnectionPartType type, double a, double b)
        {
            var plate = Report.PlateCostEstimatorTests.Of(id, a, b, 0.010);
            plate.PartType = type;
            plate.Name = "P" + id;
            return plate;
        }

        private static IConnectedBeam Beam(BeamType type, params IPlate[] plates) =>
            new Member { BeamType = type, Plates = plates.ToDictionary(p => p.UniqueId, p => (IPlate)p) };

        // the steel cost takes the plates the connection adds (end plates and the like), not the
        // members' own plates, stiffeners, solid plates or plates of solid members, but it takes
        // every plate of a member that is not structural (an added member); a plate with no material
        // is logged, not priced; the sum is added to the running total
        [Fact]
        public void OnlyCostRelevantPlatesArePricedByWeight()
        {
            var endPlate = Of(1, ConnectionPartType.EndPlate, 0.2, 0.3);
            var memberPlate = Of(2, ConnectionPartType.Plate, 0.2, 0.3);
            var stiffener = Of(3, ConnectionPartType.Stiffener, 0.2, 0.3);
            var solid = Of(4, ConnectionPartType.EndPlate | ConnectionPartType.SolidPlate, 0.2, 0.3);
            var onSolidBeam = Of(5, ConnectionPartType.EndPlate, 0.2, 0.3);
            onSolidBeam.Assembly = Beam(BeamType.Solid);
            var noMaterial = Of(6, ConnectionPartType.EndPlate, 0.2, 0.3);
            noMaterial.Material = null;
            var addedMemberPlate = Of(7, ConnectionPartType.Plate, 0.1, 0.1);
            var model = Fake.Of<IConnectionModel>(
                ("AllPlates", (IDictionary<int, IPlate>)new IPlate[] { endPlate, memberPlate, stiffener, solid, onSolidBeam, noMaterial, addedMemberPlate }.ToDictionary(p => p.UniqueId)),
                ("Beams", (IDictionary<int, IConnectedBeam>)new Dictionary<int, IConnectedBeam>
                {
                    [1] = Beam(BeamType.Structural, memberPlate),
                    [2] = Beam(BeamType.Added, addedMemberPlate),
                    [3] = Beam(BeamType.Solid, onSolidBeam),
                }));
            var results = new CostEstimationResults { TotalEstimatedCost = 1.0 };
            var log = new CostEstimationLogger();
            ICostEstimator wrapper = new PlateCostEstimatorsWrapper(model);

            wrapper.EstimateCost(results, new Prices(), new ElementWeightService(), log);
            wrapper.UpdateTotalCost(results);

            // 0.2 * 0.3 * 0.010 * 7850 = 4.71 kg and 0.1 * 0.1 * 0.010 * 7850 = 0.785 kg, at 2 a kg
            Assert.Equal(new[] { 1, 7 }, results.SteelCosts.Select(s => s.UniqueId).OrderBy(i => i));
            Assert.Equal(9.42, results.SteelCosts.Single(s => s.UniqueId == 1).Cost, 9);
            Assert.Equal(1.57, results.SteelCosts.Single(s => s.UniqueId == 7).Cost, 9);
            Assert.Equal(1.0 + 9.42 + 1.57, results.TotalEstimatedCost, 9);
            Assert.Equal("\t Plate P6: CostEstimationInfoMsgMaterialMissing" + Environment.NewLine, log.GetErrorLog());
        }
    }
}
