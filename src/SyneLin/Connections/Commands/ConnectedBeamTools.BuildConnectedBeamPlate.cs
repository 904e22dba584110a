/*
 * Builds one quadrilateral plate for a cross-section segment of a connected beam, adds it to that
 * beam's owner, and optionally records weldable edges and groups the plate by segment. Four
 * corners are set in local coordinates, at x = 0 and x = ±distance and at the segment's start and
 * end (Y, Z), then mapped through the transformation. The plate's frame is taken from those
 * corners. If pipeWallParts is given, plates for the same segment are collected in one Plates list
 * there.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		private static void BuildConnectedBeamPlate(
			IBeamProperties pipeWall,
			IConnectedBeam pipeJoint,
			IMaterial material,
			Matrix44 transformation,
			double distance,
			bool rightHand,
			bool leftHand,
			Dictionary<ICssCenterLineSegment, Plates> pipeWallParts,
			ICssCenterLineSegment segment,
			double startY,
			double startZ,
			double endY,
			double endZ)
		{
			double signum = 1d;
			// A radius within 1e-10 of 1 flips the plate to negative local x. For example,
			// distance 50 puts the corners at x = 0 and x = -50 instead of x = 0 and x = 50.
			if (Math.Abs(pipeWall.Radius - 1d) < 1e-10)
			{
				signum = -1d;
			}
			IPlate plate = pipeJoint.Owner.CreatePlate(pipeJoint);
			plate.Thickness = segment.Thickness;
			plate.Material = material;
			plate.Name = Convert.ToString(segment.Id);
			IRegion3D region = plate.Region;
			IPolyLine3D polyline = region.Outline;
			MediaPoint3D mp1, mpst, mps, mpe;
			Point3D ps, pst, p1, pe;
			// The branches assign the names differently, but in both p1 and pe share one x, pst
			// and ps share the other, and pst has the larger x. For signum -1, pst and ps lie at x
			// = 0.
			if (signum < 0)
			{
				mpst = new MediaPoint3D(0d, startY, startZ);
				mpst = transformation.Transform(mpst);
				pst = mpst.ToPoint3D();
				mp1 = new MediaPoint3D(signum * distance, startY, startZ);
				mp1 = transformation.Transform(mp1);
				p1 = mp1.ToPoint3D();
				mpe = new MediaPoint3D(signum * distance, endY, endZ);
				mpe = transformation.Transform(mpe);
				pe = mpe.ToPoint3D();
				mps = new MediaPoint3D(0d, endY, endZ);
				mps = transformation.Transform(mps);
				ps = mps.ToPoint3D();
			}
			else
			{
				mp1 = new MediaPoint3D(0d, startY, startZ);
				mp1 = transformation.Transform(mp1);
				p1 = mp1.ToPoint3D();
				mpst = new MediaPoint3D(signum * distance, startY, startZ);
				mpst = transformation.Transform(mpst);
				pst = mpst.ToPoint3D();
				mps = new MediaPoint3D(signum * distance, endY, endZ);
				mps = transformation.Transform(mps);
				ps = mps.ToPoint3D();
				mpe = new MediaPoint3D(0d, endY, endZ);
				mpe = transformation.Transform(mpe);
				pe = mpe.ToPoint3D();
			}
			MediaVector3D axisY, axisX;
			// Both branches give the same directions: X runs from p1 toward pst (local +x), and Y
			// runs from the segment's start to its end. Z = X × Y completes a right-handed frame.
			if (signum < 0)
			{
				axisY = mps - mpst;
				axisX = mpst - mp1;
			}
			else
			{
				axisY = mpe - mp1;
				axisX = mpst - mp1;
			}
			axisY.Normalize();
			axisX.Normalize();
			MediaVector3D axisZ = MediaVector3D.CrossProduct(axisX, axisY);
			axisZ.Normalize();
			// The origin is the midpoint of the p1–pe edge. That edge is at x = 0 for signum +1
			// and at x = -distance for signum -1.
			Matrix44 newCol = new Matrix44(new Point3D(new MediaPoint3D(0.5 * (pe.X + p1.X), 0.5 * (pe.Y + p1.Y), 0.5 * (pe.Z + p1.Z))), new Vector3D(axisX), new Vector3D(axisY), new Vector3D(axisZ));
			plate.Transformation = newCol;
			region.LCS.Origin = plate.Transformation.Origin;
			region.LCS.AxisX = plate.Transformation.AxisX;
			region.LCS.AxisY = plate.Transformation.AxisY;
			// The outline is the closed loop pe → p1 → pst → ps → pe. Two of its edges are kept in
			// variables because the supported edges below reference them.
			var pllLineEnd = new LineSegment3D(pe, p1);
			polyline.Add(pllLineEnd);
			polyline.Add(new LineSegment3D(p1, pst));
			var pllShoulder = new LineSegment3D(pst, ps);
			polyline.Add(pllShoulder);
			polyline.Add(new LineSegment3D(ps, pe));
			// In both branches the rightHand edge is the one at local x = 0, and leftHand takes
			// the edge at x = ±distance. Side swaps between 0 and 1 with signum, while the
			// WeldPoint X stays 0 for right and 1 for left.
			if (signum < 0)
			{
				if (rightHand)
				{
					IList<SupportedEdge> edges = pipeJoint.SupportedEdges;
					SupportedEdge supEdges = new SupportedEdge();
					supEdges.Side = 1d;
					supEdges.Plate = plate;
					supEdges.LineSegment = pllShoulder;
					supEdges.WeldPoint = new Point3D(0d, pipeWall.Width, pipeWall.End);
					edges.Add(supEdges);
				}
				if (leftHand)
				{
					IList<SupportedEdge> edges = pipeJoint.SupportedEdges;
					SupportedEdge supEdges = new SupportedEdge();
					supEdges.Side = 0d;
					supEdges.Plate = plate;
					supEdges.LineSegment = pllLineEnd;
					supEdges.WeldPoint = new Point3D(1d, pipeWall.Width, pipeWall.End);
					edges.Add(supEdges);
				}
			}
			else
			{
				if (rightHand)
				{
					IList<SupportedEdge> edges = pipeJoint.SupportedEdges;
					SupportedEdge supEdges = new SupportedEdge();
					supEdges.Side = 0d;
					supEdges.Plate = plate;
					supEdges.LineSegment = pllLineEnd;
					supEdges.WeldPoint = new Point3D(0d, pipeWall.Width, pipeWall.End);
					edges.Add(supEdges);
				}
				if (leftHand)
				{
					IList<SupportedEdge> edges = pipeJoint.SupportedEdges;
					SupportedEdge supEdges = new SupportedEdge();
					supEdges.Side = 1d;
					supEdges.Plate = plate;
					supEdges.LineSegment = pllShoulder;
					supEdges.WeldPoint = new Point3D(1d, pipeWall.Width, pipeWall.End);
					edges.Add(supEdges);
				}
			}
			// A null dictionary skips grouping. Otherwise the plate is appended to the segment's
			// existing list, or a new list is created for that segment.
			if (pipeWallParts != null)
			{
				Plates p;

				if (pipeWallParts.TryGetValue(segment, out p))
				{
					p.Add(plate);
				}
				else
				{
					var p1a = new Plates();
					p1a.Add(plate);
					pipeWallParts.Add(segment, p1a);
				}
			}
		}
	}
}
