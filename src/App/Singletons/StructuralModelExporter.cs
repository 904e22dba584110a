/*
 * Turns a Tekla Structures selection into the sorter's input and runs ItemsSorter on it.
 * BuildSorterResult walks the selected objects once and converts beams, poly beams, contour
 * plates, bent plate polygons, bolt groups and welds into Member, Plate, FastenerGrid and Weld
 * items. It also collects the welds and bolt groups of each selected part. The private helpers
 * read geometry from the model: axis matrices, bounding boxes measured in the part's own plane,
 * plate outlines from solid faces, bolt positions and thickness. GetBoundingBox temporarily
 * changes the model's shared work plane and then restores it. Weld ends are built separately by
 * CreateItem, so one part can appear both as a weld end and as a member or plate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using PrideZa.BIM.Common;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using Point = Tekla.Structures.Geometry3d.Point;
using Weld = PrideZa.BIM.Common.Weld;
using Item = PrideZa.BIM.Common.Item;
using WpfPoint3D = System.Windows.Media.Media3D.Point3D;
using WpfVector3D = System.Windows.Media.Media3D.Vector3D;

namespace App.Singletons
{
	internal static class StructuralModelExporter
	{
		internal const string AnchorRodName = "ANCHOR ROD";
		internal const string WasherName = "WASHER";
		internal const string NutName = "NUT";

		/// <summary>
		/// Each selected object is tested against every supported type in turn, not just the first
		/// match. An object that is also a Part therefore reaches the part branch at the end,
		/// unless a continue skips the rest. Duplicate welds and bolt groups are filtered by model
		/// Identifier, using a linear scan of what has been collected so far.
		/// </summary>
		public static SorterResult BuildSorterResult(Model model, ModelObjectEnumerator selectedObjects)
		{
			Rect memberRect;
			List<Member> members = new();
			List<Plate> plates = new();
			List<Weld> welds = new();
			List<FastenerGrid> fastenerGrids = new();

			while (selectedObjects.MoveNext())
			{
				Beam beam = selectedObjects.Current as Beam;
				if (beam != null)
				{
					// Pad and strip footings are dropped entirely. The continue also skips the
					// part branch, so their welds and bolts come in only if selected directly or
					// reached through another part.
					if (beam.Type == Beam.BeamTypeEnum.PAD_FOOTING || beam.Type == Beam.BeamTypeEnum.STRIP_FOOTING)
					{
						continue;
					}

					var memberMatrix = GetMatrix(beam);

					OBB boundingBox = GetBoundingBox(model, beam);
					// The rectangle runs from minus to plus the box's Extent1 and Extent2, so it
					// is twice their size. For Extent1 = 100 and Extent2 = 6 it is 200 by 12.
					memberRect = new Rect(new System.Windows.Point(-1 * boundingBox.Extent1, -1 * boundingBox.Extent2), new System.Windows.Point(boundingBox.Extent1, boundingBox.Extent2));

					// Only the first two centre-line points are used as the member's ends.
					Point[] centerLine = beam.GetCenterLine(false).OfType<Point>().ToArray();
					Point3D startPoint = new(centerLine[0].X, centerLine[0].Y, centerLine[0].Z);
					Point3D endPoint = new(centerLine[1].X, centerLine[1].Y, centerLine[1].Z);

					new LibraryProfileItem().Select(beam.Profile.ProfileString);

					// A plate-type parametric profile is exported as a flat rectangular Plate
					// instead of a Member. This applies when its component's name matches resource
					// string 9625, or when the component is a box-plane connection.
					if (HasParametricProfile(beam))
					{
						BaseComponent component = beam.GetFatherComponent();
						if (component?.Name == ResourceStrings.Get(9625) || component is Connection connection && connection.PositionType == Tekla.Structures.PositionTypeEnum.BOX_PLANE)
						{
							// Rect.Bottom equals Extent2 here, so the outline is shifted by plus
							// and minus Extent2 along the matrix's AxisY. The thickness passed is
							// the rectangle width, twice Extent1.
							Vector3D offsetPositive = memberMatrix.AxisY * memberRect.Bottom;
							Vector3D offsetNegative = memberMatrix.AxisY * -memberRect.Bottom;

							var wpfStart = new WpfPoint3D(startPoint.X, startPoint.Y, startPoint.Z);
							var wpfEnd = new WpfPoint3D(endPoint.X, endPoint.Y, endPoint.Z);
							var wpfOffsetPositive = new WpfVector3D(offsetPositive.DirectionX, offsetPositive.DirectionY, offsetPositive.DirectionZ);
							var wpfOffsetNegative = new WpfVector3D(offsetNegative.DirectionX, offsetNegative.DirectionY, offsetNegative.DirectionZ);

							WpfPoint3D startPositive = wpfStart + wpfOffsetPositive;
							WpfPoint3D startNegative = wpfStart + wpfOffsetNegative;
							WpfPoint3D endPositive = wpfEnd + wpfOffsetPositive;
							WpfPoint3D endNegative = wpfEnd + wpfOffsetNegative;

							// The corners are added in the order start+, end+, end−, start−, so
							// consecutive points walk around the rectangle rather than across it.
							List<IPoint3D> platePoints = new();
							platePoints.Add(new Point3D(startPositive.X, startPositive.Y, startPositive.Z));
							platePoints.Add(new Point3D(endPositive.X, endPositive.Y, endPositive.Z));
							platePoints.Add(new Point3D(endNegative.X, endNegative.Y, endNegative.Z));
							platePoints.Add(new Point3D(startNegative.X, startNegative.Y, startNegative.Z));

							plates.Add(new Plate(beam, memberMatrix, platePoints, memberRect.Width));
							// Skips both the member branch and the part branch, so this beam's own
							// welds and bolts are not collected through it.
							continue;
						}
					}

					members.Add(new Member(beam, memberMatrix, startPoint, endPoint, memberRect));
				}
				PolyBeam polyBeam = selectedObjects.Current as PolyBeam;
				if (polyBeam != null)
				{
					var memberMatrix = GetMatrix(polyBeam);
					// Poly beams get a fixed 400 by 400 rectangle instead of a measured box, and
					// only their first segment's end points.
					Rect polyBeamRect = new Rect(new System.Windows.Point(-200, -200), new System.Windows.Point(200, 200));
					Point[] centerLine = polyBeam.GetCenterLine(false).OfType<Point>().ToArray();
					Point3D startPoint = new(centerLine[0].X, centerLine[0].Y, centerLine[0].Z);
					Point3D endPoint = new(centerLine[1].X, centerLine[1].Y, centerLine[1].Z);

					new LibraryProfileItem().Select(polyBeam.Profile.ProfileString);

					members.Add(new Member(polyBeam, memberMatrix, startPoint, endPoint, polyBeamRect));
				}
				ContourPlate contourPlate = selectedObjects.Current as ContourPlate;
				if (contourPlate != null)
				{
					var plateMatrix = GetMatrix(contourPlate);
					List<IPoint3D> points = GetContourPlatePoints(contourPlate);
					plates.Add(new Plate(contourPlate, plateMatrix, points, GetPlateThickness(contourPlate)));
				}
				BoltGroup boltGroup = selectedObjects.Current as BoltGroup;
				// Skipped when the same group was already added, for example through an earlier
				// part's GetBolts.
				if (boltGroup != null && !fastenerGrids.Any(g => ((ModelObject)g.Object).Identifier.Equals(boltGroup.Identifier)))
				{
					var boltMatrix = GetMatrix(boltGroup);
					var cellPoints = GetBoltPositions(boltGroup);
					fastenerGrids.Add(new FastenerGrid(boltGroup, boltMatrix, cellPoints));
				}
				BentPlate bentPlate = selectedObjects.Current as BentPlate;

				if (bentPlate != null)
				{
					// Each polygon section becomes its own Plate with its own placement. All of
					// them share the bent plate as model object and use its Thickness.
					GeometrySectionEnumerator sectionEnumerator = bentPlate.Geometry.GetGeometryEnumerator();
					while (sectionEnumerator.MoveNext())
					{
						var geometrySection = sectionEnumerator.Current;
						PolygonNode polygonNode = geometrySection?.GeometryNode as PolygonNode;
						if (polygonNode != null)
						{
							var placement = GetPolygonPlacement(polygonNode, bentPlate);
							plates.Add(new Plate(bentPlate, placement.Item1, placement.Item2, bentPlate.Thickness));
						}
						//not supported: PolygonHoleNode, CircleNode, CircleHoleNode;
					}
				}
				BaseWeld weld = selectedObjects.Current as BaseWeld;
				// CreateItem accepts only contour plates and beams. A weld whose main or secondary
				// object is of any other type throws, which ends the whole export.
				if (weld != null && !welds.Any(w => ((ModelObject)w.Object).Identifier.Equals(weld.Identifier)))
				{
					welds.Add(new Weld(weld, CreateItem(model, weld.MainObject), CreateItem(model, weld.SecondaryObject)));
				}

				// A selected part also adds its own welds and bolt groups, each only once however
				// many selected parts share it or whether it is selected as well.
				Part part = selectedObjects.Current as Part;

				if (part != null)
				{
					ModelObjectEnumerator weldEnumerator = part.GetWelds();

					while (weldEnumerator.MoveNext())
					{
						BaseWeld partWeld = weldEnumerator.Current as BaseWeld;
						if (partWeld != null && !welds.Any(w => ((ModelObject)w.Object).Identifier.Equals(partWeld.Identifier)))
						{
							welds.Add(new Weld(partWeld, CreateItem(model, partWeld.MainObject), CreateItem(model, partWeld.SecondaryObject)));
						}
					}

					ModelObjectEnumerator boltEnumerator = part.GetBolts();

					while (boltEnumerator.MoveNext())
					{
						BoltGroup partBoltGroup = boltEnumerator.Current as BoltGroup;

						if (partBoltGroup != null && !fastenerGrids.Any(g => ((ModelObject)g.Object).Identifier.Equals(partBoltGroup.Identifier)))
						{
							var boltMatrix = GetMatrix(partBoltGroup);
							var cellPoints = GetBoltPositions(partBoltGroup);
							fastenerGrids.Add(new FastenerGrid(partBoltGroup, boltMatrix, cellPoints));
						}
					}
				}
			}

			// The four lists, in collection order, go to ItemsSorter together with the search
			// factors, and its result is returned as is.
			SorterData sorterData = new SorterData();
			sorterData.Members = members;
			sorterData.Plates = plates;
			sorterData.Welds = welds;
			sorterData.FastenerGrids = fastenerGrids;
			ItemsSorter itemsSorter = new ItemsSorter();
			SorterSettings settings = new SorterSettings();
			settings.MemberSearchFactor = 1.6;
			settings.PlateSearchFactor = 1.6;
			settings.WeldSearchFactor = 1.7;
			settings.FastenerSearchFactor = 1.7;

			return itemsSorter.Sort(sorterData, settings);
		}

		/// <summary>
		/// Returns true only when the profile string is not found as a library profile but does
		/// select as a parametric profile of plate type. A library plate or any other parametric
		/// type gives false.
		/// </summary>
		public static bool HasParametricProfile(Part part)
		{
			var size = part.Profile.ProfileString;
			var profile = new LibraryProfileItem();
			profile.Select(size);
			if (profile.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
			{
				var parametric = new ParametricProfileItem();
				if (parametric.Select(size))
				{
					if (parametric.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_PL)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a standalone weld-end item that is not added to the member or plate lists. Unlike
		/// BuildSorterResult, a beam here uses its StartPoint and EndPoint, and a rectangle of
		/// Extent1 by Extent2 overall, which is half the size. Footings and parametric plates get
		/// no special handling here.
		/// </summary>
		static Item CreateItem(Model model, ModelObject modelObject)
		{
			ContourPlate contourPlate = modelObject as ContourPlate;
			if (contourPlate != null)
			{
				var plateMatrix = GetMatrix(contourPlate);
				var points = GetContourPlatePoints(contourPlate);
				return new Plate(contourPlate, plateMatrix, points, GetPlateThickness(contourPlate));
			}

			Beam beam = modelObject as Beam;
			if (beam != null)
			{
				var beamMatrix = GetMatrix(beam);
				OBB boundingBox = GetBoundingBox(model, beam);
				var startPoint = new Point3D(beam.StartPoint.X, beam.StartPoint.Y, beam.StartPoint.Z);
				var endPoint = new Point3D(beam.EndPoint.X, beam.EndPoint.Y, beam.EndPoint.Z);
				Rect memberRect = new Rect(new System.Windows.Point(-0.5 * boundingBox.Extent1, -0.5 * boundingBox.Extent2),
					new System.Windows.Point(0.5 * boundingBox.Extent1, 0.5 * boundingBox.Extent2));

				return new Member(beam, beamMatrix, startPoint, endPoint, memberRect);
			}
			throw new Exception("unsupported type");
		}

		/// <summary>
		/// Copies each position into a new Point3D in list order. The try/finally disposes the
		/// enumerator the way a foreach would.
		/// </summary>
		private static List<Point3D> GetBoltPositions(BoltGroup boltGroup)
		{
			ArrayList arrayList = boltGroup.BoltPositions;
			List<Point3D> list = new List<Point3D>();
			IEnumerator enumerator = arrayList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Point position = enumerator.Current as Point;

					Point3D point3D = new Point3D();
					point3D.X = position.X;
					point3D.Y = position.Y;
					point3D.Z = position.Z;
					list.Add(point3D);
				}
			}
			finally
			{
				if (enumerator is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the contour points unchanged, together with a frame whose origin is the first
		/// point and whose Y axis is the direction of the first edge.
		/// </summary>
		private static Tuple<Matrix44, List<IPoint3D>> GetPolygonPlacement(PolygonNode polygonNode, BentPlate bentPlate)
		{
			var contourPoints = new List<WpfPoint3D>();

			List<IPoint3D> list = new List<IPoint3D>();

			foreach (ContourPoint item in polygonNode.Contour.ContourPoints)
			{
				contourPoints.Add(new WpfPoint3D(item.X, item.Y, item.Z));
				list.Add(new Point3D(item.X, item.Y, item.Z));
			}

			// At least three contour points are needed. The Y axis follows the first edge. If the
			// first two edges are collinear, a later vertex that is off the first edge's line gives the
			// normal instead.
			WpfPoint3D firstPoint = contourPoints[0];
			var origin = new WpfVector3D(firstPoint.X, firstPoint.Y, firstPoint.Z);
			WpfVector3D edge = contourPoints[1] - contourPoints[0];
			edge.Normalize();
			var axisY = new Vector3D(edge.X, edge.Y, edge.Z);
			edge = contourPoints[1] - contourPoints[0];
			WpfVector3D nextEdge = contourPoints[2] - contourPoints[1];
			WpfVector3D normal = WpfVector3D.CrossProduct(edge, nextEdge);
			if (normal.Length == 0.0)
			{
				// For the contour (0,0,0),(1,0,0),(2,0,0),(2,1,0), the first product is zero, and
				// k = 3 gives (1,0,0)×(2,1,0) = (0,0,1). If every point is collinear, the normal
				// stays zero and normalizing it yields NaN components.
				for (int k = 3; k < contourPoints.Count && normal.Length == 0.0; k++)
				{
					normal = WpfVector3D.CrossProduct(edge, contourPoints[k] - contourPoints[0]);
				}
			}

			normal.Normalize();
			var axisZ = new Vector3D(normal.X, normal.Y, normal.Z);
			// X completes the frame as the library's vector product of Z and Y.
			var axisX = axisZ * axisY;
			return new Tuple<Matrix44, List<IPoint3D>>(new Matrix44(new Point3D(origin.X, origin.Y, origin.Z), axisX, axisY, axisZ), list);
		}

		/// <summary>
		/// Asks for one double report property, named by resource string 8053, and unboxes it. If
		/// the property is not returned, the lookup yields null and the unboxing throws.
		/// </summary>
		private static double GetPlateThickness(ContourPlate contourPlate)
		{
			Hashtable profileHashTable = new Hashtable();
			ArrayList parameters = new ArrayList();
			parameters.Add(ResourceStrings.Get(8053));
			contourPlate.GetDoubleReportProperties(parameters, ref profileHashTable);
			return (double)profileHashTable[ResourceStrings.Get(8053)];
		}

		private static List<IPoint3D> GetContourPlatePoints(ContourPlate contourPlate)
		{
			// Picks the first face of the fitted solid whose unit normal matches the plate's
			// X-by-Y normal to within 1E-08. The opposite face differs by length 2, so it is never
			// picked. If no face matches, the enumerator's Current after the loop is used.
			Solid solid = contourPlate.GetSolid(Solid.SolidCreationTypeEnum.FITTED);
			CoordinateSystem coordinateSystem = contourPlate.GetCoordinateSystem();
			var plateNormal = coordinateSystem.AxisX.Cross(coordinateSystem.AxisY);
			var normal = new WpfVector3D(plateNormal.X, plateNormal.Y, plateNormal.Z);
			normal.Normalize();
			FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();
			Face face = null;
			while (faceEnumerator.MoveNext())
			{
				var faceNormal = new WpfVector3D(faceEnumerator.Current.Normal.X, faceEnumerator.Current.Normal.Y, faceEnumerator.Current.Normal.Z);
				faceNormal.Normalize();
				if ((faceNormal - normal).Length < 1E-08)
				{
					face = faceEnumerator.Current;
					break;
				}
			}
			if (face == null)
			{
				face = faceEnumerator.Current;
			}
			// Only the first loop of the face is read, so any further loops on it are left out. A
			// face with no loop throws with resource message 7934.
			LoopEnumerator loopEnumerator = face.GetLoopEnumerator();
			if (!loopEnumerator.MoveNext())
			{
				throw new Exception(ResourceStrings.Get(7934));
			}
			VertexEnumerator vertexEnumerator = loopEnumerator.Current.GetVertexEnumerator();
			List<IPoint3D> list = new List<IPoint3D>();
			while (vertexEnumerator.MoveNext())
			{
				list.Add(new Point3D(vertexEnumerator.Current.X, vertexEnumerator.Current.Y, vertexEnumerator.Current.Z));
			}
			return list;
		}

		/// <summary>
		/// Measures the solid twice. The centre comes from its minimum and maximum in the current
		/// work plane. The half-lengths l, w and h come from the solid read with the beam's own
		/// system as work plane, so they follow the beam's axes.
		/// </summary>
		private static OBB GetBoundingBox(Model model, Beam beam)
		{
			OBB result = null;
			if (beam != null)
			{
				WorkPlaneHandler workPlaneHandler = model.GetWorkPlaneHandler();
				TransformationPlane originalTransformationPlane = workPlaneHandler.GetCurrentTransformationPlane();
				Solid solid = beam.GetSolid();
				Point point = solid.MinimumPoint;
				Point point2 = solid.MaximumPoint;
				Point center = GetMidPoint(point, point2);
				// Read before the plane is switched, so the axes and the centre are both in the
				// caller's plane.
				CoordinateSystem localCoordinateSystem = beam.GetCoordinateSystem();
				TransformationPlane transformationPlane = new TransformationPlane(localCoordinateSystem);
				workPlaneHandler.SetCurrentTransformationPlane(transformationPlane);
				Solid solid2 = beam.GetSolid();
				Point minimumPoint = solid2.MinimumPoint;
				Point maximumPoint = solid2.MaximumPoint;

				double l = (maximumPoint.X - minimumPoint.X) / 2.0;
				double w = (maximumPoint.Y - minimumPoint.Y) / 2.0;
				double h = (maximumPoint.Z - minimumPoint.Z) / 2.0;

				// Except for the three classes named by resource strings 9693, 9714 and 9727, a
				// half-width or half-height under 50 is doubled. A 20 mm plate has h = 10, which
				// becomes 20.
				if (beam.Class != ResourceStrings.Get(9693)
					&& beam.Class != ResourceStrings.Get(9714)
					&& beam.Class != ResourceStrings.Get(9727))
				{
					if (w < 50)
					{
						w *= 2;
					}

					if (h < 50)
					{
						h *= 2;
					}
				}

				// Restores the caller's work plane, so later reads such as the centre line come
				// back in that plane.
				workPlaneHandler.SetCurrentTransformationPlane(originalTransformationPlane);
				result = new OBB(center, localCoordinateSystem.AxisX, localCoordinateSystem.AxisY, localCoordinateSystem.AxisX.Cross(localCoordinateSystem.AxisY), l, w, h);
			}
			return result;
		}

		/// <summary>
		/// Normalizes the object's X and Y axes and their product. These are passed to Matrix44 in
		/// the order X, product, Y, with the coordinate system's origin.
		/// </summary>
		private static Matrix44 GetMatrix(ModelObject modelObject)
		{
			CoordinateSystem coordinateSystem = modelObject.GetCoordinateSystem();
			Point3D origin = new Point3D(coordinateSystem.Origin.X, coordinateSystem.Origin.Y, coordinateSystem.Origin.Z);
			var axis = new Vector3D(coordinateSystem.AxisX.X, coordinateSystem.AxisX.Y, coordinateSystem.AxisX.Z);
			Vector3D axisX = axis.Normalize;
			axis = new Vector3D(coordinateSystem.AxisY.X, coordinateSystem.AxisY.Y, coordinateSystem.AxisY.Z);
			Vector3D axisY = axis.Normalize;

			axis = axisX * axisY;
			Vector3D normal = axis.Normalize;
			return new Matrix44(origin, axisX, normal, axisY);
		}

		/// <summary>
		/// Returns the centre of the box spanned by the two points: minimum (0,0,0) and maximum
		/// (10,4,2) give (5,2,1).
		/// </summary>
		private static Point GetMidPoint(Point minimumPoint, Point maximumPoint)
		{
			double x = minimumPoint.X + ((maximumPoint.X - minimumPoint.X) / 2.0);
			double y = minimumPoint.Y + ((maximumPoint.Y - minimumPoint.Y) / 2.0);
			double z = minimumPoint.Z + ((maximumPoint.Z - minimumPoint.Z) / 2.0);
			return new Point(x, y, z);
		}
	}
}
