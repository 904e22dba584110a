// Stands in for the Tekla Structures API's geometric plane: a point on it and its normal (host program's API, not rebuilt).
namespace Tekla.Structures.Geometry3d
{
    public class GeometricPlane
    {
        public GeometricPlane()
            : this(new Point(), new Vector(0, 0, 1))
        {
        }

        public GeometricPlane(Point origin, Vector normal)
        {
            Origin = origin;
            Normal = normal;
        }

        public GeometricPlane(Point origin, Vector axisX, Vector axisY)
            : this(origin, Vector.Cross(axisX, axisY))
        {
        }

        public GeometricPlane(CoordinateSystem coordinateSystem)
            : this(coordinateSystem.Origin, coordinateSystem.AxisX, coordinateSystem.AxisY)
        {
        }

        public Point Origin { get; set; }

        public Vector Normal { get; set; }

        public Vector GetNormal() => new Vector(Normal);
    }
}
