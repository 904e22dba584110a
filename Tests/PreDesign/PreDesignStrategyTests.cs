using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.ConnectionChecks.Service.PDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.PreDesign
{
    public class PreDesignStrategyTests
    {
        // a fake of any interface: members give their value by name, else the default; setters store
        private sealed class Fake : RealProxy, IRemotingTypeInfo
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

        private static IPDSettings Settings(params (string, object)[] p) => Fake.Of<IPDSettings>(p);

        private static IMatSteel Steel(int id) => Fake.Of<IMatSteel>(("Id", id), ("fy", 235e6), ("fu", 360e6));

        private static IPlate Plate(ConnectionPartType type, double t, int op = 5, IMaterial mat = null, params IWeld[] welds) =>
            Fake.Of<IPlate>(("PartType", type), ("Thickness", t), ("OperationId", op), ("Material", mat), ("MyWelds", (IList<IWeld>)welds));

        private static IWeld Weld(int id, double paramSize = 0) =>
            Fake.Of<IWeld>(("Id", id), ("OperationId", 5), ("Parameters", Fake.Of<IWeldDataParam>(("Size", paramSize))));

        private static PDInput Input(object param, IPlate[] plates = null, Dictionary<int, WeldCheckResData> checks = null) => new PDInput
        {
            Parameter = param,
            ConnectionModel = Fake.Of<IConnectionModel>(
                ("AllPlates", (IDictionary<int, IPlate>)(plates ?? new IPlate[0]).Select((p, i) => (p, i)).ToDictionary(x => x.i, x => x.p)),
                ("Welds", (IDictionary<int, IWeld>)new Dictionary<int, IWeld>())),
            CheckResults = new CheckResultsData { Welds = checks },
        };

        private static ICleatParam Cleat(CleatData data) => Fake.Of<ICleatParam>(("OperationId", 5), ("MyData", data));

        // a parameter of another kind than the strategy's is refused, not designed
        [Fact]
        public void UnknownParameterThrows()
        {
            Assert.ThrowsAny<SystemException>(() => new CleatStrategy(Settings()).Design(Input(new object()), PreDesignType.Initdesign));
        }

        // a parameter that holds no command data gives no design
        [Fact]
        public void ParameterWithoutDataGivesNothing()
        {
            Assert.Null(new CleatStrategy(Settings()).Design(Input(Cleat(null)), PreDesignType.Predesign));
        }

        // weld capacity estimation: each cleat weld group takes the largest designed throat of the
        // matching welds on the thickest plate of its own part type
        [Fact]
        public void CleatWeldEstimationTakesLargestCheckOfThickestPlate()
        {
            var data = new CleatData { OperationId = 5 };
            var plates = new[]
            {
                Plate(ConnectionPartType.CleatWeldPlate1, 0.010, welds: new[] { Weld(11), Weld(12), Weld(15, 0.003) }),
                Plate(ConnectionPartType.CleatWeldPlate1, 0.008, welds: Weld(13)),
                Plate(ConnectionPartType.CleatWeldPlate2, 0.012, welds: Weld(14)),
                Plate(ConnectionPartType.CleatWeldPlate2, 0.020, 6, welds: Weld(16)),
            };
            var checks = new[] { (11, 0.004), (12, 0.006), (13, 0.009), (14, 0.005), (15, 0.008), (16, 0.007) }
                .ToDictionary(c => c.Item1, c => new WeldCheckResData { DesignedThickness = c.Item2 });

            new CleatStrategy(Settings()).Design(Input(Cleat(data), plates, checks), PreDesignType.PredesignWeldCapacityEstimation);

            // 15 has another size, 13 sits on the thinner plate, 16 on a plate of another operation
            Assert.Equal(0.006, data.Weld.Size, 9);
            Assert.Equal(0.005, data.Weld2.Size, 9);
        }

        // a cut plate's weld is estimated from the welds of the modified plate whose weld
        // parameters equal the command's weld data
        [Fact]
        public void CutPlateWeldEstimationTakesWeldsOfSameParameters()
        {
            var data = new CutPlateData2 { Weld = new WeldData() };
            var plate = Plate(ConnectionPartType.FinPlate, 0.01, welds: new[] { Weld(21), Weld(22, 0.004), Weld(23) });
            var checks = new[] { (21, 0.004), (22, 0.009), (23, 0.006) }.ToDictionary(c => c.Item1, c => new WeldCheckResData { DesignedThickness = c.Item2 });

            new CutPlateStrategy(Settings()).Design(Input(Fake.Of<ICutPlateParam2>(("ModifiedObject", plate), ("MyData", data)), null, checks), PreDesignType.PredesignWeldCapacityEstimation);

            Assert.Equal(0.006, data.Weld.Size, 9); // 22 has another size
        }

        // bolt shear 0.7 fu As; bearing min(e - d/2, p - d) t fu 0.9 summed over the outer (even) and
        // inner (odd) plates, the smaller sum, capped by 0.45 fu A (plates - 1)
        // M20, fu 800 MPa, As 245 mm2, A 314 mm2; e = 1.5 d = 30 mm, p = 3 d = 60 mm -> min(20, 40) = 20 mm
        [Theory]
        // outer 2 x 0.02*360e6*0.010*0.9 = 129600, inner 0.02*360e6*0.008*0.9 = 51840, cap 0.45*800e6*245e-6*2 = 176400
        [InlineData(new[] { 0.010, 0.008, 0.010 }, true, 51840)]
        // each side 0.02*360e6*0.030*0.9 = 194400, cap 0.45*800e6*314e-6*1 = 113040 (shear plane in the shank)
        [InlineData(new[] { 0.030, 0.030 }, false, 113040)]
        public void BoltResistanceIsShearAndWeakerBearingSide(double[] t, bool thread, double bearing)
        {
            var bolt = Fake.Of<IConnectorProperties>(("Diameter", 0.02), ("fu", 800e6), ("ConnectorTensileArea", 245e-6), ("ConnectorGrossArea", 314e-6));
            var fastening = Fake.Of<IFastening>(("ShearPlaneThread", thread), ("GetConnectorProperties", bolt));
            var settings = Settings(("BoltsEndDistanceMultiplier", 1.5), ("BoltsEdgeDistanceMultiplier", 1.2), ("BoltsSpacingMultiplier", 3.0), ("PrecisionRoundingBoltGrid", 0.005));

            var r = BoltStrategy.GetBoltResistance(fastening, settings, true, t.Select(x => Plate(ConnectionPartType.Plate, x, mat: Steel(1))).ToArray());

            Assert.Equal(137200, r.Rtvb, 6); // 0.7 * 800e6 * 245e-6
            Assert.Equal(bearing, r.Rbpb, 6);
        }

        // an added member starts 100 mm / 4" long at both ends; pre-design keeps it when no weld of
        // the operation is found
        [Theory]
        [InlineData(PreferredRounding.Metric, 0.1)]
        [InlineData(PreferredRounding.IS, 0.1016)] // 4 * 0.0254
        public void AddedMemberStartsWithRoundedLengths(PreferredRounding rounding, double len)
        {
            var data = new AddedMemberData();
            new AddedMemberStrategy(Settings(("PreferredRounding", rounding))).Design(Input(Fake.Of<IAddedMemberParam>(("MyData", data))), PreDesignType.Predesign);

            Assert.Equal(len, data.AddedMemberLen1, 9);
            Assert.Equal(len, data.AddedMemberLen2, 9);
        }

        // a factory fin plate keeps the initial spacing: gap 10 mm / 0.5", overlap 100 mm / 4",
        // offsets -40 mm / -1.5"
        [Theory]
        [InlineData(PreferredRounding.Metric, 0.01, 0.1, -0.04)]
        [InlineData(PreferredRounding.Imperial, 0.0127, 0.1016, -0.0381)]
        public void FactoryFinPlateKeepsInitialSpacing(PreferredRounding rounding, double gap, double overlap, double offset)
        {
            var data = new FinPlateData();
            new FinPlateStrategy(Settings(("PreferredRounding", rounding), ("ManufacturingPreference", ManufacturingPreference.Factory)))
                .Design(Input(Fake.Of<IFinPlateParam>(("OperationId", 5), ("MyData", data))), PreDesignType.Predesign);

            Assert.Equal(ConnectionType.Factory, data.ConnectionType);
            Assert.Equal(gap, data.Gap, 9);
            Assert.Equal(gap, data.NotchOffset, 9);
            Assert.Equal(overlap, data.Overlap, 9);
            Assert.Equal(offset, data.OffsetTop, 9);
            Assert.Equal(offset, data.OffsetBottom, 9);
        }
    }
}
