/*
 * Presents one or more plates as a connected beam with no underlying member. Plates are stored
 * under keys starting at 1, the reference line comes from the caller or is built from the plate's
 * bounds, and the LCS is taken from the first segment of that line and the plate normal.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Parameters;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;
using System.Windows;
using static SyneLin.Connections.Model.ConnectedBeam;

namespace SyneLin.Connections.Commands
{
	internal sealed class PlateAsConnectedBeamWrapper : ConnectedBeam
	{
		internal PlateAsConnectedBeamWrapper(IPlate plate, IPolyLine3D referenceLine = null)
			: base(null)
		{
			// A single plate is always stored under key 1.
			base.Plates.Add(1, plate);

			if (referenceLine == null)
				referenceLine = BuildReferenceLine(plate);
			this.ReferenceLine = referenceLine;

			this.LCS = GetLCS(plate, referenceLine);
		}

		/// <summary>
		/// Plates get keys 1, 2, 3 in enumeration order; the sequence is enumerated twice, an empty
		/// one makes First throw, and referenceLine has no fallback here.
		/// </summary>
		internal PlateAsConnectedBeamWrapper(IEnumerable<IPlate> plates, IPolyLine3D referenceLine) : base(null)
		{
			int i = 0;
			foreach (var p in plates)
			{
				base.Plates.Add(++i, p);
			}
			this.ReferenceLine = referenceLine;

			this.LCS = GetLCS(plates.First(), referenceLine);
		}

		/// <summary>
		/// Rect Bottom is the larger Y, so for bounds X 0..0.2, Y 0..0.5, which are narrower than
		/// tall, the line runs from (0.1, 0.5) to (0.1, 0); otherwise it runs from the left-edge
		/// midpoint to the right-edge midpoint, and a square takes this second branch.
		/// </summary>
		private static IPolyLine3D BuildReferenceLine(IPlate plate)
		{
			var bounds2d = GeometryTools.ConvertTo2D(plate.Geometry.Outline, plate.LCS).Bounds;
			Point start, end;
			if (bounds2d.Width < bounds2d.Height)
			{
				start = bounds2d.BottomLeft + (bounds2d.BottomRight - bounds2d.BottomLeft) / 2;
				end = bounds2d.TopLeft + (bounds2d.TopRight - bounds2d.TopLeft) / 2;
			}
			else
			{
				start = bounds2d.BottomLeft + (bounds2d.TopLeft - bounds2d.BottomLeft) / 2;
				end = bounds2d.BottomRight + (bounds2d.TopRight - bounds2d.BottomRight) / 2;
			}
			// Z = 0 keeps both ends in the plate's local plane before conversion to global
			// coordinates.
			var startP = plate.LCS.TransformToGCS(new Point3D(start.X, start.Y, 0));
			var endP = plate.LCS.TransformToGCS(new Point3D(end.X, end.Y, 0));
			var line = new PolyLine3D();
			line.Add(new LineSegment3D(startP, endP));

			return line;
		}

		/// <summary>
		/// Origin is the start of the first reference segment; the axes are mutually perpendicular
		/// only when that segment lies in the plate plane, because X is used as given.
		/// </summary>
		private static IMatrix44 GetLCS(IPlate plate, IPolyLine3D referenceLine)
		{
			var axisX = GeomOperation.Subtract(referenceLine[0].EndPoint, referenceLine[0].StartPoint).Normalize;
			var axisZ = GeomOperation.ToIndoVector3D(plate.CenterPlane.NormalVector).Normalize;
			// Y is the cross product of Z and X, so X must not be parallel to the plate normal, or
			// Y collapses.
			var axisY = (axisZ * axisX).Normalize;

			return new Matrix44(referenceLine[0].StartPoint, axisX, axisY, axisZ);
		}
	}
}
