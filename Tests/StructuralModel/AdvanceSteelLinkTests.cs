using System;
using System.Reflection;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using PrideZa.AdvanceSteel;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.BimApi;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Identifiers;
using PrideZa.BimApiLink.Importers;
using Singletons;
using Xunit;

namespace Tests.StructuralModel
{
    public class AdvanceSteelLinkTests
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        // zero is strictly inside 1e-9 (or the tolerance given); equality is inclusive of the
        // tolerance (default 1e-10) and two like infinities are equal
        [Fact]
        public void ZeroAndEqualityWithinTolerance()
        {
            Assert.True(5e-10.IsZero());
            Assert.False(1e-9.IsZero());
            Assert.True((-0.05).IsZero(0.1));
            Assert.False(0.1.IsZero(0.1));

            Assert.True(1.0.IsEqual(1.0 + 5e-11));
            Assert.False(1.0.IsEqual(1.0 + 1e-9));
            Assert.True(0.5.IsEqual(0.75, 0.25));
            Assert.False(0.5.IsEqual(0.8, 0.25));
            Assert.True(double.PositiveInfinity.IsEqual(double.PositiveInfinity));
            Assert.False(double.PositiveInfinity.IsEqual(double.NegativeInfinity));
        }

        // greater needs a margin of at least the tolerance; greater-or-equal also takes values
        // up to the tolerance below
        [Fact]
        public void OrderingWithinTolerance()
        {
            Assert.False(1.0.IsGreater(1.0));
            Assert.True(1.5.IsGreater(1.25, 0.25));
            Assert.False(1.2.IsGreater(1.0, 0.25));
            Assert.True(2.0.IsGreater(1.0));

            Assert.True(1.0.IsGreaterOrEqual(1.0));
            Assert.True((1.0 - 5e-11).IsGreaterOrEqual(1.0));
            Assert.False(0.5.IsGreaterOrEqual(1.0));
            Assert.True(1.0.IsGreaterOrEqual(1.25, 0.25));
            Assert.True(double.NegativeInfinity.IsGreaterOrEqual(double.NegativeInfinity));
        }

        // an open-model node (metres) matches an Advance Steel point (millimetres) within 1 mm
        // on each axis
        [Fact]
        public void NodeMatchesAdvanceSteelPointInMetres()
        {
            Type filterType = typeof(AdvanceSteelToLORDEREL).GetNestedType("PointMatchFilter", Any);
            object filter = Activator.CreateInstance(filterType, true);
            filterType.GetField("Origin").SetValue(filter, new Point3d(2500, -1200, 300));
            MethodInfo isSame = filterType.GetMethod("IsSamePoint", Any);
            bool Same(double x, double y, double z) => (bool)isSame.Invoke(filter, new object[] { new SyneLin.OpenModel.Geometry3D.Point3D(x, y, z) });

            Assert.True(Same(2.5, -1.2, 0.3));
            Assert.True(Same(2.5009, -1.2009, 0.2991));
            Assert.False(Same(2.502, -1.2, 0.3));
            Assert.False(Same(2.5, -1.2, 0.302));
            Assert.False(Same(2500, -1200, 300));
        }

        // outline vertices are compared in the fold's own system: a fold at (1000,0,0) turned a
        // quarter about Z has its world corners (1000,0) (1000,200) (900,200) (900,0) at local
        // (0,0) (200,0) (200,100) (0,100); the corners nearest the local points (190,10) and
        // (10,90) are (200,0) and (0,100)
        [Fact]
        public void NearestFoldCornersAreFoundInTheFoldSystem()
        {
            var fold = new PlateFold();
            fold.CS = new Matrix3d().SetCoordSystem(new Point3d(1000, 0, 0), new Vector3d(0, 1, 0), new Vector3d(-1, 0, 0), new Vector3d(0, 0, 1));
            var corners = new[] { new Point3d(1000, 0, 0), new Point3d(1000, 200, 0), new Point3d(900, 200, 0), new Point3d(900, 0, 0) };
            fold.Outline = new Polyline3d(corners, null, true, true);

            object converter = Activator.CreateInstance(typeof(AdvanceSteelToLORDEREL), true);
            MethodInfo find = typeof(AdvanceSteelToLORDEREL).GetMethod("FindNearestPointPair", Any);
            var pair = (Tuple<Point3d, Point3d>)find.Invoke(converter, new object[] { new Point3d(190, 10, 0), new Point3d(10, 90, 0), fold });

            Assert.Equal(200, pair.Item1.x, 9);
            Assert.Equal(0, pair.Item1.y, 9);
            Assert.Equal(0, pair.Item2.x, 9);
            Assert.Equal(100, pair.Item2.y, 9);
        }

