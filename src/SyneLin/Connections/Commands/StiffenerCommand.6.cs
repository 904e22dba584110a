/*
 * Builds a stiffener's closed outline from a connected beam's segments, laid into a plate's
 * coordinate system and pushed outward, and can attach a weld to each edge.
 * CreateStiffenerPolyLine drives it: TransformStiffenerPoint flattens each segment end onto the
 * plate, OffsetPointAlongPlane pushes it outward, and CreateStiffenerWeld pairs each flattened
 * edge with its offset edge. OrientConnectionMatrix separately fills a matrix's rows from a
 * reference plane and line.
 */
using System;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using Matrix44 = CI.Geometry3D.Matrix44;
using Plane3D = CI.Geometry3D.Plane3D;
using StraightLine = CI.Geometry3D.StraightLine;
using Vector3D = CI.Geometry3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		private static PolyLine3D CreateStiffenerPolyLine(IConnectedBeam member, OwnerStiffener stiffener, IPlate plate)
		{
			var matrix = plate.LCS;
			var polyCurve = new PolyLine3D();
			IPoint3D globalPointStart = null, lastLocalEnd = null, lastGlobalEnd = null;
			// Outward offset depth: half the first profile plate's thickness plus the stiffener
			// web height.
			var thickness = member.Profile.Plates.First().Thickness / 2d + stiffener.Stiffener.WebHeight;

			// A direction factor of 1, within 1e-10, selects the left side of each segment; any
			// other value selects the right.
			var isLeftCentered = MathUtils.IsEqual(member.Direction.Factor, 1d, 1e-10);
			// Only the first Count-1 segments are walked; the final edge comes from Close below.
			for (var i = 0; i < member.Segments.Count - 1; i++)
			{
				var segment = member.Segments[i];
				var localSegment = isLeftCentered ? segment.AsLeftSegment() : segment.AsRightSegment();

				if (i == 0)
				{
					// The first flattened start is kept so the weld on the closing edge can end
					// there.
					globalPointStart = lastLocalEnd = TransformStiffenerPoint(localSegment.PointStart, matrix);
					lastGlobalEnd = OffsetPointAlongPlane(lastLocalEnd, matrix.Origin, segment.Plate.LCS.AxisZ, thickness);
				}

				var localEnd = TransformStiffenerPoint(localSegment.PointEnd, matrix);
				var lastGlobalStart = OffsetPointAlongPlane(localEnd, matrix.Origin, segment.Plate.LCS.AxisZ, thickness);
				var bottomLineSegment = new LineSegment3D(lastGlobalEnd, lastGlobalStart);
				polyCurve.Append(bottomLineSegment);
				if (stiffener.Stiffener.WeldToPlate.WeldType != WeldTypeCode.None)
				{
					CreateStiffenerWeld(stiffener, plate, bottomLineSegment, segment.Plate, lastLocalEnd,
						localEnd);
				}

				// Carrying both ends forward makes each edge start where the previous one ended.
				lastLocalEnd = localEnd;
				lastGlobalEnd = lastGlobalStart;
			}

			polyCurve.Close();
			if (stiffener.Stiffener.WeldToPlate.WeldType != WeldTypeCode.None)
			{
				var segment = member.Segments[member.Segments.Count - 1];
				// After Close, the last element is taken as the closing edge back to the first
				// vertex.
				var line = polyCurve[polyCurve.Count - 1] as ILineSegment3D;
				CreateStiffenerWeld(stiffener, plate, line, segment.Plate, lastLocalEnd,
					globalPointStart);
			}

			return polyCurve;
		}

		private static void OrientConnectionMatrix(Matrix44 matrix, IConnectionModel connection, Plane3D refSurface,
			StraightLine refCurve, IMatrix44 localMatrix)
		{
			// Row 1 is the plane normal; row 2 points from a base point to where a line through
			// the local Z axis point, along the reference line direction, meets the plane.
			matrix.Row1 = Converters.ToVector3D(refSurface.Normal);

			Vector3D matrixVec;
			if (connection is IConnInSubstructModel connInSubstructWpf)
			{
				// For a connection in a substructure, the plane is shifted by the column segment's
				// User_T before the intersection.
				var profilePoint = new Plane3D(
						refSurface.PointOnPlane.Add(connInSubstructWpf.ColumnSegment.User_T).ToPoint3D(),
						refSurface.Normal)
					.Intersect(localMatrix.AxisZ.ToPoint3D(), refCurve.Direction);
				var columnPoint = matrix.Row1.Subtract(connInSubstructWpf.ColumnSegment.User_T).ToPoint3D();

				matrixVec = profilePoint.ToIPoint3D().Subtract(columnPoint.ToIPoint3D());
				matrix.Row2 = matrixVec.Normalize;
			}
			else
			{
				var profilePoint = refSurface.Intersect(localMatrix.AxisZ.ToPoint3D(), refCurve.Direction);
				matrixVec = profilePoint.ToIPoint3D().Subtract(matrix.Row1);
				matrix.Row2 = matrixVec.Normalize;
			}

			// Row 3 is the normalized cross product of the matrix's X and Y axes.
			matrixVec = matrix.AxisX.Cross(matrix.AxisY);
			matrix.Row3 = matrixVec.Normalize;
		}

		private static IPoint3D OffsetPointAlongPlane(IPoint3D firstPoint, IPoint3D secondPoint, Vector3D iPoint,
			double thickness)
		{
			var p2m = firstPoint.Subtract(secondPoint);
			p2m = p2m.Normalize;
			// Dividing by |cos| makes the shift's component along the axis equal the thickness: at
			// cos 0.5 and thickness 10, the point moves 20 along the direction.
			var cosAngle = Math.Abs(iPoint.DotProduct(p2m));
			var tempPoint = firstPoint.Translate(p2m.Multiply(thickness).Divide(cosAngle));
			return tempPoint;
		}

		private static IPoint3D TransformStiffenerPoint(IPoint3D inputPoint, IMatrix44 matrix44)
		{
			var tempPoint = matrix44.Translate(inputPoint);
			// Zeroing Z between the two matrix calls flattens the point onto the plate's plane.
			tempPoint.MoveZ(0);
			tempPoint = matrix44.Transform(tempPoint);
			return tempPoint;
		}

		private static IWeld CreateStiffenerWeld(OwnerStiffener stiffener, IPlate plate, ILineSegment3D connectedBeamSegment,
			IPlate plate2, IPoint3D beamCenterPoint, IPoint3D plate2Intersection)
		{
			IWeld schema = stiffener.Owner.WeldFactory.CreateWeld(stiffener.Schema, plate2, plate,
				stiffener.Stiffener.WeldToPlate);

			var normal = plate2Intersection.Subtract(beamCenterPoint);
			// Planes normal to the flattened edge at its two ends cut the offset edge, giving the
			// matching span of the plate-side weld line.
			var plnFr = new Plane3D(beamCenterPoint.ToMediaPoint(), normal.ToMediaVector());
			var plnRe = new Plane3D(plate2Intersection.ToMediaPoint(), normal.ToMediaVector());
			var centerFrontPlane = plnFr.IntersectsWith(connectedBeamSegment).ToIPoint3D();
			var centerREarPlane = plnRe.IntersectsWith(connectedBeamSegment).ToIPoint3D();
			var segment1 = new LineSegment3D(beamCenterPoint, plate2Intersection);
			var segment2 = new LineSegment3D(centerFrontPlane, centerREarPlane);
			var weldGeometry = new WeldGeometry();
			weldGeometry.BeamPolyline = new PolyLine3D(new ISegment3D[] { segment1 });
			weldGeometry.PlatePolyline = new PolyLine3D(new ISegment3D[] { segment2 });
			weldGeometry.ReferenceSegment = connectedBeamSegment;
			schema.Geometry = weldGeometry;
			return schema;
		}
	}
}
