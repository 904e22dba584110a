/*
 * Builds the 2D outline of a diaphragm from its parameters and returns it moved into place. The T
 * and Cap shapes are assembled point by point from the parameter dimensions, and any other shape
 * is taken from a stored contour element or surface. For T and Cap, two segments are first placed
 * ending on the base line. Once the whole path exists, each of those end points is moved up to
 * where a vertical ray from it meets the contour. The finished path is then moved by the shift,
 * plus an offset toward a supporting member when one is referenced and its geometry can be
 * approximated from the model.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign.Persistence;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesign
{
	public static partial class Member3DHelper
	{
		public static IPolyLine2D GetDiaphragmPolyline(IDRModel3D model3D, IDiaphragmParam param)
		{
			// A null parameter set gives a null result, as does a shape other than T or Cap with
			// no usable contour.
			if (param == null)
				return null;

			IPolyLine2D path = null;

			// The T outline runs from the base at y = 0 rightward, up to the Edge points, leftward
			// along the top and back down to the start. Each segment adds only its end point.
			if (param.Shape == DiaphragmModel.T)
			{
				PolyLine2D pl = new PolyLine2D();
				pl.StartPoint = new Point(param.Depth + param.Thickness, 0);
				path = pl;
				// The base notch is added only when both Offset and OffsetDown exceed the 0.0001
				// tolerance. Example: Depth 100, Thickness 20, Width 300, Offset 50, OffsetWidth
				// 30 and OffsetDown 40 give base points (170,0), (200,40), (340,40) and (370,0),
				// then (420,0) and the axis end (440,0).
				if (GeomOperation.IsGreater(param.Offset, 0, 0.0001))
				{
					if (GeomOperation.IsGreater(param.OffsetDown, 0, 0.0001))
					{
						path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Offset, 0)));
						path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Offset + param.OffsetWidth, param.OffsetDown)));
						path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width - param.Offset - param.OffsetWidth, param.OffsetDown)));
						path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width - param.Offset, 0)));
					}
				}

				path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width, 0)));

				// lsAxis and ls2 are kept as references because their end points are replaced
				// after the path is built. Moving an end point also moves the start of the
				// following segment.
				LineSegment2D lsAxis = new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width + param.Thickness, 0));
				path.Segments.Add(lsAxis);
				path.Segments.Add(new LineSegment2D(new Point(param.Edge, param.Height - param.HoleWidth - param.HoleHeight)));
				path.Segments.Add(new LineSegment2D(new Point(param.Edge, param.Height - param.HoleWidth)));
				// The top points are added in order 3, 2, 1, so their x values fall as the path
				// walks leftward. A width within the tolerance of zero drops its point.
				if (GeomOperation.IsGreater(param.UpperWidth3, 0, 0.0001))
				{
					path.Segments.Add(new LineSegment2D(new Point(param.UpperWidth1 + param.UpperWidth2 + param.UpperWidth3, param.Height - param.UpperDrop3)));
				}
				if (GeomOperation.IsGreater(param.UpperWidth2, 0, 0.0001))
				{
					path.Segments.Add(new LineSegment2D(new Point(param.UpperWidth1 + param.UpperWidth2, param.Height)));
				}
				if (GeomOperation.IsGreater(param.UpperWidth1, 0, 0.0001))
				{
					path.Segments.Add(new LineSegment2D(new Point(param.UpperWidth1, param.Height - param.UpperDrop1)));
				}
				path.Segments.Add(new LineSegment2D(new Point(0, param.Height - param.UpperDropEnd)));
				path.Segments.Add(new LineSegment2D(new Point(0, param.Height - param.UpperDropEnd - param.HoleHeight)));
				LineSegment2D ls2 = new LineSegment2D(new Point(param.Depth, 0));
				path.Segments.Add(ls2);
				path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness, 0)));

				// minDist is never lowered, so each hit is compared against positive infinity. The
				// loop stops at the first segment, in path order, whose hit passes the IsShorter
				// check.
				double minDist = double.PositiveInfinity;
				Point prevPoint = (Point)path.StartPoint;
				// The ray starts a thousandth of Height above the axis point, off the y = 0 line
				// that the base segments lie on, and reaches twice Height upward. With Height 500
				// it starts 0.5 up and spans 1000.
				IdaComPoint2D rayRoot = lsAxis.EndPoint + new Vector(0, param.Height * 0.001);
				Vector rayVector = new Vector(0, param.Height * 2);
				foreach (ISegment2D segment in path.Segments)
				{
					Point intersection = new Point();
					if (GeomOperation.IntersectRays((Point)rayRoot, rayVector, prevPoint, Point.Subtract((Point)segment.EndPoint, prevPoint), ref intersection, 1e-12) == IntersectionInfo.Intersection)
					{
						Vector delta = Point.Subtract(intersection, (Point)rayRoot);
						if (IsShorter(delta.Length, minDist))
						{
							// The axis segment now ends EndExtension above the found contour
							// point. If no segment is hit, it keeps its base end point.
							lsAxis.EndPoint = Point.Add(intersection, new Vector(0, param.EndExtension));
							break;
						}
					}
					prevPoint = (Point)segment.EndPoint;
				}

				prevPoint = (Point)path.StartPoint;
				// The same search, run from ls2's base point, lifts that segment's end onto the
				// top contour.
				rayRoot = ls2.EndPoint + new Vector(0, param.Height * 0.001);
				rayVector = new Vector(0, param.Height * 2);
				foreach (ISegment2D segment in path.Segments)
				{
					Point intersection = new Point();
					if (GeomOperation.IntersectRays((Point)rayRoot, rayVector, prevPoint, Point.Subtract((Point)segment.EndPoint, prevPoint), ref intersection, 1e-12) == IntersectionInfo.Intersection)
					{
						Vector delta = Point.Subtract(intersection, (Point)rayRoot);
						if (IsShorter(delta.Length, minDist))
						{
							ls2.EndPoint = Point.Add(intersection, new Vector(0, param.EndExtension));
							break;
						}
					}
					prevPoint = (Point)segment.EndPoint;
				}
			}
			else if (param.Shape == DiaphragmModel.Cap)
			{
				// The Cap outline follows the T pattern, but its base lies at BottomLevel while
				// the lsAxis and ls2 end points still start at y = 0.
				PolyLine2D pl = new PolyLine2D();
				pl.StartPoint = new Point(param.Depth + param.Thickness, param.BottomLevel);
				path = pl;
				// Unlike T, a positive Offset alone adds the two base points around the notch.
				// OffsetDown only adds the lowered pair between them.
				if (GeomOperation.IsGreater(param.Offset, 0, 0.0001))
				{
					path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Offset, param.BottomLevel)));
					if (GeomOperation.IsGreater(param.OffsetDown, 0, 0.0001))
					{
						path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Offset + param.OffsetWidth, param.BottomLevel + param.OffsetDown)));
						path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width - param.Offset - param.OffsetWidth, param.BottomLevel + param.OffsetDown)));
					}
					path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width - param.Offset, param.BottomLevel)));
				}

				path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width, param.BottomLevel)));

				LineSegment2D lsAxis = new LineSegment2D(new Point(param.Depth + param.Thickness + param.Width + param.Thickness, 0));
				path.Segments.Add(lsAxis);
				path.Segments.Add(new LineSegment2D(new Point(param.Edge, param.Height - param.HoleWidth - param.HoleHeight)));
				path.Segments.Add(new LineSegment2D(new Point(param.Edge, param.Height - param.HoleWidth)));
				// A single point at Edge minus EdgeOffset replaces the three top widths used by T,
				// and the top-left corner sits at full Height.
				if (GeomOperation.IsGreater(param.EdgeOffset, 0, 0.0001))
				{
					path.Segments.Add(new LineSegment2D(new Point(param.Edge - param.EdgeOffset, param.Height - param.UpperDrop3)));
				}
				path.Segments.Add(new LineSegment2D(new Point(0, param.Height)));
				path.Segments.Add(new LineSegment2D(new Point(0, param.Height - param.HoleHeight)));
				LineSegment2D ls2 = new LineSegment2D(new Point(param.Depth, 0));
				path.Segments.Add(ls2);
				path.Segments.Add(new LineSegment2D(new Point(param.Depth + param.Thickness, param.BottomLevel)));

				// These searches mirror the T ones but test hits with IsShorterDistance.
				double minDist = double.PositiveInfinity;
				Point prevPoint = (Point)path.StartPoint;
				IdaComPoint2D rayRoot = lsAxis.EndPoint + new Vector(0, param.Height * 0.001);
				Vector rayVector = new Vector(0, param.Height * 2);
				foreach (ISegment2D segment in path.Segments)
				{
					Point intersection = new Point();
					if (GeomOperation.IntersectRays((Point)rayRoot, rayVector, prevPoint, Point.Subtract((Point)segment.EndPoint, prevPoint), ref intersection, 1e-12) == IntersectionInfo.Intersection)
					{
						Vector delta = Point.Subtract(intersection, (Point)rayRoot);
						if (IsShorterDistance(delta.Length, minDist))
						{
							lsAxis.EndPoint = Point.Add(intersection, new Vector(0, param.EndExtension));
							break;
						}
					}
					prevPoint = (Point)segment.EndPoint;
				}

				prevPoint = (Point)path.StartPoint;
				rayRoot = ls2.EndPoint + new Vector(0, param.Height * 0.001);
				rayVector = new Vector(0, param.Height * 2);
				foreach (ISegment2D segment in path.Segments)
				{
					Point intersection = new Point();
					if (GeomOperation.IntersectRays((Point)rayRoot, rayVector, prevPoint, Point.Subtract((Point)segment.EndPoint, prevPoint), ref intersection, 1e-12) == IntersectionInfo.Intersection)
					{
						Vector delta = Point.Subtract(intersection, (Point)rayRoot);
						if (IsShorterDistance(delta.Length, minDist))
						{
							ls2.EndPoint = Point.Add(intersection, new Vector(0, param.EndExtension));
							break;
						}
					}
					prevPoint = (Point)segment.EndPoint;
				}
			}
			else
			{
				// A contour element with at least one point takes precedence. A surface is used
				// only when it has three or more vertices.
				var edge = param.ContourElement;
				if (edge != null && edge.PointCount > 0)
				{
					path = edge.GetPolyline(true);
				}
				else
				{
					var polygon = param.ContourSurface;
					if (polygon != null && polygon.VertexCount >= 3)
					{
						path = polygon.GetPolyline(true);
					}
				}

				if (path == null)
					return null;
			}

			// The shift applies to every path that reaches this point, whatever its shape.
			Vector dir = new Vector(param.ShiftX, param.ShiftY);
			// ukladani diagfragmu na plosny prut 
			var mStick = param.RefSupportMemberPart();
			if (mStick != null)
			{
				// model3D is consulted only when a supporting member part is referenced.
				IPolyLine2D geomStick = model3D.ApproximateGeometry(mStick.GetObjId());
				if (geomStick != null)
				{
					// The added offset is the vector from the path reference point, transformed by
					// StartTransform, to the member reference point, transformed by
					// TranslationStickDiaphragm.
					Point sP = geomStick.GetReferencePoint().GetTransformWrapper(param.TranslationStickDiaphragm, default(Matrix));
					Point eP = path.GetReferencePoint().GetTransformWrapper(param.StartTransform, default(Matrix));
					dir = Vector.Add(dir, Point.Subtract(sP, eP));
				}
			}
			// The combined vector is applied through GetTransformWrapper, and that result is
			// returned.
			IPolyLine2D contourResult = path.GetTransformWrapper(dir, false);
			return contourResult;
		}
	}
}
