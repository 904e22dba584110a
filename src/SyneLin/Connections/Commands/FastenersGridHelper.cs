/*
 * Computes the placement frame for fastener grids on plates. CreateOrigin works in the connected
 * plate's 2D local system, intersects a line along the member direction with the plate outline,
 * optionally moves to an end of the hit segment, and returns that point in global coordinates.
 * CreateLcs builds a coordinate system from the plate list and then applies the fastening's custom
 * offsets and angle. CalculateShift returns a rectangle through the local origin that spans the
 * bounds the chosen row, column or polar positioning refers to, reading those bounds only when a
 * branch needs them.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using Polygon2D = CI.Geometry2D.Polygon2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	internal static class FastenersGridHelper
	{
		public static IPoint3D CreateOrigin(PositionRelatedTo rowsPosition, IConnectedBeam connectedMember, IPlate connectedPlate)
		{
			var connectedPlateLCS = connectedPlate.LCS;
			var connectedPlate2d = GeometryTools.ConvertTo2D(connectedPlate.Geometry, connectedPlateLCS);

			var memberDir = connectedMember.GetToConnectionDir();
			// The member point and direction are moved into the plate LCS and only X and Y are
			// kept below, so the line is the member direction projected onto the plate plane.
			var memberPoint = connectedPlateLCS.TransformToLCS(memberDir.Point);
			var memberVector = connectedPlateLCS.TransformToLCS(memberDir.Direction);

			#region calculate line intersects
			var pointMin = new Point(memberPoint.X, memberPoint.Y);
			var dirVectore = new Vector(memberVector.X, memberVector.Y);

			// point10 lies ten direction lengths behind the member point and point20 one length
			// further on; distances are measured from point10, so the crossing kept is the one
			// farthest from it.
			var point10 = pointMin - dirVectore * 10;
			var point20 = point10 + dirVectore;

			var dirLine = new Polygon2D { point10, point20 };

			var region = connectedPlate2d;
			var outline = region.Outline;
			var sp = (Point)outline.StartPoint;
			ISegment2D selected = null;
			Point intersection = default(Point);
			var vectorPoint = sp;

			// distMax starts at zero and must be strictly exceeded, so a crossing exactly at
			// point10 is never selected.
			double distMax = default;
			foreach (var ps in outline.Segments)
			{
				// Each segment is intersected as an infinite line, and only crossings that lie on
				// the real segment are kept.
				var segVec = (Point)ps.EndPoint - sp;
				var ips = GeomTools2D.LineIntersection(dirLine[0], dirLine[1] - dirLine[0],
													   sp, segVec, out Point pGet);
				// segParam is the crossing's position along the segment from its start; e.g. start
				// (0,0), end (4,0) and crossing (2,0) give 8 / 16 = 0.5, inside the segment.
				var segParam = ((pGet - sp) * segVec) / segVec.LengthSquared;
				// Values 0 and 1 are accepted within IsZero tolerance, so a crossing through a
				// vertex still counts.
				var onSegment = (segParam > 0 || segParam.IsZero()) && (segParam < 1 || (segParam - 1).IsZero());
				if (onSegment && (ips == IntersectionInfo.TwoLinesIntersectOnPoints || ips == IntersectionInfo.TwoLinesIntersectOutside))
				{
					var vector20 = pGet - point10;
					var dist = vector20.LengthSquared;
					if (dist > distMax)
					{
						distMax = dist;
						intersection = pGet;
						selected = ps;
						// vectorPoint keeps the start of the chosen segment for the side test
						// below.
						vectorPoint = sp;
					}
				}
				// Only EndPoint is read from each segment and sp carries the previous end forward,
				// so every segment is treated as the straight chord from the previous end.
				sp = (Point)ps.EndPoint;
			}

			#endregion

			if (selected != null)
			{
				var points = intersection;

				// For side positioning the origin moves to one end of the hit segment: for
				// LeftSideOfPlate the segment start if it lies left of the direction line, else
				// the segment end, and RightSideOfPlate mirrors this; a start lying exactly on the
				// line yields the end.
				if (rowsPosition == PositionRelatedTo.LeftSideOfPlate || rowsPosition == PositionRelatedTo.RightSideOfPlate)
				{
					var lineDirection = point20 - point10;
					var ptr = GeomTools2D.PointToLine(ref vectorPoint, ref point10, ref lineDirection);
					if (rowsPosition == PositionRelatedTo.LeftSideOfPlate)
						points = ptr == PointRelatedToLine.LeftOfLine ? vectorPoint : (Point)selected.EndPoint;
					else if (rowsPosition == PositionRelatedTo.RightSideOfPlate)
						points = ptr == PointRelatedToLine.RightOfLine ? vectorPoint : (Point)selected.EndPoint;
				}

				// Z = 0 places the point in the plate's local plane before it is transformed back
				// to global coordinates.
				var begPoint = new CI.Geometry3D.Point3D(points.X, points.Y, 0);

				// to gcs
				return connectedPlateLCS.TransformToGCS(begPoint);
			}

			// Reached only when no outline segment is crossed by the direction line.
			throw new NotImplementedException();
		}

		public static IMatrix44 CreateLcs(IFastening fastening, Fastener type, IList<IPlate> connectedPlates, IPlate mainPlate = null, IMatrix44 originalLcs = null)
		{
			var matrix = CreateLcsInternal(type, connectedPlates, mainPlate, originalLcs);

			// The offsets use the axes before rotation, since Rotate runs last; e.g.
			// CustomLcsPoint (0.05, 0) moves the origin 0.05 along the unrotated AxisX, then the
			// axes turn about AxisZ. Components within IsZero tolerance are skipped.
			if (!fastening.CustomLcsPoint.X.IsZero())
				matrix.Origin = GeomOperation.Add(matrix.Origin, matrix.AxisX * fastening.CustomLcsPoint.X);

			if (!fastening.CustomLcsPoint.Y.IsZero())
				matrix.Origin = GeomOperation.Add(matrix.Origin, matrix.AxisY * fastening.CustomLcsPoint.Y);

			if (!fastening.CustomLcsAngle.IsZero())
				matrix.Rotate(fastening.CustomLcsAngle, matrix.AxisZ);

			return matrix;
		}

		public static Rect CalculateShift(IFastening fastening, ICrossSection css)
		{
			// This was moved into lazy initialization, because for some anchors, CS are not computed and error is thrown, also it is not needed for all types of grids
			var bounds = new Lazy<Rect>(() => css.Bounds);

			return CalculateShiftInternal(fastening, bounds);
		}

		public static Rect CalculateShift(IFastening fastening, Rect rect)
		{
			var bounds = new Lazy<Rect>(() => rect);

			return CalculateShiftInternal(fastening, bounds);
		}

		private static Rect CalculateShiftInternal(IFastening fastening, Lazy<Rect> bounds)
		{
			// new Rect() sits at (0,0) with zero size rather than being Rect.Empty, so each Union
			// stretches a box that always contains the origin; e.g. bounds with Y from 0.1 to 0.4
			// give a Y range of 0 to 0.4.
			var rect = new Rect();

			if (fastening.CoordinateSystem == CoordinateSystemMethod.Cartesian)
			{
				// Row positioning spans the vertical extent at X = 0 and column positioning the
				// horizontal extent at Y = 0; when both are NotDefined, the bounds are never read.
				if (fastening.RowsPosition != PositionRelatedTo.NotDefined)
				{
					rect.Union(new System.Windows.Point(0, bounds.Value.Bottom));
					rect.Union(new System.Windows.Point(0, bounds.Value.Top));
				}

				if (fastening.ColsPosition != PositionRelatedTo.NotDefined)
				{
					rect.Union(new System.Windows.Point(bounds.Value.Right, 0));
					rect.Union(new System.Windows.Point(bounds.Value.Left, 0));
				}
			}
			else if (fastening.CoordinateSystem == CoordinateSystemMethod.Polar)
			{
				if (fastening.PolarPosition != PositionRelatedTo.Center)
				{
					// The shift is half the larger side, along X only; e.g. bounds 0.2 by 0.3 give
					// a rect from X 0 to 0.15 with zero height.
					var radius = Math.Max(bounds.Value.Width, bounds.Value.Height) / 2;
					rect.Union(new System.Windows.Point(radius, 0));
				}
			}
			// Any other coordinate system, and polar at Center, yield the zero-size rect at the
			// origin.
			return rect;
		}

		private static IMatrix44 CreateLcsInternal(Fastener type, IList<IPlate> connectedPlates, IPlate mainPlate, IMatrix44 originalLcs)
		{
			// With no main plate the first plate is used, so connectedPlates must not be empty.
			if (mainPlate == null)
				mainPlate = connectedPlates[0];

			if (originalLcs == null)
				originalLcs = mainPlate.LCS;

			// Anchors and single plates keep the origin, X and Y of the main LCS and only reverse
			// Z.
			if (type == Fastener.Anchor || connectedPlates.Count == 1)
			{
				var anchLcs = new Matrix44(originalLcs);
				anchLcs.AxisZ *= -1;

				return anchLcs;
			}
			else
			{
				var orig = originalLcs.Origin.ToMediaPoint();

				// The comparison is by reference; when the first plate is not the main plate, the
				// origin is moved along the original Z onto the first plate's center plane, since
				// orig += tmp - orig equals orig = tmp.
				if (!ReferenceEquals(connectedPlates[0], mainPlate))
				{
					var tmp = ((Plane3D)connectedPlates[0].CenterPlane).GetIntersection(orig, originalLcs.AxisZ.ToMediaVector());
					orig += (tmp - orig);
				}

				var lastPlate = connectedPlates[connectedPlates.Count - 1];
				// Z becomes the unit vector from the origin to where the original Z line meets the
				// last plate's center plane, so it points toward the last plate, while X and Y are
				// kept from originalLcs.
				var tmp2 = ((Plane3D)lastPlate.CenterPlane).GetIntersection(orig, originalLcs.AxisZ.ToMediaVector()) - orig;
				var axisZ = tmp2.ToVector3D().Normalize;
				return new Matrix44(orig, originalLcs.AxisX, originalLcs.AxisY, axisZ);
			}
		}
	}
}
