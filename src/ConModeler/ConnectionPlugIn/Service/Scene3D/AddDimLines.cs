/*
 * Builds the linear dimension lines that locate and size one plate opening in the 3D connection
 * scene. The method finds a base point on the plate from its connected member, then measures
 * everything from it in the plate's local axes. It does this by converting to plate coordinates,
 * shifting X or Y, and converting back. It emits a chain along plate X, a chain along plate Y,
 * extra lines in a rotated frame when a shape-1 opening is rotated, and a width line across the
 * opening stiffener. Every created line is both added to the target model and appended to the
 * caller's cache list.
 */
using CI;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		/// <summary>
		/// The plates sequence is read only for stiffener collision points, and each of its parts
		/// is cast to IPlate there.
		/// </summary>
		private void DrawDimensionLinesOpening(IConnectionDataRepository arg, IDataModel target, IPlateOpeningParam opening, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
		{
			// Without a plate there is no local frame to measure in, so no dimension is drawn.
			IPlate plate = opening.Plate;
			if (plate == null)
			{
				return;
			}
			IList<IPoint3D> list = new List<IPoint3D>();
			// The plate outline points become the collision points for most lines created below,
			// so labels can be placed clear of the plate edges.
			GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, list, false, 15.0);
			System.Windows.Media.Media3D.Point3D location;
			Plane3D plane;
			// Near a member end (position 0 or 1) the reference is taken 10 units from the
			// connection point toward the connection; otherwise it is taken at the midpoint of the
			// first reference-line segment.
			if (Extension.IsEqual(opening.Member.PositionOnRefLine, 0.0) || Extension.IsEqual(opening.Member.PositionOnRefLine, 1.0))
			{
				StraightLine toConnectionDir = opening.Member.GetToConnectionDir();
				location = GeomOperation.ToMediaPoint(opening.Member.ConnectionPoint) + 10.0 * toConnectionDir.Direction;
				plane = ConnectedBeamTools.GetPlaneAtClosestPoint(opening.Member, location);
			}
			else
			{
				IPoint3D point3D = null;
				ILineSegment3D lineSegment3D = opening.Member.ReferenceLine[0] as ILineSegment3D;
				GeomOperation.GetPointOnSegment(lineSegment3D, 0.5, ref point3D);
				location = GeomOperation.ToMediaPoint(point3D);
				// The plane here is built from the segment direction, so the base point lies in a
				// cross-section of the member.
				plane = new Plane3D(location, GeomOperation.GetDirection(lineSegment3D));
			}
			// Intersecting the plane along its own normal from the location gives the base point,
			// point3D2, from which every dimension below starts.
			System.Windows.Media.Media3D.Point3D pointOnSurface = plane.GetIntersection(location, plane.NormalVector);
			IPoint3D point3D2 = new Point3D(pointOnSurface.X, pointOnSurface.Y, pointOnSurface.Z);
			// At the far end of the reference line (position 1) plate X distances are flipped, so
			// offsets grow away from that end; for example OffsetX 50 puts the point at X minus 50
			// rather than plus 50.
			double num = ((Extension.IsEqual(opening.Member.PositionOnRefLine, 1.0)) ? (-1.0) : 1.0);
			// This chain measures the opening's X offset from the base point and is appended after
			// any shape-specific chain.
			IList<IPoint3D> list2 = new List<IPoint3D>();
			list2.Add(point3D2);
			IPoint3D point = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
			point.X += num * opening.OffsetX;
			IPoint3D point2 = plate.LCS.TransformToGCS(point);
			list2.Add(point2);
			// Collects the X-direction chains that share one dimension line with the plate frame.
			IList<IList<IPoint3D>> list3 = new List<IList<IPoint3D>>();
			if (opening.ShapeCode == 8 || opening.ShapeCode == 1 || opening.ShapeCode == 32)
			{
				// An unrotated shape 1, and shapes 8 and 32 in every case, get a width chain
				// centred on OffsetX; with OffsetX 50 and Param1 30 the ends are at X 65 and 35.
				if (Extension.IsZero(opening.Rotation, 0.0001) || opening.ShapeCode == 8 || opening.ShapeCode == 32)
				{
					List<IPoint3D> list4 = new List<IPoint3D>();
					IPoint3D point3 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point3.X += num * (opening.OffsetX + opening.Param1 * 0.5);
					IPoint3D item = plate.LCS.TransformToGCS(point3);
					list4.Add(item);
					IPoint3D point4 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point4.X += num * (opening.OffsetX - opening.Param1 * 0.5);
					IPoint3D item2 = plate.LCS.TransformToGCS(point4);
					list4.Add(item2);
					list3.Add(list4);
				}
				else
				{
					// A rotated shape 1 is measured in its own frame, so its width gets a separate
					// dimension line drawn immediately.
					List<IPoint3D> list5 = new List<IPoint3D>();
					IPoint3D point5 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point5.X += num * opening.OffsetX;
					point5.Y += opening.OffsetY;
					IPoint3D point6 = plate.LCS.TransformToGCS(point5);
					// The copied plate frame is moved to the opening centre and turned about plate
					// Z by the opening rotation, so half of Param1 is laid off each way along the
					// rotated X axis.
					IMatrix44 matrix = new Matrix44(plate.LCS);
					matrix.Origin = point6;
					matrix.Rotate(opening.Rotation, plate.LCS.AxisZ);
					IPoint3D point7 = matrix.TransformToLCS((IPoint3D)new Point3D(point6));
					point7.X += num * opening.Param1 * 0.5;
					IPoint3D item3 = matrix.TransformToGCS(point7);
					list5.Add(item3);
					IPoint3D point8 = matrix.TransformToLCS((IPoint3D)new Point3D(point6));
					point8.X -= num * opening.Param1 * 0.5;
					IPoint3D item4 = matrix.TransformToGCS(point8);
					list5.Add(item4);
					List<IList<IPoint3D>> rgPoints = new List<IList<IPoint3D>>
					{
						list5
					};
					DimLineLinearVM dimLine = new DimLineLinearVM(rgPoints)
					{
						LCS = matrix,
						OppositeSide = true,
						CollisionPoints = list
					};
					target.AddDataElement(dimLine);
					cache.Add(dimLine);
				}
			}
			else if (opening.ShapeCode == 20)
			{
				IList<IPoint3D> list6 = new List<IPoint3D>();
				// Shape 20 reads its X distances from Param11; if none parse, no X chain is made
				// and the offset chain is also skipped below.
				IList<double> list7 = DataHelper.ParseToDoubles(opening.Param11);
				if (list7.Any())
				{
					IPoint3D point9 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					IPoint3D item5 = plate.LCS.TransformToGCS(point9);
					list6.Add(item5);
					IPoint3D point10 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point10.X += num * list7[0];
					IPoint3D item6 = plate.LCS.TransformToGCS(point10);
					list6.Add(item6);
					if (list7.Count > 1)
					{
						// Distances of opposite sign go to a separate chain; with values 40 and
						// -10 it spans X 30 to 40, while 40 and 10 extend this chain to 0, 40 and
						// 50.
						if (list7[0] * list7[1] < -1E-06)
						{
							List<IPoint3D> list8 = new List<IPoint3D>();
							IPoint3D point11 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
							point11.X += num * (list7[0] + list7[1]);
							IPoint3D item7 = plate.LCS.TransformToGCS(point11);
							list8.Add(item7);
							IPoint3D point12 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
							point12.X += num * list7[0];
							IPoint3D item8 = plate.LCS.TransformToGCS(point12);
							list8.Add(item8);
							list3.Add(list8);
						}
						else
						{
							IPoint3D point13 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
							point13.X += num * (list7[0] + list7[1]);
							IPoint3D item9 = plate.LCS.TransformToGCS(point13);
							list6.Add(item9);
						}
					}
					list3.Add(list6);
				}
			}
			else if (opening.ShapeCode == 21 || opening.ShapeCode == 22)
			{
				// Shapes 21 and 22 use the first Param11 value as a width centred on OffsetX; with
				// OffsetX 100 and width 60 the chain spans 70 to 130.
				IList<IPoint3D> list9 = new List<IPoint3D>();
				IList<double> list10 = DataHelper.ParseToDoubles(opening.Param11);
				if (list10.Any())
				{
					IPoint3D point14 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point14.X += num * (opening.OffsetX - list10[0] * 0.5);
					IPoint3D item10 = plate.LCS.TransformToGCS(point14);
					list9.Add(item10);
					IPoint3D point15 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point15.X += num * (opening.OffsetX + list10[0] * 0.5);
					IPoint3D item11 = plate.LCS.TransformToGCS(point15);
					list9.Add(item11);
					// Only shape 21 uses a second value, measured back from the right edge of that
					// width.
					if (list10.Count > 1 && opening.ShapeCode == 21)
					{
						// With same-sign values 60 and 20 the separate chain spans 110 to 130;
						// otherwise the point at 110 is appended to the width chain instead.
						if (list10[0] * list10[1] > 1E-06)
						{
							List<IPoint3D> list11 = new List<IPoint3D>();
							IPoint3D point16 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
							point16.X += num * (opening.OffsetX + list10[0] * 0.5 - list10[1]);
							IPoint3D item12 = plate.LCS.TransformToGCS(point16);
							list11.Add(item12);
							IPoint3D point17 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
							point17.X += num * (opening.OffsetX + list10[0] * 0.5);
							IPoint3D item13 = plate.LCS.TransformToGCS(point17);
							list11.Add(item13);
							list3.Add(list11);
						}
						else
						{
							IPoint3D point18 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
							point18.X += num * (opening.OffsetX + list10[0] * 0.5 - list10[1]);
							IPoint3D item14 = plate.LCS.TransformToGCS(point18);
							list9.Add(item14);
						}
					}
					list3.Add(list9);
				}
			}
			// Shape 20 has no OffsetX chain, because its X distances are measured straight from
			// the base point.
			if (opening.ShapeCode != 20)
			{
				list3.Add(list2);
			}
			// All collected X chains form one dimension line in the plate frame, drawn on the
			// default side.
			DimLineLinearVM item15 = new DimLineLinearVM(list3)
			{
				LCS = opening.Plate.LCS,
				OppositeSide = false,
				CollisionPoints = list
			};
			target.AddDataElement(item15);
			cache.Add(item15);
			// This chain measures the opening's Y offset from the base point and is added last to
			// the Y dimension line.
			IList<IPoint3D> list12 = new List<IPoint3D>();
			list12.Add(point3D2);
			IPoint3D point19 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
			point19.Y += opening.OffsetY;
			IPoint3D item16 = plate.LCS.TransformToGCS(point19);
			list12.Add(item16);
			IList<IList<IPoint3D>> list13 = new List<IList<IPoint3D>>();
			// Only shape 1 adds a height chain; shapes 8 and 32 keep just the Y offset chain.
			if (opening.ShapeCode == 8 || opening.ShapeCode == 1 || opening.ShapeCode == 32)
			{
				if (opening.ShapeCode == 1)
				{
					// Unrotated, the height Param2 is centred on OffsetY; with OffsetY 20 and
					// Param2 40 the ends are at Y 40 and 0.
					if (Extension.IsZero(opening.Rotation, 0.0001))
					{
						List<IPoint3D> list14 = new List<IPoint3D>();
						IPoint3D point20 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
						point20.Y += opening.OffsetY + opening.Param2 * 0.5;
						IPoint3D item17 = plate.LCS.TransformToGCS(point20);
						list14.Add(item17);
						IPoint3D point21 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
						point21.Y += opening.OffsetY - opening.Param2 * 0.5;
						IPoint3D item18 = plate.LCS.TransformToGCS(point21);
						list14.Add(item18);
						list13.Add(list14);
					}
					else
					{
						List<IPoint3D> list15 = new List<IPoint3D>();
						IPoint3D point22 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
						point22.X += num * opening.OffsetX;
						point22.Y += opening.OffsetY;
						IPoint3D point23 = plate.LCS.TransformToGCS(point22);
						IMatrix44 matrix2 = new Matrix44(plate.LCS);
						matrix2.Origin = point23;
						matrix2.Rotate(opening.Rotation, plate.LCS.AxisZ);
						IPoint3D point24 = matrix2.TransformToLCS((IPoint3D)new Point3D(point23));
						point24.Y += opening.Param2 * 0.5;
						IPoint3D item19 = matrix2.TransformToGCS(point24);
						list15.Add(item19);
						IPoint3D point25 = matrix2.TransformToLCS((IPoint3D)new Point3D(point23));
						point25.Y -= opening.Param2 * 0.5;
						IPoint3D item20 = matrix2.TransformToGCS(point25);
						list15.Add(item20);
						// The swapped axes make this line measure along the rotated Y axis,
						// matching the unrotated case.
						IMatrix44 dimLCS = new Matrix44(matrix2.AxisY, matrix2.AxisX);
						List<IList<IPoint3D>> rgPoints2 = new List<IList<IPoint3D>>
						{
							list15
						};
						DimLineLinearVM dimLine2 = new DimLineLinearVM(rgPoints2)
						{
							LCS = dimLCS,
							OppositeSide = true,
							CollisionPoints = list
						};
						target.AddDataElement(dimLine2);
						cache.Add(dimLine2);
					}
				}
			}
			else if (opening.ShapeCode == 20)
			{
				IList<IPoint3D> list16 = new List<IPoint3D>();
				// Shape 20 measures from half the plate's 2D outline height above or below the
				// base point, then steps back inward by the Param12 distances.
				double num2 = GeometryTools.ConvertTo2D(opening.Plate.Geometry, opening.Plate.LCS).Outline.Bounds.Height;
				double num3 = 1.0;
				// For DIR_UP both the half-height and the step direction are negated, so the chain
				// starts on the opposite side of the base point.
				if (opening.PositionCode == PositionCode.DIR_UP)
				{
					num2 *= -1.0;
					num3 = -1.0;
				}
				IList<double> list17 = DataHelper.ParseToDoubles(opening.Param12);
				IPoint3D point26 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
				point26.Y += 0.5 * num2;
				IPoint3D item21 = plate.LCS.TransformToGCS(point26);
				list16.Add(item21);
				IPoint3D point27 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
				point27.Y += 0.5 * num2 - num3 * list17[0];
				IPoint3D item22 = plate.LCS.TransformToGCS(point27);
				list16.Add(item22);
				// A second Param12 value adds one further step in the same direction as the first.
				if (list17.Count > 1)
				{
					IPoint3D point28 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
					point28.Y += 0.5 * num2 - num3 * list17[0] - num3 * list17[1];
					IPoint3D item23 = plate.LCS.TransformToGCS(point28);
					list16.Add(item23);
				}
				list13.Add(list16);
			}
			else if (opening.ShapeCode == 21 || opening.ShapeCode == 22)
			{
				// Shapes 21 and 22 use the same half-height start but only the first Param12
				// value.
				double num4 = GeometryTools.ConvertTo2D(opening.Plate.Geometry, opening.Plate.LCS).Outline.Bounds.Height;
				double num5 = 1.0;
				if (opening.PositionCode == PositionCode.DIR_UP)
				{
					num4 *= -1.0;
					num5 = -1.0;
				}
				IList<IPoint3D> list18 = new List<IPoint3D>();
				IList<double> list19 = DataHelper.ParseToDoubles(opening.Param12);
				IPoint3D point29 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
				point29.Y += 0.5 * num4;
				IPoint3D item24 = plate.LCS.TransformToGCS(point29);
				list18.Add(item24);
				IPoint3D point30 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
				point30.Y += 0.5 * num4 - num5 * list19[0];
				IPoint3D item25 = plate.LCS.TransformToGCS(point30);
				list18.Add(item25);
				list13.Add(list18);
			}
			list13.Add(list12);
			// Plate Y is passed as the first axis here, so this line measures along plate Y,
			// unlike the X line above.
			IMatrix44 dimLCS2 = new Matrix44(plate.LCS.AxisY, plate.LCS.AxisX);
			DimLineLinearVM dimLine3 = new DimLineLinearVM(list13)
			{
				LCS = dimLCS2,
				OppositeSide = false,
				CollisionPoints = list
			};
			target.AddDataElement(dimLine3);
			cache.Add(dimLine3);
			// Only shapes 8 and 1 with a stiffener get the stiffener width line; all other cases
			// end here.
			if (!opening.OpeningStiffener || (opening.ShapeCode != 8 && opening.ShapeCode != 1))
			{
				return;
			}
			List<IPoint3D> list20 = new List<IPoint3D>();
			// The stiffener line avoids every plate in the connection, not just this plate,
			// because the stiffener can sit beside other plates.
			foreach (IConnectionPart item26 in plates)
			{
				GeomOperation.ConvertPolylineToPointList(((IPlate)item26).Geometry.Outline, list20, true, 15.0);
			}
			IPoint3D point31 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point3D2));
			point31.X += num * opening.OffsetX;
			point31.Y += opening.OffsetY;
			// Resetting Z to 0 puts the opening centre in the plate's XY plane before the width is
			// laid off along plate Z.
			point31.Z = 0.0;
			IPoint3D point32 = plate.LCS.TransformToGCS(point31);
			IList<IPoint3D> list21 = new List<IPoint3D>();
			IPoint3D point33 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point32));
			// The stiffener width is centred on that point, half on each side of the plate plane.
			point33.Z -= opening.OpeningStiffenerWidth * 0.5;
			IPoint3D item27 = plate.LCS.TransformToGCS(point33);
			list21.Add(item27);
			IPoint3D point34 = plate.LCS.TransformToLCS((IPoint3D)new Point3D(point32));
			point34.Z += opening.OpeningStiffenerWidth * 0.5;
			IPoint3D item28 = plate.LCS.TransformToGCS(point34);
			list21.Add(item28);
			// A frame built from plate Z and Y axes and placed at the opening centre makes the
			// line measure across the plate thickness direction.
			IMatrix44 matrix5 = new Matrix44(plate.LCS.AxisZ, plate.LCS.AxisY);
			matrix5.Origin = point32;
			List<IList<IPoint3D>> rgPoints3 = new List<IList<IPoint3D>>
			{
				list21
			};
			DimLineLinearVM item29 = new DimLineLinearVM(rgPoints3)
			{
				LCS = matrix5,
				OppositeSide = true,
				CollisionPoints = list20
			};
			target.AddDataElement(item29);
			cache.Add(item29);
		}
	}
}
