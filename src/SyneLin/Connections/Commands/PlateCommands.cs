/*
 * Builds backend plates by copying a frontend plate's outline to the far side of a master plate.
 * CreateBackendPlates shifts the outline through the master plate, then uses GetConnectedPlates to
 * find the master beam's plates that sit against the master plate. If there are none, one plate is
 * made from the shifted outline and its sides are moved by ApplyOffsets. Otherwise the shifted
 * outline is cut in the beam's cross-section around grown copies of those plates' outlines, and
 * one plate is made for each piece that is kept. CreatePlate sets the shared properties, and every
 * plate is registered through model.Factory.CreatePlate.
 */
using ClipperLib;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Commands.PunchingElib;
using SyneLin.Connections.Model;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	internal static class PlateCommands
	{
		internal static IList<IPlate> CreateBackendPlates(IScriptExecutionContext context, IConnectionModel model, IConnectedBeam masterBeam,
			IPlate masterPlate, IPlate frontendPlate, double thickness, double offset, double offset1, double offset2)
		{
			// A thickness within 1E-9 of zero means the new plate takes the frontend plate's
			// thickness.
			if (CI.Extension.IsZero(thickness, 1E-9))
			{
				thickness = frontendPlate.Thickness;
			}

			// module representation of master plate
			var masterPlateCenterPlane = (Plane3D)masterPlate.CenterPlane;

			// project a point on the frontend plate and translate it on the master plate by half thickness of both plates
			var points = masterPlateCenterPlane.GetIntersection(frontendPlate.CenterPlane.PointOnPlane, frontendPlate.CenterPlane.NormalVector)
				- frontendPlate.CenterPlane.PointOnPlane;
			points.Normalize();
			// The unit vector points from the frontend plate toward the master plate. Example:
			// frontend 10, new 12, master 20 gives a shift of 31. If the frontend centre lies 15
			// from the master centre, touching its face, the copy ends 16 beyond it, which is
			// touching the opposite face.
			points *= 0.5 * (frontendPlate.Thickness + thickness) + masterPlate.Thickness;

			// create new plate and move it
			Matrix44 newLcs = new Matrix44(frontendPlate.LCS);
			GeomOperation.Add(newLcs.Origin, ref points);
			PolyLine3D newGeometry = new PolyLine3D(frontendPlate.Geometry.Outline);
			GeomOperation.Move(newGeometry, points);

			// An empty list selects the single-plate path. Otherwise the shifted outline is cut
			// around these plates.
			IList<IPlate> connectedPlates = GetConnectedPlates(masterBeam, masterPlate);
			if (connectedPlates.Count == 0)
			{
				IPlate newPlate = CreatePlate(context, model, frontendPlate, thickness);
				newLcs.Origin = GeomOperation.Add(newLcs.Origin, points.ToIndoVector3D());
				newPlate.LCS = newLcs;
				newPlate.Geometry.Outline = newGeometry;

				// apply default offsets based on input parameters
				ApplyOffsets(newLcs, newGeometry, offset, offset2, offset1);

				ConnectionModelTools.CheckPlateOutline(newPlate);

				// create and return newly created plate
				newPlate = model.Factory.CreatePlate(context, newPlate);
				return new IPlate[] { newPlate };
			}

			// substract the outlines of plates closer to the master beam from the frontend plate outline
			IList<IPolygon2D> member = ConnectedBeamTools.GetPlatePolygons(masterBeam, connectedPlates, true);
			// Grows each connected plate's section polygon by offset with mitred corners. The
			// grown polygons are the regions the new plates must avoid.
			IEnumerable<IPolyLine2D> polygonsByBeam = 
				new OffsetController(5, 1E+08, false).BuildOffset(member, offset, JoinType.jtMiter, EndType.etClosedPolygon, 0, 5);
			
			var result = new CI.Geometry2D.Polygon2D(2);
			var masterBeamPlane = new Plane3D(new Point3D(0, 0, 0), masterBeam.GetToConnectionDir().Direction);
			int end = 0;
			Point3D point;
			// Edges 0 and 1 are crossed with a plane normal to the beam's direction toward the
			// connection. A NaN result means that edge does not cross the plane.
			var point1 = Plane3DExtensions.GetIntersection(masterBeamPlane, newGeometry[0] as LineSegment3D);
			var point2 = Plane3DExtensions.GetIntersection(masterBeamPlane, newGeometry[1] as LineSegment3D);
			if (GeomOperation.IsNaN(point1))
			{
				end++;
				point = point2;
			}
			else if (GeomOperation.IsNaN(point2))
			{
				point = point1;
			}
			else
			{
				Vector3D vecL1 = (Vector3D)point1;
				Vector3D vecL2 = (Vector3D)point2;
				// When both edges cross the plane, the one nearer the global origin is kept. end
				// records which edge was chosen, 0 or 1. The opposite edge is then 2 + end, and
				// the adjacent edges are end + 1 and end + 3.
				if (vecL1.LengthSquared > vecL2.LengthSquared)
				{
					end++;
					point = point2;
				}
				else
				{
					point = point1;
				}
			}
			point = masterBeam.LCS.TransformToLCS(point);
			// Taking Y and Z in the beam's LCS turns the crossing into a 2D point in the
			// cross-section plane.
			result.Add(new System.Windows.Point(point.Y, point.Z));

			point = Plane3DExtensions.GetIntersection(masterBeamPlane, newGeometry[2 + end] as LineSegment3D);
			point = masterBeam.LCS.TransformToLCS(point);
			result.Add(new System.Windows.Point(point.Y, point.Z));

			// Subtracts the grown plate polygons from the two-point line. The pieces of the line
			// that lie outside them remain.
			var resultPolygons = new ClipperController(5, 1E+08, false)
				.Add(result, PolyType.ptSubject)
				.Add(polygonsByBeam, PolyType.ptClip)
				.DifferencePolygons();

			// multiple plates (left/right)
			if (resultPolygons.HasMoreThanItems(2))
			{
				var dist = new List<Tuple<double, IPolygon2D>>();
				foreach (var p in resultPolygons)
				{
					var sp = p[0] - result[0];
					dist.Add(Tuple.Create(sp.LengthSquared, p));
					sp = p.Last() - result[0];
					dist.Add(Tuple.Create(sp.LengthSquared, p));
				}
				dist.MinMaxByOrDefault(t => t.Item1, out Tuple<double, IPolygon2D> min, out Tuple<double, IPolygon2D> max);
				resultPolygons = new IPolygon2D[] { min.Item2, max.Item2, }.Distinct();
			}

			const double offsetComparingTolerance = 1E-9;
			if (!CI.Extension.IsZero(offset1, offsetComparingTolerance) || !CI.Extension.IsZero(offset2, offsetComparingTolerance))
			{
				PolyLine3D lcsGeometryCopy = new PolyLine3D(newGeometry);
				GeomOperation.TransformToLCS(newLcs, lcsGeometryCopy);
				// The offsets are applied in the plate's LCS along the direction of edge end. The
				// opposite edge end + 2 runs the other way, so its end point is paired with this
				// edge's start point and its start point with this edge's end point.
				CI.Geometry3D.Vector3D dirv = GeomOperation.Subtract(lcsGeometryCopy[end].EndPoint, lcsGeometryCopy[end].StartPoint).Normalize;
				if (!CI.Extension.IsZero(offset1, offsetComparingTolerance))
				{
					GeomOperation.Move(lcsGeometryCopy[end].StartPoint, dirv * offset1);
					GeomOperation.Move(lcsGeometryCopy[end + 2].EndPoint, dirv * offset1);
				}
				if (!CI.Extension.IsZero(offset2, offsetComparingTolerance))
				{
					GeomOperation.Move(lcsGeometryCopy[end].EndPoint, dirv * -offset2);
					GeomOperation.Move(lcsGeometryCopy[end + 2].StartPoint, dirv * -offset2);
				}

				newGeometry = new PolyLine3D(lcsGeometryCopy);
				GeomOperation.TransformToGCS(newLcs, newGeometry);
			}

			IList<IPlate> backendPlates = new List<IPlate>();
			// Each 2D piece is placed back in 3D on the beam's local plane where x = 0.
			foreach (IPolyLine3D p in resultPolygons.Select(b => GeometryTools.ConvertTo3D(b, (x, y) => new CI.Geometry3D.Point3D(0, x, y), masterBeam.LCS)))
			{
				IPlate newPlate;
				CI.Geometry3D.Vector3D ptOnPlane = GeomOperation.Subtract(p[0].EndPoint, p[0].StartPoint);
				// The plane passes through the piece's start point and is normal to the piece. It
				// cuts the shifted outline across its width.
				Plane3D intersectionPlane = new Plane3D(p[0].StartPoint.ToMediaPoint(), ptOnPlane.ToMediaVector());
				var ep = GeomOperation.ToIndoPoint3D(Plane3DExtensions.GetIntersection(intersectionPlane, newGeometry[end + 1] as LineSegment3D));
				// ep and sp lie on the two sides next to edge end. Together they give the plate's
				// width at the start of the piece.
				var sp = GeomOperation.ToIndoPoint3D(Plane3DExtensions.GetIntersection(intersectionPlane, newGeometry[end > 0 ? 0 : 3] as LineSegment3D));
				var outline = new PolyLine3D();
				outline.Add(new LineSegment3D(sp, ep));
				outline.Add(new LineSegment3D(ep, GeomOperation.Add(ep, ptOnPlane)));
				// The new outline is the width segment swept along the piece vector. Close adds
				// the fourth side.
				outline.Add(new LineSegment3D(GeomOperation.Add(ep, ptOnPlane), GeomOperation.Add(sp, ptOnPlane)));
				outline.Close();
				newPlate = CreatePlate(context, model, frontendPlate, thickness);
				newPlate.LCS = new Matrix44(newLcs) { Origin = sp };
				newPlate.Geometry.Outline = outline;
				// The final origin is where the frontend plate's Z axis meets the new plate's
				// centre plane. The frontend axes are kept.
				Point3D p3D = ((Plane3D)newPlate.CenterPlane).GetIntersection(frontendPlate.LCS.Origin.ToMediaPoint(), frontendPlate.LCS.AxisZ.ToMediaVector());
				newPlate.LCS = new Matrix44(frontendPlate.LCS) { Origin = p3D.ToIndoPoint3D() };
				ConnectionModelTools.CheckPlateOutline(newPlate);
				newPlate = model.Factory.CreatePlate(context, newPlate);
				backendPlates.Add(newPlate);
			}
			return backendPlates;
		}

		private static void ApplyOffsets(IMatrix44 lcs, PolyLine3D outline, double offset, double offset1, double offset2)
		{
			// Only four-sided outlines get offsets. Any other outline is left unchanged.
			if (outline.Count != 4)
			{
				return;
			}

			var outlineLcs = new PolyLine3D(outline);
			GeomOperation.TransformToLCS(lcs, outlineLcs);

			// In a local copy, the sides parallel to the LCS X axis are found. The one with the
			// greatest start Y is chosen, and its index is used to edit the global outline.
			var segmentIndex = outlineLcs.Segments
				.Select((ISegment3D s, int i) => new { i = i, IsCollinear = GeomOperation.IsParallel(GeomOperation.Subtract(s.EndPoint, s.StartPoint), lcs.AxisX, 1E-10), }).Where(i => i.IsCollinear)
				.DefaultIfEmpty(new { i = -1, IsCollinear = false }).MaxByOrDefault(i => i.i < 0 ? double.MinValue : outlineLcs[i.i].StartPoint.Y);

			if (segmentIndex.i < 0)
			{
				return;
			}

			// Starting from the chosen side, the sides get offset, offset2, offset, offset1 in
			// that order. Indices beyond 3 wrap back, so a start at index 2 touches sides 2, 3, 0
			// and 1.
			foreach ((int, double) tuple in new (int, double)[] { (segmentIndex.i, offset), (segmentIndex.i + 1, offset2), (segmentIndex.i + 2, offset), (segmentIndex.i + 3, offset1), })
			{
				ModifyOutline(tuple.Item1, tuple.Item2);
			}

			void ModifyOutline(int sideIndex, double value)
			{
				// A value within 1E-9 of zero leaves the side where it is.
				if (CI.Extension.IsZero(value, 1E-9))
				{
					return;
				}

				sideIndex = sideIndex >= outline.Count ? sideIndex - outline.Count : sideIndex;

				ISegment3D currentSegment = outline[sideIndex];
				int nextSegment = sideIndex + 1;
				nextSegment = nextSegment == outline.Count ? 0 : nextSegment;

				ISegment3D dirSegment = outline[nextSegment];

				// Both endpoints of the side move by value along the direction of the side that
				// follows it in the loop. The side therefore shifts parallel to itself.
				CI.Geometry3D.Vector3D dirv = GeomOperation.Subtract(dirSegment.EndPoint, dirSegment.StartPoint).Normalize * value;
				GeomOperation.Move(currentSegment.StartPoint, dirv);
				GeomOperation.Move(currentSegment.EndPoint, dirv);
			}
		}

		/// <summary>
		/// The plate is created only in memory. Callers set its LCS and outline and then register
		/// it through model.Factory.CreatePlate.
		/// </summary>
		private static IPlate CreatePlate(IScriptExecutionContext context, IConnectionModel model, IPlate frontendPlate, double thickness)
		{
			// create new plate
			IPlate newPlate = new Plate();

			newPlate.Parameters = frontendPlate.Parameters;
			newPlate.Material = frontendPlate.Material;
			newPlate.PartType = ConnectionPartType.BackendPlate;
			newPlate.Thickness = thickness;

			return newPlate;
		}

		private static IList<IPlate> GetConnectedPlates(IConnectedBeam member, IPlate plate)
		{
			List<IPlate> result = new List<IPlate>();
			// For cross-section type Other, plates are split by whether they come from the
			// cross-section. The plates returned are those in the group opposite to the given
			// plate's.
			if (member.CrossSection.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Other)
			{
				if (plate.PartType == ConnectionPartType.PlateMembersFromCss)
				{
					result.AddRange(member.Plates.Values.Where(p => !(p.PartType == ConnectionPartType.PlateMembersFromCss)));
				}
				else
				{
					result.AddRange(member.Plates.Values.Where(p => p.PartType == ConnectionPartType.PlateMembersFromCss));
				}
			}
			else
			{
				// find all connected plates
				foreach (var weld in member.Plates.SelectMany(p => p.Value.MyWelds).Distinct().Where(x => x.IsCssWeld).Union(member.InternalWelds.Values))
				{
					if (weld.ConnectedParts[0] == plate)
					{
						result.Add(weld.ConnectedParts[1] as IPlate);
					}
					else if (weld.ConnectedParts[1] == plate)
					{
						result.Add(weld.ConnectedParts[0] as IPlate);
					}
				}
			}
			return result;
		}
	}
}
