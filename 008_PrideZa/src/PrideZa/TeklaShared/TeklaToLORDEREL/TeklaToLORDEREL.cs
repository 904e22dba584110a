/*
 * Converts the reinforcement attached to a Tekla beam into OpenModel RebarGeneral objects.
 * ImportRebarFromBeam walks the beam's children and passes single rebars to ImportSingleRebar and
 * rebar groups to ImportRebarGroup. Both fetch two geometry lists from Tekla and hand them to
 * ImportRebarSet, which pairs the lists by index and builds one RebarGeneral per geometry in
 * ImportRebarGeometry, as a polyline with optional start and end hook bends. Back in
 * ImportRebarFromBeam, each result gets a material reference and a name, and any other child type
 * is added once per distinct type to a warning message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.BaseProperties;
using SyneLin.OpenModel.Message;
using PrideZa.BimApi;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Returns an empty list for a null beam. The ID read from each child is the child
		/// reinforcement's own identifier, not the beam's. Names come from GetName with that ID and
		/// the bar's index within the child, so the index restarts at 0 for every child.
		/// </summary>
		public List<SyneLin.OpenModel.Model.RebarGeneral> ImportRebarFromBeam(OpenModel openStructModel, Beam beam1)
		{
			List<SyneLin.OpenModel.Model.RebarGeneral> listRebars = new List<SyneLin.OpenModel.Model.RebarGeneral>();
			if (beam1 == null)
			{
				return listRebars;
			}
			ModelObjectEnumerator childs = beam1.GetChildren();

			bool warningGiven = false;
			string warningMessage = string.Empty;
			// Holds the child types already reported, so each unsupported type is added to
			// warningMessage only once however many children of that type appear.
			List<System.Type> NotSupportedElmeneTypeList = new List<System.Type>();
			while (childs.MoveNext())
			{
				int intParentID = childs.Current.Identifier.ID;
				List<SyneLin.OpenModel.Model.RebarGeneral> listRebarsGeneral = null;
				SingleRebar rebarSingle = childs.Current as SingleRebar;
				if (rebarSingle != null)
				{
					listRebarsGeneral = ImportSingleRebar(rebarSingle);
				}
				else
				{
					RebarGroup rebarGroup = childs.Current as RebarGroup;
					if (rebarGroup != null)
					{
						listRebarsGeneral = ImportRebarGroup(rebarGroup);
						for (int i = 0; i < listRebarsGeneral.Count; i++)
						{
							// Only rebar-group results receive AssemblyMainPartId; single-rebar
							// results keep whatever ImportSingleRebar left there.
							listRebarsGeneral[i].AssemblyMainPartId = intParentID;
						}
					}
					else
					{
						//Not supported elements
						warningGiven = true;
						if (!NotSupportedElmeneTypeList.Contains(childs.Current.GetType()))
						{
							warningMessage = string.Concat(warningMessage, "Reinforcement members of type ", childs.Current.GetType().Name);
							NotSupportedElmeneTypeList.Add(childs.Current.GetType());
						}
					}

				}
				// The list is non-null only in the SingleRebar and RebarGroup branches, so the
				// Reinforcement casts below always see one of those two types.
				if (listRebarsGeneral != null)
				{
					SyneLin.OpenModel.Material.Material material = null;
					MaterialItem materialItem = GetMaterialItem(childs.Current as Reinforcement);
					if (materialItem != null)
					{
						material = GetReinforcementMaterial(openStructModel, materialItem);
					}
					// Falls back to a grade-based material when the child has no catalog material
					// item, or when that item gives no material.
					if (material == null)
					{
						material = GetMaterialFromReinforcement(openStructModel, (childs.Current as Reinforcement).Grade);

					}
					for (int i = 0; i < listRebarsGeneral.Count; i++)
					{
						// Every bar from one child shares one material, wrapped in a fresh
						// ReferenceElement per bar.
						listRebarsGeneral[i].Material = new ReferenceElement(material);
						listRebarsGeneral[i].Name = GetName(intParentID, i);
					}
					listRebars.AddRange(listRebarsGeneral);

				}
			}
			return listRebars;
		}

		private List<SyneLin.OpenModel.Model.RebarGeneral> ImportSingleRebar(SingleRebar rebar)
		{
			List<SyneLin.OpenModel.Model.RebarGeneral> listRebars = new List<SyneLin.OpenModel.Model.RebarGeneral>();
			if (rebar == null)
			{
				return listRebars;
			}
			ArrayList startPoints = rebar.GetRebarGeometries(true);
			ArrayList endPoints = rebar.GetRebarGeometries(false);
			RebarHookData rebarStartHookData = rebar.StartHook;
			RebarHookData rebarEndHookData = rebar.EndHook;

			// The list fetched with true is used only to find hook points, and the list fetched
			// with false supplies the bar shapes. Swapping the two arguments would change both
			// results.
			List<SyneLin.OpenModel.Model.RebarGeneral> rebarGeneral = ImportRebarSet(endPoints, startPoints, rebarStartHookData, rebarEndHookData);
			if (rebarGeneral == null)
			{
				return listRebars;
			}
			CoordinateSystem coordinateSystem = rebar.GetCoordinateSystem();
			// The rebar's local X axis is copied component by component into the OpenModel vector
			// and set as BarXDir on every bar made from this rebar.
			global::Tekla.Structures.Geometry3d.Vector v = new Vector(coordinateSystem.AxisX.X, coordinateSystem.AxisX.Y, coordinateSystem.AxisX.Z);
			for (int i = 0; i < rebarGeneral.Count; i++)
			{
				SyneLin.OpenModel.Model.RebarGeneral partRebar = rebarGeneral[i];
				if (partRebar != null)
				{
					SyneLin.OpenModel.Geometry3D.Vector3D vector3D = new SyneLin.OpenModel.Geometry3D.Vector3D();
					vector3D.X = v.X;
					vector3D.Y = v.Y;
					vector3D.Z = v.Z;
					partRebar.BarXDir = vector3D;
					// Single rebars are always typed Single, with no catalog lookup or orientation
					// test.
					partRebar.RebarGeneralType = SyneLin.OpenModel.Model.RebarGeneralType.Single;
				}
			}
			listRebars.AddRange(rebarGeneral);
			return listRebars;
		}

		private List<SyneLin.OpenModel.Model.RebarGeneral> ImportRebarGroup(RebarGroup rebar)
		{
			List<SyneLin.OpenModel.Model.RebarGeneral> listRebars = new List<SyneLin.OpenModel.Model.RebarGeneral>();
			if (rebar == null)
			{
				return listRebars;
			}
			ArrayList startPoints = rebar.GetRebarGeometries(true);
			ArrayList endPoints = rebar.GetRebarGeometries(false);
			RebarHookData startHookData = rebar.StartHook;
			RebarHookData endHookData = rebar.EndHook;

			List<SyneLin.OpenModel.Model.RebarGeneral> rebarGeneral = ImportRebarSet(endPoints, startPoints, startHookData, endHookData);
			if (rebarGeneral == null)
			{
				return listRebars;
			}
			CoordinateSystem coordinateSystem = rebar.GetCoordinateSystem();
			// Despite its name, this vector holds the group's X axis. It is used both as BarXDir
			// and in the stud test below.
			Vector zAxis = new Vector(coordinateSystem.AxisX.X, coordinateSystem.AxisX.Y, coordinateSystem.AxisX.Z);

			SyneLin.OpenModel.Model.RebarGeneralType barType = SyneLin.OpenModel.Model.RebarGeneralType.Normal;
			// A catalog bar type is used only when the grade and size match exactly one catalog
			// item and GetBarType reports something other than Normal. With zero or several
			// matches the orientation test decides instead.
			List<RebarItem> list = GetRebarItems(rebar.Grade, rebar.Size);
			if (list != null)
			{
				if (list.Count == 1)
				{
					SyneLin.OpenModel.Model.RebarGeneralType type1 = GetBarType(list[0]);
					if (type1 != SyneLin.OpenModel.Model.RebarGeneralType.Normal)
					{
						barType = type1;
					}
				}
			}
			if (barType == SyneLin.OpenModel.Model.RebarGeneralType.Normal)
			{
				// Still Normal, so the group is marked Stud when its X axis matches the parent
				// part's X axis according to IsSameVector. For example, when both axes point the
				// same way, the group becomes Stud.
				Vector vector = rebar.Father.GetCoordinateSystem().AxisX;
				bool standup = IsSameVector(vector, zAxis);
				if (standup)
				{
					barType = SyneLin.OpenModel.Model.RebarGeneralType.Stud;
				}
			}
			for (int i = 0; i < rebarGeneral.Count; i++)
			{
				SyneLin.OpenModel.Model.RebarGeneral partRebar = rebarGeneral[i];
				if (partRebar != null)
				{
					SyneLin.OpenModel.Model.RebarGeneral rebarPart = partRebar;
					SyneLin.OpenModel.Geometry3D.Vector3D vector3D = new SyneLin.OpenModel.Geometry3D.Vector3D();
					vector3D.X = zAxis.X;
					vector3D.Y = zAxis.Y;
					vector3D.Z = zAxis.Z;
					rebarPart.BarXDir = vector3D;
					partRebar.RebarGeneralType = barType;
				}
			}
			listRebars.AddRange(rebarGeneral);
			return listRebars;
		}

		/// <summary>
		/// Either null list gives an empty result, while lists of different lengths throw. Entries
		/// are paired by index. A non-RebarGeometry entry in the hooked list leaves both hook
		/// points null, so no hooks are added for that bar. A non-RebarGeometry entry in the other
		/// list skips the bar entirely.
		/// </summary>
		private List<SyneLin.OpenModel.Model.RebarGeneral> ImportRebarSet(ArrayList geometries, ArrayList geometriesWithHooks, RebarHookData startHookData, RebarHookData endHookData)
		{
			List<SyneLin.OpenModel.Model.RebarGeneral> listRebars = new List<SyneLin.OpenModel.Model.RebarGeneral>();
			if (geometries == null)
			{
				return listRebars;
			}
			if (geometriesWithHooks == null)
			{
				return listRebars;
			}
			if (geometries.Count != geometriesWithHooks.Count)
			{
				throw new ArgumentException();
			}
			for (int i = 0; i < geometriesWithHooks.Count; i++)
			{
				RebarGeometry geometryWithHooks = geometriesWithHooks[i] as RebarGeometry;
				RebarGeometry geometry = geometries[i] as RebarGeometry;
				Point startHookPoint = null;
				Point endHookPoint = null;
				if (geometryWithHooks != null)
				{
					GetHookPoints(geometryWithHooks, startHookData, endHookData, ref startHookPoint, ref endHookPoint);
				}
				if (geometry != null)
				{
					List<SyneLin.OpenModel.Model.RebarGeneral> partRebars = ImportRebarGeometry(geometry, startHookData, startHookPoint, endHookData, endHookPoint);
					listRebars.AddRange(partRebars);
				}
			}
			return listRebars;
		}

		/// <summary>
		/// Builds exactly one RebarGeneral per geometry, or none when there are fewer than two
		/// shape points. Material stays null here and is filled in by ImportRebarFromBeam.
		/// </summary>
		private List<SyneLin.OpenModel.Model.RebarGeneral> ImportRebarGeometry(RebarGeometry geometry, RebarHookData startHookData, Point startHookPoint, RebarHookData endHookData, Point endHookPoint)
		{
			List<SyneLin.OpenModel.Model.RebarGeneral> listRebars = new List<SyneLin.OpenModel.Model.RebarGeneral>();
			if (geometry == null)
			{
				return listRebars;
			}
			ArrayList bendingRadiuses = geometry.BendingRadiuses;
			int radiusIndex = 0;
			double diameter = ConvertLength(geometry.Diameter);
			ArrayList points = geometry.Shape.Points;
			if (points == null)
			{
				return listRebars;
			}
			int pointCount = points.Count;
			if (pointCount <= 1)
			{
				return listRebars;
			}
			bool hasStartHook = HasHook(startHookData);
			bool hasEndHook = HasHook(endHookData);
			int firstIndex = 0;
			int secondIndex = 1;
			int lastIndex = pointCount - 1;
			Point firstPoint = points[firstIndex] as Point;

			SyneLin.OpenModel.Model.RebarGeneral rebarGeneral = new SyneLin.OpenModel.Model.RebarGeneral();
			rebarGeneral.Diameter = diameter;
			rebarGeneral.Material = null;
			SyneLin.OpenModel.Model.RebarPolyLine3D polyLine = new SyneLin.OpenModel.Model.RebarPolyLine3D();
			SyneLin.OpenModel.Model.RebarShape shape = new SyneLin.OpenModel.Model.RebarShape();
			// radiusIndex is passed by ref through CreateRebarPoint while walking bendingRadiuses.
			// It starts at 0 when a start hook exists and at 1 otherwise.
			if (hasStartHook)
			{
				radiusIndex = firstIndex;
			}
			else
			{
				radiusIndex = secondIndex;
			}
			SyneLin.OpenModel.Model.RebarPoint3D startPoint = CreateRebarPoint(bendingRadiuses, ref radiusIndex, firstPoint);
			polyLine.StartPoint = startPoint;
			for (int index = secondIndex; index <= lastIndex; index++)
			{
				Point point = points[index] as Point;
				// A point that is not a Point is skipped without a segment and without touching
				// radiusIndex.
				if (point != null)
				{
					SyneLin.OpenModel.Model.RebarSegment3DLine segment = new SyneLin.OpenModel.Model.RebarSegment3DLine();
					// The final point uses the overload without radii, so it receives no bending
					// radius.
					if (index == lastIndex)
					{
						segment.EndPoint = CreateRebarPoint(point);
					}
					else
					{
						segment.EndPoint = CreateRebarPoint(bendingRadiuses, ref radiusIndex, point);
					}
					polyLine.Segments.Add(segment);
				}
			}
			shape.Geometry = polyLine;
			// A hook is written only when the hook data reports one and a hook point was found in
			// the hooked geometry. The first two shape points and the hook point define the
			// coordinate system whose VecZ becomes the hook Normal. Radius and length pass through
			// ConvertLength, but the angle is copied unchanged.
			if (hasStartHook && startHookPoint != null)
			{
				SyneLin.OpenModel.Model.RebarHookBend startHook = new SyneLin.OpenModel.Model.RebarHookBend();
				Point secondPoint = points[1] as Point;
				Point hookBasePoint = points[0] as Point;
				SyneLin.OpenModel.Geometry3D.CoordSystemByVector coordSystem = CreateCoordSystem(secondPoint, hookBasePoint, startHookPoint);
				startHook.Normal = coordSystem.VecZ;
				startHook.Radius = ConvertLength(startHookData.Radius);
				startHook.Angle = startHookData.Angle;
				startHook.Length = ConvertLength(startHookData.Length);
				shape.StartHook = startHook;
			}
			if (hasEndHook && endHookPoint != null)
			{
				SyneLin.OpenModel.Model.RebarHookBend endHook = new SyneLin.OpenModel.Model.RebarHookBend();
				// The earlier check guarantees at least two points, so Count - 2 is a valid index.
				// For example, a two-point bar uses points 0 and 1 for both hooks.
				Point beforeLastPoint = points[points.Count - 2] as Point;
				Point hookBasePoint = points[points.Count - 1] as Point;
				SyneLin.OpenModel.Geometry3D.CoordSystemByVector coordSystem = CreateCoordSystem(beforeLastPoint, hookBasePoint, endHookPoint);
				endHook.Normal = coordSystem.VecZ;
				endHook.Radius = ConvertLength(endHookData.Radius);
				endHook.Angle = endHookData.Angle;
				endHook.Length = ConvertLength(endHookData.Length);
				shape.EndHook = endHook;
			}
			// The shape is attached by reference instead of being embedded in the bar.
			rebarGeneral.Shape = new ReferenceElement(shape);
			listRebars.Add(rebarGeneral);
			return listRebars;
		}
	}
}
