using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Xunit;

namespace Tests.StructuralModel
{
    // shape points hold their distance along the parent path in X; the parent path is a 3D
    // polyline with the distance of each vertex along it
    public class RebarShapeMergeTests
    {
        private static RebarPoint3D P(double x, double y, double z, double weight = 0) => new RebarPoint3D(x, y, z) { Weight = weight };

        private static void Merge(List<IRebarPoint3D> shape, List<IRebarPoint3D> parent, List<double> distances,
            out List<IRebarPoint3D> shapeMerged, out List<IRebarPoint3D> parentMerged, out List<double> mergedDistances)
        {
            Reinforcement3DOperations.MergeRebarShapeAndRebarParentElement(shape, parent, distances,
                out shapeMerged, out parentMerged, out mergedDistances);
        }

        private static void AssertPoint(double x, double y, double z, IRebarPoint3D p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
            Assert.Equal(z, p.Z, 9);
        }

        // bar from 2 to 15 on an L-shaped path (0,0,0)-(10,0,0)-(10,10,0) at distances 0,10,20:
        // the shape gets a point at the corner distance 10 (k = 8/13 along it: Y 2.6*8/13 = 1.6,
        // Z 1.3*8/13 = 0.8); the path is cut to the bar, 2 along the first leg and 15 = 5 up the
        // second, its new points weighted as the shape points they come from
        [Fact]
        public void ShapeAndPathGetEachOthersBreakPoints()
        {
            var shape = new List<IRebarPoint3D> { P(2, 0, 0, 3), P(15, 2.6, 1.3, 7) };
            var parent = new List<IRebarPoint3D> { P(0, 0, 0), P(10, 0, 0), P(10, 10, 0) };

            Merge(shape, parent, new List<double> { 0, 10, 20 }, out var shapeMerged, out var parentMerged, out var distances);

            Assert.Equal(3, shapeMerged.Count);
            AssertPoint(2, 0, 0, shapeMerged[0]);
            AssertPoint(10, 1.6, 0.8, shapeMerged[1]);
            AssertPoint(15, 2.6, 1.3, shapeMerged[2]);

            Assert.Equal(new[] { 2.0, 10.0, 15.0 }, distances);
            Assert.Equal(3, parentMerged.Count);
            AssertPoint(2, 0, 0, parentMerged[0]);
            AssertPoint(10, 0, 0, parentMerged[1]);
            AssertPoint(10, 5, 0, parentMerged[2]);
            Assert.Equal(3, parentMerged[0].Weight);
            Assert.Equal(7, parentMerged[2].Weight);
        }

        // a bar reaching past both ends of the path (0,0,0)-(0,10,0) at distances 5..15 is
        // carried on along the end segments: 2 is 3 before the start (Y -3), 18 is 3 past the
        // end (Y 13); the shape gets points at the path vertices 5 and 15
        [Fact]
        public void BarLongerThanThePathIsExtrapolatedAlongTheEndSegments()
        {
            var shape = new List<IRebarPoint3D> { P(2, 0, 0, 1), P(18, 0, 0, 2) };
            var parent = new List<IRebarPoint3D> { P(0, 0, 0), P(0, 10, 0) };

            Merge(shape, parent, new List<double> { 5, 15 }, out var shapeMerged, out var parentMerged, out var distances);

            Assert.Equal(new[] { 2.0, 5.0, 15.0, 18.0 }, shapeMerged.Select(p => p.X).ToArray());
            Assert.Equal(new[] { 2.0, 5.0, 15.0, 18.0 }, distances);
            AssertPoint(0, -3, 0, parentMerged[0]);
            AssertPoint(0, 0, 0, parentMerged[1]);
            AssertPoint(0, 10, 0, parentMerged[2]);
            AssertPoint(0, 13, 0, parentMerged[3]);
            Assert.Equal(1, parentMerged[0].Weight);
            Assert.Equal(2, parentMerged[3].Weight);
        }

        // a path of a single point (1,2,3) at distance 0 has no direction, so a bar from 0 to 5
        // runs from it along X alone: its end lands 5 further along X, at (6,2,3)
        [Fact]
        public void BarOnASinglePointPathRunsAlongX()
        {
            var shape = new List<IRebarPoint3D> { P(0, 0, 0, 1), P(5, 0, 0, 2) };
            var parent = new List<IRebarPoint3D> { P(1, 2, 3) };

            Merge(shape, parent, new List<double> { 0 }, out var shapeMerged, out var parentMerged, out var distances);

            Assert.Equal(new[] { 0.0, 5.0 }, shapeMerged.Select(p => p.X).ToArray());
            Assert.Equal(new[] { 0.0, 5.0 }, distances);
            AssertPoint(1, 2, 3, parentMerged[0]);
            AssertPoint(6, 2, 3, parentMerged[1]);
            Assert.Equal(2, parentMerged[1].Weight);
        }

        // a bar from 2 to 8 on a single point (1,2,3) at distance 5 starts 3 before the point and
        // ends 3 past it, both along X: (-2,2,3), (1,2,3), (4,2,3)
        [Fact]
        public void BarStartingBeforeASinglePointPathRunsAlongX()
        {
            var shape = new List<IRebarPoint3D> { P(2, 0, 0, 1), P(8, 0, 0, 2) };
            var parent = new List<IRebarPoint3D> { P(1, 2, 3) };

            Merge(shape, parent, new List<double> { 5 }, out _, out var parentMerged, out var distances);

            Assert.Equal(new[] { 2.0, 5.0, 8.0 }, distances);
            AssertPoint(-2, 2, 3, parentMerged[0]);
            AssertPoint(1, 2, 3, parentMerged[1]);
            AssertPoint(4, 2, 3, parentMerged[2]);
        }

        // a path whose distances do not pair with its points is refused; no path or no
        // distances give empty results (the shape list stays null only for a null shape); with
        // no shape points the path is kept unchanged
        [Fact]
        public void MissingOrMismatchedInputs()
        {
            var shape = new List<IRebarPoint3D> { P(0, 0, 0), P(1, 0, 0) };
            var parent = new List<IRebarPoint3D> { P(0, 0, 0), P(1, 0, 0) };

            Assert.Throws<ArgumentException>(() => Merge(shape, parent, new List<double> { 0 }, out _, out _, out _));

            Merge(shape, new List<IRebarPoint3D>(), new List<double> { 0, 1 }, out var shapeMerged, out var parentMerged, out var distances);
            Assert.Empty(shapeMerged);
            Assert.Empty(parentMerged);
            Assert.Empty(distances);

            Merge(shape, parent, null, out shapeMerged, out parentMerged, out distances);
            Assert.Empty(shapeMerged);
            Assert.Empty(parentMerged);

            Merge(null, parent, new List<double> { 0, 1 }, out shapeMerged, out parentMerged, out distances);
            Assert.Null(shapeMerged);
            Assert.Equal(2, parentMerged.Count);
            Assert.Equal(new[] { 0.0, 1.0 }, distances);
        }
    }
}