        // the add-in resolves a missing assembly from its own folder (the folder of the library
        // it is built into) by file name, ignoring case; a name with no file there is left to
        // other resolvers
        [Fact]
        public void AssemblyIsResolvedFromTheAddInFolder()
        {
            string folder = System.IO.Path.GetDirectoryName(typeof(IdeaConCheckCmdBase).Assembly.Location);
            string probe = System.IO.Path.Combine(folder, "ResolveProbe" + Guid.NewGuid().ToString("N") + ".dll");
            System.IO.File.Copy(typeof(Newtonsoft.Json.JsonConvert).Assembly.Location, probe);
            try
            {
                string name = System.IO.Path.GetFileNameWithoutExtension(probe).ToUpperInvariant();
                Assembly found = IdeaConCheckCmdBase.CurrentDomain_AssemblyResolveUI(null, new ResolveEventArgs(name + ", Version=1.0.0.0, Culture=neutral"));
                Assert.NotNull(found);
                Assert.Equal("Newtonsoft.Json", found.GetName().Name);
            }
            finally
            {
                System.IO.File.Delete(probe);
            }

            Assert.Null(IdeaConCheckCmdBase.CurrentDomain_AssemblyResolveUI(null, new ResolveEventArgs("No.Such.Assembly")));
        }

        private sealed class Materials : IImporter<IIdeaMaterial>
        {
            public IIdeaMaterial Create(Identifier<IIdeaMaterial> identifier) => new IdeaMaterialByName(identifier.GetStringId()) { Name = "mat " + identifier.GetStringId() };
        }

        private sealed class Nodes : IImporter<IIdeaNode>
        {
            public IIdeaNode Create(Identifier<IIdeaNode> identifier) => new IdeaNode(identifier.GetStringId()) { Name = "node " + identifier.GetStringId() };
        }

        // the link's objects refer to their material and origin by number and look them up in
        // the import session when read, so a later change of number is followed
        [Fact]
        public void LinkObjectsResolveMaterialAndOriginByNumber()
        {
            var session = new BimApiImporter().Register<IIdeaMaterial>(new Materials()).Register<IIdeaNode>(new Nodes());
            using (session.Enter())
            {
                var section = new SectionModel("HEA200") { MaterialNo = "1" };
                var shape = new ShapeSection("RECT") { MaterialNo = "2" };
                var block = new ConcreteBlock("b1") { MaterialNo = "3" };
                var bolts = new BoltAssemblyItem("M20") { MaterialNo = "4" };
                var plate = new PlateWrapper("p1") { MaterialNo = "5", OriginNo = "6" };
                var grid = new BoltGridItem("g1") { OriginNo = "7" };
                var anchors = new AnchorGridItem("a1") { OriginNo = "8" };
                var plane = new WorkPlaneElement("w1") { OriginNo = "9" };

                Assert.Equal("mat 1", section.Material.Name);
                section.MaterialNo = "11";
                Assert.Equal("mat 11", section.Material.Name);
                Assert.Equal("mat 2", shape.Material.Name);
                Assert.Equal("mat 3", block.Material.Name);
                Assert.Equal("mat 4", bolts.Material.Name);
                Assert.Equal("mat 5", plate.Material.Name);
                Assert.Equal("node 6", plate.Origin.Name);
                Assert.Equal("node 7", grid.Origin.Name);
                Assert.Equal("node 8", anchors.Origin.Name);
                Assert.Equal("node 9", plane.Origin.Name);
            }
        }
    }
}
