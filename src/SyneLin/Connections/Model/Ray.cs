using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A ray from <see cref="Origin"/> in <see cref="Direction"/>; a box test stores the
    /// parameters where the ray enters (<see cref="Tmin"/>) and leaves (<see cref="Tmax"/>) the
    /// box, a point of the ray being Origin + t * Direction.
    /// </summary>
    public struct Ray
    {
        public Ray(Point3D origin, Vector3D direction)
        {
            Origin = origin;
            Direction = direction;
            Tmin = double.NegativeInfinity;
            Tmax = double.PositiveInfinity;
        }

        public Point3D Origin { get; }

        public Vector3D Direction { get; }

        /// <summary>Parameter where the ray enters the tested box.</summary>
        public double Tmin { get; set; }

        /// <summary>Parameter where the ray leaves the tested box.</summary>
        public double Tmax { get; set; }

        /// <summary>The point <paramref name="origin"/> + <paramref name="t"/> * <paramref name="direction"/>.</summary>
        public static Point3D GetPointOnRay(ref Point3D origin, ref Vector3D direction, double t)
        {
            return origin + direction * t;
        }
    }
}
