/*
 * Turns three-point arcs into polylines and gives related 2D and 3D vector helpers. The arc's
 * centre comes from CalculateNullPoint. CalculateAngle and Orientation give the sweep and turning
 * direction, which ArcToPolygon uses to rotate the start point about that centre in equal steps
 * with a WPF Matrix. CircleFromThreePoints and RandomRotatedVector stand alone and share no state
 * with the other members.
 */
using SyneLin.OpenModel.Geometry2D;
using System;
using System.Windows;
using System.Windows.Media;
using TeklaPoint = Tekla.Structures.Geometry3d.Point;
using TeklaVector = Tekla.Structures.Geometry3d.Vector;

namespace App.Singletons
{
    static class ArcGeometryHelper
    {
        /// <summary>
        /// p is the arc's start point; arcSegment supplies the end point and a point on the arc
        /// between them.
        /// </summary>
        public static Polygon2D ArcToPolygon(ArcSegment2D arcSegment, Point2D p, int numberOfSegments = 5)
        {
            Polygon2D circle = new Polygon2D();

            Point2D endPoint = arcSegment.EndPoint;
            Point2D midPoint = arcSegment.Point;
            Point2D nullPoint = CalculateNullPoint(p, endPoint, midPoint);

            // Step size is the unsigned sweep split evenly, signed by turning direction; e.g. a
            // 90° sweep with 5 segments gives 18° per step.
            double rotAngle = Math.Abs(CalculateAngle(arcSegment, p)) / numberOfSegments * Orientation(p, endPoint, midPoint);
            var m = new Matrix();

            // The matrix is never reset, so each RotateAt adds to the earlier ones; output points
            // are p rotated by 1×, 2×, … numberOfSegments× the step, and p itself is not added.
            for (int i = 0; i < numberOfSegments; i++)
            {
                Point point = new Point(p.X, p.Y);
                m.RotateAt(rotAngle, nullPoint.X, nullPoint.Y);
                Point transformedPoint = m.Transform(point);
                Point2D newPoint = new Point2D();
                newPoint.X = transformedPoint.X;
                newPoint.Y = transformedPoint.Y;
                circle.Points.Add(newPoint);
            }

            // The stored end point closes the polyline exactly, whatever rounding the rotations
            // built up.
            circle.Points.Add(arcSegment.EndPoint);

            return circle;
        }

        private static double CalculateAngle(ArcSegment2D arcSegment, Point2D p)
        {
            Point2D endPoint = arcSegment.EndPoint;
            Point2D midPoint = arcSegment.Point;
            Point2D nullPoint = CalculateNullPoint(p, endPoint, midPoint);

            Point additionalPoint = new Point(p.X, p.Y);
            Point newEndPoint = new Point(endPoint.X, endPoint.Y);
            Point newNullPoint = new Point(nullPoint.X, nullPoint.Y);

            Vector v1 = additionalPoint - newNullPoint;
            Vector v2 = newEndPoint - newNullPoint;
            int sign = Orientation(p, endPoint, midPoint);
            // Vector.AngleBetween gives degrees in (-180, 180]; multiplying by the orientation
            // sign makes the angle follow the arc's direction.
            double angle = Vector.AngleBetween(v1, v2) * sign;
            // Negative results are wrapped into 0–360, e.g. -90 becomes 270, so arcs longer than a
            // half circle keep their true sweep.
            if (angle < 0)
            {
                return 360 + angle;
            }
            else
            {
                return angle;
            }
        }

        private static Point2D CalculateNullPoint(Point2D p1, Point2D p2, Point2D p3)
        {
            Point2D result = new Point2D();
            // a1 and a2 are half the differences of squared distances from the origin; equating
            // distances to the centre gives two linear equations solved below by Cramer's rule.
            double a1 = 0.5 * ((p1.X * p1.X) + (p1.Y * p1.Y) - ((p3.X * p3.X) + (p3.Y * p3.Y)));
            double a2 = 0.5 * ((p1.X * p1.X) + (p1.Y * p1.Y) - ((p2.X * p2.X) + (p2.Y * p2.Y)));

            // The denominators are zero for collinear points, so double division then yields
            // infinity or NaN rather than an exception.
            result.Y = (a1 * (p1.X - p2.X) - a2 * (p1.X - p3.X))
                / ((p1.Y - p3.Y) * (p1.X - p2.X) - (p1.Y - p2.Y) * (p1.X - p3.X));

            result.X = (a1 * (p1.Y - p2.Y) - a2 * (p1.Y - p3.Y))
                / ((p1.X - p3.X) * (p1.Y - p2.Y) - (p1.X - p2.X) * (p1.Y - p3.Y));

            return result;
        }

        public static int Orientation(Point2D p1, Point2D p2, Point2D p3)
        {
            // Sign of the 2D cross product of p1−p2 and p3−p2; zero, meaning collinear points,
            // falls to -1.
            return (p1.X - p2.X) * (p3.Y - p2.Y) - (p3.X - p2.X) * (p1.Y - p2.Y) > 0 ? 1 : -1;
        }

        // find circle center and radius from three points on it. returns a tuple of center point and radius.
        public static (Point2D, double) CircleFromThreePoints(Point2D start, Point2D end, Point2D midPoint)
        {
            double x1 = start.X;
            double y1 = start.Y;
            double x2 = end.X;
            double y2 = end.Y;
            double x3 = midPoint.X;
            double y3 = midPoint.Y;

            double A = x1 - x2;
            double B = x1 - x3;
            double C = y1 - y2;
            double D = y1 - y3;

            double E = y3 - y1;
            double F = y2 - y1;
            double G = x3 - x1;
            double H = x2 - x1;

            double I = (x1 * x1) - (x3 * x3);
            double J = (y1 * y1) - (y3 * y3);
            double K = (x2 * x2) - (x1 * x1);
            double L = (y2 * y2) - (y1 * y1);


            double centerx = ((I * A) + (J * A) + (K * B) + (L * B)) /
                            (2 * ((E * A) - (F * B)));

            double centery = ((I * C) + (J * C) + (K * D) + (L * D)) /
                            (2 * ((G * C) - (H * D)));

            double m = -(x1 * x1) - (y1 * y1) - (2 * centery * x1) - (2 * centerx * y1);
            double n = -centery;
            double o = -centerx;

            // The centre is built from the negated intermediates n and o, and the radius is
            // sqrt(n²+o²−m) rounded to 5 decimals.
            double r = Math.Sqrt(((n * n) + (o * o)) - m);
            r = Math.Round(r, 5);

            Point2D center = new Point2D();
            center.X = n;
            center.Y = o;

            return (center, r);
        }

        public static TeklaVector RandomRotatedVector(TeklaVector vector)
        {
            // Both cross products are taken with the input vector, so newVector and newVector2 lie
            // in the plane perpendicular to it.
            TeklaVector newVector = vector.Cross(new TeklaVector(-vector.Z, vector.X, vector.Y));
            TeklaVector newVector2 = vector.Cross(newVector);
            double start = -Math.PI;
            double end = Math.PI;
            // Uniform angle in [-π, π); cos/sin of it mix the two perpendicular vectors, so the
            // result stays perpendicular to the input but is not normalized.
            double angle = ((new System.Random()).NextDouble() * (end - start)) + start;
            TeklaPoint point1 = (newVector * Math.Cos(angle)) + (newVector2 * Math.Sin(angle));
            TeklaVector vector1 = new TeklaVector();
            vector1.X = point1.X;
            vector1.Y = point1.Y;
            vector1.Z = point1.Z;
            return vector1;
        }
    }
}
