/*
 * Splits a regular polygon into a fan of triangles around its center, returning the vertices,
 * triangles that index into them, and a weight equal to one over the polygon's total area.
 */
using CI.Geometry2D.Triangulation2D;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD 
	{
		private void TriangulateRegularPolygon(Point center, double radius, int segmentCount, out double weight, out IList<Point> points, out IList<Triangle2D> triangles)
		{
			points = new List<Point>();
			triangles = new List<Triangle2D>();
			// Below three segments the lists stay empty and weight is zero.
			if (segmentCount < 3)
			{
				weight = 0.0;
				return;
			}
			// Angle in degrees between neighboring vertices.
			double n = 360.0 / segmentCount;
			Vector v = default(Vector);
			v = new Vector(radius, 0.0);
			Point p = center + v;
			// The offset vector is rotated about the origin and then added to center, so the
			// vertex turns about the center.
			Vector v2 = (Vector)new System.Windows.Media.RotateTransform(n).Transform((Point)v);
			Point p2 = center + v2;
			Vector v3 = p - p2;
			double length = v.Length;
			double length2 = v2.Length;
			double length3 = v3.Length;
			double semiPerimeter = (length + length2 + length3) / 2.0;
			// Heron's formula gives one triangle's area; for example, radius 1 and four segments
			// give sides 1, 1, √2, area 0.5 and weight 1/(0.5·4) = 0.5.
			double triangleArea = global::System.Math.Sqrt(semiPerimeter * (semiPerimeter - length) * (semiPerimeter - length2) * (semiPerimeter - length3));
			weight = 1.0 / (triangleArea * segmentCount);
			points.Add(center);
			points.Add(p);
			for (int i = 0; i < segmentCount; i++)
			{
				// The next vertex would coincide with the first, so it is not added again.
				if (i != segmentCount - 1)
				{
					v2 = (Vector)new System.Windows.Media.RotateTransform((i + 1) * n).Transform((Point)v);
					p2 = center + v2;
					points.Add(p2);
				}
				Triangle2D item = default(Triangle2D);
				// Index 0 is the center; the final triangle wraps back to index 1 to close the
				// fan.
				item = new Triangle2D(0, i + 1, (i == segmentCount - 1) ? 1 : (i + 2));
				triangles.Add(item);
			}
		}
	}
}
