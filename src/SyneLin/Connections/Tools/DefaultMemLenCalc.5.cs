/*
 * Reshapes parts of a connection model in place: the rigid support member's plate and outline, and
 * the line outlines of lateral torsional restraint areas on connected beams. ModifySizeOfRSM gets
 * size data from ComputeRigidSupportSize and, if it holds a support member, runs
 * AlignPlateToSupport, then BuildSupportOutline, then sorts the supported member's points.
 * ModifyLengthOfSupportedAreas walks the restraint areas whose support plate belongs to a
 * connected beam. For each one it either rebuilds the outline as a centred line across the plate
 * or trims the existing line to the plate contour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using PrideZa.ConDesignProposer.Common;
using ClipperLib;
using Region3D = CI.Geometry3D.Region3D;

namespace SyneLin.Connections.Tools
{
	public partial class DefaultMemLenCalc
	{
		/// <summary>
		/// Distance by which BuildSupportOutline offsets the bounding-box rectangle of the support
		/// plate.
		/// </summary>
		private const double DefaultClearance = 0.1;


		/// <summary>
		/// Adjusts the plate of the rigid support member and its outline
		/// </summary>
		/// <param name="context">context</param>
		/// <param name="model">IConnectionModel</param>
		public static void ModifySizeOfRSM(IScriptExecutionContext context, IConnectionModel model)
		{
			// Get extended RSM
			var rigidSupportMemberData = new DefaultMemLenCalc().ComputeRigidSupportSize(context, model);
			// A null support member means there is no rigid support to reshape, so every later
			// step is skipped.
			if (rigidSupportMemberData.SupportMember != null)
			{
				// Alignment runs first because it sets the plate points and moves the member
				// before the outline is built on the same plate.
				AlignPlateToSupport(rigidSupportMemberData);
				BuildSupportOutline(rigidSupportMemberData);
				RSMTools.SortPointsToXYZ(rigidSupportMemberData.SupportMember, rigidSupportMemberData.SupportedMember.Points);
			}

		}



		/// <summary>
		/// This function is used to set the length of Supported 
		/// Areas from Member 1 ends to an internal end of  ConnectionJoint
		/// </summary>
		/// <param name="context"></param>
		/// <param name="connectionModel"></param>
		public static void ModifyLengthOfSupportedAreas(IScriptExecutionContext context, IConnectionModel connectionModel)
		{
			ICollection<ILateralTorsionalRestraintArea> ltrs = connectionModel.Connection.LateralTorsionalRestraints;
			// One clipper is shared by all restraint areas and cleared before each use, so no
			// earlier polygons leak into the next clip.
			ClipperController clipper = new ClipperController(5, 1e8, false);

			foreach (ILateralTorsionalRestraintArea ltr in ltrs)
			{
				if (ltr.Support.Owner is IConnectedBeam cb)
				{
					IPlate plate = ltr.Support;
					if (!(ltr.Param is ILateralTorsionalRestraintParam param))
						return;
					bool sharedMemberPiece = param.SharedMemberPiece;

					// A shared member piece gets a new line. It runs along the plate's local X
					// axis, is centred on the plate's bounding box and is as long as the box's X
					// size. With SizeX 0.4, the ends sit at local X -0.2 and +0.2 from the centre.
					if (sharedMemberPiece)
					{
						BoundingBox3D boundingBoxLoaded = plate.BoundingBox3D();
						var length1d = boundingBoxLoaded.SizeX();
						// The bounding box is in plate-local coordinates, so its corners are
						// turned into global points before the midpoint is taken.
						var begin = StructModelConverter.Convert(plate.GetCoordinateSystem().Local2Global(boundingBoxLoaded.MinimumValue));
						var end = StructModelConverter.Convert(plate.GetCoordinateSystem().Local2Global(boundingBoxLoaded.MaximumValue));

						var p3DCenter = StructModelConverter.Convert(MathUtils.Between(ref begin, ref end));
						var qqq = new Matrix44(plate.GetCoordinateSystem());

						// The frame keeps the plate's axes but moves its origin to the box centre,
						// so the ±length/2 points below straddle that centre.
						qqq.Origin = p3DCenter;

						var p3Dbegin2 = new Point3D(-length1d / 2, 0, 0);
						var p3Dend2 = new Point3D(length1d / 2, 0, 0);

						var pointB3D = qqq.Local2Global(p3Dbegin2);
						var pointE3D = qqq.Local2Global(p3Dend2);
						var listPoints = new List<IPoint3D>();
						listPoints.Add(pointB3D);
						listPoints.Add(pointE3D);
						ltr.SetOutline(CreatePolyLine(listPoints, false));
						continue;
					}

					// this structures represents one line. We suppose that shared member piece
					//	// is represented by one line!
					// Points on the line with minimum and maximum coordinates
					IPoint3D Member_MinPoint = ltr.Outline.Segments.First().StartPoint;
					// The outline is taken as one straight line from the first segment's start to
					// the last segment's end.
					IPoint3D Member_MaxPoint = ltr.Outline.Segments.Last().EndPoint;

					// Get coordinates of points minPointL and maxPointL in local c.s. of connection plate
					IPoint3D globalcsMinPoint = plate.GetCoordinateSystem().Global2Local(Member_MinPoint);
					// The ends are projected into the plate's local plane, and their Z is dropped
					// when the 2D polygon is built.
					IPoint3D globalcsMaxPoint = plate.GetCoordinateSystem().Global2Local(Member_MaxPoint);

					// Get boundary points of connection plate ( geometric)
					Polygon2D polygonConnectionPlate =
					PolygonUtils.CreatePolygonFromPoints(new[]
					{
						new System.Windows.Point(globalcsMinPoint.X,
							globalcsMinPoint.Y),
						new System.Windows.Point(globalcsMaxPoint.X,
							globalcsMaxPoint.Y)
					});

					// Get boundary contour of connection plate
					IPolyLine2D p2DContour =
							ConvertionUtils.To2DPolyLine(plate.Region.Outline,
									plate.GetCoordinateSystem());

					clipper.Clear();

					clipper.AddPolygon(polygonConnectionPlate, ClipperLib.PolyType.ptSubject);
					clipper.AddPolyLine(p2DContour, ClipperLib.PolyType.ptClip);
					// The two-point subject is clipped by the plate contour. The points that
					// remain are the parts of the line inside the plate.
					List<IPolygon2D> clippers = clipper.Execute().ToList();

					// If nothing lies inside the plate, the area keeps its old outline.
					if (clippers.Count <= 0)
						continue;

					List<System.Windows.Point> pts = clippers.SelectMany(c => c.Points).ToList();

					StraightLine straightLine = cb.GetStraightLine();

					var localMinPoint = StructModelConverter.Convert(straightLine.Point);
					// The starting values make sure the first clipped point sets both the maximum
					// and the minimum, so the fallback end points are used only when the clip
					// returns no points.
					double dmax = double.MinValue;
					var maxPoint = Member_MinPoint;
					double dmin = double.MaxValue;
					var minPoint = Member_MaxPoint;
					// find the furthest points from the center of the member
					for (int i = 0; i < pts.Count; i++)
					{
						System.Windows.Point point = pts[i];
						var p = new Point3D(point.X, point.Y, 0);
						IPoint3D global3dPoint3D = plate.GetCoordinateSystem().Local2Global(p);

						var planePlate = new Plane3D();
						planePlate.PointOnPlane = StructModelConverter.Convert(global3dPoint3D);
						planePlate.NormalVector = StructModelConverter.Convert(plate.GetCoordinateSystem().AxisX);

						// The plane goes through the candidate point with the plate's X axis as
						// its normal. The distance to the beam line's point is therefore measured
						// along that axis. For distances 0.05, 0.3 and 0.12, the minimum point is
						// the 0.05 one and the maximum is the 0.3 one.
						var d = planePlate.DistanceSigned(localMinPoint);
						d = Math.Abs(d);

						if (d > dmax)
						{
							dmax = d;
							maxPoint = global3dPoint3D;
						}

						if (d < dmin)
						{
							dmin = d;
							minPoint = global3dPoint3D;
						}
					}

					ISegment3D m;
					// IsLeft chooses the direction: nearest to furthest point when true, otherwise
					// reversed.
					if (IsLeft(cb))
					{
						m = CreateSegment3D(minPoint, maxPoint);
					}
					else
					{
						m = CreateSegment3D(maxPoint, minPoint);
					}

					List<ISegment3D> listSg = new List<ISegment3D>();

					listSg.Add(m);
					IPolyLine3D p3DMaxPoint = CreatePolyLine(listSg);

					ltr.SetOutline(p3DMaxPoint);
				}
			}
		}

		private static void AlignPlateToSupport(RigidSupportMemberSizeData rigidSupportMemberSizeData)
		{
			System.Windows.Media.Media3D.Vector3D vector;
			var plate = rigidSupportMemberSizeData.SupportMember.Plates.First().Value;
			// The points are set before AxisZ is read, so the move uses the plate's coordinate
			// system after the update.
			plate.SetPoints(rigidSupportMemberSizeData.PointsPlateMod);

			vector = System.Windows.Media.Media3D.Vector3D.Multiply(
				StructModelConverter.Convert(plate.GetCoordinateSystem().AxisZ),
				rigidSupportMemberSizeData.RsmForceMod);
			// The whole support member is moved along the plate's Z axis by RsmForceMod.
			RSMTools.MoveMember(rigidSupportMemberSizeData.SupportMember, vector);

		}

		private static void BuildSupportOutline(RigidSupportMemberSizeData rigidSupportMemberSizeData)
		{
			var plate = rigidSupportMemberSizeData.SupportMember.Plates.First().Value;
			IMatrix44 matrix44 = GetCoordinateSystemGlobalToLocalPlate(rigidSupportMemberSizeData.SupportMember);
			IPoint3D point1 = rigidSupportMemberSizeData.BoundingBox.UpperPoint;
			IPoint3D point2 = rigidSupportMemberSizeData.BoundingBox.LowerPoint;
			// The corners take X and Y from the two bounding-box points in the order (lower X,
			// upper Y), (upper X, upper Y), (upper X, lower Y), (lower X, lower Y), and the
			// rectangle closes back at the first corner.
			System.Windows.Point p100 = new System.Windows.Point(point2.X, point1.Y);
			System.Windows.Point p200 = new System.Windows.Point(point1.X, point1.Y);
			System.Windows.Point p300 = new System.Windows.Point(point1.X, point2.Y);

			System.Windows.Point p400 = new System.Windows.Point(point2.X, point2.Y);
			IPolyLine2D p2DSubject = new PolyLine2D();
			p2DSubject.StartPoint = p100;
			p2DSubject.Segments.Add(new LineSegment2D(p200));
			p2DSubject.Segments.Add(new LineSegment2D(p300));
			p2DSubject.Segments.Add(new LineSegment2D(p400));
			p2DSubject.Segments.Add(new LineSegment2D(p100));

			OffsetController offsetController = OffsetController.Create(5, 1e8, false);
			double offset = DefaultClearance;
			// The first offset polygon, with mitred corners, is mapped into 3D with the plate's
			// matrix.
			IPolyLine3D outline = ConvertionUtils.To3DPolyLine(
				offsetController.Offset(p2DSubject, offset, JoinType.jtMiter, EndType.etClosedPolygon, 0, false, 5).FirstOrDefault(),
				matrix44);
			// A new region is built from the existing plate region, and only its outline is
			// replaced before it is assigned back to the plate.
			Region3D region = new Region3D(plate.Region);
			region.Outline = outline;
			plate.Region = region;
		}
	}
}
