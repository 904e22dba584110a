/*
 * Builds a 3D polyline at Z = 0 from a 2D polyline, adding a straight or arc segment from each
 * point to the next and skipping near-zero steps. If the chain ends where it started, the last
 * segment is snapped shut.
 */
using CI.Geometry3D;
using SyneLin.GeometricItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
        private static IPolyLine3D ConvertToPolyLine3D(Polyline polyline)
		{
			IPolyLine3D result = new PolyLine3D();
			List<Segment> segments = polyline.GetSegments();
			int num = polyline.GetSegments().Count<Segment>();
			// Two or fewer segments return null, not an empty polyline.
			if (num <= 2)
			{
				return null;
			}
			Point3D point3D = new Point3D(segments[0].GetPoints()[0], segments[0].GetPoints()[1], 0.0);
			Point3D start = point3D;
			Segment3D segment3D = null;
			for (int i = 1; i < num; i++)
			{
				Point3D end = new Point3D(segments[i].GetPoints()[0], segments[i].GetPoints()[1], 0.0);
				Vector3D vector3D = new Vector3D(point3D.X - end.X, point3D.Y - end.Y, point3D.Z - end.Z);
				// A step shorter than 1E-09 adds no segment, but the current point still moves to
				// this end.
				if (vector3D.Magnitude > 1E-09)
				{
					if (segments[i].Type == SegmentType.Arc)
					{
						// For an arc, points 3 and 4 are its end, and points 0–2 go to
						// FindArcCenter with both ends.
						end = new Point3D(segments[i].GetPoints()[3], segments[i].GetPoints()[4], 0.0);
						Point point = MathExtension.FindArcCenter(new Point(point3D.X, point3D.Y), new Point(end.X, end.Y), segments[i].GetPoints()[0], segments[i].GetPoints()[1], segments[i].GetPoints()[2]);
						Point3D point3D2 = new Point3D(point.X, point.Y, 0.0);
						// If no valid centre is found, a straight segment is used instead.
						if (!point3D2.IsValid())
						{
							segment3D = new Segment3D(point3D, end);
							result.Add(segment3D);
						}
						else
						{
							segment3D = new ArcSegment3D(point3D, point3D2, end);
							result.Add(segment3D);
						}
					}
					else
					{
						segment3D = new Segment3D(point3D, end);
						result.Add(segment3D);
					}
				}
				point3D = end;
			}
			Vector3D vector3D2 = new Vector3D(point3D.X - start.X, point3D.Y - start.Y, point3D.Z - start.Z);
			// If the last point is within 1E-09 of the first, the last segment ends on the start
			// point itself, so the chain closes exactly.
			if (vector3D2.Magnitude < 1E-09 && segment3D != null)
			{
				segment3D.EndPoint = start;
			}
			return result;
		}
	}
}
