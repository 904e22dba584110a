/*
 * Cuts a connection plate by a second beam, another plate or a work plane, and replaces the
 * plate's region with the piece kept on the chosen side. ExecuteCommand checks the parameter
 * object, then picks a path from the type of the auxiliary object and the cutting method; each
 * path that cuts ends with CutCommand.FinishCuting_Selection. The beam path builds a temporary
 * thin-walled shell around the cutting beam and splits the plate against it (SelectPlatePart,
 * SplitPlate, GetCuttingPolygon). It then hands the plate to CutCommand.RegionCutPlate. The plane
 * path (CutByPlane) intersects the plate with the plane and subtracts a strip or gap along the
 * longest intersection chord in the plate's 2D local frame. It then keeps one region, chosen by
 * its side of the plane and its area.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Command identified by a fixed COM GUID; it keeps no instance state, so all work happens in
	/// static helpers called from ExecuteCommand.
	/// </summary>
	[Guid("AF234DBE-1FF0-492E-9B21-383C385A0567")]
	public class CutPlateCommand2 : ConnectionCommandBase
	{
		/// <summary>
		/// Shared tolerance for merging intersection lines, simplifying clipped outlines, the
		/// side-of-plane test and the simple surface cut.
		/// </summary>
		private const double _maxDeviation = 1E-06;

		public CutPlateCommand2()
		{
		}

		/// <summary>
		/// Always returns null; the effect is the change to the selected plate's region and
		/// whatever the CutCommand helpers add. The first three checks throw before any
		/// FinishOperationOverSelection call is made.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, SyneLin.Connections.Model.IConnectionModel model)
		{
			// A parameter of any other type is reported as ArgumentNullException, not as a type
			// error.
			ICutPlateParam2 cutPlateParam = param as ICutPlateParam2;
			if (cutPlateParam == null)
			{
				throw new ArgumentNullException(ResourcesString.GetFromConnectionsResStr(33064));
			}
			// The three casts of AuxiliaryObject decide the cut source; the branches below test
			// the beam first, then the plate, then the work plane.
			SyneLin.Connections.Model.IPlate plate = cutPlateParam.Object as SyneLin.Connections.Model.IPlate;
			// Null for a plate without a beam parent; it is still passed to FinishCuting_Selection
			// below.
			SyneLin.Connections.Model.IConnectedBeam connectedBeam = plate?.Parent as SyneLin.Connections.Model.IConnectedBeam;
			SyneLin.Connections.Model.IPlate planeSurface = cutPlateParam.AuxiliaryObject as SyneLin.Connections.Model.IPlate;
			SyneLin.Connections.Model.IConnectedBeam secondConnectedBeam = cutPlateParam.AuxiliaryObject as SyneLin.Connections.Model.IConnectedBeam;
			SyneLin.Connections.Model.IWorkPlane planeDefinition = cutPlateParam.AuxiliaryObject as SyneLin.Connections.Model.IWorkPlane;
			if (plate == null)
			{
				throw new ArgumentException(ResourcesString.GetFromConnectionsResStr(126734));
			}
			if (planeSurface == null && secondConnectedBeam == null && planeDefinition == null)
			{
				throw new ArgumentException(ResourcesString.GetFromConnectionsResStr(126757));
			}
			// Selection operations are closed on every beam involved (the plate's owner, the
			// cutting beam and the cutting plate's owner) before any geometry changes.
			if (connectedBeam != null)
			{
				ConnectedBeamTools.FinishOperationOverSelection(connectedBeam);
			}
			if (secondConnectedBeam != null)
			{
				ConnectedBeamTools.FinishOperationOverSelection(secondConnectedBeam);
			}
			SyneLin.Connections.Model.IConnectedBeam planeSurfaceBeam = planeSurface?.Parent as SyneLin.Connections.Model.IConnectedBeam;
			if (planeSurfaceBeam != null)
			{
				ConnectedBeamTools.FinishOperationOverSelection(planeSurfaceBeam);
			}
			// Rejects cutting a plate by itself, detected as both having the same selection ID.
			// When the cutting object is not a plate, num is null and the check only throws if the
			// plate's own ID is also null.
			int? iDfromSelection = plate?.GetIDfromSelection();
			int? num = planeSurface?.GetIDfromSelection();
			if (iDfromSelection == num)
			{
				throw new ArgumentException(ResourcesString.GetFromConnectionsResStr(126506));
			}
			Plane3D plane3D;
			if (secondConnectedBeam != null)
			{
				// Cutting methods other than these two leave the plate unchanged and skip
				// FinishCuting_Selection.
				switch (cutPlateParam.CuttingMethod)
				{
					case SyneLin.Connections.Data.CutMethod.SolidIntersection:
						// The margin is passed as fullWidth, which thickens and grows every
						// cutting band built in GetCuttingPolygon.
						CutByBeam(context, model, cutPlateParam, plate, secondConnectedBeam, cutPlateParam.CutPlateMargin);
						CutCommand.FinishCuting_Selection(model, connectedBeam);
						break;
					case SyneLin.Connections.Data.CutMethod.Surface:
						SyneLin.Connections.Model.IPlate[] plates = new SyneLin.Connections.Model.IPlate[1] { plate };
						// The same weld parameter fills both weld arguments, and 2E-06 is the
						// tolerance for this call.
						CutCommand.CutConnectedPlates(model, context, connectedBeam, plates, secondConnectedBeam, cutPlateParam.CutPlateMargin, cutPlateParam.Weld, cutPlateParam.Weld, cutPlateParam.CuttingMethod, 2E-06, cutPlateParam.CutPlateSide);
						CutCommand.FinishCuting_Selection(model, connectedBeam);
						break;
				}
			}
			else if (planeSurface != null)
			{
				// The cutting plate's plane is wrapped as a PlateSurface, so that CutByPlane can
				// get the plate back through GetPlate and cut a gap as wide as that plate.
				plane3D = planeSurface.Plane;
				SyneLin.Connections.Model.PlateSurface plateSurface = new SyneLin.Connections.Model.PlateSurface(planeSurface, plane3D.PointOnPlane, plane3D.NormalVector);
				switch (cutPlateParam.CuttingMethod)
				{
					case SyneLin.Connections.Data.CutMethod.SolidIntersection:
						// True intersects the plate outline with the plane itself; false (the
						// Surface case) uses GetPlatesIntersection, which adds the faces of the
						// cutting plate when the plates are skewed.
						CutByPlane(model, context, cutPlateParam, plate, plateSurface, true);
						CutCommand.FinishCuting_Selection(model, connectedBeam);
						break;
					case SyneLin.Connections.Data.CutMethod.Surface:
						CutByPlane(model, context, cutPlateParam, plate, plateSurface, false);
						CutCommand.FinishCuting_Selection(model, connectedBeam);
						break;
				}
			}
			else
			{
				// A bare work plane has no cutting plate, so CutByPlane takes the one-sided strip
				// branch and skips its final RegionCutPlate.
				plane3D = planeDefinition.Plane;
				CutByPlane(model, context, cutPlateParam, plate, plane3D, true);
				CutCommand.FinishCuting_Selection(model, connectedBeam);
			}
			return null;
		}

		/// <summary>
		/// Builds an auxiliary box-like plate around the cutting beam and uses it to choose which
		/// piece of the plate to keep. Then CutCommand.RegionCutPlate cuts the plate against the
		/// real beam with the given welds.
		/// </summary>
		private static void CutByBeam(IScriptExecutionContext context, SyneLin.Connections.Model.IConnectionModel model, ICutPlateParam2 cutPlateParam, SyneLin.Connections.Model.IPlate plate, SyneLin.Connections.Model.IConnectedBeam beam, double fullWidth)
		{
			SyneLin.Connections.Model.ICircumscribedBox circumscribedBox = beam.CircumscribedBox;
			// The centre of the beam's circumscribed box is found in local axes, with the X extent
			// fixed at ±10 instead of taken from the box, so its local X is 0. For example, Y
			// 0..0.2 and Z -0.1..0.3 give the centre (0, 0.1, 0.1).
			int num = 10;
			CI.Geometry3D.Point3D point3D = new CI.Geometry3D.Point3D(-num, circumscribedBox.Min.Y, circumscribedBox.Min.Z);
			CI.Geometry3D.Vector3D vector3D = new CI.Geometry3D.Point3D(num, circumscribedBox.Max.Y, circumscribedBox.Max.Z) - point3D;
			vector3D = vector3D * 0.5;
			IPoint3D center = point3D + vector3D;
			center = beam.LCS.TransformToGCS(center);
			// Frame with the beam's axes moved to the box centre; the auxiliary plate, its region
			// and the temporary beam all share it.
			Matrix44 matrix = new Matrix44(beam.LCS);
			matrix.Origin = center;
			// Rectangle 20 long along the beam axis and as wide as the box, centred on the local
			// origin in the local XY plane; for example, Width 0.2 gives corners (±10, ±0.1, 0).
			double y = circumscribedBox.Width;
			IPoint3D point3D3 = new CI.Geometry3D.Point3D(-num, -y / 2.0, 0.0);
			IPoint3D point3D4 = new CI.Geometry3D.Point3D(num, -y / 2.0, 0.0);
			IPoint3D point3D5 = new CI.Geometry3D.Point3D(num, y / 2.0, 0.0);
			IPoint3D point3D6 = new CI.Geometry3D.Point3D(-num, y / 2.0, 0.0);
			point3D3 = matrix.TransformToGCS(point3D3);
			point3D4 = matrix.TransformToGCS(point3D4);
			point3D5 = matrix.TransformToGCS(point3D5);
			point3D6 = matrix.TransformToGCS(point3D6);
			LineSegment3D sgment = new LineSegment3D(point3D3, point3D4);
			LineSegment3D sgment2 = new LineSegment3D(point3D4, point3D5);
			LineSegment3D sgment3 = new LineSegment3D(point3D5, point3D6);
			LineSegment3D sgment4 = new LineSegment3D(point3D6, point3D3);
			PolyLine3D curve = new PolyLine3D(new ISegment3D[] { sgment, sgment2, sgment3, sgment4 });
			Region3D region = new Region3D();
			region.Outline = curve;
			CoordSystemByVector coordSystemByVector = new CoordSystemByVector();
			coordSystemByVector.AxisX = matrix.AxisX;
			coordSystemByVector.AxisY = matrix.AxisY;
			coordSystemByVector.AxisZ = matrix.AxisZ;
			region.CoordinateSystem = coordSystemByVector;
			SyneLin.Connections.Model.Plate dividingPlate = new SyneLin.Connections.Model.Plate();
			dividingPlate.LCS = matrix;
			// Thickness equals the box height, so with its mid-plane at the box centre the plate
			// fills the box's height.
			dividingPlate.Thickness = circumscribedBox.Height;
			dividingPlate.PartType = SyneLin.Connections.Model.ConnectionPartType.Auxiliary;
			IDictionary<int, SyneLin.Connections.Model.IPlate> beamPlates = beam.Plates;
			// Takes the material of the beam's first plate, or null if the beam has no plates.
			dividingPlate.Material = beamPlates?.Values.FirstOrDefault()?.Material;
			dividingPlate.Region = region;
			// Temporary beam without a parent that only carries the auxiliary plate for
			// SelectPlatePart; nothing here adds it to the model.
			SyneLin.Connections.Model.ConnectedBeam dividingBeam = new SyneLin.Connections.Model.ConnectedBeam(null);
			dividingBeam.CrossSection = beam.CrossSection;
			dividingBeam.LCS = matrix;
			dividingBeam.ReferenceElement = beam.ReferenceElement;
			dividingBeam.Name = ResourcesString.GetFromConnectionsResStr(34674);
			dividingBeam.CircumscribedBox = beam.CircumscribedBox;
			Dictionary<int, SyneLin.Connections.Model.IPlate> dictionary = new Dictionary<int, SyneLin.Connections.Model.IPlate>();
			dictionary.Add(1, dividingPlate);
			dividingBeam.Plates = dictionary;
			SelectPlatePart(cutPlateParam, plate, dividingBeam, fullWidth);
			ClipperController clipController = new ClipperController(5.0, 1E+08, false);
			// The plate is wrapped in a temporary one-plate beam for RegionCutPlate, which is
			// given no plate mapping (null) on this path.
			SyneLin.Connections.Model.ConnectedBeam plateBeam = new SyneLin.Connections.Model.ConnectedBeam(null);
			plateBeam.LCS = plate.LCS;
			Dictionary<int, SyneLin.Connections.Model.IPlate> dictionary2 = new Dictionary<int, SyneLin.Connections.Model.IPlate>();
			dictionary2.Add(1, plate);
			plateBeam.Plates = dictionary2;
			// Cuts against the original beam, not the auxiliary box; by this point SelectPlatePart
			// has already replaced the plate's region.
			CutCommand.RegionCutPlate(model, context, plateBeam, beam, cutPlateParam.Weld, cutPlateParam.Weld, clipController, null);
		}

		/// <summary>
		/// Splits the plate by a thin-walled shell around the auxiliary plate and discards pieces
		/// found inside the shell's bounding box. Among the remaining pieces it keeps the largest
		/// (UpperSide) or the smallest (any other side) as the plate's region. If no piece remains,
		/// the region is left as it was.
		/// </summary>
		private static void SelectPlatePart(ICutPlateParam2 cutPlateParam, SyneLin.Connections.Model.IPlate plate, SyneLin.Connections.Model.IConnectedBeam dividingBeam, double fullWidth)
		{
			SyneLin.Connections.Model.IPlate dividingPlate = dividingBeam.Plates.Values.First();
			// Walls are 0.001 thick. The outline is offset inward by half that (0.0005) with
			// mitred corners, so a wall centred on the shrunk edge reaches the original edge. Only
			// the first offset result is used.
			double thickness = 0.001;
			double offset = -thickness * 0.5;
			IPolyLine2D outline2D = GeomOperation.ConvertTo2D(dividingPlate.Region.Outline, dividingPlate.LCS);
			IRegion3D shrunkRegion = GeomOperation.ConvertTo3D(CutExtensions.TrimRegionAlongLines(new Region2D(new ClipperController(5.0, 1E+08, false).ExecutePolyOffset(outline2D, offset, JoinType.jtMiter, EndType.etClosedPolygon, 0.0, false, 5.0).FirstOrDefault()), 1E-05));
			GeomOperation.TransformToGCS(dividingPlate.LCS, shrunkRegion);
			SyneLin.Connections.Model.Plate middlePlate = dividingPlate.CloneCast<SyneLin.Connections.Model.Plate>();
			middlePlate.Region = shrunkRegion;
			// Shifts of plus and minus half the auxiliary plate thickness along its normal give
			// its top and bottom faces; for example, thickness 0.4 gives ±0.2.
			System.Windows.Media.Media3D.Vector3D upperShift = dividingPlate.Plane.NormalVector;
			System.Windows.Media.Media3D.Vector3D lowerShift = dividingPlate.Plane.NormalVector;
			double halfThickness = dividingPlate.Thickness * 0.5;
			upperShift.Normalize();
			lowerShift.Normalize();
			upperShift = upperShift * halfThickness;
			lowerShift = lowerShift * -halfThickness;
			Dictionary<int, SyneLin.Connections.Model.IPlate> partPlates = new Dictionary<int, SyneLin.Connections.Model.IPlate>();
			int index = 1;
			Dictionary<int, string> partNames = new Dictionary<int, string>();
			partNames.Add(1, ResourcesString.GetFromConnectionsResStr(34751));
			partNames.Add(2, ResourcesString.GetFromConnectionsResStr(34764));
			partNames.Add(3, ResourcesString.GetFromConnectionsResStr(34773));
			partNames.Add(4, ResourcesString.GetFromConnectionsResStr(34780));
			// Each edge of the shrunk outline becomes a wall: a rectangle running from the edge on
			// the top face down to the edge on the bottom face, ordered upper start, upper end,
			// lower end, lower start.
			foreach (ISegment3D segment in middlePlate.Region.Outline.Segments)
			{
				IPoint3D begin = segment.StartPoint;
				IPoint3D end = segment.EndPoint;
				IPoint3D upperBegin = new CI.Geometry3D.Point3D(begin.X, begin.Y, begin.Z);
				IPoint3D upperEnd = new CI.Geometry3D.Point3D(end.X, end.Y, end.Z);
				IPoint3D lowerBegin = new CI.Geometry3D.Point3D(begin.X, begin.Y, begin.Z);
				IPoint3D lowerEnd = new CI.Geometry3D.Point3D(end.X, end.Y, end.Z);
				GeomOperation.Translate(upperBegin, ref upperShift);
				GeomOperation.Translate(upperEnd, ref upperShift);
				GeomOperation.Translate(lowerBegin, ref lowerShift);
				GeomOperation.Translate(lowerEnd, ref lowerShift);
				LineSegment3D sgment = new LineSegment3D();
				sgment.StartPoint = upperBegin;
				sgment.EndPoint = upperEnd;
				LineSegment3D sgment2 = new LineSegment3D();
				sgment2.StartPoint = upperEnd;
				sgment2.EndPoint = lowerEnd;
				LineSegment3D sgment3 = new LineSegment3D();
				sgment3.StartPoint = lowerEnd;
				sgment3.EndPoint = lowerBegin;
				LineSegment3D sgment4 = new LineSegment3D();
				sgment4.StartPoint = lowerBegin;
				sgment4.EndPoint = upperBegin;
				List<ISegment3D> segments = new List<ISegment3D>();
				segments.Add(sgment);
				segments.Add(sgment2);
				segments.Add(sgment3);
				segments.Add(sgment4);
				PolyLine3D outline = new PolyLine3D(segments);
				SyneLin.Connections.Model.Plate sidePlate = middlePlate.CloneCast<SyneLin.Connections.Model.Plate>();
				sidePlate.Thickness = thickness;
				// Wall frame: X runs along the top edge, Y runs down the wall towards the lower
				// face, and Z is their cross product; the origin is the upper start point.
				System.Windows.Media.Media3D.Vector3D axisX = GeomOperation.GetDirection(sgment);
				axisX.Normalize();
				System.Windows.Media.Media3D.Vector3D axisY = GeomOperation.GetDirection(sgment2);
				axisY.Normalize();
				System.Windows.Media.Media3D.Vector3D axisZ = System.Windows.Media.Media3D.Vector3D.CrossProduct(axisX, axisY);
				axisZ.Normalize();
				Matrix44 lcs = new Matrix44();
				lcs.Origin = upperBegin;
				lcs.AxisX = new CI.Geometry3D.Vector3D(axisX.X, axisX.Y, axisX.Z);
				lcs.AxisY = new CI.Geometry3D.Vector3D(axisY.X, axisY.Y, axisY.Z);
				lcs.AxisZ = new CI.Geometry3D.Vector3D(axisZ.X, axisZ.Y, axisZ.Z);
				CoordSystemByVector coordSystem = new CoordSystemByVector();
				coordSystem.AxisX = new CI.Geometry3D.Vector3D(axisX.X, axisX.Y, axisX.Z);
				coordSystem.AxisY = new CI.Geometry3D.Vector3D(axisY.X, axisY.Y, axisY.Z);
				coordSystem.AxisZ = new CI.Geometry3D.Vector3D(axisZ.X, axisZ.Y, axisZ.Z);
				Region3D sideRegion = new Region3D();
				sideRegion.Outline = outline;
				sideRegion.CoordinateSystem = coordSystem;
				sidePlate.Region = sideRegion;
				sidePlate.LCS = lcs;
				// Only keys 1 to 4 have names, so a fifth or later wall stays unnamed; the
				// rectangle built by CutByBeam has exactly four edges.
				if (partNames.TryGetValue(index, out string name))
				{
					sidePlate.Name = name;
				}
				partPlates.Add(index, sidePlate);
				index++;
			}
			// The top and bottom skins reuse the full, unshrunk auxiliary outline. Each is shifted
			// by half the thickness less half a skin, so a 0.001 skin centred there reaches the
			// box face. For example, thickness 0.4 gives shifts of ±0.1995.
			IPolyLine3D dividingOutline = dividingPlate.Region.Outline;
			PolyLine3D upperOutline = new PolyLine3D(dividingOutline);
			upperShift = dividingPlate.Plane.NormalVector;
			lowerShift = dividingPlate.Plane.NormalVector;
			upperShift.Normalize();
			lowerShift.Normalize();
			upperShift = upperShift * (halfThickness - thickness * 0.5);
			lowerShift = lowerShift * (-halfThickness + thickness * 0.5);
			GeomOperation.Translate(upperOutline, upperShift);
			CoordSystemByVector upperCoordSystem = new CoordSystemByVector();
			upperCoordSystem.AxisX = middlePlate.CoordSystem.AxisX;
			upperCoordSystem.AxisY = middlePlate.CoordSystem.AxisY;
			upperCoordSystem.AxisZ = middlePlate.CoordSystem.AxisZ;
			Region3D upperRegion = new Region3D();
			upperRegion.Outline = upperOutline;
			upperRegion.CoordinateSystem = upperCoordSystem;
			SyneLin.Connections.Model.Plate upperPlate = middlePlate.CloneCast<SyneLin.Connections.Model.Plate>();
			upperPlate.Region = upperRegion;
			upperPlate.Thickness = thickness;
			upperPlate.CoordSystem.Origin = upperOutline[0].StartPoint;
			upperPlate.Name = ResourcesString.GetFromConnectionsResStr(34791);
			// The skins take the next two keys after the walls, which are 5 and 6 for a four-edge
			// outline.
			partPlates.Add(index, upperPlate);
			PolyLine3D lowerOutline = new PolyLine3D(dividingOutline);
			GeomOperation.Translate(lowerOutline, lowerShift);
			CoordSystemByVector lowerCoordSystem = new CoordSystemByVector();
			lowerCoordSystem.AxisX = middlePlate.CoordSystem.AxisX;
			lowerCoordSystem.AxisY = middlePlate.CoordSystem.AxisY;
			lowerCoordSystem.AxisZ = middlePlate.CoordSystem.AxisZ;
			Region3D lowerRegion = new Region3D();
			lowerRegion.Outline = lowerOutline;
			lowerRegion.CoordinateSystem = lowerCoordSystem;
			SyneLin.Connections.Model.Plate lowerPlate = middlePlate.CloneCast<SyneLin.Connections.Model.Plate>();
			lowerPlate.Region = lowerRegion;
			lowerPlate.Thickness = thickness;
			lowerPlate.CoordSystem.Origin = lowerOutline[0].StartPoint;
			lowerPlate.Name = ResourcesString.GetFromConnectionsResStr(34812);
			partPlates.Add(index + 1, lowerPlate);
			// Temporary beam holding the walls and skins; SplitPlate cuts the plate by the band of
			// every plate in it.
			SyneLin.Connections.Model.ConnectedBeam partsBeam = new SyneLin.Connections.Model.ConnectedBeam(null);
			partsBeam.CrossSection = dividingBeam.CrossSection;
			partsBeam.LCS = dividingBeam.LCS;
			partsBeam.ReferenceElement = dividingBeam.ReferenceElement;
			partsBeam.Name = ResourcesString.GetFromConnectionsResStr(34833);
			partsBeam.Plates = partPlates;
			partsBeam.CircumscribedBox = dividingBeam.CircumscribedBox;
			ClipperController clipController = new ClipperController(5.0, 1E+08, false);
			clipController.StrictlySimple = false;
			IList<SyneLin.Connections.Model.IPlate> parts = new List<SyneLin.Connections.Model.IPlate>();
			// Receives every piece of the plate after splitting, including pieces produced at
			// deeper recursion levels.
			SplitPlate(partsBeam, fullWidth, clipController, plate, ref parts);
			Dictionary<SyneLin.Connections.Model.IPlate, double> partAreas = new Dictionary<SyneLin.Connections.Model.IPlate, double>();
			foreach (SyneLin.Connections.Model.IPlate part in parts)
			{
				// All areas are measured in the plate's own 2D frame, so the pieces can be
				// compared with each other.
				double area = GeomOperation.ConvertToPolygon2D(part.Region.Outline, plate.LCS, 10).Area;
				partAreas.Add(part, area);
			}
			// The box starts at the shell beam's local origin (the auxiliary plate's centre) and
			// grows to contain every wall and skin vertex in that frame.
			BoundingBox3D bounds = new BoundingBox3D();
			bounds.Inflate(new CI.Geometry3D.Point3D());
			foreach (SyneLin.Connections.Model.IPlate beamPlate in partsBeam.Plates.Values)
			{
				foreach (ISegment3D segment in beamPlate.Region.Outline.Segments)
				{
					IPoint3D start = partsBeam.LCS.TransformToLCS(segment.StartPoint);
					IPoint3D end = partsBeam.LCS.TransformToLCS(segment.EndPoint);
					bounds.Inflate(start);
					bounds.Inflate(end);
				}
			}
			List<SyneLin.Connections.Model.IPlate> insideParts = new List<SyneLin.Connections.Model.IPlate>();
			foreach (SyneLin.Connections.Model.IPlate part in parts)
			{
				// A piece is set aside when each of its distinct vertices, taken in the shell
				// frame, gets location code 1 from the box; all other pieces are candidates.
				if (part.Region.Outline.Segments.SelectMany((ISegment3D seg) => new IPoint3D[] { seg.StartPoint, seg.EndPoint }).Distinct().Select((IPoint3D pt) => partsBeam.LCS.TransformToLCS(pt)).All((IPoint3D pt) => bounds.GetPointLocation(pt) == 1))
				{
					insideParts.Add(part);
				}
			}
			// candidateAreas is a lazy query, so it is filtered against candidatePlates when the
			// loop below runs.
			List<SyneLin.Connections.Model.IPlate> candidatePlates = parts.Except(insideParts).ToList();
			IEnumerable<KeyValuePair<SyneLin.Connections.Model.IPlate, double>> candidateAreas = partAreas.Where((KeyValuePair<SyneLin.Connections.Model.IPlate, double> pair) => candidatePlates.Contains(pair.Key));
			int count = candidatePlates.Count;
			if (count > 0)
			{
				// A single candidate is taken without comparing areas.
				if (count == 1)
				{
					plate.Region = candidatePlates[0].Region;
					return;
				}
				double maxArea = double.MinValue;
				double minArea = double.MaxValue;
				// Both picks start at the plate itself. Areas are compared with a 1E-10 tolerance,
				// so among near-equal areas the first one found is kept.
				SyneLin.Connections.Model.IPlate maxPlate = plate;
				SyneLin.Connections.Model.IPlate minPlate = plate;
				foreach (KeyValuePair<SyneLin.Connections.Model.IPlate, double> pair in candidateAreas)
				{
					double value = pair.Value;
					if (value.IsGreater(maxArea, 1E-10))
					{
						maxArea = value;
						maxPlate = pair.Key;
					}
					if (value.IsLesser(minArea, 1E-10))
					{
						minArea = value;
						minPlate = pair.Key;
					}
				}
				// UpperSide keeps the largest candidate; every other side code keeps the smallest.
				if (cutPlateParam.CutPlateSide == SyneLin.Connections.Data.PlateSideCode.UpperSide)
				{
					plate.Region = maxPlate.Region;
					return;
				}
				plate.Region = minPlate.Region;
			}
		}

		/// <summary>
		/// Recursively splits plate by the cutting band of every plate in the beam and appends all
		/// resulting pieces to plates. A null plate adds nothing.
		/// </summary>
		private static void SplitPlate(SyneLin.Connections.Model.IConnectedBeam solidBeamContainingPlate, double fullWidth, ClipperController clipController, SyneLin.Connections.Model.IPlate plate, ref IList<SyneLin.Connections.Model.IPlate> plates)
		{
			if (plate == null)
			{
				return;
			}
			// Works on a clone, so the input plate's region is not changed. Extra pieces are also
			// cloned from the input plate, so they share its LCS and properties.
			SyneLin.Connections.Model.IPlate plate2 = plate.CloneCast<SyneLin.Connections.Model.Plate>();
			IList<SyneLin.Connections.Model.IPlate> region = new List<SyneLin.Connections.Model.IPlate>();
			List<IPolygon2D> list = new List<IPolygon2D>();
			List<SyneLin.Connections.Model.IPlate> list2 = solidBeamContainingPlate.Plates.Values.ToList();
			int num = 0;
			// Bands that cannot be built, where GetCuttingPolygon returns null, are skipped.
			while (num < list2.Count)
			{
				SyneLin.Connections.Model.IPlate item = list2[num];
				IPolygon2D iPolygon2D = GetCuttingPolygon(plate, item, fullWidth);
				if (iPolygon2D != null)
				{
					list.Add(iPolygon2D);
				}
				num++;
			}
			// Each band is subtracted from plate2's current region. An empty difference leaves
			// plate2 as it was, so a band that covers the whole piece does not remove it.
			foreach (IPolygon2D item2 in list)
			{
				IRegion2D subject = GeomOperation.ConvertTo2D(plate2.Region, plate2.LCS);
				clipController.Clear();
				clipController.AddPath(subject, PolyType.ptSubject);
				clipController.AddPath(item2, PolyType.ptClip);
				List<IRegion2D> list3 = clipController.Difference().ToList();
				if (list3.Count <= 0)
				{
					continue;
				}
				// The first difference piece stays in plate2, and every further piece becomes a
				// new plate queued for its own split. For example, a band crossing the plate
				// yields two pieces: plate2 keeps one and the other is queued.
				IRegion3D region2 = GeomOperation.ConvertTo3D(list3[0]);
				GeomOperation.TransformToGCS(plate2.LCS, region2);
				plate2.Region = region2;
				if (list3.Count > 1)
				{
					int num2 = 1;
					while (num2 < list3.Count)
					{
						region2 = GeomOperation.ConvertTo3D(list3[num2]);
						GeomOperation.TransformToGCS(plate2.LCS, region2);
						SyneLin.Connections.Model.Plate plate3 = plate.CloneCast<SyneLin.Connections.Model.Plate>();
						plate3.Region = region2;
						region.Add(plate3);
						num2++;
					}
				}
			}
			// plate2 is added only after all bands have been applied. Each queued piece is then
			// split again, with bands recomputed against that piece.
			plates.Add(plate2);
			if (region.Count > 0)
			{
				foreach (SyneLin.Connections.Model.IPlate item3 in region)
				{
					SplitPlate(solidBeamContainingPlate, fullWidth, clipController, item3, ref plates);
				}
			}
		}

		/// <summary>
		/// Copies polygon, moves the copy by shift, intersects it with otherPolygon and merges
		/// collinear results. If any line results, all lines are moved by the vector from the point
		/// where the first line's carrier meets plane3D to plane3D's reference point.
		/// </summary>
		private static List<Line3D> GetTranslatedIntersections(Polygon3D polygon, System.Windows.Media.Media3D.Vector3D shift, Polygon3D otherPolygon, Plane3D plane3D)
		{
			Polygon3D polygon3D = new Polygon3D(polygon);
			GeomOperation.Translate(polygon3D, shift);
			List<Line3D> list = GeomOperation.MergeLines(GeomOperation.Intersect(polygon3D, otherPolygon), _maxDeviation);
			if (list.Any())
			{
				StraightLine straightLine = list.First().ToStraightLine();
				System.Windows.Media.Media3D.Point3D crossingPoint = GeomOperation.Intersect(plane3D, straightLine.Point, straightLine.Direction);
				System.Windows.Media.Media3D.Vector3D v = plane3D.PointOnPlane - crossingPoint;
				list = GeomOperation.Translate(list, v);
			}
			return list;
		}

		/// <summary>
		/// Returns the lines where the two plate outlines intersect. When such lines exist and the
		/// plates are skewed, it adds the intersections of the merging outline shifted half its
		/// thickness each way, realigned by GetTranslatedIntersections. The realignment uses a
		/// plane built from the first line's P1 and its direction.
		/// </summary>
		private static List<Line3D> GetPlatesIntersection(Plane3D intersectionPlane, SyneLin.Connections.Model.IPlate plate, SyneLin.Connections.Model.IPlate mergingPlate)
		{
			Polygon3D platePolygon = new Polygon3D(plate.Region.Outline);
			// In CutByPlane, intersectionPlane is the PlateSurface built from the cutting plate,
			// so the shift is half that plate's thickness along the surface normal.
			System.Windows.Media.Media3D.Vector3D shift = intersectionPlane.NormalVector * mergingPlate.Thickness / 2.0;
			Polygon3D polygon3D = new Polygon3D(mergingPlate.Region.Outline);
			List<Line3D> list = GeomOperation.MergeLines(GeomOperation.Intersect(polygon3D, platePolygon), _maxDeviation);
			if (list.Count > 0 && PlateTools.AreSkewed(plate, mergingPlate, 1E-09))
			{
				Line3D line3D = list.First();
				System.Windows.Media.Media3D.Vector3D span = line3D.P2 - line3D.P1;
				Plane3D plane3D = new Plane3D(line3D.P1, span);
				List<Line3D> list2 = GetTranslatedIntersections(polygon3D, shift, platePolygon, plane3D);
				list.AddRange(list2);
				List<Line3D> collection = GetTranslatedIntersections(polygon3D, -shift, platePolygon, plane3D);
				list.AddRange(collection);
			}
			return list;
		}

		/// <summary>
		/// Builds the band that mergingPlate's slab sweeps across plate's plane and returns it in
		/// plate's 2D local frame. The slab is thickened by fullWidth on each face and, when
		/// fullWidth is nonzero, also grown by fullWidth in its own plane.
		/// </summary>
		private static IPolygon2D GetCuttingPolygon(SyneLin.Connections.Model.IPlate plate, SyneLin.Connections.Model.IPlate mergingPlate, double fullWidth)
		{
			// An outline without segments gives no band.
			if (!plate.Region.Outline.Segments.Any())
			{
				return null;
			}
			IRegion3D mergingRegion = mergingPlate.Region;
			// The distance to each face is half the thickness plus fullWidth; for example,
			// thickness 0.001 and fullWidth 0.002 give 0.0025 each way, a slab 0.005 thick.
			System.Windows.Media.Media3D.Vector3D normal = mergingPlate.Plane.NormalVector * (mergingPlate.Thickness * 0.5 + fullWidth);
			Polygon3D iPolygon;
			if (!fullWidth.IsZero(1E-09))
			{
				IPolygon2D input = GeomOperation.ConvertToPolygon2D(mergingPlate.Region.Outline, mergingPlate.LCS, 10);
				// Outward offset with mitred corners; if the offset yields nothing, there is no
				// band.
				IPolyLine2D polyLine2D = new ClipperController(5.0, 1E+08, false).ExecutePolyOffset(input, fullWidth, JoinType.jtMiter, EndType.etClosedPolygon, 0.0, 5.0).FirstOrDefault();
				if (polyLine2D == null)
				{
					return null;
				}
				iPolygon = new Polygon3D(GeomOperation.ConvertTo3D(polyLine2D, mergingPlate.LCS));
			}
			else
			{
				iPolygon = new Polygon3D(mergingRegion.Outline);
			}
			Polygon3D polygon3D3 = new Polygon3D(iPolygon);
			Polygon3D polygon2 = new Polygon3D(iPolygon);
			GeomOperation.Translate(polygon3D3, normal);
			GeomOperation.Translate(polygon2, -normal);
			List<Line3D> list = GeomOperation.Intersect(polygon3D3, plate.Plane);
			List<Line3D> list2 = GeomOperation.Intersect(polygon2, plate.Plane);
			// Each face must cut the plate's plane in exactly one line; otherwise, for example
			// with no contact or a face crossing it in several pieces, no band is returned.
			if (list.Count != list2.Count || list2.Count != 1)
			{
				return null;
			}
			System.Windows.Media.Media3D.Point3D p = list[0].P1;
			System.Windows.Media.Media3D.Point3D b = list[0].P2;
			System.Windows.Media.Media3D.Point3D a = list2[0].P1;
			System.Windows.Media.Media3D.Point3D point3D2 = list2[0].P2;
			// Quadrilateral made of the first face's line P1 and P2, then the second face's P2 and
			// P1, closed back to the start. Endpoints are paired by index, so the two lines are
			// assumed to run the same way.
			Polygon3D polygon3D = new Polygon3D(4);
			polygon3D.Add(p);
			polygon3D.Add(b);
			polygon3D.Add(point3D2);
			polygon3D.Add(a);
			polygon3D.Add(p);
			return GeometryTools.ConvertToPolygon2D(polygon3D, plate.LCS);
		}

		/// <summary>
		/// Finds where the plate meets the plane, or the cutting plate, and subtracts a strip or
		/// gap along the longest chord. It then keeps one resulting region and, for a plate cut,
		/// finishes with RegionCutPlate. isSolidCut false requires cutPlane to be a PlateSurface
		/// whose GetPlate returns a plate.
		/// </summary>
		private static void CutByPlane(SyneLin.Connections.Model.IConnectionModel model, IScriptExecutionContext context, ICutPlateParam2 cutPlateParam, SyneLin.Connections.Model.IPlate plate, Plane3D cutPlane, bool isSolidCut)
		{
			// Width of the strip removed beside the cut line for a bare-plane cut, before the
			// angle scaling below.
			double stripWidth = 0.005;
			ClipperController clipper = new ClipperController(5.0, 1E+08, false);
			clipper.StrictlySimple = false;
			List<Line3D> lines = null;
			// Non-null only when cutPlane is a PlateSurface; a plain work plane gives null.
			SyneLin.Connections.Model.IPlate cuttingPlate = (cutPlane as SyneLin.Connections.Model.PlateSurface)?.GetPlate();
			if (isSolidCut)
			{
				lines = GeomOperation.Intersect(new Polygon3D(plate.Region.Outline), cutPlane);
			}
			else if (cuttingPlate != null)
			{
				lines = GetPlatesIntersection(cutPlane, plate, cuttingPlate);
				// 1.7453292519057202E-05 rad is 0.001 degree. Parallel plates with no intersection
				// are passed to CutPlatesSimple as a surface cut, and the method returns without
				// the strip or the final RegionCutPlate. Welds are dropped when the cutting plate
				// is a negative volume.
				if (lines.Count == 0 && PlateTools.AreParallel(cuttingPlate, plate, 1.7453292519057202E-05))
				{
					bool withoutWelds = PlateTools.IsNegativeVolume(cuttingPlate);
					IWeldDataParam weld = withoutWelds ? null : cutPlateParam.Weld;
					IWeldDataParam weld2 = withoutWelds ? null : cutPlateParam.Weld;
					SyneLin.Connections.Model.IConnectedBeam plateBeam = new PlateBeamAdapter(cuttingPlate, (IPolyLine3D)null);
					CutCommand.CutPlatesSimple(model, context, null, plate.AsArray(), plateBeam, cutPlateParam.CutPlateMargin, weld, weld2, SyneLin.Connections.Data.CutMethod.Surface, _maxDeviation, cutPlateParam.CutPlateSide);
					return;
				}
			}
			else
			{
				// A surface cut without a cutting plate is not supported.
				throw new ArgumentException();
			}
			// Endpoints of all intersection lines are rounded to 1E-12, so coincident endpoints
			// compare equal in the pair search below.
			List<System.Windows.Media.Media3D.Point3D> points = lines.SelectMany((Line3D line) => new System.Windows.Media.Media3D.Point3D[] { line.P1, line.P2 }).ToList();
			points = points.Select((System.Windows.Media.Media3D.Point3D pt) => GeomOperation.Round(pt, 1E-12, ResourcesString.GetFromConnectionsResStr(38556))).ToList();
			double maxLength = double.MinValue;
			ISegment3D longestSegment = null;
			// Finds the pair of distinct points farthest apart; the segment between them stands
			// for the whole cut line. With no lines, or all points equal, longestSegment stays
			// null and no region is cut.
			for (int i = 0; i < points.Count; i++)
			{
				System.Windows.Media.Media3D.Point3D origin = points[i];
				List<System.Windows.Media.Media3D.Point3D> others = points.Where((System.Windows.Media.Media3D.Point3D pt) => pt != origin).ToList();
				for (int j = 0; j < others.Count; j++)
				{
					System.Windows.Media.Media3D.Point3D point = others[j];
					System.Windows.Media.Media3D.Vector3D difference = point - origin;
					double length = Math.Abs(difference.Length);
					if (length.IsGreater(maxLength, 1E-10))
					{
						maxLength = length;
						longestSegment = new LineSegment3D(new CI.Geometry3D.Point3D(origin.X, origin.Y, origin.Z), new CI.Geometry3D.Point3D(point.X, point.Y, point.Z));
					}
				}
			}
			if (longestSegment != null)
			{
				IRegion2D plateRegion = PlateTools.GetRegion2D(plate);
				// Endpoints are moved into the plate's frame and flattened by dropping local Z, so
				// they match the 2D region from GetRegion2D.
				IPoint3D start = plate.LCS.TransformToLCS(longestSegment.StartPoint);
				IPoint3D end = plate.LCS.TransformToLCS(longestSegment.EndPoint);
				System.Windows.Point startPoint = new System.Windows.Point(start.X, start.Y);
				System.Windows.Point endPoint = new System.Windows.Point(end.X, end.Y);
				System.Windows.Vector direction = endPoint - startPoint;
				System.Windows.Vector backDirection = startPoint - endPoint;
				// leftSide and rightSide are unit normals to the chord on opposite sides, because
				// they are perpendiculars of opposite directions.
				System.Windows.Vector leftSide = CI.Math.Vectors.Perpendicular(direction);
				leftSide.Normalize();
				System.Windows.Vector rightSide = CI.Math.Vectors.Perpendicular(backDirection);
				rightSide.Normalize();
				// For a solid cut the chord is lengthened by 5 at each end, so the strip reaches
				// past the plate edges; for example, (0,0)-(2,0) becomes (-5,0)-(7,0).
				if (isSolidCut)
				{
					int extension = 5;
					direction.Normalize();
					direction = direction * extension;
					startPoint = startPoint - direction;
					endPoint = endPoint + direction;
				}
				System.Windows.Media.Media3D.Vector3D plateNormal = plate.Plane.NormalVector;
				System.Windows.Media.Media3D.Vector3D cutNormal = cutPlane.NormalVector;
				// The angle between the normals is folded into [0, π/2], so a flipped normal gives
				// the same angle.
				double angle = GeomOperation.GetAngle(new CI.Geometry3D.Vector3D(plateNormal.X, plateNormal.Y, plateNormal.Z), new CI.Geometry3D.Vector3D(cutNormal.X, cutNormal.Y, cutNormal.Z));
				if (angle.IsGreater(Math.PI / 2.0, 1E-10))
				{
					angle = Math.PI - angle;
				}
				System.Windows.Point p1;
				System.Windows.Point p2;
				System.Windows.Point p3;
				System.Windows.Point p4;
				// Bare-plane cut: a one-sided strip from the chord along the plane's normal
				// projected onto the plate; UpperSide uses the opposite direction (sign -1).
				if (isSolidCut && cuttingPlate == null)
				{
					int sideSign = (cutPlateParam.CutPlateSide == SyneLin.Connections.Data.PlateSideCode.UpperSide) ? (-1) : 1;
					System.Windows.Media.Media3D.Vector3D localNormal = plate.LCS.TransformToLCS(cutPlane.NormalVector);
					System.Windows.Vector shift = new System.Windows.Vector(localNormal.X, localNormal.Y);
					shift.Normalize();
					shift = shift * sideSign;
					double width = stripWidth;
					// The width is divided by sin(π/2 − angle), which is cos(angle); for example,
					// an angle of 60° doubles 0.005 to 0.01. At π/2 the division is skipped to
					// avoid dividing by zero.
					double complement = Math.PI / 2.0 - angle;
					if (!complement.IsZero(1E-09))
					{
						width /= Math.Sin(complement);
					}
					shift = shift * width;
					// A positive margin first moves the chord by the margin, scaled the same way,
					// opposite to the strip direction.
					if (cutPlateParam.CutPlateMargin.IsGreater(0.0, 1E-10))
					{
						System.Windows.Vector marginShift = new System.Windows.Vector(localNormal.X, localNormal.Y);
						marginShift.Normalize();
						marginShift = marginShift * (cutPlateParam.CutPlateMargin * sideSign * -1.0);
						if (!complement.IsZero(1E-09))
						{
							marginShift = marginShift / Math.Sin(complement);
						}
						startPoint = startPoint + marginShift;
						endPoint = endPoint + marginShift;
					}
					p1 = startPoint;
					p2 = endPoint;
					p3 = startPoint + shift;
					p4 = endPoint + shift;
				}
				else
				{
					// Plate cut (solid or surface): a gap centred on the chord, as wide as the
					// cutting plate plus the margin on both sides. For example, thickness 0.01 and
					// margin 0.002 give 0.014, split as ±0.007, which is then scaled by the angle
					// as for the strip.
					double gapWidth = cuttingPlate.Thickness + cutPlateParam.CutPlateMargin * 2.0;
					double complement = Math.PI / 2.0 - angle;
					if (!complement.IsZero(1E-09))
					{
						gapWidth /= Math.Sin(complement);
					}
					leftSide = leftSide * (gapWidth * 0.5);
					rightSide = rightSide * (gapWidth * 0.5);
					p1 = startPoint + leftSide;
					p2 = endPoint + leftSide;
					p3 = startPoint + rightSide;
					p4 = endPoint + rightSide;
				}
				// Outline p1, p2, p4, p3: p1 and p2 lie on one edge and p3 and p4 on the other, so
				// the rectangle is traced without crossing itself.
				PolyLine2D polyLine2D = new PolyLine2D(5);
				polyLine2D.StartPoint = p1;
				IPolyLine2D cutOutline = polyLine2D;
				cutOutline.Segments.Add(new LineSegment2D(p2));
				cutOutline.Segments.Add(new LineSegment2D(p4));
				cutOutline.Segments.Add(new LineSegment2D(p3));
				cutOutline.Segments.Add(new LineSegment2D(p1));
				clipper.Clear();
				clipper.AddPath(plateRegion, PolyType.ptSubject);
				clipper.AddPath(cutOutline, PolyType.ptClip);
				// Each piece of the plate minus the strip is a candidate region.
				IRegion2D[] array = clipper.Difference().ToArray();
				if (array.Length != 0)
				{
					List<(IRegion3D, double)> list9 = new List<(IRegion3D, double)>();
					// Outlines are simplified in place before their areas are checked.
					array.ForEach((IRegion2D r) => GeomOperation.Simplify(r.Outline, _maxDeviation));
					double num4 = 1E-05;
					for (int k = 0; k < array.Length; k++)
					{
						IRegion2D r2 = array[k];
						// Pieces with an area within 1E-07 of zero are dropped. The others are
						// trimmed, moved to global coordinates and paired with their area in the
						// plate frame.
						if (!r2.Outline.Area.IsZero(1E-07))
						{
							r2 = CutExtensions.TrimRegionAlongLines(r2, num4);
							IRegion3D region = GeomOperation.ConvertTo3D(r2);
							GeomOperation.TransformToGCS(plate.LCS, region);
							double area = GeomOperation.ConvertToPolygon2D(region.Outline, plate.LCS, 10).Area;
							list9.Add((region, area));
						}
					}
					List<(IRegion3D, double)> list10 = new List<(IRegion3D, double)>();
					for (int j = 0; j < list9.Count; j++)
					{
						(IRegion3D, double) tuple = list9[j];
						// A piece belongs to a side when every vertex has a signed distance to the
						// plane of at least 0 (UpperSide) or at most 0 (LowerSide), within
						// _maxDeviation. Pieces that straddle the plane belong to neither side.
						IEnumerable<double> distances = tuple.Item1.Outline.Segments.SelectMany((ISegment3D seg) => new IPoint3D[] { seg.StartPoint, seg.EndPoint }).Select((IPoint3D pt) => GeomOperation.GetDistance(cutPlane, pt));
						bool flag = distances.All((double value) => value.IsGreaterOrEqual(0.0, _maxDeviation));
						bool flag2 = distances.All((double value) => value.IsLesserOrEqual(0.0, _maxDeviation));
						switch (cutPlateParam.CutPlateSide)
						{
							case SyneLin.Connections.Data.PlateSideCode.LowerSide:
								if (flag2)
								{
									list10.Add(tuple);
								}
								break;
							case SyneLin.Connections.Data.PlateSideCode.UpperSide:
								if (flag)
								{
									list10.Add(tuple);
								}
								break;
						}
					}
					// If no piece lies wholly on the requested side, or the side code is neither
					// of the two, all pieces remain candidates.
					if (!list10.Any() && list9.Any())
					{
						list10 = list9;
					}
					switch (list10.Count)
					{
						case 0:
							break;
						case 1:
							plate.SetRegion(list10[0].Item1);
							break;
						default:
							{
								// With several candidates the largest area wins. extremes is
								// default only when no entry gave a region, and then the region is
								// left unchanged.
								FindExtremeRegions(list10, out ((IRegion3D, double), (IRegion3D, double)) extremes);
								if (extremes.Item1.Item1 != null || extremes.Item1.Item2 != 0.0 || extremes.Item2.Item1 != null || extremes.Item2.Item2 != 0.0)
								{
									plate.SetRegion(extremes.Item1.Item1);
								}
								break;
							}
					}
				}
			}
			// For plate cuts of both methods, the plate and the cutting plate are wrapped in
			// temporary one-plate beams. They are passed to RegionCutPlate with the explicit pair
			// mapping and the welds. This also runs when no chord was found.
			if (cuttingPlate != null)
			{
				clipper.Clear();
				SyneLin.Connections.Model.ConnectedBeam beam = new SyneLin.Connections.Model.ConnectedBeam(null);
				beam.LCS = plate.LCS;
				Dictionary<int, SyneLin.Connections.Model.IPlate> dictionary = new Dictionary<int, SyneLin.Connections.Model.IPlate>();
				dictionary.Add(1, plate);
				beam.Plates = dictionary;
				SyneLin.Connections.Model.ConnectedBeam cuttingBeam = new SyneLin.Connections.Model.ConnectedBeam(null);
				cuttingBeam.LCS = cuttingPlate.LCS;
				Dictionary<int, SyneLin.Connections.Model.IPlate> dictionary2 = new Dictionary<int, SyneLin.Connections.Model.IPlate>();
				dictionary2.Add(1, cuttingPlate);
				cuttingBeam.Plates = dictionary2;
				List<(SyneLin.Connections.Model.IPlate, SyneLin.Connections.Model.IPlate)> actionMapping = new List<(SyneLin.Connections.Model.IPlate, SyneLin.Connections.Model.IPlate)>();
				actionMapping.Add((plate, cuttingPlate));
				CutCommand.RegionCutPlate(model, context, beam, cuttingBeam, cutPlateParam.Weld, cutPlateParam.Weld, clipper, actionMapping);
			}
		}

		/// <summary>
		/// Returns the regions of largest and smallest area together with their areas. A 1E-10
		/// tolerance means the first of near-equal entries wins. An empty list gives default: both
		/// regions null and both areas 0.
		/// </summary>
		private static void FindExtremeRegions(List<(IRegion3D, double)> revisedValidRegions, out ((IRegion3D, double), (IRegion3D, double)) extremes)
		{
			double a = double.MinValue;
			double a2 = double.MaxValue;
			IRegion3D item = null;
			IRegion3D item2 = null;
			foreach ((IRegion3D, double) entry in revisedValidRegions)
			{
				double num = entry.Item2;
				if (num.IsGreater(a, 1E-10))
				{
					a = num;
					item = entry.Item1;
				}
				if (num.IsLesser(a2, 1E-10))
				{
					a2 = num;
					item2 = entry.Item1;
				}
			}
			if (item != null && item2 != null)
			{
				extremes = ((item, a), (item2, a2));
				return;
			}
			extremes = default;
		}
	}
}
