/*
 * Builds the placement geometry of a connected beam from its properties. CalculateDirection turns
 * one of three placement definitions into a rotation matrix. ComputeConnectionGeometry uses that
 * matrix to shift the beam's local end points, then lays a segment through the context centroid.
 * It splits the beam's line on that segment, stores the segment as its Buckling polyline and sets
 * its section location. ProcessCenterLineLinks mirrors an asymmetric cross-section centre line.
 * When it reverses a segment, it keeps the link positions pointing at the same places.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Matrix = System.Windows.Media.Matrix;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
		public static partial class ConnectedBeamTools
	{
				private static void ComputeConnectionGeometry(IScriptExecutionContext ctx, IBeamProperties beamProperties, bool isCreateConnectedBeam, SyneLin.Connections.Model.IConnectedBeam createdConnectedBeam, double interpolation, out Matrix44 direction, out bool isOffset, out bool isSplitFreePartPart)
		{
			direction = ConnectedBeamTools.CalculateDirection(beamProperties);
			Vector3D vector3D = new Vector3D(beamProperties.LocalPoint1.X, beamProperties.LocalPoint1.Y, beamProperties.LocalPoint1.Z);
			Vector3D vector3D2 = new Vector3D(beamProperties.LocalPoint2.X, beamProperties.LocalPoint2.Y, beamProperties.LocalPoint2.Z);
			vector3D = direction.Transform(vector3D);
			vector3D2 = direction.Transform(vector3D2);
			// The offsets are added after rotation and equally to both ends, so the segment is
			// shifted without being tilted: Offset along Z, TaperOffsetHorizontal along Y,
			// TaperOffsetVertical along X.
			vector3D2 += new Vector3D(0.0, 0.0, beamProperties.Offset);
			vector3D2 += new Vector3D(0.0, beamProperties.TaperOffsetHorizontal, 0.0);
			vector3D2 += new Vector3D(beamProperties.TaperOffsetVertical, 0.0, 0.0);
			vector3D += new Vector3D(0.0, 0.0, beamProperties.Offset);
			vector3D += new Vector3D(0.0, beamProperties.TaperOffsetHorizontal, 0.0);
			vector3D += new Vector3D(beamProperties.TaperOffsetVertical, 0.0, 0.0);
			Vector3D dir = beamProperties.DirectionVector;
			IPoint3D centroid = ctx.Context.Centroid;
			Point3D p = new Point3D(centroid.X, centroid.Y, centroid.Z);
			// A fraction of the parameter interpolation, used as a length, that places the
			// centroid along the segment. With the_attribute 0.25 and interpolation 4, location is
			// p - 1*dir and end is p + 3*dir.
			double the_attribute = beamProperties.Interpolation;
			Point3D location;
			Point3D end;
			if (GeometryTools.AreEqual(the_attribute, 0.0, 1E-09))
			{
				location = p;
				end = p + interpolation * dir;
			}
			else if (GeometryTools.AreEqual(the_attribute, 1.0, 1E-10))
			{
				location = p;
				dir = -1.0 * dir;
				end = p + interpolation * dir;
			}
			else
			{
				location = p + -1.0 * the_attribute * interpolation * dir;
				end = p + (1.0 - the_attribute) * interpolation * dir;
			}
			PolyLine3D polyLine3D = new PolyLine3D();
			LineSegment3D line3D = new LineSegment3D(new CI.Geometry3D.Point3D(location.X + vector3D.X, location.Y + vector3D.Y, location.Z + vector3D.Z), new CI.Geometry3D.Point3D(end.X + vector3D2.X, end.Y + vector3D2.Y, end.Z + vector3D2.Z));
			polyLine3D.Add(line3D);
			// For a centroid at either end, the split is at the segment's second point. Otherwise
			// it is at the point GeometryTools.Intersection finds for the fraction, and a failed
			// search throws.
			if (GeometryTools.AreEqual(the_attribute, 0.0, 1E-09) || GeometryTools.AreEqual(the_attribute, 1.0, 1E-10))
			{
				isOffset = false;
				isSplitFreePartPart = true;
				createdConnectedBeam.SplitLineGeometry3D(new CI.Geometry3D.Point3D(line3D.SecondPoint));
			}
			else
			{
				isOffset = true;
				isSplitFreePartPart = true;
				IPoint3D intersectionPoint = new CI.Geometry3D.Point3D();
				if (!GeometryTools.Intersection(line3D, the_attribute, ref intersectionPoint))
				{
					throw new Exception();
				}
				createdConnectedBeam.SplitLineGeometry3D(intersectionPoint);
			}
			// When no beam is being created, the split has already been applied, yet both flags
			// are reported false.
			if (isCreateConnectedBeam)
			{
				createdConnectedBeam.SetVolume(CoordinateSystem.Identity());
			}
			else
			{
				isOffset = false;
				isSplitFreePartPart = false;
			}
			// The section location uses the rotation from CalculateDirection, moved to the far end
			// of the segment.
			direction.Origin = line3D.SecondPoint;
			createdConnectedBeam.Buckling = polyLine3D;
			createdConnectedBeam.SetSectionLocation(direction);
		}

		/// <summary>
		/// Returns false, changing nothing, when the section is symmetric about the axis. Otherwise
		/// it mirrors every segment with Flip for Y and FlipX for other axes, and returns true.
		/// </summary>
		private static bool ProcessCenterLineLinks(ICssCenterLine cssCenterLine, ICrossSection crossSection, Axis axis)
		{
			if (!crossSection.IsSymmetric(axis))
			{
				Matrix matrix = default(Matrix);
				if (axis == Axis.Y)
				{
					matrix = matrix.Flip();
				}
				else
				{
					matrix = matrix.FlipX();
				}
				foreach (ICssCenterLineSegment cs in cssCenterLine.Segments)
				{
					IPolyLine2D polyLine2D = cs.Geometry2D.Transform(ref matrix);
					bool flag = axis == Axis.Y;
					// For Y, segments that IsAxisAlignedSegment accepts are reversed; for other
					// axes, the ones it rejects are.
					bool flag2 = flag ? ConnectedBeamTools.IsAxisAlignedSegment(polyLine2D) : (!ConnectedBeamTools.IsAxisAlignedSegment(polyLine2D));
					if (flag2)
					{
						// Reversing a segment mirrors positions along it, so links starting on it
						// get SourcePosition 1 - p and links ending on it get TargetPosition 1 -
						// p; 0.3 becomes 0.7.
						GeomOperation.Invert(ref polyLine2D);
						IList<ICssCenterLineLink> links = cssCenterLine.Links;
						foreach (ICssCenterLineLink cssCenterLineLink in links.Where((ICssCenterLineLink l) => l.StartSegment.Equals(cs)))
						{
							cssCenterLineLink.SourcePosition = 1.0 - cssCenterLineLink.SourcePosition;
						}
						IList<ICssCenterLineLink> links2 = cssCenterLine.Links;
						foreach (ICssCenterLineLink cssCenterLineLink3 in links2.Where((ICssCenterLineLink l) => l.EndSegment.Equals(cs)))
						{
							cssCenterLineLink3.TargetPosition = 1.0 - cssCenterLineLink3.TargetPosition;
						}
					}
					cs.Geometry2D = polyLine2D;
				}
				return true;
			}
			return false;
		}

				/// <summary>
				/// Returns false only for a polyline of exactly one straight segment whose start
				/// and end X differ by more than 0.001. Multi-segment polylines and single non-line
				/// segments return true.
				/// </summary>
				private static bool IsAxisAlignedSegment(IPolyLine2D outlineTemp)
		{
			if (outlineTemp.Segments.Count == 1)
			{
				LineSegment2D lineSegment2D = outlineTemp.Segments[0] as LineSegment2D;
				if (lineSegment2D != null && !GeometryTools.AreEqual(outlineTemp.StartPoint.X, lineSegment2D.EndPoint.X, 0.001))
				{
					return false;
				}
			}
			return true;
		}

				/// <summary>
				/// Returns null for a placement type other than the three handled.
				/// </summary>
				public static Matrix44 CalculateDirection(IBeamProperties beamProperties)
		{
			Matrix44 matrix = null;
			// The steps run in a fixed order: AngleBeta about the matrix's own axis, then AngleY
			// about global Y, then AngleZ about global Z. Each is skipped when it is zero within
			// 1e-9. The resulting axis is written back as Phi, Theta and Psi.
			if (beamProperties.PlacementType == PlacementDefinitionType.RotationsOfX)
			{
				matrix = new Matrix44();
				if (!GeometryTools.AreEqual(beamProperties.AngleBeta, 0.0, 1E-09))
				{
					matrix.RotateX(beamProperties.AngleBeta, matrix.Axis);
				}
				if (!GeometryTools.AreEqual(beamProperties.AngleY, 0.0, 1E-09))
				{
					matrix.RotateX(beamProperties.AngleY, new CI.Geometry3D.Vector3D(0.0, 1.0, 0.0));
				}
				if (!GeometryTools.AreEqual(beamProperties.AngleZ, 0.0, 1E-09))
				{
					matrix.RotateX(beamProperties.AngleZ, new CI.Geometry3D.Vector3D(0.0, 0.0, 1.0));
				}
				CI.Geometry3D.Vector3D dir = matrix.Axis;
				beamProperties.Phi = dir.GetPhi();
				CI.Geometry3D.Vector3D dir2 = matrix.Axis;
				beamProperties.Theta = dir2.GetTheta();
				CI.Geometry3D.Vector3D dir3 = matrix.Axis;
				beamProperties.Psi = dir3.GetPsi();
			}
			else if (beamProperties.PlacementType == PlacementDefinitionType.DirectionVector)
			{
				matrix = Matrix44.RotateToVector(default(Point3D), beamProperties.DirectionVector);
				if (!GeometryTools.AreEqual(beamProperties.AngleBeta, 0.0, 1E-09))
				{
					matrix.RotateX(beamProperties.AngleBeta, matrix.Axis);
				}
			}
			else if (beamProperties.PlacementType == PlacementDefinitionType.Lcs)
			{
				// The origin is the default point, and the three axes come from the stored vector
				// components after FinalizeVector.
				Point3D vectorX = default(Point3D);
				CI.Geometry3D.Vector3D dir4 = new CI.Geometry3D.Vector3D(beamProperties.VectorXx, beamProperties.VectorXy, beamProperties.VectorXz);
				CI.Geometry3D.Vector3D vectorX2 = GeometryTools.FinalizeVector(ref dir4);
				dir4 = new CI.Geometry3D.Vector3D(beamProperties.VectorYx, beamProperties.VectorYy, beamProperties.VectorYz);
				CI.Geometry3D.Vector3D vectorY = GeometryTools.FinalizeVector(ref dir4);
				dir4 = new CI.Geometry3D.Vector3D(beamProperties.VectorZx, beamProperties.VectorZy, beamProperties.VectorZz);
				matrix = Matrix44.CreateMatrix(vectorX, vectorX2, vectorY, GeometryTools.FinalizeVector(ref dir4));
				if (!GeometryTools.AreEqual(beamProperties.AngleBeta, 0.0, 1E-09))
				{
					matrix.RotateX(beamProperties.AngleBeta, matrix.Axis);
				}
			}
			return matrix;
		}
	}
}
