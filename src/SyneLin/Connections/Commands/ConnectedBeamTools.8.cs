/*
 * Derives lines that run along a connected beam toward or away from its connection, and finds
 * which face of a main member such a line meets. GetIntersectedPlanes takes one of three paths.
 * For a main member loaded by monitor it intersects the line with the round section in the
 * member's local system and picks an outline plate by angle. Otherwise it intersects the line with
 * the main member's circumscribed box, or with a five-times scaled box for infinite beams.
 * Plate-surface helpers then choose the nearer or farther face of a plate, and Move and MoveRSM
 * forward to MoveBeamPlates.
 */
using CI;
using CI.Geometry3D;
using CI.Math;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using CI.Geometry2D.Shapes.Steel;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;


namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		/// <summary>
		/// Uses only the first axis segment, so the axis is expected to start with a line segment.
		/// Solid beams and beams whose end connection is 0 or 1 (within 1e-10) get a line along the
		/// axis. Any other value starts at the start point and follows the local Z axis.
		/// </summary>
		public static StraightLine GetToConnectionDirection(IConnectedBeam beam)
		{
			var line = beam.Axis.GetSegment(0) as ILineSegment3D;
			var closeP = line.StartPoint.ToPoint();
			var farP = line.EndPoint.ToPoint();

			if(beam.IsNegative())
			{
				var negLine = new StraightLine();
				negLine.Point = closeP;
				negLine.Direction = (farP - closeP);
				negLine.Direction.Normalize();
				return negLine;
			}
			// The values 1.0 and 0.0 lead to identical lines, starting at the end point and
			// pointing back to the start.
			if(DoubleExtensions.EqualsTo(beam.BeamEndConnection, 1.0, 1E-10))
			{
				var negLine = new StraightLine();
				negLine.Point = farP;
				negLine.Direction = (closeP - farP);
				negLine.Direction.Normalize();
				return negLine;
			}
			if (DoubleExtensions.EqualsTo(beam.BeamEndConnection, 0.0, 1E-10))
			{
				var negLine = new StraightLine();
				negLine.Point = farP;
				negLine.Direction = (closeP - farP);
				negLine.Direction.Normalize();
				return negLine;
			}

			var l = new StraightLine();

			l.Point = closeP;
			l.Direction = beam.GetLocalOrigin().AxisZ.ToVector();
			l.Direction.Normalize();

			return l;
		}

		/// <summary>
		/// Shifts the start point by the direction times the axis length and reverses the
		/// direction, giving the opposite end of the same line.
		/// </summary>
		public static StraightLine GetFromConnectionDirection(IConnectedBeam beam)
		{
			var line = beam.GetToConnectionDirection();
			line.Point += line.Direction * beam.Axis.GetLength();
			line.Direction = (-1*line.Direction);
			return line;
		}


		#region Extensions

		public static bool IsAddedMember(this IConnectedBeam beam)
		{
			// Tests bit 30 of Flags; `<<` binds tighter than `&`, so the mask is 1 << 30.
			return (beam.Flags & 1 << 30) > 0;
		}


		/// <summary>
		/// Gets if the beam is negative.
		/// </summary>
		/// <param name="beam">The beam.</param>
		/// <returns></returns>
		public static bool IsNegative(this IConnectedBeam beam)
		{
			if (beam == null) return false;

			BeamType type = beam.GetBeamType();
			if (type == BeamType.Solid)
				return true;
			else
				return false;
		}

		/// <summary>
		/// If the beam is connected by planar surface to other solid beams.
		/// </summary>
		/// <param name="beam"></param>
		/// <returns></returns>
		public static bool IsContinuous(this IConnectedBeam beam)
		{
			double value = beam.BeamEndConnection;

			// Exact 1.0 or near-zero (1e-9) counts as not continuous; any other value, including
			// ones outside 0..1, counts as continuous.
			if(value.Equals(1.0) || value.IsZero(1e-9))
				return false;
			else
				return true;
		}

		/// <summary>
		/// If the beam is connected by end point.
		/// </summary>
		/// <param name="beam"></param>
		/// <returns></returns>
		public static bool IsConnectedByEndPoint(this IConnectedBeam beam)
		{
			double value = beam.BeamEndConnection;

			// Uses exact equality, unlike the 1e-10 tolerance in GetToConnectionDirection, so a
			// value such as 0.9999999999 is not treated as an end-point connection here.
			if (value.Equals(1.0))
				return true;
			else
				return false;

		}

		/// <summary>
		/// Obtain plane surfaces underneath the beam.
		/// </summary>
		/// <param name="mainBeam"></param>
		/// <param name="connectedBeam"></param>
		/// <param name="intersectedPlane"></param>
		/// <returns></returns>
		public static bool GetIntersectedPlanes(IConnectedBeam mainBeam, IConnectedBeam connectedBeam, bool closer, bool infiniteBeam, out Plane3D intersectedPlane, out ICollection<IPlate> associatedPlates)
		{
			var beamLine = connectedBeam.GetToConnectionDirection();
			var beamBB = connectedBeam.GetCircumscribedBox();

			return (GetIntersectedPlanes(mainBeam, beamLine, beamBB, closer, infiniteBeam, out intersectedPlane, out associatedPlates));
		}

		/// <summary>
		/// Returns false with both outputs null when nothing is hit. `closer` selects the first or
		/// the last hit along the line.
		/// </summary>
		public static bool GetIntersectedPlanes(IConnectedBeam mainBeam, StraightLine connectedBeamLine, ICircumscribedBox connectedBeamBB, bool closer, bool infiniteBeam, out Plane3D intersectedPlane, out ICollection<IPlate> associatedPlates)
		{
			intersectedPlane = null;
			associatedPlates = null;

			Point3D intersectionPoint = connectedBeamLine.Point;
			Vector3D intersectionDirection = connectedBeamLine.Direction;

			IVirtualSurface[] intersections = null;

			if (mainBeam.IsMemberLoadedByMonitor())
			{

				Point3D sectionCenterL = mainBeam.GetLocalOrigin().TransformToLCS(intersectionPoint);
				Vector3D lineDirL = mainBeam.GetLocalOrigin().TransformToLCS(intersectionDirection);

				// A line with no X/Y component in the main member's local system runs parallel to
				// the member axis and cannot cross the section circle.
				if (MathExtensions.IsZero(Math.Sqrt(lineDirL.X * lineDirL.X + lineDirL.Y * lineDirL.Y), 1e-6))
				{
					return false;
				}

				var projectedEndPoint = sectionCenterL + lineDirL;

				// Half of Od is taken as the circle radius in the intersection formula. The first section
				// component is cast to a circular hollow section, so the main member is expected
				// to be a round tube.
				double realR = (mainBeam.CrossSection.Section.Components[0].Geometry as CssSteelCircularHollow).Od / 2.0;

				double x0 = sectionCenterL.X;
				double y0 = sectionCenterL.Y;
				double x1 = projectedEndPoint.X;
				double y1 = projectedEndPoint.Y;

				// Standard line–circle intersection for a circle centred at the local origin, with
				// D the cross product of the two points and dr the segment length. Example with
				// R=1, (x0,y0)=(-2,0), (x1,y1)=(-1,0): D=0, dx=1, dy=0, dr=1, discriminant 1.
				double D = x0 * y1 - x1 * y0;
				double dx = x1 - x0;
				double dy = y1 - y0;
				double dr = Math.Sqrt(dx * dx + dy * dy);

				// Discriminant of the line–circle intersection in the section plane: R²·dr² − D².
				// Zero means the axis only touches the circle, and the code then reports no
				// intersection. A negative value means the axis misses the circle, which is reported the same way.
				double sqrtDelta = realR * realR * dr * dr - D * D;
				if (DoubleExtensions.IsZero(sqrtDelta, 1e-6, 1e-10) || sqrtDelta < 0)
				{
					return false;
				}
				else
				{
					sqrtDelta = Math.Sqrt(sqrtDelta);
				}

				var sign = MathExtensions.IsLesser(dy, 0.0, 1e-10) ? -1 : 1;

				// Continuing the example, sign=1 gives (fy0,fz0)=(1,0) and (fy1,fz1)=(-1,0), the
				// two crossing points.
				double fy0 = (D * dy + sign * dx * sqrtDelta) / (dr * dr);
				double fz0 = (-D * dx + Math.Abs(dy) * sqrtDelta) / (dr * dr);
				double fy1 = (D * dy - sign * dx * sqrtDelta) / (dr * dr);
				double fz1 = (-D * dx - Math.Abs(dy) * sqrtDelta) / (dr * dr);

				System.Windows.Point point1 = new Point();
				System.Windows.Point point2 = new Point();
				Point endPoint = new Point(sectionCenterL.X, sectionCenterL.Y);

				point1.SetXY(fy0, fz0);
				point2.SetXY(fy1, fz1);

				double point1Angle;
				int num;
				// Point1 is farther from the line start when this holds. `closer` then takes the
				// other crossing point, and otherwise takes point1. In the example, (1,0) is at
				// distance 3 and (-1,0) at distance 1, so `closer` picks (-1,0) with angle π.
				if ((endPoint - point1).Length > (endPoint - point2).Length)
				{
					if (closer)
					{
						point1Angle = Math.Atan2(fz1, fy1);
					}
					else
					{
						point1Angle = Math.Atan2(fz0, fy0);
					}
				}
				else
				{
					if (closer)
					{
						point1Angle = Math.Atan2(fz0, fy0);
					}
					else
					{
						point1Angle = Math.Atan2(fz1, fy1);
					}
				}

				// Atan2 returns a value in (−π, π]; shifting negatives by 2π keeps the angle in
				// [0, 2π) for the sector division below.
				if (MathExtensions.IsLesser(point1Angle, 0.0, 1e-10))
				{
					point1Angle += (2 * Math.PI);
				}

				double platesCount = mainBeam.OutlineSection.PlatesCount;
				double splitAngle = 2 * Math.PI / platesCount;

				// The truncated quotient is the sector the crossing falls in. With 8 plates the
				// split is π/4, so angle π gives num=4 and outline plate 5.
				num = (int)(point1Angle / splitAngle);
				var plate = mainBeam.OutlineSection.GetOutlinePlate(num + 1);
				// The face is chosen by distance to the line's original point, not to the computed
				// crossing point.
				intersectedPlane = GetCloserPlateSurface(plate, ref intersectionPoint);
				associatedPlates = new IPlate[] { plate };

				return true;
			}
			else if (!infiniteBeam)
			{
				//circumscribed box of main element.
				intersections = mainBeam.GetCircumscribedBox().GetIntersection(intersectionPoint, intersectionDirection);
			}
			else
			{
				CircumscribedBox box = ((CircumscribedBox)mainBeam.GetCircumscribedBox()).Clone();
				box.Scale(5);
				intersections = box.GetIntersection(intersectionPoint, intersectionDirection);

				//if line located on the beam, the intersection could be lost
				if (intersections == null)
				{
					// The line may lie on the main beam and miss the scaled box. The retry starts
					// the same direction from four corners of the connected beam's box in global
					// coordinates and stops at the first hit.
					Point3D leftBottom = connectedBeamBB.LeftBottom.ToPoint();
					Point3D rightTop = connectedBeamBB.RightTop.ToPoint();
					Point3D leftBottomG = connectedBeamBB.LCS.TransformToGCS(leftBottom);
					Point3D rightTopG = connectedBeamBB.LCS.TransformToGCS(rightTop);

					Point3D[] points = new Point3D[4];
					points[0] = leftBottomG;
					points[1] = leftBottomG;
					points[1].X = rightTopG.X;
					points[2] = rightTopG;
					points[2].Z = leftBottomG.Z;
					points[3] = leftBottomG;
					points[3].Y = rightTopG.Y;
					for (int i = 0; intersections == null && i < 4; i++)
					{
						intersections = box.GetIntersection(points[i], intersectionDirection);
					}
				}
			}

			if (intersections == null)
			{
				intersectedPlane = null;
				associatedPlates = null;
				return false;
			}

			IVirtualSurface closerIntersection = null;

			var test = mainBeam.GetDeconstruction();
			if (closer)
			{
				closerIntersection = intersections[0];
			}
			else
			{
				closerIntersection = intersections.Last();
			}

			if (closerIntersection.GetSurfaces().Length == 0)
			{
				//Intersection on the boundary edge of the beam, planar plate is not intersected.
				associatedPlates = null;
				// A hit with no surfaces lies on a box edge, so the plane is built from the hit
				// point and normal converted to global coordinates, with no plates.
				intersectedPlane = mainBeam.GetLocalOrigin().TransformToGCS(closerIntersection.Point).GetPlane(mainBeam.GetLocalOrigin().TransformToGCS(closerIntersection.Normal));
			}
			else
			{
				var plate1 = closerIntersection.GetSurfaces()[0].External;
				var plate2 = closerIntersection.GetSurfaces()[0].Internal;

				double dist1 = Math.Abs(plate1.PointDirDistance(ref intersectionPoint));
				double dist2 = Math.Abs(plate2.PointDirDistance(ref intersectionPoint));

				associatedPlates = closerIntersection.GetSurfaces();

				// Swapping the distances turns the nearest-face rule into a farthest-face rule
				// when `closer` is false. On equal distances the External face is returned either
				// way.
				if (!closer)
				{
					var c = dist1;
					dist1 = dist2;
					dist2 = c;
				}

				if (dist1 > dist2)
				{
					intersectedPlane = plate2;
				}
				else
				{
					intersectedPlane = plate1;
				}


			}
			return true;

		}

		/// <summary>
		/// On equal distances the External face is returned.
		/// </summary>
		public static PlateSurface GetCloserPlateSurface(IPlate plate, ref Point3D point)
		{
			var plateSurface1 = plate.External;
			var plateSurface2 = plate.Internal;

			double dist1 = Math.Abs(plateSurface1.PointDirDistance(ref point));
			double dist2 = Math.Abs(plateSurface2.PointDirDistance(ref point));

			if (dist1 > dist2)
			{
				return plateSurface2;
			}
			else
			{
				return plateSurface1;
			}
		}

		/// <summary>
		/// On equal distances the External face is returned.
		/// </summary>
		public static PlateSurface GetFartherPlateSurface(IPlate plate, ref Point3D point)
		{
			var plateSurface1 = plate.External;
			var plateSurface2 = plate.Internal;

			double dist1 = Math.Abs(plateSurface1.PointDirDistance(ref point));
			double dist2 = Math.Abs(plateSurface2.PointDirDistance(ref point));

			if (dist1 < dist2)
			{
				return plateSurface2;
			}
			else
			{
				return plateSurface1;
			}
		}


		#endregion

		/// <summary>
		/// Move and MoveRSM differ only in the boolean passed to MoveBeamPlates.
		/// </summary>
		static public void Move(IConnectedBeam beam, Vector3D vector)
		{
			MoveBeamPlates(beam, vector, false);
		}

		static public void MoveRSM(IConnectedBeam beam, Vector3D vector)
		{
			MoveBeamPlates(beam, vector, true);
		}

	}
}
