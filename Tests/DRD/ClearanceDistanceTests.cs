using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesignCalculator.AnalysisModelCreator;
using Xunit;

namespace Tests.DRD
{
    public class ClearanceDistanceTests
    {
        private static PolyLine2D Square(double x1, double y1, double x2, double y2)
        {
            var line = new PolyLine2D { StartPoint = new Point(x1, y1) };
            line.Segments.Add(new LineSegment2D(new Point(x2, y1)));
            line.Segments.Add(new LineSegment2D(new Point(x2, y2)));
            line.Segments.Add(new LineSegment2D(new Point(x1, y2)));
            line.Segments.Add(new LineSegment2D(new Point(x1, y1)));
            return line;
        }

        private static double Clearance(IRegion2D region, double maxSize)
        {
            return Clearance(region, maxSize, new List<List<IdaComPoint2D>>());
        }

        private static double Clearance(IRegion2D region, double maxSize, List<List<IdaComPoint2D>> gridLines)
        {
            MethodInfo method = typeof(StructuralAnalysisDispatchDRD).GetMethod("ComputeClearanceDistance", BindingFlags.NonPublic | BindingFlags.Instance);
            return (double)method.Invoke(new StructuralAnalysisDispatchDRD(), new object[] { region, maxSize, gridLines });
        }

        // region 10 x 10 with an opening 4..6 x 4..6: the smallest clearance is 4 (opening corner to
        // the outline edges); the mesh size is a quarter of it, capped at the size asked for
        [Fact]
        public void MeshSizeIsAQuarterOfTheSmallestClearance()
        {
            var region = new Region2D(Square(0, 0, 10, 10), new IPolyLine2D[] { Square(4, 4, 6, 6) });

            Assert.Equal(1.0, Clearance(region, 2.0), 9);
            Assert.Equal(0.5, Clearance(region, 0.5), 9);
        }

        // a grid line along the first outline edge, ending where that edge ends: the outline walk
        // passes it once and finishes (it used to find the same grid line again and never end)
        [Fact]
        public void GridLineEndingOnAnInnerCornerIsPassedOnce()
        {
            var region = new Region2D(Square(0, 0, 10, 10));
            var grid = new List<List<IdaComPoint2D>> { new List<IdaComPoint2D> { new Point(0, 0), new Point(5, 0), new Point(10, 0) } };

            Task<double> run = Task.Run(() => Clearance(region, 100.0, grid));
            Assert.True(run.Wait(10000));
            Assert.Equal(2.5, run.Result, 9);
        }
    }
}
