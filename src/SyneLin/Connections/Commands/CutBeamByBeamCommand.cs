/*
 * Cuts one connected beam, the modified object, by a cutting object that may be another beam, a
 * plate or a work plane, and changes that beam's geometry and cut list. Execute checks the
 * parameter, works out a cutting plane and then picks one route. Solid geometry goes to
 * CutCommand.Execute. A mitre cut trims both beams and can weld their touching edges. The surface
 * methods go to CutSurfaces or CutBeamByPlateNormal. Every other case cuts by a plane and appends
 * a Cut to the beam. ProjectStellMemberBeamToPlane supplies the projected edges that
 * CreateWeldOnIntersection pairs into welds, and CutBeamByFakePlane cuts by a thin square plate
 * built on an offset plane.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.VelsaDexGraphics;
using SyneLin.Connections.Helper;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Tools;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Point_3D = CI.Geometry3D.Point3D;
using Precision = CI.Geometry3D.MathTolerance;

namespace SyneLin.Connections.Commands
{
	[Guid("BCAE7B49-2EBA-4CF0-824E-5254D24A37A5")]
	public class CutBeamByBeamCommand : ConnectionCommandBase
	{
		#region Constructors

		public CutBeamByBeamCommand()
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Forwards to the static Execute, so the returned object is its boxed bool.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			return Execute(context, param, model);
		}

		/// <summary>
		/// Returns true once a cut or overlap change has been applied. It returns false only when
		/// the beam-by-beam route finds no cutting plane. A wrong parameter type, a missing cutting
		/// or modified object, or a plane parallel to the member throws ArgumentException.
		/// </summary>
		public static bool Execute(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			ICutBeamByBeamParam cutBeamByBeamParam = param as ICutBeamByBeamParam;
			if (cutBeamByBeamParam == null)
			{
				throw new ArgumentException(Messages.ArgumentMustBeOfType + typeof(ICutBeamByBeamParam).FullName);
			}

			if (cutBeamByBeamParam.CuttingObject == null || cutBeamByBeamParam.ModifiedObject == null)
			{
				throw new ArgumentException(Messages.CutBeamByBeamNotAllParametersWereSetted);
			}

			IConnectedBeam checkedMember = cutBeamByBeamParam.ModifiedObject;
			// When this is true, the mitre and surface routes are skipped and execution ends in
			// the overlap branch further down, which moves the beam's start point.
			bool missingOverlap = checkedMember != null && checkedMember.IsMissingOverlap();
			bool isSelectedSurface = cutBeamByBeamParam.Method == CutMethod.Surface || cutBeamByBeamParam.Method == CutMethod.SurfaceAll;

			// A tension member may only be cut by one of the two surface methods.
			if (cutBeamByBeamParam.ModifiedObject.IsTensionMember() && !isSelectedSurface)
			{
				throw new ArgumentException(Messages.CannotCutATensionWithATensionMemberInsecondIterationOfFrameAnalysis);
			}

			IConnectedBeam cuttedBeam = cutBeamByBeamParam.ModifiedObject;
			// A weld parameter stays null when it is absent or has WeldTypeNone; later branches
			// pass null on to mean no weld on that side.
			IWeldDataParam frontWeldParam = null;
			if (cutBeamByBeamParam.WeldFrontWeldParam != null)
			{
				if (cutBeamByBeamParam.WeldFrontWeldParam.WeldType != WeldTypeCode.WeldTypeNone)
				{
					frontWeldParam = cutBeamByBeamParam.WeldFrontWeldParam;
				}
			}

			IWeldDataParam backWeldParam = null;
			if (cutBeamByBeamParam.WeldBackWeldParam != null)
			{
				if (cutBeamByBeamParam.WeldBackWeldParam.WeldType != WeldTypeCode.WeldTypeNone)
				{
					backWeldParam = cutBeamByBeamParam.WeldBackWeldParam;
				}
			}

			IConnectedBeam cut = cutBeamByBeamParam.CuttingObject as IConnectedBeam;
			// The centerline after earlier cuts serves as the reference for the intersection,
			// parallel and direction tests below.
			StraightLine cuttedBeamCenterline = cuttedBeam.GetCenterlineAfter();
			Plane3D cuttingPlane = null;

			// If the cutting beam's surface does not meet this centerline, its plate surface
			// becomes the plane and cut is cleared. The beam route is then skipped, and the
			// plane-based steps at the end do the cut.
			if (cut != null && cut.GetPlateSurface() != null)
			{
				if (cut.GetSurface().Intersection(cuttedBeamCenterline) == null)
				{
					cuttingPlane = cut.GetPlateSurface() as Plane3D;
					cut = null;
				}
			}

			IPlate plate = cutBeamByBeamParam.CuttingObject as IPlate;

			IWorkPlane wp = null;

			ICollection<IPlate> closestPlates = null;
			// Closer selects the nearer face of the cutting object; the same flag later decides
			// whether welds are kept.
			bool closest = cutBeamByBeamParam.PlaneOnCuttingObject == DistanceComparison.Closer;

			if (cut == null)
			{
				// Convert a solid plate to a temporary beam
				IConnectedBeam beamCutting = plate != null ? plate.Assembly as IConnectedBeam : null;
				// A plate whose assembly is a solid beam is wrapped in a temporary ConnectedBeam.
				// It holds a copy of that plate under key 1 and the solid beam's axis and LCS, so
				// the beam route below can use it.
				if (beamCutting != null && beamCutting.BeamType == BeamType.Solid)
				{
					ConnectedBeam conBeam = new ConnectedBeam(null);
					Plate pln = new Plate(plate);
					conBeam.GetPlatesCache().Add(1, pln);
					conBeam.SetAxis(beamCutting.ReferenceLine);
					conBeam.SetCrossSectionType(BeamType.Solid);
					conBeam.SetLCS(beamCutting.LCS);
					conBeam.SetLabel(Messages.AutomaticGenerated);
					cut = conBeam;
				}
			}
			// cut beam by beam
			if (cut != null)
			{
				IEnumerable<ISolidBlock> cutSolidBlock = cut.Solids;
				IEnumerable<ISolidBlock> cutBeamSolidBlock = cuttedBeam.Solids;

				// If either beam carries solid blocks, the cut needs 3D booleans. Those support no
				// mitre angle, so any nonzero ParamAngle (tolerance 1e-9) is rejected.
				if (cutSolidBlock.Any() || cutBeamSolidBlock.Any())
				{
					// there is 3D solid geometry so 3D boolean actions are required
					if (!Precision.IsZero(cutBeamByBeamParam.ParamAngle, 1e-9))
					{
						throw new ArgumentException(Messages.MitreFunctionalityIsNotAvailableForSolidGeometry);
					}

					CutCommand.Execute(model, context, cutBeamByBeamParam, cuttedBeam, cut);
					return true;
				}
				if (cutBeamByBeamParam.Method == CutMethod.Mitre && !missingOverlap)
				{
					// Only angles below zero are refused here, with a 1e-10 tolerance; an angle of
					// exactly zero passes.
					if (Precision.IsLess(cutBeamByBeamParam.ParamAngle, 0, 1e-10))
					{
						throw new ArgumentException(Messages.CuttingAngleIsZero);
					}
					// The mitre plane goes through the origin of the transformation between the
					// two beams, with that frame's Z axis as its normal.
					Matrix44 matrix = cuttedBeam.GetTransformationMatrix(cut);
					Plane3D mitrePlane = new Plane3D(matrix.Origin.ToMediaPoint(), matrix.AxisZ.ToMediaVector());
					// The work plane is created through the model factory, but only its Plane is
					// read afterwards.
					IWorkPlane workPlane = model.Factory.CreateWorkPlane(context);
					workPlane.Plane = mitrePlane;
					workPlane.Method = WorkPlaneInputMethod.ByNormalVector;
					workPlane.Name = "";
					cuttingPlane = workPlane.Plane;
					// check whether the beams are connected so proper weld set can be applied
					bool connectedBeams = cut != null && cut.IsConnectedBeam() || (cuttedBeam != null && cuttedBeam.IsConnectedBeam());
					if (connectedBeams)
					{
						frontWeldParam = null;
						backWeldParam = null;
					}
					else
					{
						frontWeldParam = cutBeamByBeamParam.WeldFrontWeldParam;
						backWeldParam = cutBeamByBeamParam.WeldBackWeldParam;
					}

					// The sign makes the two beams turn in opposite senses. If the plane normal
					// points along the centerline (dot > 0), an angle of 5 becomes -5 for the cut
					// beam, and after the flip below it becomes +5 for the crossing beam.
					double direction = MediaVector3D.DotProduct(mitrePlane.GetNormal(), cuttedBeamCenterline.Direction) > 0 ? -1 : 1;
					CutCommand.ApplyCut(context, model, cuttingPlane, cuttedBeam, cutBeamByBeamParam.ParamAngle * direction, frontWeldParam, backWeldParam, CutOrientation.Parallel, null, 0);
					cuttedBeam.IsSelected = true;

					// cut the crossing beam as well
					direction *= -1;
					if (cut.IsMultiPartBeam())
					{
						// For a multi-part crossing beam, ParamInt 1 trims the Back part and any
						// other value trims the Front part.
						CutPart part2 = cutBeamByBeamParam.ParamInt == 1 ? CutPart.Back : CutPart.Front;
						CutCommand.CutBeamByBeam(context, model, cuttingPlane, cut, cutBeamByBeamParam.ParamAngle * direction, frontWeldParam, backWeldParam, CutOrientation.Parallel, part2);
					}
					else
					{
						CutCommand.ApplyCut(context, model, cuttingPlane, cut, cutBeamByBeamParam.ParamAngle * direction, frontWeldParam, backWeldParam, CutOrientation.Parallel, null, 0);
					}

					cut.IsSelected = true;

					if (cutBeamByBeamParam.WeldBackWeldParam != null)
					{
						// Add the weld between beams
						if (cutBeamByBeamParam.WeldBackWeldParam.WeldType != WeldTypeCode.WeldTypeNone && !connectedBeams)
						{
							CreateWeldOnIntersection(model, cutBeamByBeamParam.WeldBackWeldParam, context, cuttedBeam, cut, cuttingPlane, matrix, 0.0001);
						}
					}
					return true;
				}
				else if (isSelectedSurface && !missingOverlap)
				{
					CutCommand.CutSurfaces(model, context, cutBeamByBeamParam, cuttedBeam, cut);
					cuttedBeam.IsSelected = true;
					return true;
				}
				// FindClosestPlate returns both the plane and the plates that form it. With no
				// plane, nothing has been modified and false is returned.
				cut.FindClosestPlate(cuttedBeam, closest, true, out cuttingPlane, out closestPlates);
				if (cuttingPlane == null)
				{
					return false;
				}

				if (closest)
				{
					// If the closer face was requested but no plates came back, and the cutting
					// beam is not a connected beam, the plane is searched again among the plates
					// hit by a ray along the centerline.
					if (closestPlates == null || closestPlates.Count < 1)
					{
						if (!cut.IsConnectedBeam())
						{
							cuttingPlane = ConnectedBeamTools.GetClosestIntersectedPlate(cuttedBeamCenterline.Point, cuttedBeamCenterline.Direction, cut, cuttingPlane, out closestPlates, false);
						}
					}
				}
				// Welds are kept only when closest plates exist, the closer face was requested,
				// and neither beam is a connected beam.
				if (closestPlates == null || !closest || (cut.IsConnectedBeam() || cuttedBeam.IsConnectedBeam()))
				{
					frontWeldParam = null;
					backWeldParam = null;
				}
			}
			else if (plate != null)
			{
				if (isSelectedSurface)
				{
					// The last argument is true only when the plate does not belong to a member.
					CutCommand.CutBeamByPlateNormal(model, context, cutBeamByBeamParam, cuttedBeam, plate, 1e-06, !plate.IsPlateOfMember());
					cuttedBeam.IsSelected = true;
					return true;
				}
				else
				{
					// The surface plane is taken at the centerline point, passed by ref.
					cuttingPlane = plate.GetSurfacePlane(ref cuttedBeamCenterline.Point);
				}
			}
			else
			{
				wp = cutBeamByBeamParam.CuttingObject as IWorkPlane;
				if (wp != null)
				{
					cuttingPlane = wp.Plane;
					// Cutting by a bare work plane never creates welds.
					frontWeldParam = null;
					backWeldParam = null;
				}
			}

			// A zero dot product (within 1e-9) between the member direction and the plane normal
			// means the plane can never cross the member.
			if (Precision.IsZero(MediaVector3D.DotProduct(cuttedBeamCenterline.Direction, cuttingPlane.GetNormal()), 1e-09))
			{
				throw new ArgumentException(string.Format(Messages.CuttingPlaneIsParallelWithTheMember, cuttedBeam.Name));
			}

			if (missingOverlap)
			{
				// ParamAngle is used here as an offset distance. The offset plane's crossing with
				// the centerline becomes the new start point of the first reference segment, and
				// the plane is recorded as a cut. The beam is not marked selected on this route.
				ISegment3D firstSegment = cuttedBeam.ReferenceLine.GetSegmentAt(0);
				cuttingPlane = cuttingPlane.GetOffsetPlane(cutBeamByBeamParam.ParamAngle);
				cuttingPlane.Intersection(ref cuttedBeamCenterline).CopyTo(firstSegment.StartPoint);
				IList<ICut> overlapCuts = cuttedBeam.Cuts;
				Cut overlapCut = new Cut();
				overlapCut.CuttingPlane = cuttingPlane;
				overlapCuts.Add(overlapCut);
				return true;
			}
			else if (IsStandaloneRectangularBeam(cuttedBeam, model))
			{
				CutCommand.ApplyCut(context, model, cuttingPlane, cuttedBeam, cutBeamByBeamParam.ParamAngle, frontWeldParam, backWeldParam, cutBeamByBeamParam.Orientation, closestPlates, 0);
				return true;
			}

			// For a perpendicular cut, the plane is replaced by one square to the member axis,
			// placed at the plate corner nearest the centerline point.
			if (cutBeamByBeamParam.Orientation == CutOrientation.Perpendicular)
			{
				cuttingPlane = FindClosestSurfaceReverseRotation(cuttedBeam, cuttingPlane);
			}
			CutCommand.CutBeamByPlate(model, context, cuttedBeam, cuttingPlane, cutBeamByBeamParam.ParamAngle);

			// When the plane comes from a plate, a temporary beam that holds just that plate is
			// used as the cutting master, so welds can be formed against it. cuttingMaster and
			// beam refer to the same object.
			PlateSurface surface = cuttingPlane as PlateSurface;
			if (surface != null)
			{
				ClipperController clipperController = new ClipperController(5, 1e8, false);
				ConnectedBeam cuttingMaster = new ConnectedBeam(null);
				ConnectedBeam beam = cuttingMaster;
				Dictionary<int, IPlate> plates = new Dictionary<int, IPlate>();
				plates.Add(1, surface.Plate);
				beam.SetPlates(plates);
				CutCommand.CutBeamByBeamPart(model, context, cuttedBeam, cuttingMaster, frontWeldParam, backWeldParam, clipperController, null);
			}
			cuttedBeam.IsSelected = true;
			IList<ICut> cuts = cuttedBeam.Cuts;
			// The plane is recorded in the beam's cut list.
			Cut cut2 = new Cut();
			cut2.CuttingPlane = cuttingPlane;
			cuts.Add(cut2);
			return true;
		}

		/// <summary>
		/// Takes every outline vertex of every plate of the given beam and slides it along the
		/// centerline direction onto cuttingPlane. At each hit it builds a plane with the
		/// centerline as normal, and keeps the one nearest the centerline point. For example, with
		/// hits 40 and 55 from that point, the plane at 40 wins. Because IsLess has a tolerance, an
		/// equal later distance does not replace the first. With no vertices, the input plane is
		/// returned unchanged.
		/// </summary>
		private static Plane3D FindClosestSurfaceReverseRotation(IConnectedBeam cuttingMaster, Plane3D cuttingPlane)
		{
			StraightLine line = cuttingMaster.GetCenterlineAfter();
			MediaVector3D direction = line.Direction;
			direction.Normalize();
			Point3D point = line.Point;
			Plane3D intersection = null;
			double distminus = double.MaxValue;
			IEnumerable<IPlate> surfaces = cuttingMaster.Plates.Values;
			List<IPoint3D> points = surfaces.SelectMany(surface => surface.Region.Outline.Segments).SelectMany(segment => new[] { segment.StartPoint, segment.EndPoint }).ToList();

			for (int i = 0; i < points.Count; i++)
			{
				IPoint3D p = points[i];
				StraightLine line2 = new StraightLine { Point = p.ToMediaPoint(), Direction = direction };
				Point3D intersectionPoint = cuttingPlane.Intersection(ref line2);
				Plane3D plane = new Plane3D();
				plane.SetPoint(intersectionPoint);
				plane.SetNormal(direction);
				double distance = Math.Abs(plane.GetPointDistance(ref point));
				if (Precision.IsLess(distance, distminus, 1e-10))
				{
					distminus = distance;
					intersection = plane;
				}
			}
			if (intersection != null)
			{
				// A PlateSurface input stays a PlateSurface, with its plate link kept and the new
				// point and normal.
				if (cuttingPlane is PlateSurface surface)
				{
					return new PlateSurface(surface.Plate, intersection.GetPoint(), intersection.GetNormal());
				}
				return intersection;
			}

			return cuttingPlane;
		}

		public static void CutBeamByFakePlane(IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedMember, Plane3D cuttingPlane, double offset)
		{
			// The plane is first shifted by half the gap (0.005) along its normal. The sign is
			// chosen so the shift runs with the centerline. For example, normal (0,0,-1) and
			// centerline (0,0,1) give a dot of -1, so the shift is (0,0,0.005).
			double weldGap = 0.01;
			StraightLine centerline = modifiedMember.GetCenterlineAfter();

			Plane3D cutPlane = cuttingPlane.Clone();
			// Move plane in normal direction
			Vector3D vectorWithOffset = new Vector3D();
			vectorWithOffset.Set(cutPlane.GetNormal().ToVector3D());
			int direction = Precision.IsLess(vectorWithOffset * centerline.Direction.ToVector3D(), 0, 1e-10) ? -1 : 1;
			vectorWithOffset = vectorWithOffset * (weldGap * 0.5 * direction);
			IPoint3D cutPlaneModPoint = cutPlane.GetPoint().ToIPoint3D();
			cutPlaneModPoint.Translate(vectorWithOffset);
			cutPlane.SetPoint(cutPlaneModPoint.ToMediaPoint());
			cuttingPlane = cutPlane;

			// A point 0.1 along the member's local X axis is projected onto the plane along its
			// normal. The vector from the plane point to that projection gives the in-plane X
			// direction of the new frame. Y is normal × X, and Z is the normal.
			IPoint3D centerlinePoint = cuttingPlane.GetPoint().ToIPoint3D();
			vectorWithOffset.Set(modifiedMember.LCS.AxisX);
			vectorWithOffset = vectorWithOffset * 0.1;
			centerlinePoint.Translate(vectorWithOffset);
			StraightLine sl = new StraightLine { Point = centerlinePoint.ToMediaPoint(), Direction = cuttingPlane.GetNormal() };

			Vector3D toIntersection = cuttingPlane.Intersection(ref sl).ToIndoPoint3D().Subtract(cuttingPlane.GetPoint().ToIndoPoint3D());
			MediaVector3D dir = toIntersection.Normalize.ToMediaVector();
			MediaVector3D normal = cuttingPlane.GetNormal();
			MediaVector3D plnDir = MediaVector3D.CrossProduct(normal, dir);
			plnDir.Normalize();
			Matrix44 matrix = new Matrix44(cuttingPlane.GetPoint(), dir.ToVector3D(), plnDir.ToVector3D(), normal.ToVector3D());
			// create cutting plate

			IPoint3D point1 = new Point_3D(100, 100, 0);
			IPoint3D point2 = new Point_3D(100, -100, 0);
			IPoint3D point3 = new Point_3D(-100, -100, 0);
			IPoint3D point4 = new Point_3D(-100, 100, 0);

			point1 = matrix.Transform(point1);
			point2 = matrix.Transform(point2);
			point3 = matrix.Transform(point3);
			point4 = matrix.Transform(point4);

			ILineSegment3D line1 = new LineSegment3D(point1, point2);
			ILineSegment3D line2 = new LineSegment3D(point2, point3);
			ILineSegment3D line3 = new LineSegment3D(point3, point4);
			ILineSegment3D line4 = new LineSegment3D(point4, point1);

			PolyLine3D polyline = new PolyLine3D(new ISegment3D[] { line1, line2, line3, line4 });
			Region3D region = new Region3D();
			region.Outline = polyline;
			Region3D surface = region;
			CoordSystemByVector coordSystemByVector = new CoordSystemByVector();
			coordSystemByVector.SetXVectorDir(matrix.AxisX);
			coordSystemByVector.SetYVectorDir(matrix.AxisY);
			coordSystemByVector.SetZVectorDir(matrix.AxisZ);
			surface.SetCoordinateSystem(coordSystemByVector);
			Region3D region3D = region;
			Plate mitrePlate = new Plate();
			mitrePlate.SetNormal(matrix);
			// The plate is as thick as the weld gap and takes the material of the member's first
			// plate, or none if it has no plates.
			mitrePlate.SetThickness(weldGap);
			mitrePlate.SetConnectionPartType(ConnectionPartType.CutPlate);
			Plate plate = mitrePlate;
			IDictionary<int, IPlate> collection = modifiedMember.Plates;
			mitrePlate.SetMaterial(collection != null ? collection.Values.FirstOrDefault()?.GetMaterial() : null);
			plate.SetContainingRegion(region3D);
			// ParamAngle carries the offset and the method is Surface. Neither master nor member
			// is set, since the member and plate go directly to CutBeamByPlateNormal.
			CutBeamByBeamParam cbp = new CutBeamByBeamParam();
			cbp.ParamAngle = offset;
			cbp.ParamBoolean = false;
			cbp.CuttingMaster = null;
			cbp.ModifiedMember = null;
			cbp.ParameterCutMethod = CutMethod.Surface;
			CutBeamByBeamParam parameters = cbp;
			CutCommand.CutBeamByPlateNormal(model, context, parameters, modifiedMember, plate, 1e-06, false);
		}

		/// <summary>
		/// Checks whether the member is not used by any other cut operation and consists only of four-sided plates without openings
		/// </summary>
		private static bool IsStandaloneRectangularBeam(IConnectedBeam beam, IConnectionModel model)
		{
			IEnumerable<IPlate> beamPlates = beam.Plates.Values;
			bool cuttingMasterResult = false;
			bool modifiedMemberResult = false;
			bool surfaceResult = false;
			// Parameters of four cut kinds are gathered from the model, and each kind is checked
			// for a reference to this beam or to one of its plates.
			IEnumerable<ICutBeamByBeamParam> cutBeamByBeamParams = model.Parameters.Values.Where(c => c is ICutBeamByBeamParam).Select(c => c as ICutBeamByBeamParam);
			IEnumerable<ICutBeamParam> cutBeamParams = model.Parameters.Values.Where(c => c is ICutBeamParam).Select(c => c as ICutBeamParam);
			IEnumerable<ICutPlateParam> cutPlateParams = model.Parameters.Values.Where(c => c is ICutPlateParam).Select(c => c as ICutPlateParam);
			IEnumerable<ICutPlateParam2> cutPlate2 = model.Parameters.Values.Where(c => c is ICutPlateParam2).Select(c => c as ICutPlateParam2);
			if (cutBeamByBeamParams.Any())
			{
				// This tests ModifiedObject, so the flag is set when another cut modifies this
				// beam.
				IEnumerable<IConnectedBeam> cuttingMasters = cutBeamByBeamParams.Select(c => c.ModifiedObject).Where(c => c != null);
				cuttingMasterResult |= cuttingMasters.Contains(beam);
			}
			if (cutBeamParams.Any())
			{
				IEnumerable<IConnectedBeam> cuttingMasters2 = cutBeamParams.Select(c => c.ModifiedObject).Where(c => c != null);
				cuttingMasterResult |= cuttingMasters2.Contains(beam);
			}
			if (cutPlateParams.Any())
			{
				IEnumerable<IConnectedBeam> cuttingMasters3 = cutPlateParams.Select(c => c.ModifiedMember).Where(c => c != null);
				IEnumerable<IPlate> modifiedMembers = cutPlateParams.Select(c => c.ModifiedMember).Where(c => c != null);
				if (cuttingMasters3.Any())
				{
					modifiedMemberResult |= cuttingMasters3.Contains(beam);
				}
				if (modifiedMembers.Any())
				{
					surfaceResult |= modifiedMembers.Any(p => beamPlates.Contains(p));
				}
			}
			if (cutPlate2.Any())
			{
				IEnumerable<IConnectionPart> part = cutPlate2.Select(c => c.ModifiedObject).Where(c => c != null);
				if (part.Any())
				{
					modifiedMemberResult |= part.Contains(beam);
					surfaceResult |= part.Any(p => beamPlates.Contains<IConnectionPart>(p));
				}
			}
			// All on an empty plate set is true and Any is false, so a beam without plates counts
			// as rectangular when nothing references it. A single six-sided plate makes this
			// false.
			bool allFourSided = beamPlates.All(p => p.Region.Outline.Segments.Count() == 4);
			bool hasOpenings = beamPlates.Any(p => p.Region.Openings.Any());
			// The non-short-circuit & gives the same result as && here.
			return (!cuttingMasterResult && !modifiedMemberResult && !surfaceResult) & allFourSided && !hasOpenings;
		}

		/// <summary>
		/// Both beams' plate traces are projected into the 2D frame of the mitre plane. Each trace
		/// of the first beam is paired with the first overlapping trace of the second, within the
		/// tolerance, and a centred butt weld is created between the two plates, using the given
		/// size and material.
		/// </summary>
		private static void CreateWeldOnIntersection(IConnectionModel model, IWeldDataParam weldParam, IScriptExecutionContext context, IConnectedBeam firstBeam, IConnectedBeam secondBeam, Plane3D cuttingPlane, Matrix44 matrix, double tolerance)
		{
			List<Tuple<IPlate, ISegment3D, Point, Point>> firstProjection = ProjectStellMemberBeamToPlane(cuttingPlane, matrix, firstBeam);
			List<Tuple<IPlate, ISegment3D, Point, Point>> secondProjection = ProjectStellMemberBeamToPlane(cuttingPlane, matrix, secondBeam);
			WeldDataParam weldData = new WeldDataParam();
			weldData.Size = weldParam.Size;
			weldData.WeldMaterialName = weldParam.WeldMaterialName;
			weldData.WeldType = WeldTypeCode.WeldTypeButt;
			foreach (Tuple<IPlate, ISegment3D, Point, Point> first in firstProjection)
			{
				Point firstStart = first.Item3;
				Point firstEnd = first.Item4;
				IPlate firstPlate = first.Item1;
				ISegment3D firstSegment = first.Item2;
				for (int i = 0; i < secondProjection.Count; i++)
				{
					Tuple<IPlate, ISegment3D, Point, Point> second = secondProjection[i];
					Point secondStart = second.Item3;
					Point secondEnd = second.Item4;
					IPlate secondPlate = second.Item1;
					ISegment3D secondSegment = second.Item2;
					if (GeometryHelper.IsOverlapping(firstStart, firstEnd, secondStart, secondEnd, tolerance))
					{
						// The matched trace is removed and the inner loop ends, so each trace of
						// the second beam is welded at most once.
						secondProjection.RemoveAt(i);
						IWeld weld = model.Factory.CreateWeld(context, firstPlate, secondPlate, weldData);
						weld.Placement = WeldLinePlacemet.Center;
						WeldGeometry geometry = new WeldGeometry();
						PolyLine3D firstLine = new PolyLine3D(new ISegment3D[] { ((ILineSegment3D)firstSegment).CloneSegment() });
						PolyLine3D secondLine = null;
						// If the start points coincide, the second line keeps its direction;
						// otherwise it is reversed, so both lines run the same way.
						if (GeometryHelper.IsEqual(firstStart, secondStart, tolerance))
						{
							secondLine = new PolyLine3D(new ISegment3D[] { new LineSegment3D(secondSegment.StartPoint, secondSegment.EndPoint) });
						}
						else
						{
							secondLine = new PolyLine3D(new ISegment3D[] { new LineSegment3D(secondSegment.EndPoint, secondSegment.StartPoint) });
						}
						geometry.FirstLine = firstLine;
						geometry.SecondLine = secondLine;
						weld.Geometry = geometry;
						break;
					}
				}
			}
		}

		/// <summary>
		/// For each plate, this finds the outline segment lying at the cutting plane and intersects
		/// the plane with that segment's previous and next segments. Those two points are moved
		/// into the mitre frame and kept as X, Y only. Each tuple holds the plate, the segment on
		/// the plane, and the two 2D ends of the plate's trace.
		/// </summary>
		public static List<Tuple<IPlate, ISegment3D, Point, Point>> ProjectStellMemberBeamToPlane(Plane3D cuttingPlane, Matrix44 mitrePlaneMatrix, IConnectedBeam beam)
		{
			List<Tuple<IPlate, ISegment3D, Point, Point>> list = new List<Tuple<IPlate, ISegment3D, Point, Point>>(beam.Plates.Count);
			foreach (IPlate v in beam.Plates.Values)
			{
				IPolyLine3D polyPlane = v.Region.Outline;
				int intersectionSegmentIndex = polyPlane.Segments.GetSegmentIndexAt(cuttingPlane);
				ISegment3D onPlaneSegment = polyPlane.GetSegmentAt(intersectionSegmentIndex);
				int neighbourSegmentIndex = polyPlane.GetPreviousSegmentIndex(intersectionSegmentIndex);
				int nextSegmentIndex = polyPlane.GetNextSegmentIndex(intersectionSegmentIndex);
				ILineSegment3D neighbourSegment = polyPlane.GetSegmentAt(neighbourSegmentIndex) as ILineSegment3D;
				ILineSegment3D nextSegment = polyPlane.GetSegmentAt(nextSegmentIndex) as ILineSegment3D;
				ILineSegment3D lineSegment3D = neighbourSegment;
				Point3D point3D2 = cuttingPlane.Intersection(lineSegment3D);
				Point3D point3D3 = mitrePlaneMatrix.TransformToLCS(point3D2);
				lineSegment3D = nextSegment;
				Point3D point3D4 = cuttingPlane.Intersection(lineSegment3D);
				Point3D point3D5 = mitrePlaneMatrix.TransformToLCS(point3D4);
				list.Add(new Tuple<IPlate, ISegment3D, Point, Point>(v, onPlaneSegment, new Point(point3D3.X, point3D3.Y), new Point(point3D5.X, point3D5.Y)));
			}
			return list;
		}

		#endregion
	}
}
