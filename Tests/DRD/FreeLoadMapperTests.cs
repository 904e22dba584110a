using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;
using Xunit;

namespace Tests.DRD
{
    public class FreeLoadMapperTests
    {
        // mesh file: points "X Y" in order (node n = n-th point), then each element as its i j k l
        // node numbers; a triangle repeats k as l, an id not among the points is 0
        [Fact]
        public void MeshFileNumbersNodesByPointOrder()
        {
            var points = new List<IPoint3D>
            {
                new Point3D(0, 0, 0) { Id = 10 }, new Point3D(1, 0, 0) { Id = 20 },
                new Point3D(1, 1, 0) { Id = 30 }, new Point3D(0, 1, 0) { Id = 40 },
            };
            var mesh = new List<IFemElement2D>
            {
                new FemElement2D { Node_i = 10, Node_j = 20, Node_k = 30, Node_l = 40 },
                new FemElement2D { Node_i = 99, Node_j = 30, Node_k = 20 },
            };
            string file = Path.GetTempFileName();
            FreeLoadMapper.WriteMeshFile(file, points, mesh);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            Assert.Equal(new[] { "0 0", "1 0", "1 1", "0 1", "" }, lines.Skip(2).Take(5));
            Assert.Equal(new[] { "1 2 3 4", "0 3 2 2" }, lines.Skip(lines.Length - 2));
        }

        // the node headers carry the number of points and the element header the number of
        // elements, not a bare placeholder
        [Fact]
        public void MeshFileHeadersCarryTheCounts()
        {
            var points = new List<IPoint3D> { new Point3D(0, 0, 0) { Id = 1 }, new Point3D(1, 0, 0) { Id = 2 }, new Point3D(1, 1, 0) { Id = 3 } };
            var mesh = new List<IFemElement2D> { new FemElement2D { Node_i = 1, Node_j = 2, Node_k = 3 } };
            string file = Path.GetTempFileName();
            FreeLoadMapper.WriteMeshFile(file, points, mesh);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            Assert.Equal(new[] { "NOD  3  2", "NOD  3  3" }, lines.Take(2));
            Assert.Equal("ELE 1", lines[6]);
            Assert.DoesNotContain(lines, l => l.Contains("{0}"));
        }
    }
}
