// Stands in for the Tekla Structures API's 3D vector (host program's API, not rebuilt).
using System;

namespace Tekla.Structures.Geometry3d
{
    public class Vector : Point
    {
        public Vector()
        {
        }

        public Vector(double x, double y, double z)
            : base(x, y, z)
        {
        }

        public Vector(Point point)
            : base(point)
        {
        }

        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>Scales this vector to the length given and returns that length.</summary>
        public double Normalize(double length = 1.0)
        {
            double current = GetLength();
            if (current == 0.0)
            {
                return 0.0;
            }

            double k = length / current;
            X *= k;
            Y *= k;
            Z *= k;
            return length;
        }

        /// <summary>A unit vector of this direction.</summary>
        public Vector GetNormal()
        {
            var unit = new Vector(this);
            unit.Normalize();
            return unit;
        }

        public Vector Cross(Vector v) => Cross(this, v);

        public double Dot(Vector v) => Dot(this, v);

        public double GetAngleBetween(Vector v)
        {
            double lengths = GetLength() * v.GetLength();
            if (lengths == 0.0)
            {
                return 0.0;
            }

            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, Dot(this, v) / lengths)));
        }

        public static Vector Cross(Vector a, Vector b) => new Vector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        public static double Dot(Vector a, Vector b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static Vector operator *(Vector v, double k) => new Vector(v.X * k, v.Y * k, v.Z * k);

        public static Vector operator *(double k, Vector v) => v * k;

        public static Vector operator +(Vector a, Vector b) => new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Vector operator -(Vector a, Vector b) => new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Vector operator -(Vector v) => new Vector(-v.X, -v.Y, -v.Z);
    }
}
