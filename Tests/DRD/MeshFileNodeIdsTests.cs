using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;
using Xunit;

namespace Tests.DRD
{
    public class MeshFileNodeIdsTests
    {
        // the mesh points the model builders hand over are analysis-model nodes with their ids set
        // as nodes; the mesh file numbers an element's corners by those ids, read off the points
        [Fact]
        public void MeshFileNumbersTheCornersOfModelNodes()
        {
            var points = new List<IPoint3D>
            {
                new Node(0, 0, 0) { Id = 10 }, new Node(1, 0, 0) { Id = 20 },
                new Node(1, 1, 0) { Id = 30 }, new Node(0, 1, 0) { Id = 40 },
            };
            var mesh = new List<IFemElement2D> { new FemElement2D { Node_i = 10, Node_j = 20, Node_k = 30, Node_l = 40 } };
            string file = Path.GetTempFileName();
            FreeLoadMapper.WriteMeshFile(file, points, mesh);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            Assert.Equal("1 2 3 4", lines.Last());
        }
    }
}
