/*
 * Builds a connected beam's plates, local bounds and link welds from a cross-section's center
 * line. The single method first mirrors or reverses the center-line segment geometry for mirrored
 * or aligned beams. It swaps Left/Right segment types when a Y mirror was applied. It then builds
 * plates, as uncoiled segments or as center-line plates, into the segment-to-plates dictionary
 * from CutCss. It sizes the beam's bounds, and for each original link it creates or connects a
 * weld and gives it lines along the beam.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Common;
using System.Windows.Media;
using CI.ServicesCommon;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		/// <summary>
		/// Changes the center line in place: segment geometry, segment types and link ratios.
		/// CutCss is called before any of the mirroring below, so the dictionary is built from the
		/// unmirrored segments.
		/// </summary>
		public static void CreateSegmentFromCss(IScriptExecutionContext context, ICssCenterLine centerLine, IBeamProperties beamProperties, ICrossSection css, bool isUncoiled, bool isSupported, IConnectedBeam beam, IMaterial material, IConnectionModel model)
		{
			Point3D value = default;
			double length = beamProperties.GetLengthToWeldingRetracted();
			CI.Geometry3D.Matrix44 beamPlane;
			bool flag;
			bool flag2;
			// The beam plane and both booleans returned here are passed on unchanged to the plate
			// builders, and the plane is also used later to place the weld lines.
			GetBeamPlaneAndEdges(context, beamProperties, isSupported, beam, length, out beamPlane, out flag, out flag2);
			Dictionary<ICssCenterLineSegment, Plates> dictionary = CutCss(centerLine.Segments.Clone());
			bool flag3 = false;
			// Mirroring only matters for a mirrored or aligned beam, and a section without a
			// profile is left as it is.
			if (beamProperties.GetIsMirrored() || beamProperties.GetAlignment() != BeamAlignment.None)
			{
				if (!css.WithoutProfile())
				{
					if (css.IsAngle())
					{
						// For angles, mirroring applies MirrorY and alignment applies MirrorZ;
						// both can apply. flag3 records the Y mirror so that Left/Right segment
						// types are swapped later.
						Matrix value2 = Matrix.Identity;
						if (beamProperties.GetIsMirrored())
						{
							value2 = value2.MirrorY();
							flag3 = true;
						}
						if (beamProperties.GetAlignment() != BeamAlignment.None)
						{
							value2 = value2.MirrorZ();
						}
						foreach (ICssCenterLineSegment item in centerLine.Segments)
						{
							item.Geometry = item.Geometry.Transform(ref value2);
						}
						// If the first segment starts with a line whose end point differs from the
						// polyline start point, every segment's polyline is passed to Reverse.
						ICssCenterLineSegment cssCenterLineSegment = centerLine.Segments.FirstOrDefault(IsFirstSegment);
						if (cssCenterLineSegment != null && cssCenterLineSegment.Geometry.Segments[0] is LineSegment2D lineSegment2D)
						{
							Vector value3 = lineSegment2D.EndPoint - cssCenterLineSegment.Geometry.StartPoint;
							if (value3.LengthSquared > 0.0)
							{
								foreach (ICssCenterLineSegment item2 in centerLine.Segments)
								{
									IPolyLine2D polylineShape = item2.Geometry;
									CI.Geometry3D.GeomOperation.Reverse(ref polylineShape);
								}
							}
						}
					}
					else if (beamProperties.GetIsMirrored() && beamProperties.GetAlignment() != BeamAlignment.None)
					{
						// When the beam is both mirrored and aligned, a mirror is added only for
						// an axis about which the section is not mono-symmetric.
						Matrix value4 = Matrix.Identity;
						if (!css.IsMonoSymmetric(Axis.Y))
						{
							value4 = value4.MirrorY();
							flag3 = true;
						}
						bool flag4 = false;
						if (!css.IsMonoSymmetric(Axis.Z))
						{
							value4 = value4.MirrorZ();
							flag4 = true;
						}
						// With both mirrors, each polyline is transformed and may be reversed
						// depending on its orientation. A reversed segment also gets its link
						// ratios flipped so they still address the same point: a StartRatio of
						// 0.25 becomes 0.75. A single mirror is handed to RotateSegments instead.
						if (flag3 && flag4)
						{
							foreach (ICssCenterLineSegment item3 in centerLine.Segments)
							{
								IPolyLine2D polylineShape2 = item3.Geometry.Transform(ref value4);
								bool isLeftOriented = IsLeftOriented(polylineShape2);
								if ((flag4 && isLeftOriented) || (flag3 && !isLeftOriented))
								{
									CI.Geometry3D.GeomOperation.Reverse(ref polylineShape2);
									foreach (ICssCenterLineLink item4 in centerLine.OrigLinks.Where((ICssCenterLineLink l) => l.StartSegment == item3))
									{
										item4.StartRatio = 1.0 - item4.StartRatio;
									}
									foreach (ICssCenterLineLink item5 in centerLine.OrigLinks.Where((ICssCenterLineLink l) => l.EndSegment == item3))
									{
										item5.EndRatio = 1.0 - item5.EndRatio;
									}
								}
								item3.Geometry = polylineShape2;
							}
						}
						else if (flag3)
						{
							RotateSegments(centerLine, css, Axis.Y);
						}
						else if (flag4)
						{
							RotateSegments(centerLine, css, Axis.Z);
						}
					}
					else
					{
						// Mirrored or aligned, but not both: the section rotates about Y if it is
						// mirrored and about Z otherwise. flag3 is true only when the rotation
						// reports true and the beam is mirrored.
						flag3 = RotateSegments(centerLine, css, beamProperties.GetIsMirrored() ? Axis.Y : Axis.Z) && beamProperties.GetIsMirrored();
					}
				}
			}
			// A Y mirror moves each side of the section to the other side, so Left and Right
			// segment types trade places; other types are kept.
			if (flag3)
			{
				foreach (ICssCenterLineSegment item6 in centerLine.Segments)
				{
					if (item6.SegmentType == CenterLineSegmentType.Left)
					{
						item6.SegmentType = CenterLineSegmentType.Right;
					}
					else if (item6.SegmentType == CenterLineSegmentType.Right)
					{
						item6.SegmentType = CenterLineSegmentType.Left;
					}
				}
			}
			// Both branches fill the same dictionary. Only the uncoiled path also collects
			// IUncoiledSegment objects, which replace beam.UncoiledSegments.
			if (isUncoiled)
			{
				List<IUncoiledSegment> uncoiledSegments = new List<IUncoiledSegment>();
				AddUncoiledSegmentPlates(context, centerLine, beamProperties, css, beam, material, beamPlane, length, flag, flag2, dictionary, uncoiledSegments, 1.0, 1.0);
				beam.UncoiledSegments = uncoiledSegments;
			}
			else
			{
				AddCenterLinePlates(context, centerLine, beamProperties, css, beam, material, beamPlane, length, flag, flag2, dictionary, 1.0, 1.0);
			}
			CircumscribedBox circumscribedBox = beam.GeometryAndMeshes(0.0, length, dictionary, null);
			beam.SetLocalBounds(circumscribedBox);
			// flag5 marks a box that still holds a double.MinValue or double.MaxValue extreme.
			bool flag5 = Math.Min(circumscribedBox.MinPoint.X, circumscribedBox.MinPoint.Y) == double.MinValue || Math.Max(circumscribedBox.MaxPoint.X, circumscribedBox.MaxPoint.X) == double.MaxValue;
			// Fallback used when no plates were made or the box is unbounded. The section
			// rectangle is enveloped at X = 0, with rect X as Y and rect Y as Z. For a rect from
			// (-50,-100) to (50,100), the points (0,-50,-100) and (0,50,100) are enveloped. The
			// extreme points are then pinned to the rect edges.
			if (css != null && (!dictionary.Any() || (css != null && flag5)))
			{
				Rect rect = css.GetBounds();
				Point topLeft = rect.TopLeft;
				value = new Point3D(0.0, topLeft.X, topLeft.Y);
				circumscribedBox.Envelope(ref value);
				Point bottomRight = rect.BottomRight;
				value.Y = bottomRight.X;
				value.Z = bottomRight.Y;
				circumscribedBox.Envelope(ref value);
				Point3D maximumZ = circumscribedBox.MaximumZ.ToWindows3D();
				maximumZ.Z = rect.Bottom;
				circumscribedBox.MaximumZ.CopyFrom(maximumZ);
				Point3D minimumZ = circumscribedBox.MinimumZ.ToWindows3D();
				minimumZ.Z = rect.Top;
				circumscribedBox.MinimumZ.CopyFrom(minimumZ);
				Point3D maximumY = circumscribedBox.MaximumY.ToWindows3D();
				maximumY.Y = rect.Right;
				circumscribedBox.MaximumY.CopyFrom(maximumY);
				Point3D minimumY = circumscribedBox.MinimumY.ToWindows3D();
				minimumY.Y = rect.Left;
				circumscribedBox.MinimumY.CopyFrom(minimumY);
			}
			foreach (ICssCenterLineLink origLink in centerLine.OrigLinks)
			{
				IPlate plate = null;
				IPlate plate2 = null;
				Plates value5 = null;
				Plates value6 = null;
				double num = 0.0;
				double num2 = 0.0;
				ICssCenterLineSegment value7;
				ICssCenterLineSegment value8;
				// An end ratio of 0 or 1 keeps the link's order. Otherwise the end segment, where
				// the link meets partway along, becomes the first side. A link whose segments have
				// no plates is skipped.
				if (ExtensionMethods.IsZero(origLink.EndRatio, 1E-09) || ExtensionMethods.IsEqual(origLink.EndRatio, 1.0, 1E-10))
				{
					value7 = origLink.StartSegment;
					value8 = origLink.EndSegment;
					if (!dictionary.TryGetValue(value7, out value5))
					{
						continue;
					}
					if (!dictionary.TryGetValue(value8, out value6))
					{
						continue;
					}
					plate = GetPlateByDivision(origLink.StartSegment, value5, origLink.StartRatio);
					plate2 = GetPlateByDivision(origLink.EndSegment, value6, origLink.EndRatio);
					num = origLink.StartRatio;
					num2 = origLink.EndRatio;
				}
				else
				{
					value7 = origLink.EndSegment;
					value8 = origLink.StartSegment;
					if (!dictionary.TryGetValue(value7, out value5) || !dictionary.TryGetValue(value8, out value6))
					{
						continue;
					}
					plate = GetPlateByDivision(value7, value5, origLink.EndRatio);
					plate2 = GetPlateByDivision(value8, value6, origLink.StartRatio);
					num = origLink.EndRatio;
					num2 = origLink.StartRatio;
				}
				IWeld weld;
				// Defined weld types create a new weld from the link's type, material name and
				// thickness. Undefined fillet or butt types only connect the two plates through
				// ConnectWeldCmd.
				if (origLink.WeldType != WeldTypeCode.UndefinedFillet && origLink.WeldType != WeldTypeCode.UndefinedButt)
				{
					try
					{
						WeldDataParam weldData = new WeldDataParam();
						weldData.SetType(origLink.WeldType);
						weldData.SetName(origLink.Material?.GetName());
						weldData.SetThickness(origLink.Thickness);
						weld = model.GetSubProcedure<CreateWeldCmd>().CreateWeldBetweenPlates(context, plate, plate2, weldData);
					}
					catch (ConnectionCmdException ex)
					{
						// The selected section is updated before rethrowing. Without a section
						// name the original exception is rethrown; with one, the message is
						// prefixed with the section name.
						beam.UpdateSelectedCss(css);
						if (string.IsNullOrEmpty(css?.GetName()))
						{
							throw;
						}
						throw new ConnectionCmdException(css.GetName() + ccmesg.Get(31575) + ex.Message, ex);
					}
				}
				else
				{
					weld = beam.GetSubProcedure<ConnectWeldCmd>().ConnectWeldBetweenPlates(plate, plate2);
				}
				// The point at ratio num on the first sub-segment is placed at the beam start's
				// local X and moved to global coordinates. The vector of the beam's first segment
				// is added to it, giving a weld line along the beam.
				Point startPoint = value7.Geometry.StartPoint;
				Point point = value7.Geometry.Segments[0].GetPointOnSegment(ref startPoint, num);
				Vector3D direction = CI.Geometry3D.GeomOperation.Subtract(beam.Segments[0].EndPoint, beam.Segments[0].StartPoint);
				IPoint3D beamStart = beamPlane.TransformToLCS(beam.Segments[0].StartPoint);
				IPoint3D point3D = new CI.Geometry3D.Point3D(beamStart.X, point.X, point.Y);
				point3D = beamPlane.TransformToGCS(point3D);
				IPoint3D point3D2 = CI.Geometry3D.GeomOperation.Add(point3D, direction);
				PolyLine3D polyLine3D = new PolyLine3D();
				polyLine3D.Add(new LineSegment3D(point3D, point3D2));
				Point startPoint2 = value8.Geometry.StartPoint;
				// The same construction for the second side, using ratio num2 on value8.
				Point point2 = value8.Geometry.Segments[0].GetPointOnSegment(ref startPoint2, num2);
				IPoint3D point3D3 = new CI.Geometry3D.Point3D(beamStart.X, point2.X, point2.Y);
				point3D3 = beamPlane.TransformToGCS(point3D3);
				IPoint3D point3D4 = CI.Geometry3D.GeomOperation.Add(point3D3, direction);
				PolyLine3D polyLine3D2 = new PolyLine3D();
				polyLine3D2.Add(new LineSegment3D(point3D3, point3D4));
				WeldGeometry weldGeometry = new WeldGeometry
				{
					FirstLine = polyLine3D,
					SecondLine = polyLine3D2
				};
				// When the two link points coincide within 1e-6 the second throat is not
				// symmetric; otherwise it is.
				Vector vector = point2 - point;
				if (ExtensionMethods.IsZero(vector.Length, 1E-06))
				{
					weld.SetSymmetricSecondTroat(flag: false);
				}
				else
				{
					weld.SetSymmetricSecondTroat(flag: true);
				}
				weld.SetGeometry(weldGeometry);
			}
			// Runs once, after every link weld has been created.
			NumberPlatesByType(beam);
		}
	}
}
