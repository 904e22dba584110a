/*
 * Builds a weld's solid cross-section as two five-point outlines, one at each end of the weld
 * line, for a weld joining two plates or a plate and a beam. A beam side is first replaced by a
 * plate from BuildBeamSidePlate, and the weld segment is slid toward the other line until it lies
 * on the first plate's face. The segment is then framed, the angle between that face and the
 * second plate is measured, and root and leg points are offset from it using half the second
 * plate's thickness and a leg length taken from the weld thickness. Coplanar parallel plates go to
 * GetWeldEndPoints instead, and all other results pass through RealignWeldPoints.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands;

public static partial class WeldTools
{
	/// <summary>
	/// Outputs are root, first leg, two intermediate points and second leg, for the start (begin)
	/// and end of the weld; both stay null when no face or plate edge is found. ConnectedParts must
	/// hold at least two entries.
	/// </summary>
	public static void GetSolidWeldGeometry(IWeld weld, bool opositeSide, out IList<IPoint3D> begin, out IList<IPoint3D> end)
	{
		IPlate iPlate = weld.ConnectedParts[0] as IPlate;
		IPlate iPlate2 = weld.ConnectedParts[1] as IPlate;
		ISegment3D iSegment3D = WeldLineExtension.GetCurrentLineGeometry(weld).Segments.First();
		ISegment3D iSegment3D2 = WeldLineExtension.GetWeldLine(weld).Segments.First();
		// When part 1 is the beam, the two lines swap roles, so iSegment3D is always the line
		// being moved and iSegment3D2 the line it moves toward.
		if (weld.ConnectedParts[0] is IConnectedBeam || weld.ConnectedParts[1] is IConnectedBeam)
		{
			if (weld.ConnectedParts[0] is IConnectedBeam)
			{
				iPlate = weld.ConnectedParts[1] as IPlate;
				iPlate2 = BuildBeamSidePlate(weld.ConnectedParts[0] as IConnectedBeam, weld, iPlate);
			}
			if (weld.ConnectedParts[1] is IConnectedBeam)
			{
				iPlate = weld.ConnectedParts[0] as IPlate;
				iSegment3D = WeldLineExtension.GetWeldLine(weld).Segments.First();
				iSegment3D2 = WeldLineExtension.GetCurrentLineGeometry(weld).Segments.First();
				iPlate2 = BuildBeamSidePlate(weld.ConnectedParts[1] as IConnectedBeam, weld, iPlate);
			}
			IPoint3D segBeg = iSegment3D.StartPoint;
			IPoint3D segEnd = iSegment3D.EndPoint;
			IPoint3D otherBeg = iSegment3D2.StartPoint;
			IPoint3D otherEnd = iSegment3D2.EndPoint;
			double val = Math.Abs(GeometryTools.GetDistance(iPlate.FrontSurface, segBeg));
			double val2 = Math.Abs(GeometryTools.GetDistance(iPlate.BackSurface, segBeg));
			// Gap from the segment start to the nearer face of the plate.
			double val3 = Math.Min(val, val2);
			Vector3D vector3D = (Vector3D)new Point3D(otherBeg.X - segBeg.X, otherBeg.Y - segBeg.Y, otherBeg.Z - segBeg.Z);
			double num2 = vector3D.Magnitude;
			vector3D = (Vector3D)new Point3D(otherEnd.X - segBeg.X, otherEnd.Y - segBeg.Y, otherEnd.Z - segBeg.Z);
			double num3 = vector3D.Magnitude;
			bool flag2 = true;
			// Pairs the segment's start with whichever end of the other line is closer; the
			// crossed pairing handles lines that run in opposite directions.
			if (num2 >= num3)
			{
				flag2 = false;
			}
			double num = Math.Min(num2, num3);
			// Skipped when the lines touch (gap under 1e-9), which also avoids dividing by zero.
			if (!(Math.Abs(num) <= 1E-09))
			{
				// Fraction of the way to move: a face gap of 5 and a line gap of 10 give 0.5, so
				// both ends move halfway toward their partners.
				num = val3 / num;
				if (flag2)
				{
					iSegment3D = new LineSegment3D(
						new Point3D(segBeg.X + (otherBeg.X - segBeg.X) * num, segBeg.Y + (otherBeg.Y - segBeg.Y) * num, segBeg.Z + (otherBeg.Z - segBeg.Z) * num),
						new Point3D(segEnd.X + (otherEnd.X - segEnd.X) * num, segEnd.Y + (otherEnd.Y - segEnd.Y) * num, segEnd.Z + (otherEnd.Z - segEnd.Z) * num));
				}
				else
				{
					iSegment3D = new LineSegment3D(
						new Point3D(segBeg.X + (otherEnd.X - segBeg.X) * num, segBeg.Y + (otherEnd.Y - segBeg.Y) * num, segBeg.Z + (otherEnd.Z - segBeg.Z) * num),
						new Point3D(segEnd.X + (otherBeg.X - segEnd.X) * num, segEnd.Y + (otherBeg.Y - segEnd.Y) * num, segEnd.Z + (otherBeg.Z - segEnd.Z) * num));
				}
			}
		}
		double val4 = Math.Abs(GeometryTools.GetDistance(iPlate.FrontSurface, iSegment3D.StartPoint));
		double d = Math.Abs(GeometryTools.GetDistance(iPlate.BackSurface, iSegment3D.StartPoint));
		double num4 = Math.Min(val4, d);
		PlateSurface plateSurface = null;
		// The 1e-5 margin makes the front face win ties, so the back face is chosen only when it
		// is nearer by more than that.
		num4 += 1E-05;
		if (val4 < num4)
		{
			plateSurface = iPlate.FrontSurface;
		}
		else if (d < num4)
		{
			plateSurface = iPlate.BackSurface;
		}
		if (plateSurface == null)
		{
			begin = null;
			end = null;
			return;
		}
		// Local frame at the segment start: X runs along the weld, and the second axis comes from
		// crossing it with the second plate's normal.
		Vector3D vector3D2 = new Vector3D(iSegment3D.EndPoint.X - iSegment3D.StartPoint.X, iSegment3D.EndPoint.Y - iSegment3D.StartPoint.Y, iSegment3D.EndPoint.Z - iSegment3D.StartPoint.Z);
		vector3D2 = vector3D2.Normalize;
		Vector3D vector3D3 = iPlate2.LCS.AxisZ;
		Vector3D vector3D4 = GeometryTools.CrossProduct(vector3D2, vector3D3.Normalize);
		Matrix44 matrix = GeometryTools.GetMatrix(iSegment3D.StartPoint, vector3D2, vector3D4);
		Vector3D vector3D5 = (Vector3D)plateSurface.GetDirection();
		// Expresses the chosen face's direction in that frame; only its Y and Z parts matter for
		// the angle about the weld axis.
		Vector3D vector3D6 = matrix.TransformDirectionInv(vector3D5);
		Vector3D yZPlaneVector = new Vector3D(0.0, vector3D6.DirectionY, vector3D6.DirectionZ);
		// Sign of every sideways offset: -1 by default, +1 for the opposite side.
		double num5 = -1.0;
		if (opositeSide)
		{
			num5 = 1.0;
		}
		double angleAlpha = GeometryTools.GetAngleAlpha(yZPlaneVector, new Vector3D(0.0, 0.0, 1.0), new Vector3D(-1.0, 0.0, 0.0));
		double angleBetweenVector = GeometryTools.GetAngleBetweenVector(yZPlaneVector, new Vector3D(0.0, 0.0, 1.0));
		double num6 = 0.01;
		bool flag3 = false;
		// flag3 marks a face direction within 0.01 rad of local Z; alpha is then forced to a right
		// angle and the offset side comes from the plate edge test below.
		if (GeometryTools.EpsilonEqual(angleAlpha, 0.0, num6))
		{
			angleAlpha = Math.PI / 2.0;
			flag3 = true;
		}
		else if (GeometryTools.EpsilonEqual(angleAlpha, Math.PI, num6) || GeometryTools.EpsilonEqual(angleAlpha, 0.0 - Math.PI, num6))
		{
			angleAlpha = Math.PI / 2.0;
			flag3 = true;
		}
		// Parallel normals, coplanar X axes and the second origin lying in the first plate's plane
		// mean both plates share one plane.
		if (GeometryTools.AreParallel(iPlate.LCS.AxisZ, iPlate2.LCS.AxisZ, 1E-06) && GeometryTools.AreCoplanar(iPlate.LCS.AxisZ, iPlate.LCS.AxisX, iPlate2.LCS.AxisX) && Math.Abs(iPlate.LCS.TransformToLCS(iPlate2.LCS.Origin).Z) < 1E-06)
		{
			GetWeldEndPoints(weld, opositeSide, out begin, out end);
			return;
		}
		bool flag4 = true;
		if (flag3)
		{
			// If the second line starts on the second plate's front face, the side and its sign
			// flip.
			double value = Math.Abs(GeometryTools.GetDistance(iPlate2.FrontSurface, iSegment3D2.StartPoint));
			double value2 = Math.Abs(GeometryTools.GetDistance(iPlate2.BackSurface, iSegment3D2.StartPoint));
			double val5 = Math.Min(value, value2);
			val5 += 1E-05;
			if (value < val5)
			{
				opositeSide = !opositeSide;
				num5 *= -1.0;
			}
			if (!TryFindNearestEdge(iPlate2, iSegment3D, out bool positive, out IPolyLine3D edge, out bool sameOrientation))
			{
				begin = null;
				end = null;
				return;
			}
			IPoint3D beg = iSegment3D.StartPoint;
			Vector3D vector3D7 = iPlate2.LCS.AxisX.Normalize;
			Matrix44 matrix2 = GeometryTools.GetMatrix(beg, vector3D7, iPlate2.LCS.AxisZ.Normalize);
			Vector3D translation = matrix2.GetTranslation();
			Matrix44 matrix3 = matrix2;
			matrix3.SetRotation(matrix3.GetInvertedRotation());
			matrix2.SetTranslation(-translation);
			// Winding of the nearest edge, seen in a frame built from the second plate's axes at
			// the segment start.
			bool flag6 = GeometryTools.IsClockwise(GeometryTools.TransformPolyLine(matrix2, edge), GeometryTools.GetUnitZ()).Value;
			// flag4 picks which way the first leg runs: it is the winding result compared with the
			// edge's positive flag, inverted when the edge has the same orientation.
			flag4 = (sameOrientation ? (positive != flag6) : (positive == flag6));
		}
		matrix.Rotate(angleAlpha, matrix.AxisX);
		IPoint3D iPoint3D = matrix.TransformPoint(iSegment3D.StartPoint);
		IPoint3D iPoint3D2 = matrix.TransformPoint(iSegment3D.EndPoint);
		// Half the second plate's thickness divided by sin(alpha): with thickness 10 and alpha of
		// 90 degrees the root moves 5 in local Y.
		double num7 = num5 * iPlate2.Thickness / (2.0 * Math.Cos(Math.PI / 2.0 - angleAlpha));
		iPoint3D.Y = iPoint3D.Y + num7;
		iPoint3D2.Y = iPoint3D2.Y + num7;
		double num8 = 0.0;
		// This placement also lifts the root by half the first plate's thickness.
		if (weld.WeldType == WeldLinePlacemet.Outside_Left_Flange)
		{
			num8 = iPlate.Thickness * 0.5;
			iPoint3D.Z = iPoint3D.Z + num8;
			iPoint3D2.Z = iPoint3D2.Z + num8;
		}
		IPoint3D iPoint3D3 = matrix.InvertedTransformPoint(iPoint3D);
		IPoint3D iPoint3D4 = matrix.InvertedTransformPoint(iPoint3D2);
		// matrix now sits on the root start; matrix4 is the same frame turned back by alpha, so
		// the two legs lie along each frame's Y.
		matrix.SetTranslation(iPoint3D3);
		Matrix44 matrix4 = new Matrix44(matrix);
		matrix4.Rotate(0.0 - angleAlpha, matrix4.AxisX);
		double length = weld.Thickness;
		// Zero weld thickness falls back to the thinner plate.
		if (length < 1E-06)
		{
			length = Math.Min(iPlate.Thickness, iPlate2.Thickness);
		}
		double num9 = 1.45 * length;
		// Leg length is thickness over the cosine of half the angle: thickness 5 at 90 degrees
		// gives 7.07, under the 7.25 cap (1.45 times 5).
		double num10 = length / Math.Cos(0.5 * angleAlpha);
		if (opositeSide)
		{
			// The opposite side uses the supplementary angle; at 120 degrees this gives 5/cos(30
			// degrees), about 5.77.
			num10 = length / Math.Cos(0.5 * (Math.PI - angleAlpha));
		}
		num10 = Math.Min(num9, Math.Abs(num10));
		Media3D.Vector3D direction = WeldLineExtension.GetWeldDirection(weld);
		IPoint3D iPoint3D5 = matrix4.TransformPoint(iPoint3D3);
		IPoint3D iPoint3D6 = matrix4.TransformPoint(iPoint3D4);
		Media3D.Vector3D vector3D8 = matrix4.TransformVector(direction);
		// The first leg's side comes from flag4 when flag3 is set, otherwise from the sign of the
		// weld direction's Y in matrix4's frame.
		if (flag3)
		{
			if (!flag4)
			{
				iPoint3D5.Y += num10;
				iPoint3D6.Y += num10;
			}
			else
			{
				iPoint3D5.Y -= num10;
				iPoint3D6.Y -= num10;
			}
		}
		else if (vector3D8.Y >= 0.0)
		{
			iPoint3D5.Y -= num10;
			iPoint3D6.Y -= num10;
		}
		else
		{
			iPoint3D5.Y += num10;
			iPoint3D6.Y += num10;
		}
		IPoint3D iPoint3D7 = matrix4.InvertedTransformPoint(iPoint3D5);
		IPoint3D iPoint3D8 = matrix4.InvertedTransformPoint(iPoint3D6);
		IPoint3D iPoint3D9 = matrix.TransformPoint(iPoint3D3);
		IPoint3D iPoint3D10 = matrix.TransformPoint(iPoint3D4);
		// The second leg runs against num5, except when the weld direction has no Y part in
		// matrix4's frame.
		if (flag3)
		{
			iPoint3D9.Y -= num5 * num10;
			iPoint3D10.Y -= num5 * num10;
		}
		else if (GeometryTools.EpsilonEqual(vector3D8.Y, 0.0, 1E-06))
		{
			iPoint3D9.Y += num5 * num10;
			iPoint3D10.Y += num5 * num10;
		}
		else
		{
			iPoint3D9.Y -= num5 * num10;
			iPoint3D10.Y -= num5 * num10;
		}
		IPoint3D iPoint3D11 = matrix.InvertedTransformPoint(iPoint3D9);
		IPoint3D iPoint3D12 = matrix.InvertedTransformPoint(iPoint3D10);
		// Points one third and two thirds of the way from the second leg's tip toward the first.
		IPoint3D iPoint3D13 = new Point3D((iPoint3D11.X * 2.0 + iPoint3D7.X) / 3.0, (iPoint3D11.Y * 2.0 + iPoint3D7.Y) / 3.0, (iPoint3D11.Z * 2.0 + iPoint3D7.Z) / 3.0);
		IPoint3D iPoint3D14 = new Point3D((iPoint3D7.X * 2.0 + iPoint3D11.X) / 3.0, (iPoint3D7.Y * 2.0 + iPoint3D11.Y) / 3.0, (iPoint3D7.Z * 2.0 + iPoint3D11.Z) / 3.0);
		IPoint3D iPoint3D15 = new Point3D((iPoint3D12.X * 2.0 + iPoint3D8.X) / 3.0, (iPoint3D12.Y * 2.0 + iPoint3D8.Y) / 3.0, (iPoint3D12.Z * 2.0 + iPoint3D8.Z) / 3.0);
		IPoint3D iPoint3D16 = new Point3D((iPoint3D8.X * 2.0 + iPoint3D12.X) / 3.0, (iPoint3D8.Y * 2.0 + iPoint3D12.Y) / 3.0, (iPoint3D8.Z * 2.0 + iPoint3D12.Z) / 3.0);
		// When the leg length reached the 1.45 cap, the two middle points are rebuilt from the
		// root instead of lying on the straight line between the legs.
		if (num10 + 0.0001 > num9)
		{
			double num11 = Math.PI - angleBetweenVector;
			// Z offset is the thickness times tan of a quarter of the angle left over by
			// angleBetweenVector; only its size is used, with the sign taken from the point being
			// replaced.
			double val6 = length * Math.Tan(num11 / 4.0);
			IPoint3D iPoint3D17 = matrix.TransformPoint(iPoint3D3);
			IPoint3D iPoint3D18 = matrix.TransformPoint(iPoint3D4);
			IPoint3D iPoint3D19 = matrix.TransformPoint(iPoint3D13);
			iPoint3D17.Y += Math.Sign(iPoint3D19.Y) * Math.Abs(length);
			iPoint3D18.Y += Math.Sign(iPoint3D19.Y) * Math.Abs(length);
			iPoint3D17.Z += Math.Sign(iPoint3D19.Z) * Math.Abs(val6);
			iPoint3D18.Z += Math.Sign(iPoint3D19.Z) * Math.Abs(val6);
			iPoint3D13 = matrix.InvertedTransformPoint(iPoint3D17);
			iPoint3D15 = matrix.InvertedTransformPoint(iPoint3D18);
			// Same rebuild for the second middle point, in the frame turned back by alpha.
			IPoint3D iPoint3D20 = matrix4.TransformPoint(iPoint3D3);
			IPoint3D iPoint3D21 = matrix4.TransformPoint(iPoint3D4);
			IPoint3D iPoint3D22 = matrix4.TransformPoint(iPoint3D14);
			iPoint3D20.Y += Math.Sign(iPoint3D22.Y) * Math.Abs(length);
			iPoint3D21.Y += Math.Sign(iPoint3D22.Y) * Math.Abs(length);
			iPoint3D20.Z += Math.Sign(iPoint3D22.Z) * Math.Abs(val6);
			iPoint3D21.Z += Math.Sign(iPoint3D22.Z) * Math.Abs(val6);
			iPoint3D14 = matrix4.InvertedTransformPoint(iPoint3D20);
			iPoint3D16 = matrix4.InvertedTransformPoint(iPoint3D21);
		}
		// Order matters to callers: root, second leg (iPoint3D11), two middle points, then first
		// leg (iPoint3D7).
		List<IPoint3D> list = new(5)
		{
			iPoint3D3,
			iPoint3D11,
			iPoint3D13,
			iPoint3D14,
			iPoint3D7
		};
		begin = list;
		List<IPoint3D> list2 = new(5)
		{
			iPoint3D4,
			iPoint3D12,
			iPoint3D15,
			iPoint3D16,
			iPoint3D8
		};
		end = list2;
		// Receives num5 and opositeSide after any flip made in the flag3 branch.
		RealignWeldPoints(weld, flag3, iPlate, iPlate2, matrix, direction, begin, end, num5, angleAlpha);
	}
}
