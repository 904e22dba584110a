// Stands in for the Tekla Structures API's coordinate system: an origin and two axes (host program's API, not rebuilt).
namespace Tekla.Structures.Geometry3d
{
    public class CoordinateSystem
    {
        public CoordinateSystem()
            : this(new Point(), new Vector(1, 0, 0), new Vector(0, 1, 0))
        {
        }

        public CoordinateSystem(Point origin, Vector axisX, Vector axisY)
        {
            Origin = origin;
            AxisX = axisX;
            AxisY = axisY;
        }

        public Point Origin { get; set; }

        public Vector AxisX { get; set; }

        public Vector AxisY { get; set; }
    }
}
