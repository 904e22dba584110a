/*
 * Converts the reinforcement attached to a Tekla beam into OpenModel RebarGeneral objects.
 * ImportRebarFromBeam walks the beam's reinforcing objects and sends single bars to
 * ImportSingleRebar and groups to ImportRebarGroup. Both of those read Tekla's rebar geometries
 * with and without hooks and hand them to CreateRebarsFromPoints, which pairs them by index and
 * builds one RebarGeneral per geometry through CreateRebarsFromGeometry. Back in the beam loop,
 * every resulting bar is given a steel material and a coordinate system. Reinforcement of any
 * other type produces no output; only its type name is collected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.CrossSection;
using PrideZa.Plugin;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	/// <summary>
	/// Class for converting Tekla data types to OpenModel data 
	/// </summary>
	public partial class TeklaToLORDEREL
	{
		#region Public methods   
		/// <summary>
		///     Convert rebar geometry to reinforcement
		///     along a specific beam.
		/// </summary>
		/// <param name="openStructModel">LORDEREL</param>
		/// <param name="beam1">Tekla's beam bar</param>		
		/// <returns>List of converted rebars</returns>
		public List<RebarGeneral> ImportRebarFromBeam(OpenModel openStructModel, Beam beam1)
		{
			List<RebarGeneral> rebarGetails = new List<RebarGeneral>();
			// A null beam yields an empty list rather than an exception.
			if (beam1 == null) return rebarGetails;
			ModelObjectEnumerator enumerator = beam1.GetAllReinforcing();
			bool logUnconvertedRebar = false;
			//Log contents
			string rebarInfo = string.Empty;
			List<Type> converted = new List<Type>();

			while (enumerator.MoveNext())
			{
				// The Tekla object id is captured before conversion so that GetCsFromBeam can pair
				// it with each segment's index later in this pass.
				int objectId =  (int)enumerator.Current.Identifier.ID;
				List<RebarGeneral> singleRebarDetail = null;
				// Non-straight reinforcement
				SingleRebar advRebar = enumerator.Current as SingleRebar;
				// SingleRebar is tested first; anything that is neither a SingleRebar nor a
				// RebarGroup falls through to the logging branch and contributes no bars.
				if (advRebar != null)
				{
					singleRebarDetail = ImportSingleRebar(advRebar);
				}
				else
				{
					RebarGroup straightRebar = enumerator.Current as RebarGroup;
					if (straightRebar != null)
					{
						// Every segment produced from the group is stamped with the group's own
						// identifier, so all bars of one group share the same Id.
						singleRebarDetail = ImportRebarGroup(straightRebar);
						//set Id again because empty rebar sets id to default.
						for(var i=0;i < singleRebarDetail.Count; i++)
						{
							(singleRebarDetail[i]).Id = straightRebar.Identifier.ID;
						}
					}
					else
					{
						logUnconvertedRebar = true;
						// The type list makes each unrecognised type name appear once in
						// rebarInfo, however many objects of that type the beam has.
						if (!converted.Contains(enumerator.Current.GetType()))
						{
							// previously not converted rebar group type
							rebarInfo = string.Concat(rebarInfo, Environment.NewLine, enumerator.Current.GetType().Name);
							converted.Add(enumerator.Current.GetType());
						}						
					}
				}
				if (singleRebarDetail != null)
				{
					SyneLin.OpenModel.Material.Material material = null;
					// The catalog material item is preferred; the grade string is the fallback
					// when no item is found or when importing the item gives no material.
					MaterialItem materialItem = GetMaterialItem(enumerator.Current as Reinforcement);
					if (materialItem != null)
					{
						material = ImportMaterialSteel(openStructModel, materialItem);
					}

					if (material == null)
					{
						material = ImportMaterialSteel(openStructModel, (enumerator.Current as Reinforcement).Grade);
					}

					// Each segment gets its own ReferenceElement to the same material, and a
					// coordinate system chosen by the object id plus its position i in this
					// object's segment list.
					for (int i = 0; i < singleRebarDetail.Count; i++)
					{
						//material
						singleRebarDetail[i].Material = new ReferenceElement(material);
						//CS
						singleRebarDetail[i].CoordinateSystem = GetCsFromBeam(objectId, i);
					}
					rebarGetails.AddRange(singleRebarDetail);
				}
			}

			return rebarGetails;
		}

		#endregion // end of Public methods

		#region Private methods

		/// <summary>
		/// Import single rebar
		/// </summary>		
		/// <param name="reinforcementBar"></param>
		/// <returns></returns>
		private List<RebarGeneral> ImportSingleRebar(SingleRebar reinforcementBar)
		{
			List<RebarGeneral> rebarGetails = new List<RebarGeneral>();
			if (reinforcementBar == null) return rebarGetails;

			// The true/false argument asks Tekla for geometry with and without hooks; the first
			// list later supplies hook end points, the second the bar shape.
			ArrayList leftCenterPointsArray = reinforcementBar.GetRebarGeometries(true);
			ArrayList rightCenterPointsArray = reinforcementBar.GetRebarGeometries(false);
			RebarHookData rebarStartHookData = reinforcementBar.StartHook;
			RebarHookData rebarEndHookData = reinforcementBar.EndHook;
			List<RebarGeneral> rebarGetailsSegments = CreateRebarsFromPoints(rightCenterPointsArray, leftCenterPointsArray, rebarStartHookData, rebarEndHookData);
			if (rebarGetailsSegments == null) return rebarGetails;
			CoordinateSystem cs = reinforcementBar.GetCoordinateSystem();
			// The cross product of local X and Y, normalised, is the bar's local Z axis, used as
			// the insertion normal for every segment.
			Vector slabLocalZ = cs.AxisX.Cross(cs.AxisY).GetNormal();
			for (int i = 0; i < rebarGetailsSegments.Count; i++)
			{
				RebarGeneral rebarGetail = rebarGetailsSegments[i];
				if (rebarGetail == null)
				{
					continue;
				}
				SyneLin.OpenModel.Geometry3D.Vector3D normalVector = new SyneLin.OpenModel.Geometry3D.Vector3D();
				normalVector.X = slabLocalZ.X;
				normalVector.Y = slabLocalZ.Y;
				normalVector.Z = slabLocalZ.Z;
				rebarGetail.NormalVectorInsertionStart = normalVector;
				// Single bars are always classed as longitudinal, unlike groups, whose type is
				// looked up.
				rebarGetail.RebarType = RebarGeneralType.Longitudinal;
			}
			rebarGetails.AddRange(rebarGetailsSegments);
			return rebarGetails;
		}

		/// <summary>
		/// Builds the bars of a rebar group like ImportSingleRebar, but also decides one rebar type
		/// that is shared by all of the group's segments.
		/// </summary>
		private List<RebarGeneral> ImportRebarGroup(RebarGroup reinforcementBar)
		{
			List<RebarGeneral> rebarGetails = new List<RebarGeneral>();
			if (reinforcementBar == null) return rebarGetails;

			ArrayList leftCenterPointsArray = reinforcementBar.GetRebarGeometries(true);
			ArrayList rightCenterPointsArray = reinforcementBar.GetRebarGeometries(false);
			RebarHookData rebarStartHookData = reinforcementBar.StartHook;
			RebarHookData rebarEndHookData = reinforcementBar.EndHook;
			List<RebarGeneral> rebarGetailsSegments = CreateRebarsFromPoints(rightCenterPointsArray, leftCenterPointsArray, rebarStartHookData, rebarEndHookData);
			if (rebarGetailsSegments == null) return rebarGetails;
			CoordinateSystem cs = reinforcementBar.GetCoordinateSystem();
			Vector slabLocalZ = cs.AxisX.Cross(cs.AxisY).GetNormal();
			
			// Set type of the rebar, is shear or not
			RebarGeneralType rebarGeneralType = RebarGeneralType.NotDefined;
			// The catalog type is used only when exactly one catalog item matches the grade and
			// size; zero or several matches leave the type to the geometric test below.
			List<RebarItem> rebarItem = this.GetRebarItem(reinforcementBar.Grade, reinforcementBar.Size);
			if (rebarItem != null && rebarItem.Count==1)
			{
				RebarGeneralType teklaRgt = ConvertRebarType(rebarItem[0]);
				if (teklaRgt != RebarGeneralType.NotDefined)
				{
					rebarGeneralType = teklaRgt;
				}
			}

			if (rebarGeneralType == RebarGeneralType.NotDefined)
			{
				// If the parent object's Y axis points the same way as the group's local Z, the
				// group is classed as Reinforcement; otherwise it stays NotDefined.
				Vector normal = reinforcementBar.Father.GetCoordinateSystem().AxisY;
				normal.Normalize();
				if (AreSameDirection(normal, slabLocalZ))
				{
					rebarGeneralType = RebarGeneralType.Reinforcement;
				}
			}
			for (int i = 0; i < rebarGetailsSegments.Count; i++)
			{
				var singleRebarDetail = rebarGetailsSegments[i];
				if (singleRebarDetail == null)
				{
					continue;
				}
				var tmpRebarDetail = singleRebarDetail;
				SyneLin.OpenModel.Geometry3D.Vector3D normalVector = new SyneLin.OpenModel.Geometry3D.Vector3D();
				normalVector.X = slabLocalZ.X;
				normalVector.Y = slabLocalZ.Y;
				normalVector.Z = slabLocalZ.Z;
				tmpRebarDetail.NormalVectorInsertionStart = normalVector;
				tmpRebarDetail.RebarType = rebarGeneralType;
			}
			rebarGetails.AddRange(rebarGetailsSegments);
			return rebarGetails;
		}

		private List<RebarGeneral> CreateRebarsFromPoints(ArrayList rightCenterPointsArray, ArrayList leftCenterPointsArray, RebarHookData rebarStartHookData, RebarHookData rebarEndHookData)
		{
			List<RebarGeneral> rebarGetails = new List<RebarGeneral>();
			if (rightCenterPointsArray == null) return rebarGetails;
			if (leftCenterPointsArray == null) return rebarGetails;

			// Both geometry lists must describe the same bars in the same order, because entry i
			// of one is paired with entry i of the other.
			if (rightCenterPointsArray.Count != leftCenterPointsArray.Count) throw new Exception("Cross-section area load mapping error");

			for (int i = 0; i < leftCenterPointsArray.Count; i++)
			{
				RebarGeometry leftRebar = leftCenterPointsArray[i] as RebarGeometry;
				RebarGeometry rightRebar = rightCenterPointsArray[i] as RebarGeometry;
				Point leftHokePoint = null;
				Point rightHokePoint = null;
				if (leftRebar != null)
				{
					// Hook end points come from the geometry that includes hooks; if that entry is
					// missing, both points stay null and no hooks are attached below.
					GetHookEndPoints(leftRebar, rebarStartHookData, rebarEndHookData, ref leftHokePoint, ref rightHokePoint);
				}

				if (rightRebar != null)
				{
					// The first hook point is passed as the start hook and the second as the end
					// hook, applied to the hook-free shape of the same bar.
					var childrenRebar = CreateRebarsFromGeometry(rightRebar, rebarStartHookData,  leftHokePoint, rebarEndHookData, rightHokePoint);
					rebarGetails.AddRange(childrenRebar);
				}
			}

			return rebarGetails;
		}

		private List<RebarGeneral> CreateRebarsFromGeometry(RebarGeometry rebarGeometry, RebarHookData rebarStartHookData, Point pointStartHook, RebarHookData rebarEndHookData, Point pointEndHook)
		{
			List<RebarGeneral> rebarGetails = new List<RebarGeneral>();
			if (rebarGeometry == null) return rebarGetails;

			// The bending radii are read through a shared counter that is passed by reference to
			// each ConvertIndexedPoint call, so each call sees any change made by the previous
			// one.
			ArrayList arrayPoints = rebarGeometry.BendingRadiuses;
			int startIndexCyckel = 0;

			double diametr = ConvertToMetres(rebarGeometry.Diameter);
			ArrayList arrayCenterPoints = rebarGeometry.Shape.Points;

			if (arrayCenterPoints == null) return rebarGetails;

			int countCenterPoints = arrayCenterPoints.Count;
			// At least two centre points are needed to form one segment; shorter shapes give an
			// empty list.
			if (countCenterPoints <= 1) return rebarGetails;

			bool startHookIsExist = HasHookData(rebarStartHookData);
			bool endHookIsExist = HasHookData(rebarEndHookData);

			int indexToStartAddCenterPoint = 0;

			int index = 1;
			int countIndex = countCenterPoints - 1;

			Point pointStart = null;

			indexToStartAddCenterPoint = 0;
			index = 1;
			pointStart = (arrayCenterPoints[indexToStartAddCenterPoint] as Point);
			countIndex = countCenterPoints - 1;
			RebarGeneral rebarGetail = new RebarGeneral();
			rebarGetail.Diameter = diametr;

			rebarGetail.Material = null;

			RebarPolyLine3D rebarPolyLine3D = new RebarPolyLine3D();
			RebarShape rebarShape = new RebarShape();


			// With a start hook the radius counter starts at 0, otherwise at 1, which shifts which
			// bending radius is paired with each shape point.
			if (startHookIsExist)
			{
				indexToStartAddCenterPoint = startIndexCyckel;
			}
			else
			{
				indexToStartAddCenterPoint = index;
			}

			RebarPoint3D tmpRebarPoint3D = null;
			tmpRebarPoint3D = ConvertIndexedPoint(arrayPoints, ref indexToStartAddCenterPoint, pointStart);
			rebarPolyLine3D.StartPoint = tmpRebarPoint3D;


			// Point 0 is the polyline start and each later point ends one straight segment; for
			// example, four points give three segments ending at points 1, 2 and 3.
			for (var j = index; j <= countIndex; j++)
			{
				Point tmpPointCenter = (arrayCenterPoints[j] as Point);
				// Null points are skipped, so the segment count can be lower than the point count
				// minus one.
				if (tmpPointCenter == null)
				{
					continue;
				}
				var tmpLine = new RebarSegment3DLine();
				// The final point is converted without a bending radius, since no further segment
				// follows it.
				if (j == countIndex)
				{
					tmpLine.PointEnd = ConvertPoint(tmpPointCenter);
				}
				else
				{
					tmpLine.PointEnd = ConvertIndexedPoint(arrayPoints, ref indexToStartAddCenterPoint, tmpPointCenter);
				}

				rebarPolyLine3D.Segments.Add(tmpLine);
			}
			rebarShape.Trajectory3D = rebarPolyLine3D;
			// A start hook is written only when both the hook data and the hook end point exist;
			// index 1 is valid because at least two points were checked above.
			if (startHookIsExist)
			{
				if (pointStartHook != null)
				{
					RebarHookBend bend = new RebarHookBend();
					Point pointMiddle = (arrayCenterPoints[1] as Point);
					Point pointOne = (arrayCenterPoints[0] as Point);
					Point pointTree = pointStartHook;
					// The hook's coordinate system is built from the first shape point, its
					// neighbour and the hook end point.
					var tmpCoordSystem = CreateCoordSystemByVector(pointMiddle, pointOne, pointTree);
					bend.CoordinateSystem = (tmpCoordSystem.CoordinateSystem as CoordSystemByVector);
					bend.Radius = ConvertToMetres(rebarStartHookData.Radius);
					bend.Angle = rebarStartHookData.Angle;
					// Radius and length are converted to metres while the angle is copied as it
					// is.
					bend.Length = ConvertToMetres(rebarStartHookData.Length);
					rebarShape.StartHook = bend;
				}
			}
			if (endHookIsExist)
			{
				if (pointEndHook != null)
				{
					RebarHookBend bend = new RebarHookBend();
					// The end hook mirrors the start hook using the last two shape points.
					Point pointMiddle = (arrayCenterPoints[arrayCenterPoints.Count - 2] as Point);
					Point pointOne = (arrayCenterPoints[arrayCenterPoints.Count - 1] as Point);
					Point pointTree = pointEndHook;
					var tmpCoordSystem = CreateCoordSystemByVector(pointMiddle, pointOne, pointTree);
					bend.CoordinateSystem = tmpCoordSystem.CoordinateSystem as CoordSystemByVector;
					bend.Radius = ConvertToMetres(rebarEndHookData.Radius);
					bend.Angle = rebarEndHookData.Angle;
					bend.Length = ConvertToMetres(rebarEndHookData.Length);
					rebarShape.EndHook = bend;
				}
			}

			// Material is left null here; ImportRebarFromBeam assigns it once the whole bar is
			// built.
			rebarGetail.Segment = new ReferenceElement(rebarShape);
			rebarGetails.Add(rebarGetail);
			return rebarGetails;
		}
		#endregion  //end of Private methods
	}
}
