using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Commands;
using Xunit;

namespace Tests.DRD
{
    // the outline of a lifting anchor (hanging reinforcement) on an edge of a member part: the
    // legs meet the edge at the placement point +- offset and run on past it
    public class HangingAnchorGeometryTests
    {
        private sealed class Param : IHangingParam
        {
            public LiftingAnchorType Type { get; set; }
            public LiftingAnchorType AnchorType => Type;
            public LiftingAnchorType HangingAnchorType => Type;
            public LiftingAnchorType Geometry => Type;
            public double BarDiameter => 0.012;
            public LongReinfEndType LongReinfEndType => default;
            public bool IsDowelAnchorage => false;
            public MemberPart2D MemberPart2D => null;
            public int MemberPartEdgeIndex => 0;
            public EdgeOrientationType EdgeOrientation => default;
            public double AnchorLength { get; set; }
            public double AnchorLegLength { get; set; }
            public double AnchorWidth { get; set; }
            public double Angle { get; set; }
            public double LeftBranchLength { get; set; }
            public double LowerLength { get; set; }
            public double UpperLength { get; set; }
            public double TransversalBarsStep { get; set; }
            public double MainBarOffset { get; set; }
            public double OffsetFromMainReferLine { get; set; }
            public SquarePosition Position { get; set; }
            public double OverlandSize { get; set; }
            public double PlacementDistance { get; set; }
            public DrReBarTypPlacement HangingPlacementType { get; set; }
            public double Depth => 0;
            public double DistanceInPerpendicularDirection => 0;
            public double EccentricityY => 0;
            public double Height => 0;
            public double Width => 0;
            public string SupportMarkAssignment => null;
        }

        private static readonly double R3 = Math.Sqrt(3);

        // edge from (10,0) (start) to (0,0) (end), length 10
        private static MemberPartEdgeData Edge(int flags = 0) =>
            new MemberPartEdgeData { StartPoint = new Point(10, 0), EndPoint = new Point(0, 0), PlacementLine = flags };

        private static object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(CreateHangingCommand).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            return method.Invoke(null, args);
        }

        private static void AssertPoint(double x, double y, Point p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
        }

        // placed 2 from the edge end: insert point (2,0), normal (0,1); half angle 30 deg, lower
        // length 2, overlap 0.5: the legs start at (2 -+ 0.5, 2 cos 30) and cross the edge at
        // (2 -+ (0.5 + 2 sin 30), 0) = (0.5,0), (3.5,0), running 2 + 1 = 3 in all, to
        // (0, -sqrt3/2) and (4, -sqrt3/2); L-shaped legs get feet of 1 along the edge at both
        // leg ends, (-1, -sqrt3/2) and (5, -sqrt3/2)
        [Fact]
        public void AngledAnchorOutlineIn2D()
        {
            var param = new Param { Type = LiftingAnchorType.AngleAnchorStraightLegs, Angle = Math.PI / 3, LowerLength = 2, UpperLength = 1,
                OverlandSize = 0.5, PlacementDistance = 2, LeftBranchLength = 1 };
            var args = new object[] { param, Edge(), null, new List<Point>() };

            var outline = (IPolygon2D)Call("CreateHangingPolygon", args);

            var normal = (Vector)args[2];
            Assert.Equal(0.0, normal.X, 9);
            Assert.Equal(1.0, normal.Y, 9);
            var onEdge = (List<Point>)args[3];
            AssertPoint(0.5, 0, onEdge[0]);
            AssertPoint(3.5, 0, onEdge[1]);
            Assert.Equal(4, outline.Count);
            AssertPoint(4, -R3 / 2, outline[0]);
            AssertPoint(2.5, R3, outline[1]);
            AssertPoint(1.5, R3, outline[2]);
            AssertPoint(0, -R3 / 2, outline[3]);

            param.Type = LiftingAnchorType.AngleAnchorLShapedLegs;
            outline = (IPolygon2D)Call("CreateHangingPolygon", param, Edge(), null, null);
            Assert.Equal(6, outline.Count);
            AssertPoint(5, -R3 / 2, outline[0]);
            AssertPoint(4, -R3 / 2, outline[1]);
            AssertPoint(1.5, R3, outline[3]);
            AssertPoint(0, -R3 / 2, outline[4]);
            AssertPoint(-1, -R3 / 2, outline[5]);
        }

        // a single bar stands on the insert point along the normal: from the anchor length 2
        // inside back through the edge by the bar step 0.2; measured from the top the insert point
        // is 2 from the edge start, (8,0); flag 8 turns the normal to the other side
        [Fact]
        public void SingleBarPlacementSideAndMirror()
        {
            var param = new Param { Type = LiftingAnchorType.StraightAnchorSingleBar, AnchorLength = 2, TransversalBarsStep = 0.2, PlacementDistance = 2 };
            var points = new List<Point>();

            var bar = (IPolygon2D)Call("CreateHangingPolygon", param, Edge(), null, points);
            Assert.Equal(2, bar.Count);
            AssertPoint(2, -0.2, bar[0]);
            AssertPoint(2, 2, bar[1]);
            AssertPoint(2, 0, Assert.Single(points));

            param.HangingPlacementType = DrReBarTypPlacement.FromTopToBot;
            bar = (IPolygon2D)Call("CreateHangingPolygon", param, Edge(), null, null);
            AssertPoint(8, 2, bar[1]);

            param.HangingPlacementType = DrReBarTypPlacement.FromBotToTop;
            bar = (IPolygon2D)Call("CreateHangingPolygon", param, Edge(8), null, null);
            AssertPoint(2, -2, bar[1]);
            AssertPoint(2, 0.2, bar[0]);
        }
    }
}
