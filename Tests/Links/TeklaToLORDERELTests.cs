using System.Linq;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using Xunit;
using TeklaSolid = Tekla.Structures.Model.Solid;

namespace Tests.Links
{
    public class TeklaToLORDERELTests
    {
        private static Weld Weld(int id, BaseWeld.WeldTypeEnum transverse, BaseWeld.WeldTypeEnum longitudinal, double above = 6, double below = 8)
        {
            var solid = new TeklaSolid();
            solid.Faces.Add(new Face(new Vector(0, 0, 1), new Loop(new Point(1000, 0, 0), new Point(1500, 20, 10), new Point(1200, 5, 5))));
            return new Weld
            {
                Identifier = new Identifier(id),
                MainObject = new Beam { Identifier = new Identifier(11) },
                SecondaryObject = new ContourPlate { Identifier = new Identifier(12) },
                WeldTypeTransverse = transverse,
                WeldTypeLongitudinal = longitudinal,
                SizeAbovePlane = above,
                SizeBelowPlane = below,
                Solid = solid,
            };
        }

        // each weld of the connection goes to the last connection of the model, numbered in
        // order: from its solid's box (mm -> m), main then secondary part, the larger size as
        // throat (8 mm -> 0.008); one type -> fillet or, for a bevel butt, square; types both
        // ways -> double fillet; no type -> left out (its number is skipped)
        [Fact]
        public void WeldsAreAddedToTheLastConnectionByType()
        {
            var none = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
            var descriptor = new ConnectionDescriptor();
            foreach (var w in new[]
            {
                Weld(101, BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET, none),
                Weld(102, none, none),
                Weld(103, none, BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT, 10, 4),
                Weld(104, BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET, BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET),
            })
                descriptor.Welds.Add(w.Identifier, w);
            var model = new OpenModel();
            model.Connections.Add(new ConnectionData());
            model.Connections.Add(new ConnectionData { Welds = null });

            new TeklaToLORDEREL().AddWelds(model, descriptor);

            Assert.Empty(model.Connections[0].Welds);
            var welds = model.Connections[1].Welds;
            Assert.Equal(new[] { 1, 3, 4 }, welds.Select(w => w.Id));
            Assert.Equal(new[] { "Fillet", "Square", "DoubleFillet" }, welds.Select(w => w.WeldType.ToString()));
            Assert.Equal(new[] { 0.008, 0.010, 0.008 }, welds.Select(w => System.Math.Round(w.Thickness, 9)));
            Assert.Equal(new[] { "11", "12" }, welds[0].ConnectedPartIds);
            var ends = new[] { welds[0].Start.X, welds[0].Start.Y, welds[0].Start.Z, welds[0].End.X, welds[0].End.Y, welds[0].End.Z };
            Assert.Equal(new[] { 1.0, 0.0, 0.0, 1.5, 0.02, 0.01 }, ends.Select(v => System.Math.Round(v, 9)));
        }
    }
}
