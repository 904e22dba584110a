/*
 * Converts a list of Advance Steel object ids into neutral BIM items (members, plates, welds and
 * fastener grids) and returns whatever an ItemsSorter makes of them. FindJoints resolves each
 * handle, branches on the object type and builds each item with FindPlate, FindMember,
 * GetPointsFromScrewBoltPattern and the GetOCSMatrixTo overloads. Plates carry outline points
 * mapped through their OCS matrix, beams carry start and end points plus a profile bounding box,
 * and bolt patterns carry their bolt points. An anchor pattern also yields a synthetic member
 * along the column it belongs to. Apart from the two static fields, calls share no state.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Connection;
using Autodesk.AdvanceSteel.ConstructionObjects;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.AdvanceSteel.Workplane;
using CI.Geometry2D;
using CI.Geometry3D;
using PrideZa.BIM.Common;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Beam = Autodesk.AdvanceSteel.Modelling.Beam;
using Media3D = System.Windows.Media.Media3D;
using Plate = Autodesk.AdvanceSteel.Modelling.Plate;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin.Utils
{
	public static class BulkSelectionHelper
	{
		/// <summary>
		/// Name of the dummy StraightBeam wrapped by the synthetic member that FindJoints builds
		/// for an anchor pattern.
		/// </summary>
		public const string FakeAnchorItem = "Anchor";

		internal static double ToleranceEpsilon = 1E-09;

		/// <summary>
		/// Walks the ids in order and fills four lists, then hands them to the sorter. Ids that
		/// resolve to nothing, unknown types and casts that fail are skipped without error, so the
		/// result may hold fewer items than ids.
		/// </summary>
		public static SorterResult FindJoints(List<ObjectId> partsEnumerator)
		{
			var members = new List<PrideZa.BIM.Common.Member>();
			var plates = new List<PrideZa.BIM.Common.Plate>();
			var welds = new List<PrideZa.BIM.Common.Weld>();
			var grids = new List<PrideZa.BIM.Common.FastenerGrid>();
			foreach (var objectId in partsEnumerator)
			{
				Autodesk.AdvanceSteel.CADAccess.FilerObject filerObj = FilerObject.GetFilerObjectByHandle(objectId.Handle);
				// A handle that no longer resolves gives null and is ignored rather than stopping
				// the whole selection.
				if (!Equals(filerObj, null))
				{
					FilerObject.eObjectType objectType = filerObj.Type();
					switch (objectType)
					{
						case FilerObject.eObjectType.kPlate:
							{
								var plate = FindPlate(filerObj);
								plates.Add(plate);
								break;
							}

						// Each fold of a folded plate becomes a separate plate, with its own OCS
						// and outline built the same way FindPlate does.
						case FilerObject.eObjectType.kFoldedPlate:
							foreach (PlateFold easModel in (filerObj as FoldedPlate).GetModel())
							{
								var ocs = GetOCSMatrixTo((Plate)easModel);
								var points2D = GetFacePolyline2Dpoints(easModel);
								plates.Add(ModelUtilsConvertors.GetIdeaPlateFromEasPlate(easModel, ocs, points2D, easModel.GetThicknessValue()));
							}

							break;
						// Every bolt pattern case follows one pipeline: a cast, an OCS from the
						// ActiveConstructionElement overload (no thickness shift), the bolt
						// points, and then a grid. A failed cast only breaks out of the case.
						case FilerObject.eObjectType.kBoltPattern:
							var boltPattern = filerObj as ScrewBoltPattern;
							if (boltPattern == null)
							{
								break;
							}

							var ocsCircle = GetOCSMatrixTo(boltPattern);
							var pointsCircle = GetPointsFromScrewBoltPattern(boltPattern);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(boltPattern, ocsCircle, pointsCircle));
							break;
						case FilerObject.eObjectType.kFinitRectBoltPattern:
							var boltPatternFinit = filerObj as FinitRectScrewBoltPattern;
							if (boltPatternFinit == null)
							{
								break;
							}

							var ocsFinit = GetOCSMatrixTo(boltPatternFinit);
							var pointsFinit = GetPointsFromScrewBoltPattern(boltPatternFinit);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(boltPatternFinit, ocsFinit, pointsFinit));
							break;
						case FilerObject.eObjectType.kInfinitRectBoltPattern:
							var boltPatternInfRect = filerObj as InfinitRectScrewBoltPattern;
							if (boltPatternInfRect == null)
							{
								break;
							}

							var ocsInfinitRect = GetOCSMatrixTo(boltPatternInfRect);
							var pointsInfinitRect = GetPointsFromScrewBoltPattern(boltPatternInfRect);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(boltPatternInfRect, ocsInfinitRect, pointsInfinitRect));
							break;
						case FilerObject.eObjectType.kInfinitMidBoltPattern:
							var boltPatternInfMid = filerObj as InfinitMidScrewBoltPattern;
							if (boltPatternInfMid == null)
							{
								break;
							}

							var ocsInfinitMid = GetOCSMatrixTo(boltPatternInfMid);
							var pointsInfinitMid = GetPointsFromScrewBoltPattern(boltPatternInfMid);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(boltPatternInfMid, ocsInfinitMid, pointsInfinitMid));
							break;
						case FilerObject.eObjectType.kCircleBoltPattern:
							var boltPatternCircle = filerObj as CircleScrewBoltPattern;
							if (boltPatternCircle == null)
							{
								break;
							}

							var ocsCirclePattern = GetOCSMatrixTo(boltPatternCircle);
							var pointsCirclePattern = GetPointsFromScrewBoltPattern(boltPatternCircle);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(boltPatternCircle, ocsCirclePattern, pointsCirclePattern));
							break;
						case FilerObject.eObjectType.kScrewBoltPattern:
							var screwBoltPattern = filerObj as ScrewBoltPattern;
							if (screwBoltPattern == null)
							{
								break;
							}

							var ocsScrewPattern = GetOCSMatrixTo(screwBoltPattern);
							var pointsScrewPattern = GetPointsFromScrewBoltPattern(screwBoltPattern);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(screwBoltPattern, ocsScrewPattern, pointsScrewPattern));
							break;
						// The anchor grid is added first, so it stays in the result even when no
						// column beam is found below.
						case FilerObject.eObjectType.kAnchorPattern:
							var boltPatternAnchor = filerObj as AnchorPattern;
							if (boltPatternAnchor == null)
							{
								break;
							}

							var ocsAnchorPattern = GetOCSMatrixTo(boltPatternAnchor);
							var pointsAnchorPattern = GetPointsFromScrewBoltPattern(boltPatternAnchor);
							grids.Add(ModelUtilsConvertors.GetIdeaGridFromAS(boltPatternAnchor, ocsAnchorPattern, pointsAnchorPattern));

							// The column is taken as the first construction object of the
							// pattern's source.
							var colHandle = boltPatternAnchor?.GetSource()?.GetConstructionObjects()?.First().Handle;

							// If that object is not a beam, only the anchor grid is kept.
							var anchorBeam = (FilerObject.GetFilerObjectByHandle(colHandle) as Beam);
							if (anchorBeam == null)
							{
								break;
							}

							var anchorMember = FindMember(anchorBeam);
							var mocs = Transformations.GetOCSMatrixTo(anchorMember);
							var start = anchorBeam.StartPointWithMarginal;
							var end = anchorBeam.EndPointWithMarginal;

							// Picks the column end nearer the anchor origin. The synthetic member
							// then runs from the anchor origin for one beam length along the
							// column X axis, or ends at the anchor origin. Example: beam origin
							// (0,0,0), X axis (0,0,1), length 3000 and start nearest: the member
							// runs from the anchor origin to (0,0,3000).
							if (start.Distance(boltPatternAnchor.Origin()) < end.Distance(boltPatternAnchor.Origin()))
							{
								start = new Autodesk.AdvanceSteel.Geometry.Point3d(boltPatternAnchor.Origin().X, boltPatternAnchor.Origin().Y, boltPatternAnchor.Origin().Z);
								Autodesk.AdvanceSteel.Geometry.Point3d beamOrigin = anchorBeam.Origin();
								end = beamOrigin + new Autodesk.AdvanceSteel.Geometry.Vector3d(mocs.AxisX.DirectionX, mocs.AxisX.DirectionY, mocs.AxisX.DirectionZ) * anchorBeam.GetLength();
							}
							else
							{
								Autodesk.AdvanceSteel.Geometry.Point3d beamOrigin = anchorBeam.Origin();
								start = beamOrigin + new Autodesk.AdvanceSteel.Geometry.Vector3d(mocs.AxisX.DirectionX, mocs.AxisX.DirectionY, mocs.AxisX.DirectionZ) * -anchorBeam.GetLength();
								end = new Autodesk.AdvanceSteel.Geometry.Point3d(boltPatternAnchor.Origin().X, boltPatternAnchor.Origin().Y, boltPatternAnchor.Origin().Z);
							}

							// The wrapped beam has zero points and a zero vector. Geometry comes
							// from the column's OCS, the computed endpoints and the column's
							// profile name.
							var anchorItem = new PrideZa.BIM.Common.Member(new StraightBeam(BulkSelectionHelper.FakeAnchorItem, new Autodesk.AdvanceSteel.Geometry.Point3d(), new Autodesk.AdvanceSteel.Geometry.Point3d(), new Autodesk.AdvanceSteel.Geometry.Vector3d()), mocs, new CI.Geometry3D.Point3D(start.X, start.Y, start.Z), new CI.Geometry3D.Point3D(end.X, end.Y, end.Z), anchorMember.ProfileName);
							members.Add(anchorItem);
							break;
						case FilerObject.eObjectType.kStraightBeam:
						case FilerObject.eObjectType.kPolyBeam:
							// Straight and poly beams share one path, because both are handled
							// through the Beam cast.
							var selectedBeam = filerObj as Beam;
							if (selectedBeam != null)
							{
								var member = FindMember(selectedBeam);
								members.Add(member);
							}

							break;
						case FilerObject.eObjectType.kWeldPoint:
							var weldPoint = filerObj as WeldPoint;
							if (weldPoint == null)
							{
								break;
							}

							// Gathers the parts linked to the weld in the shop location. Only
							// plates and beams are kept, and the Plate cast is tried before the
							// Beam cast.
							ConnectionUtils.SeamBasicInfo.GetPlatesAndTeamlsForSeam(weldPoint, out IEnumerable<ObjectId> linkedItems, AtomicElement.eAssemblyLocation.kInShop);
							var weldedParts = new List<PrideZa.BIM.Common.Item>();

							foreach (var linkedId in linkedItems)
							{
								var linkedObject = linkedId.GetObject();
								if (linkedObject.IsKindOf(FilerObject.eObjectType.kPlate) || linkedObject.IsKindOf(FilerObject.eObjectType.kBeam))
								{
									var plate = linkedObject as Plate;

									if (plate != null)
									{
										weldedParts.Add(FindPlate(plate));
									}
									else
									{
										var beam = linkedObject as Beam;

										if (beam != null)
										{
											weldedParts.Add(FindMember(beam));
										}
									}
								}
							}

							// A weld needs two parts. With fewer it is dropped, and with more only
							// the first two in linked order are used.
							if (weldedParts.Count <= 1)
							{
								break;
							}

							welds.Add(ModelUtilsConvertors.GetIdeaWeldFromAS(weldPoint, weldedParts[0], weldedParts[1]));
							break;
						default:
							break;
					}
				}
			}

			// All four item kinds go to the sorter together, with default SorterSettings.
			var itemsData = new SorterData();
			itemsData.AddMembers(members);
			itemsData.AddPlates(plates);
			itemsData.AddWelds(welds);
			itemsData.AddFastenerGrids(grids);

			var itemSorter = new ItemsSorter();
			var setting = new SorterSettings();
			return itemSorter.Sort(itemsData, setting);
		}

		/// <summary>
		/// Reads the plate's face polyline in the plate's own CS and maps each vertex through the
		/// plate OCS from GetOCSMatrixTo(Plate), which includes the portioning shift.
		/// </summary>
		private static List<IPoint3D> GetFacePolyline2Dpoints(Plate plate)
		{
			var wcs = plate.CS;
			var facePolyline = plate.GetFacePolyline3d(wcs, true, true, BodyContext.eBodyContext.kNormal);
			Autodesk.AdvanceSteel.Geometry.Point3d[] points;

			// for circle shapes returns bulge so we must GetVertex
			if (facePolyline.IsCircleOrArc())
			{
				// approximate circle
				var vertex = facePolyline.GetVertices()[0];
				var origin = vertex.GetPoint();
				// The bulge is used directly as the circle radius.
				var radius = vertex.GetBulge();

				// The circle becomes 24 points spaced 15 degrees apart, starting at (0, r) from
				// the centre. For example, i = 6 gives an angle of π/2, so the point is (r, 0)
				// from the centre. Z is fixed at 0.
				points = new Autodesk.AdvanceSteel.Geometry.Point3d[24];
				for (int i = 0; i < 24; i++)
				{
					var angleRad = (2 * Math.PI / 24) * i;
					var x = radius * Math.Sin(angleRad);
					var y = radius * Math.Cos(angleRad);
					var arcPoint = new Autodesk.AdvanceSteel.Geometry.Point3d(x + origin.X, y + origin.Y, 0);
					points[i] = arcPoint;
				}
			}
			else
			{
				points = facePolyline.GetVertices3d();
			}

			var points2D = new List<IPoint3D>();
			var matrix44 = GetOCSMatrixTo(plate);
			foreach (var point in points)
			{
				// Collineation applies the full matrix to each vertex, so the output keeps the
				// vertex order of the polyline or approximation.
				points2D.Add(matrix44.Collineation(new CI.Geometry3D.Point3D(point.X, point.Y, point.Z)));
			}

			return points2D;
		}

		/// <summary>
		/// Treats two items as equal when their underlying FilerObjects give the same asLong value.
		/// The hash uses that same value, so the comparer is consistent with Equals.
		/// </summary>
		private class ItemIdentityComparer : IEqualityComparer<PrideZa.BIM.Common.Item>
		{
			public bool Equals(PrideZa.BIM.Common.Item x, PrideZa.BIM.Common.Item y)
			{
				var objId = (x.Object as Autodesk.AdvanceSteel.CADAccess.FilerObject).asLong();
				return objId == (y.Object as Autodesk.AdvanceSteel.CADAccess.FilerObject).asLong();
			}

			public int GetHashCode(PrideZa.BIM.Common.Item obj)
			{
				var objId = (obj.Object as Autodesk.AdvanceSteel.CADAccess.FilerObject).asLong();
				return objId.GetHashCode();
			}
		}

		/// <summary>
		/// Copies each bolt point into a CI Point3D with the coordinates unchanged and in the order
		/// GetBoltPoints returns them.
		/// </summary>
		private static List<CI.Geometry3D.Point3D> GetPointsFromScrewBoltPattern(ScrewBoltPattern pattern)
		{
			pattern.GetBoltPoints(out Autodesk.AdvanceSteel.Geometry.Point3d[] points);
			var points3d = new List<CI.Geometry3D.Point3D>();
			foreach (var point in points)
			{
				points3d.Add(new CI.Geometry3D.Point3D() { X = point.X, Y = point.Y, Z = point.Z });
			}

			return points3d;
		}

		/// <summary>
		/// Used both for plate objects in the selection and for plates linked to a weld, so welded
		/// plates get the same OCS and outline as standalone ones.
		/// </summary>
		private static PrideZa.BIM.Common.Plate FindPlate(Autodesk.AdvanceSteel.CADAccess.FilerObject plateObj)
		{
			var plate = plateObj as Plate;
			var ocs = GetOCSMatrixTo(plate);
			var points2D = GetFacePolyline2Dpoints(plate);
			return ModelUtilsConvertors.GetIdeaPlateFromEasPlate(plate, ocs, points2D, plate.GetThicknessValue());
		}

		/// <summary>
		/// Uses the start and end points including marginals, not the bare system line. The
		/// bounding box comes from the profile type and keeps only its X and Y, as a Rect in the
		/// cross-section plane.
		/// </summary>
		private static PrideZa.BIM.Common.Member FindMember(Autodesk.AdvanceSteel.Modelling.Beam beam)
		{
			var ocs = GetOCSMatrixTo(beam);
			var start = beam.StartPointWithMarginal;
			var end = beam.EndPointWithMarginal;
			var start3d = new CI.Geometry3D.Point3D(start.X, start.Y, start.Z);
			var end3d = new CI.Geometry3D.Point3D(end.X, end.Y, end.Z);

			var profileType = Profile.GetProfile((int)beam.GetProfileType()).GetProfileType();

			Autodesk.AdvanceSteel.Geometry.Point3d minimum;
			Autodesk.AdvanceSteel.Geometry.Point3d maximum;
			profileType.GetBBox(out minimum, out maximum);
			var bounding = new Rect(new System.Windows.Point(minimum.X, minimum.Y), new System.Windows.Point(maximum.X, maximum.Y));
			return new PrideZa.BIM.Common.Member(beam, ocs, start3d, end3d, bounding);
		}

		/// <summary>
		/// Unlike the other overloads, this one moves the origin along the plate Z axis by
		/// (portioning − 0.5) × thickness. The sign is +1 for kOnSide and −1 otherwise. Example:
		/// portioning 1, thickness 10 and kOnSide give +5. Portioning 0.5 gives no shift.
		/// </summary>
		private static Matrix44 GetOCSMatrixTo(Plate plate)
		{
			plate.CS.GetCoordSystem(out Autodesk.AdvanceSteel.Geometry.Point3d origin, out Autodesk.AdvanceSteel.Geometry.Vector3d xAxis,
				out Autodesk.AdvanceSteel.Geometry.Vector3d yAxis, out Autodesk.AdvanceSteel.Geometry.Vector3d zAxis);
			var plateOrigin = new Media3D.Point3D(origin.X, origin.Y, origin.Z);
			var plateXAxis = new Media3D.Vector3D(xAxis.X, xAxis.Y, xAxis.Z);
			var plateYAxis = new Media3D.Vector3D(yAxis.X, yAxis.Y, yAxis.Z);
			var plateZAxis = new Media3D.Vector3D(zAxis.X, zAxis.Y, zAxis.Z);

			var portioning = plate.Portioning;
			plateOrigin = plateOrigin + (((plate.GetBeamOrientation() == Orientation.kOnSide) ? 1 : -1) * (portioning - 0.5) * plate.GetThicknessValue() * plateZAxis);

			var ocsOrigin = new CI.Geometry3D.Point3D(plateOrigin.X, plateOrigin.Y, plateOrigin.Z);
			var ocsXAxis = new CI.Geometry3D.Vector3D(plateXAxis.X, plateXAxis.Y, plateXAxis.Z);
			ocsXAxis = ocsXAxis.Normalize;
			var ocsYAxis = new CI.Geometry3D.Vector3D(plateYAxis.X, plateYAxis.Y, plateYAxis.Z);
			ocsYAxis = ocsYAxis.Normalize;

			// Only the origin, X and Y are passed, and Z is not given explicitly.
			return new Matrix44(ocsOrigin, ocsXAxis, ocsYAxis);
		}

		/// <summary>
		/// Used for bolt and anchor patterns. The origin and normalised X and Y axes come straight
		/// from the CS, with no thickness adjustment.
		/// </summary>
		private static Matrix44 GetOCSMatrixTo(Autodesk.AdvanceSteel.ConstructionTypes.ActiveConstructionElement plate)
		{
			plate.CS.GetCoordSystem(out Autodesk.AdvanceSteel.Geometry.Point3d origin, out Autodesk.AdvanceSteel.Geometry.Vector3d xAxis,
				out Autodesk.AdvanceSteel.Geometry.Vector3d yAxis, out Autodesk.AdvanceSteel.Geometry.Vector3d zAxis);

			var plateOrigin = new CI.Geometry3D.Point3D(origin.X, origin.Y, origin.Z);
			var plateXAxisV = new CI.Geometry3D.Vector3D(xAxis.X, xAxis.Y, xAxis.Z);
			var plateYAxisV = new CI.Geometry3D.Vector3D(yAxis.X, yAxis.Y, yAxis.Z);
			plateXAxisV = plateXAxisV.Normalize;
			plateYAxisV = plateYAxisV.Normalize;

			return new Matrix44(plateOrigin, plateXAxisV, plateYAxisV);
		}

		/// <summary>
		/// X and Z come from the beam CS. Y is not read from the CS but rebuilt as the normalised
		/// product of X and Z, so it is perpendicular to both.
		/// </summary>
		private static Matrix44 GetOCSMatrixTo(Autodesk.AdvanceSteel.Modelling.Beam beam)
		{
			beam.CS.GetCoordSystem(out Autodesk.AdvanceSteel.Geometry.Point3d origin, out Autodesk.AdvanceSteel.Geometry.Vector3d xAxis,
				out Autodesk.AdvanceSteel.Geometry.Vector3d yAxis, out Autodesk.AdvanceSteel.Geometry.Vector3d zAxis);

			var plateOrigin = new CI.Geometry3D.Point3D(origin.X, origin.Y, origin.Z);
			var plateXAxisV = new CI.Geometry3D.Vector3D(xAxis.X, xAxis.Y, xAxis.Z);
			plateXAxisV = plateXAxisV.Normalize;
			var plateZAxisV = new CI.Geometry3D.Vector3D(zAxis.X, zAxis.Y, zAxis.Z);
			plateZAxisV = plateZAxisV.Normalize;

			var plateYAxisV = (plateXAxisV * plateZAxisV).Normalize;

			return new Matrix44(plateOrigin, plateXAxisV, plateYAxisV, plateZAxisV);
		}

		/// <summary>
		/// Returns the midpoint of the two points. For example, (0,0,0) and (2,4,6) give (1,2,3).
		/// </summary>
		private static Autodesk.AdvanceSteel.Geometry.Point3d GetBottomPoint(Autodesk.AdvanceSteel.Geometry.Point3d point1, Autodesk.AdvanceSteel.Geometry.Point3d point2)
		{
			var x = point1.X + ((point2.X - point1.X) / 2);
			var y = point1.Y + ((point2.Y - point1.Y) / 2);
			var z = point1.Z + ((point2.Z - point1.Z) / 2);

			return new Autodesk.AdvanceSteel.Geometry.Point3d(x, y, z);
		}
	}
}
