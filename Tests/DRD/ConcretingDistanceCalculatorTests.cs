using System;
using System.Collections.Generic;
using CI.Geometry3D;
using Singletons;
using SyneLin.DRDesign;
using Xunit;

namespace Tests.DRD
{
    public class ConcretingDistanceCalculatorTests
    {
        private static ISurfaceMesh Plane(double z)
        {
            var mesh = new SurfaceMesh();
            mesh.Points.Add(new Point3D(-10, -10, z));
            mesh.Points.Add(new Point3D(10, -10, z));
            mesh.Points.Add(new Point3D(10, 10, z));
            mesh.Points.Add(new Point3D(-10, 10, z));
            mesh.IndexTriangles.Add(new IndexTriangle { T1 = 0, T2 = 1, T3 = 2 });
            mesh.IndexTriangles.Add(new IndexTriangle { T1 = 0, T2 = 2, T3 = 3 });
            return mesh;
        }

        // faces at z = 0 and z = 1, point at z = 0.3: concreting along +Z looks down (0.3 m) and up
        // against it (0.7 m, returned), their sum 1.0 m; along -Z the two swap. A unit member lying
        // flat is at angle 0 to the plane across the direction, a member along it at pi/2
        [Fact]
        public void MeasuresAlongAndAgainstTheDirectionOfConcreting()
        {
            var meshes = new List<ISurfaceMesh> { Plane(0), Plane(1) };
            var start = new Point3D(0.2, 0.3, 0.3);
            var flat = new Segment3D(new Point3D(0, 0, 0.3), new Point3D(1, 0, 0.3));
            var upright = new Segment3D(new Point3D(0, 0, 0), new Point3D(0, 0, 1));

            var up = new ConcretingDistanceCalculator(DirectionOfConcreting.DOCpCz, null);
            Assert.Equal(0.7, up.CalculateDistance(start, flat, meshes, out double sum, out double angle), 9);
            Assert.Equal(1.0, sum, 9);
            Assert.Equal(0, angle, 9);

            var down = new ConcretingDistanceCalculator(DirectionOfConcreting.DOCmCz, null);
            Assert.Equal(0.3, down.CalculateDistance(start, upright, meshes, out sum, out angle), 9);
            Assert.Equal(1.0, sum, 9);
            Assert.Equal(Math.PI / 2, angle, 9);
        }
    }
}
