using System.Linq;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Command for cut plate with overalping plate or connected beam.
    /// </summary>
	public partial class CutCommand : ConnectionCommandBase
	{

		/// <summary>
		/// Determines whether connected beam overlaps checking plate by passing distnace - max distance for dilation polygon checking plate
		/// </summary>
		/// <param name="connectedBeam"> Input connected beam</param>
		/// <param name="plate"> Input plate </param>
		/// <param name="distanceOverlapp"> Input distance overlapp </param>
		/// <param name="nextOverlappingPlates"></param>
		/// <param name="polygon"> Output polygon </param>
		/// <returns></returns>
		private static bool TryFindInterference(IConnectedBeam connectedBeam, IPlate plate, double distanceOverlapp, ref IList<IPlate> nextOverlappingPlates, out Polygon3D polygon)
		{
			var connectedEdges = connectedBeam.Plates.ToArray();

			var convertedPlateEdge = plate.Region.Outline.ToPolygon3D();

			for (int j = 0; j < connectedEdges.Length; j++)
			{
				var edge = connectedEdges[j];
				polygon = edge.Edge.ToPolygon3D();

				if (Utils.GetMinSegmentBetweenPolygons(polygon, convertedPlateEdge).Length > 0)
				{
					return true;
				}

				// Moves the outline to the face plus the overlap distance. With thickness 10 and
				// distance 2 it shifts +7 along local X.
				var direction = Vector3D.Multiply(edge.LocalSystem3D.AxisX, edge.Thickness / 2 + distanceOverlapp);

				polygon.Translate(direction);

				if (Utils.GetMinSegmentBetweenPolygons(polygon, convertedPlateEdge).Length > 0) // check face to plate
				{
					return true;
				}

				// This shift is applied to the already moved outline, so it ends at the opposite
				// face: +7 - 12 = -5, with no distance added on this side.
				direction = Vector3D.Multiply(edge.LocalSystem3D.AxisX, -(edge.Thickness + distanceOverlapp));

				polygon.Translate(direction);

				if (Utils.GetMinSegmentBetweenPolygons(polygon, convertedPlateEdge).Length > 0) // check face to plate
				{
					return true;
				}

				var points = edge.Edge.ToPolygon3D().Select(point => new Point3D(point.X, point.Y, point.Z)).ToList();

				for (int i = 0; i < points.Count-1; i++)
				{
					// Strip hits are ignored when the only plate already collected is this one. A
					// null list counts as not collected.
					bool wasWasAddedATip = nextOverlappingPlates?.Count == 1 && nextOverlappingPlates[0] == edge;
					direction = Vector3D.Multiply(edge.LocalSystem3D.AxisX, edge.Thickness * 0.5 + distanceOverlapp);

					var point3D1 = new Point3D(points[i].X, points[i].Y, points[i].Z);
					var point3D2 = new Point3D(points[i + 1].X, points[i + 1].Y, points[i + 1].Z);

					point3D1 = Point3D.Add(point3D1, direction);
					point3D2 = Point3D.Add(point3D2, direction);

					// A closed five-point strip between segment i and its copy moved along local
					// X. The first point repeats to close it.
					var polygonEdge = new Polygon3D(5);
					polygonEdge.Add(points[i]);
					polygonEdge.Add(points[i + 1]);
					polygonEdge.Add(point3D1);
					polygonEdge.Add(point3D2);
					polygonEdge.Add(points[i]);

					if (Utils.GetMinSegmentBetweenPolygons(polygonEdge, convertedPlateEdge).Length != 0 && !wasWasAddedATip)
					{
						// On a strip hit the unshifted outline is returned, not the strip.
						polygon = edge.Edge.ToPolygon3D();
						return true;
					}

					// The second strip reaches thickness plus distance on the negative side, e.g.
					// -12 for thickness 10 and distance 2.
					direction = Vector3D.Multiply(Vector3D.Multiply(edge.LocalSystem3D.AxisX, -1), edge.Thickness + distanceOverlapp);

					point3D1 = new Point3D(points[i].X, points[i].Y, points[i].Z);
					point3D2 = new Point3D(points[i + 1].X, points[i + 1].Y, points[i + 1].Z);

					point3D1 = Point3D.Add(point3D1, direction);
					point3D2 = Point3D.Add(point3D2, direction);

					var polygonEdge2 = new Polygon3D(5);
					polygonEdge2.Add(points[i]);
					polygonEdge2.Add(points[i + 1]);
					polygonEdge2.Add(point3D1);
					polygonEdge2.Add(point3D2);
					polygonEdge2.Add(points[i]);

					if (Utils.GetMinSegmentBetweenPolygons(polygonEdge2, convertedPlateEdge).Length != 0 && !wasWasAddedATip)
					{
						polygon = edge.Edge.ToPolygon3D();
						return true;
					}
				}
			}

			// This is reached only when no connected plate touched the plate outline. The
			// face-to-face test then decides.
			if (TryFindBoundaryInterference(connectedBeam, plate, distanceOverlapp, out polygon))
			{
				return true;
			}


			polygon = null;
			return false;
		}

		/// <summary>
		/// Determines whether plate overlaps with another plate by distance
		/// </summary>
		/// <param name="connectedBeam"> Input connected beam</param>
		/// <param name="plate"> Input plate</param>
		/// <param name="distanceOverlapp"> Input distance </param>
		/// <param name="polygon"> Output polygon </param>
		/// <returns></returns>
		private static bool TryFindBoundaryInterference(IConnectedBeam connectedBeam, IPlate plate, double distanceOverlapp, out Polygon3D polygon) // overlapp to the closest face
		{
			var connectedPlates = connectedBeam.Plates.ToArray();
			var plateEdge = plate.Region.Outline.ToPolygon3D();

			// These are the faces of the checked plate: upper at +t/2 and lower at -t/2 along
			// its normal, e.g. +10 and -10 for t = 20.
			var plateDirection = Vector3D.Divide(Vector3D.Multiply(plate.Plane.Normal, plate.Thickness), 2);

			var upperFace = new Polygon3D(plateEdge);
			upperFace.Translate(plateDirection);

			plateDirection = Vector3D.Multiply(plate.Plane.Normal, -plate.Thickness);

			var lowerFace = new Polygon3D(upperFace);
			lowerFace.Translate(plateDirection);

			for (int j = 0; j < connectedPlates.Length; j++)
			{
				var connectedPlate = connectedPlates[j];
				polygon = connectedPlate.Edge.ToPolygon3D();

				var direction = Vector3D.Multiply(connectedPlate.LocalSystem3D.AxisX, connectedPlate.Thickness / 2 + distanceOverlapp);

				// The copies keep the outline unchanged. polygonCopy1 starts from polygonCopy, so
				// it ends at -thickness/2 with no distance added.
				var polygonCopy = new Polygon3D(polygon);
				polygonCopy.Translate(direction);

				direction = Vector3D.Multiply(connectedPlate.LocalSystem3D.AxisX, -(connectedPlate.Thickness + distanceOverlapp));

				var polygonCopy1 = new Polygon3D(polygonCopy);
				polygonCopy1.Translate(direction);

				// The first hit wins, and the shifted copy that hit is returned.
				if (Utils.GetMinSegmentBetweenPolygons(upperFace, polygonCopy).Length > 0)
				{
					polygon = polygonCopy;
					return true;
				}

				if (Utils.GetMinSegmentBetweenPolygons(upperFace, polygonCopy1).Length > 0)
				{
					polygon = polygonCopy1;
					return true;
				}

				if (Utils.GetMinSegmentBetweenPolygons(lowerFace, polygonCopy).Length > 0)
				{
					polygon = polygonCopy;
					return true;
				}

				if (Utils.GetMinSegmentBetweenPolygons(lowerFace, polygonCopy1).Length > 0)
				{
					polygon = polygonCopy1;
					return true;
				}
			}

			polygon = null;
			return false;
		}

		internal static void CutPlatesAlongBeam(IConnectionModel model, IConnectedBeam beam)
		{
			if (beam != null)
			{
				List<IPlate> cutPlates = new List<IPlate>();
				foreach (IPlate plate in beam.Plates)
				{
					// Plates whose outline has no segments are removed together with their weld.
					if (!plate.Region.Outline.Segments.Any())
					{
						cutPlates.Add(plate);
					}
				}

				// Removal runs after the enumeration so beam.Plates is not changed while it is
				// being iterated.
				foreach (IPlate plate in cutPlates)
				{
					model.RemovePlate(plate);
					beam.Plates.Remove(plate.Id);
					model.Welds.Remove(plate.WeldKey);
					beam.Cut(plate, false);
				}
			}

			// A null beam leaves both values null and skips the linking.
			var overlappComponents = beam?.SupportedEdges;
			var connectedPlates = beam?.Plates.ToList();
				

			if (overlappComponents != null && overlappComponents.Count() > 0)
			{
				for (int i = 0; i < overlappComponents.Count(); i++)
				{
					var connectedEdge = overlappComponents[i];
					for (int j = 0; j < connectedPlates.Count(); j++)
					{
						var connectedPlate = connectedPlates[j];

						// Every plate is searched, so if several hold an equal segment the last
						// one is linked.
						var polygon = connectedPlate.Edge.Segments.FirstOrDefault(x => x.Equals(connectedEdge.LineSegment));

						if (polygon != null)
						{
							if (connectedEdge.LineSegment != polygon)
							{
								connectedEdge.LineSegment = polygon;
							}
							if (connectedEdge.Plate != connectedPlate)
							{
								connectedEdge.Plate = connectedPlate;
							}
						}
						
					}
				}
			}
		}

		/// <summary>
		/// Executes the inner method CutCommand - tools will cut plates and will plates cut beams
		/// </summary>
		/// <param name="context"> in </param>
		/// <param name="param"></param>
		/// <param name="model"> in </param>
		/// <returns></returns>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			// All cutting is delegated, and the result is always null.
			CutAdapter.CutCommand(context, param, model);
			return null;
		}
	}
}
