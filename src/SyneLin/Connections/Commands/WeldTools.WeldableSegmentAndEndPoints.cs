/*
 * Computes weld geometry between plates in the matrix and plate coordinate systems.
 * GetWeldableSegment picks one of three segment-finding helpers by weld placement and plate
 * contact, then trims the result with the edge normals those helpers collect. GetWeldEndPoints
 * builds a five-point weld cross-section at each end of a weld's first axis segment. When a weld
 * joins a beam, GetWeldEndPoints first calls BuildBeamSidePlate, which stands in for the beam with
 * a temporary plate shaped by the weld's two lines.
 */
using CI.Geometry3D;
using Idea.Conversion.Connecting;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Connection.EdgeJoints;
using SyneLin.OpenModel;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Linq;
using System.Collections.Generic;
using CI.Geometry2D;
using System.Windows;
using SyneLin.Connections.Connection;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Weld tools are collection of static methods calculating weld geometry and welded placements around the edge plate
	/// </summary>
	public static partial class WeldTools
	{
		#region public methods (castle internall)

		/// <summary>
		/// Get weld geometry from two plate placing
		/// </summary>
		/// <param name="surfacePlate">Surface plate</param>
		/// <param name="edgePlate">Edge plate</param>
		/// <param name="weldPlacement">EE – Edge to Edge, ES – Edge to Surface, S - Connection of plates with welds around the edge plate perimeter</param>
		/// <returns>Geometry of weld</returns>
		public static IList<ISegment3D> GetWeldableSegment(IPlate surfacePlate, IPlate edgePlate, GeneralWeldPlacement weldPlacement)
		{
			// tol goes to all three helpers; normalTol goes only to the angled and clipped
			// searches.
			double tol = 0.005;
			double normalTol = 1.0;
			List<ISegment3D> weldableSegments = new List<ISegment3D>();
			List<IPoint3D> edgeNormals = new List<IPoint3D>();
			// Missing plates give an empty list rather than an exception.
			if (surfacePlate == null || edgePlate == null)
			{
				return weldableSegments;
			}

			if (edgePlate.Region.Outline.Count == 0)
			{
				return weldableSegments;
			}

			if (weldPlacement == GeneralWeldPlacement.EdgeToEdge)
			{
				FindAngledWeldPoints(edgePlate, surfacePlate, weldableSegments, edgeNormals, tol, normalTol);
			}
			else
			{
				// Non edge-to-edge placements use whole weld segments when the surface plate sits
				// on the edge plate within this angular tolerance, and clipped points otherwise.
				if (surfacePlate.IsPlateOnWeld(edgePlate, 1.7453292519057202e-05))
				{
					AddWeldSegments(edgePlate, surfacePlate, weldableSegments, edgeNormals, tol);
				}
				else
				{
					FindClippedWeldPoints(edgePlate, surfacePlate, weldableSegments, edgeNormals, tol, normalTol);
				}
			}

			// edgeNormals is filled alongside weldableSegments by whichever helper ran, so
			// trimming can use both lists together.
			weldableSegments = TrimSegments(weldableSegments, edgeNormals, edgePlate);

			return weldableSegments;
		}

		#endregion

		/// <summary>
		/// Builds a closed outline from the first weld line, a bridge to the second line, the
		/// second line itself and a closing segment. Its thickness is the width of the beam
		/// cross-section bounds, and its placement is the plane through that outline.
		/// </summary>
		private static IPlate BuildBeamSidePlate(IConnectedBeam connectedBeam, IWeld weld, IPlate edgePlate)
		{
			Plate temporaryPlate = new Plate();
			var region = new Region3D();
			var path = new PolyLine3D();
			foreach (var segment in weld.Geometry.FirstLine.Segments)
			{
				path.Add(segment);
			}

			// Bridges the end of the first line to the start of the second so the outline stays
			// continuous.
			path.Add(new LineSegment3D(path.Segments.Last().EndPoint, weld.Geometry.SecondLine.Segments.First().StartPoint));

			foreach (var segment in weld.Geometry.SecondLine.Segments)
			{
				path.Add(segment);
			}

			path.Add(new LineSegment3D(path.Segments.Last().EndPoint, path.Segments.First().StartPoint));

			region.Outline = path;
			Rect bounds = connectedBeam.CrossSection.Bounds;
			temporaryPlate.SetThickness(bounds.Width);
			temporaryPlate.SetRegion(region);
			temporaryPlate.SetTransformations(CommandHelpers.GetPlaneTransformation(path, 0.0));
			return temporaryPlate;
		}

		/// <summary>
		/// pointsF and pointsT are filled in the same order, so callers can pair the start and end
		/// points by index.
		/// </summary>
		private static void GetWeldEndPoints(IWeld connectedWeld, bool changeEnd, out IList<IPoint3D> pointsF, out IList<IPoint3D> pointsT)
		{
			ISegment3D axisOfFirstPlate = connectedWeld.Geometry.FirstLine.Segments.First();
			IPlate connectedPlate0 = connectedWeld.GetConnectedParts()[0] as IPlate;
			IPlate connectedPlate1 = connectedWeld.GetConnectedParts()[1] as IPlate;
			// Whichever part is a beam is replaced by a temporary plate, and connectedPlate1
			// always takes the other part. When part 1 is the beam, the weld's second line gives
			// the axis.
			if (connectedWeld.GetConnectedParts()[0] is IConnectedBeam || connectedWeld.GetConnectedParts()[1] is IConnectedBeam)
			{
                // Create reduced plate
                if (connectedWeld.GetConnectedParts()[0] is IConnectedBeam)
                {
					connectedPlate1 = connectedWeld.GetConnectedParts()[1] as IPlate;
					connectedPlate0 = BuildBeamSidePlate(connectedWeld.GetConnectedParts()[0] as IConnectedBeam, connectedWeld, connectedPlate1); 
                }

				if (connectedWeld.GetConnectedParts()[1] is IConnectedBeam)
				{
					axisOfFirstPlate = connectedWeld.Geometry.SecondLine.Segments.First();
					connectedPlate1 = connectedWeld.GetConnectedParts()[0] as IPlate;
					connectedPlate0 = BuildBeamSidePlate(connectedWeld.GetConnectedParts()[1] as IConnectedBeam, connectedWeld, connectedPlate1);
				}
			}

			// changeEnd picks the face of connectedPlate1: with thickness 10 the axis shifts +5 in
			// local Z when true and −5 when false.
			double sign = changeEnd ? 1.0 : -1.0;
			IPoint3D p1 = connectedPlate1.LCS.TransformToLCS(axisOfFirstPlate.StartPoint);
			IPoint3D p2 = connectedPlate1.LCS.TransformToLCS(axisOfFirstPlate.EndPoint);

			// shift points to create triangle weld
			double startOfWeld = sign * connectedPlate1.Thickness / 2.0;
			p1.Z += startOfWeld;
			p2.Z += startOfWeld;

			IPoint3D p1orig = connectedPlate1.LCS.TransformToGCS(p1);
			IPoint3D p2orig = connectedPlate1.LCS.TransformToGCS(p2);
			double dist = connectedWeld.Distance;
			// A zero distance falls back to the thinner plate: thicknesses 8 and 12 give dist 8,
			// so dL = 1.45 × 8 × 0.5 = 5.8.
			if (dist < 1e-6)
			{
				dist = Math.Min(connectedPlate0.Thickness, connectedPlate1.Thickness);
			}

			double dL = 1.45 * dist * 0.5; // leg size

			Vector3D vec = new Vector3D();
			vec.Set(p2orig.X - p1orig.X, p2orig.Y - p1orig.Y, p2orig.Z - p1orig.Z);
			vec = vec.Normalize;

			Vector3D vecC = connectedPlate1.LCS.AxisZ;
			// vecR = vec x vecC
			Vector3D vecPar = vec * vecC.Normalize;

			// matrix for transformation between csys
			Matrix44 matrix = GetMatrix(axisOfFirstPlate.StartPoint, vec, vecPar);
			// In the matrix frame, with its origin at the axis start, the ±dL shifts along local Y
			// give the two leg points at each end.
			IPoint3D p1o = matrix.TransformToLCS(p1orig);
			IPoint3D p2o = matrix.TransformToLCS(p2orig);
			IPoint3D p1oN = matrix.TransformToLCS(p1orig);
			IPoint3D p2oN = matrix.TransformToLCS(p2orig);

			p1o.Y = p1o.Y + dL;
			p2o.Y = p2o.Y + dL;
			p1oN.Y = p1oN.Y - dL;
			p2oN.Y = p2oN.Y - dL;

			IPoint3D op1 = matrix.TransformToGCS(p1o);
			IPoint3D op2 = matrix.TransformToGCS(p2o);
			IPoint3D op1N = matrix.TransformToGCS(p1oN);
			IPoint3D op2N = matrix.TransformToGCS(p2oN);

			IPoint3D ep1 = matrix.TransformToLCS(p1orig);
			IPoint3D ep2 = matrix.TransformToLCS(p2orig);
			IPoint3D ep1N = matrix.TransformToLCS(p1orig);
			IPoint3D ep2N = matrix.TransformToLCS(p2orig);

			// The inner points shift by half dist along Y, opposite to the leg shifts, and toward
			// the plate by sign × dist / 2 in Z. With dist 8, both offsets are 4.
			ep1.Y = ep1.Y - dist * 0.5;
			ep2.Y = ep2.Y - dist * 0.5;
			ep1N.Y = ep1N.Y + dist * 0.5;
			ep2N.Y = ep2N.Y + dist * 0.5;

			ep1.Z = ep1.Z - sign * dist * 0.5;
			ep2.Z = ep2.Z - sign * dist * 0.5;
			ep1N.Z = ep1N.Z - sign * dist * 0.5;
			ep2N.Z = ep2N.Z - sign * dist * 0.5;

			IPoint3D oep1 = matrix.TransformToGCS(ep1);
			IPoint3D oep2 = matrix.TransformToGCS(ep2);
			IPoint3D oep1N = matrix.TransformToGCS(ep1N);
			IPoint3D oep2N = matrix.TransformToGCS(ep2N);

			// Order per end: base point, negative leg, two inner points, positive leg.
			pointsF = new List<IPoint3D>(5);
			pointsF.Add(p1orig);
			pointsF.Add(op1N);
			pointsF.Add(oep1);
			pointsF.Add(oep1N);
			pointsF.Add(op1);
			pointsT = new List<IPoint3D>(5);
			pointsT.Add(p2orig);
			pointsT.Add(op2N);
			pointsT.Add(oep2);
			pointsT.Add(oep2N);
			pointsT.Add(op2);
		}
    }
}
