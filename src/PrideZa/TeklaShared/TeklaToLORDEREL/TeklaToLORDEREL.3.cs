using System;
using System.Collections;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Beam = Tekla.Structures.Model.Beam;
using BoundingBox = Tekla.Structures.Geometry3d.BoundingBox;
using Model = Tekla.Structures.Model.Model;
using PrideZa.Common.ImportLogging;
using SyneLin.OpenModel.Message;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{

	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Scales each coordinate by 0.001, from model millimetres to metres: 2500 becomes 2.5.
		/// </summary>
		private RebarPoint3D ConvertPoint(Point point)
		{
			RebarPoint3D rebarPt = new RebarPoint3D();
			rebarPt.X = (point.X * 0.001);
			rebarPt.Y = (point.Y * 0.001);
			rebarPt.Z = (point.Z * 0.001);
			return rebarPt;
		}

		/// <summary>
		/// Pairs a point with a bend radius from al. iPoint stops at the last radius, so extra
		/// points reuse it. Radii [10, 20] over three points give 10, 20, 20. An empty list gives
		/// radius 0.
		/// </summary>
		private RebarPoint3D ConvertIndexedPoint(ArrayList al, ref int iPoint, Point pt)
		{
			double dRadius = 0;
			if (iPoint < al.Count)
			{
				dRadius = (double)al[iPoint];
			}

			if (iPoint < al.Count - 1)
			{
				iPoint++;
			}

			RebarPoint3D point3d = ConvertPoint(pt);
			point3d.Radius = ConvertToMetres(dRadius);
			return point3d;
		}

		/// <summary>
		/// A hook counts only if its shape is set and both its angle and length are non-zero within
		/// 1e-09.
		/// </summary>
		private static bool HasHookData(RebarHookData hookData)
		{
			if (hookData == null)
				return false;

			if (hookData.Shape == RebarHookData.RebarHookShapeEnum.NO_HOOK)
				return false;

			if (MathHelper.IsZero(hookData.Angle, 1e-09))
				return false;

			if (MathHelper.IsZero(hookData.Length, 1e-09))
				return false;

			return true;
		}

		private static void GetHookEndPoints(RebarGeometry rebarGeometry, RebarHookData rebarInStartHookData, RebarHookData rebarInEndHookData,
			ref Point rebarStartPoint, ref Point rebarEndPoint)
		{
			// Reset first so the caller gets null for every end without a usable hook, including
			// early returns.
			rebarStartPoint = null;
			rebarEndPoint = null;

			ArrayList geometryPointList = rebarGeometry.Shape.Points;
			if (geometryPointList == null)
			{
				return;
			}

			int numPoints = geometryPointList.Count;

			if (numPoints <= 1)
			{
				return;
			}

			bool startHookValid = HasHookData(rebarInStartHookData);
			bool endHookValid = HasHookData(rebarInEndHookData);

			// Each valid hook needs its own point beyond the two of the straight part. With both
			// hooks, at least 4 points are needed.
			int iMinPoints = 2;
			if (startHookValid) iMinPoints++;
			if (endHookValid) iMinPoints++;

			if (numPoints < iMinPoints)
			{
				return;
			}

			if (startHookValid)
			{
				Point rebarTeklaPoint = geometryPointList[0] as Point;
				if (rebarTeklaPoint != null)
				{
					// The point is copied so the caller can change it without altering the rebar
					// geometry.
					rebarStartPoint = new Point(rebarTeklaPoint.X, rebarTeklaPoint.Y, rebarTeklaPoint.Z);
				}
			}

			if (endHookValid)
			{
				Point rebarTeklaPoint = geometryPointList[numPoints - 1] as Point;
				if (rebarTeklaPoint != null)
				{
					rebarEndPoint = new Point(rebarTeklaPoint.X, rebarTeklaPoint.Y, rebarTeklaPoint.Z);
				}
			}
		}

		/// <summary>
		/// Creates coordinate system with X axis going from originPt to xAxisPt
		/// and Z axis perpendicular to the plane defined by all three points
		/// </summary>
		/// <param name="originPt"></param>
		/// <param name="xAxisPt"></param>
		/// <param name="planePt"></param>
		/// <returns></returns>
		private static CoordSystemByVector CreateCoordSystemByVector(Point originPt, Point xAxisPt, Point planePt)
		{
			CoordSystemByVector isecNormal = new CoordSystemByVector();
			isecNormal.VecX = new Vector3D();
			isecNormal.VecX.X = 1;
			isecNormal.VecY = new Vector3D();
			isecNormal.VecY.Y = 1;
			isecNormal.VecZ = new Vector3D();
			isecNormal.VecZ.Z = 1;

			// Any missing point yields the global axes unchanged.
			if (originPt == null || xAxisPt == null || planePt == null)
			{
				return isecNormal;
			}

			isecNormal.VecX.X = xAxisPt.X - originPt.X;
			isecNormal.VecX.Y = xAxisPt.Y - originPt.Y;
			isecNormal.VecX.Z = xAxisPt.Z - originPt.Z;

			Vector3D crossVect = new Vector3D();

			crossVect.X = (planePt.X - originPt.X);
			crossVect.Y = (planePt.Y - originPt.Y);
			crossVect.Z = (planePt.Z - originPt.Z);

			//vector perpendicular to the plane
			isecNormal.VecZ.X = (isecNormal.VecX.Y * crossVect.Z) - (isecNormal.VecX.Z * crossVect.Y);
			isecNormal.VecZ.Y = (isecNormal.VecX.Z * crossVect.X) - (isecNormal.VecX.X * crossVect.Z);
			isecNormal.VecZ.Z = (isecNormal.VecX.X * crossVect.Y) - (isecNormal.VecX.Y * crossVect.X);

			//vector perpendicular to other 2
			isecNormal.VecY.X = (isecNormal.VecZ.Y * isecNormal.VecX.Z) - (isecNormal.VecZ.Z * isecNormal.VecX.Y);
			isecNormal.VecY.Y = (isecNormal.VecZ.Z * isecNormal.VecX.X) - (isecNormal.VecZ.X * isecNormal.VecX.Z);
			isecNormal.VecY.Z = (isecNormal.VecZ.X * isecNormal.VecX.Y) - (isecNormal.VecZ.Y * isecNormal.VecX.X);

			// Normalizing after the cross products changes only lengths, not directions. Collinear
			// points leave Y and Z as zero vectors.
			NormalizeVector(isecNormal.VecX);
			NormalizeVector(isecNormal.VecY);
			NormalizeVector(isecNormal.VecZ);

			return isecNormal;
		}

		private static void NormalizeVector(Vector3D vec1)
		{
			if (vec1 == null)
				return;

			double dLen = 0;
			dLen = Math.Sqrt((vec1.X * vec1.X) + (vec1.Y * vec1.Y) + (vec1.Z * vec1.Z));
			// Vectors shorter than 1e-09 are left unscaled to avoid dividing by zero.
			if (!MathHelper.IsZero(dLen, 1e-09))
			{
				vec1.X /= dLen;
				vec1.Y /= dLen;
				vec1.Z /= dLen;
			}
		}


		/// <summary>
		/// Imports Rebars and their geometry from selected Tekla Beams.
		/// </summary>
		/// <param name="selectedObjects">enumerator with selected objects in Tekla model</param>
		/// <returns>list of LORDEREL (SyneLin.OpenModel.Model.RebarGeneral) objects corresponding to Rebars in Tekla (position and shape)</returns>
		public List<RebarGeneral> ImportSelectedRebarsFromSelectedBeams(ModelObjectEnumerator selectedObjects)
		{
			Tuple<List<Beam>, List<Reinforcement>> selectedBeamsAndReinforcements = ImportSelectedBeamsAndReinforcements(selectedObjects);
			// No open model is passed, so beams are not checked against an existing model.
			return ImportSelectedRebarsFromSelectedBeams(null, selectedBeamsAndReinforcements.Item1, selectedBeamsAndReinforcements.Item2);
		}

		/// <summary>
		/// Imports Rebars and their geometry from Tekla Beams selected in Tekla GUI.
		/// </summary>
		/// <param name="openStructModel">open struct model used for checking if beam is already in the open struct model</param>
		/// <param name="selectedBeams">Tekla Beams selected in Tekla UI</param>
		/// <param name="selectedReinforcements">Tekla Rebars/Reinforcements selected in Tekla UI</param>
		/// <returns>list of LORDEREL (SyneLin.OpenModel.Model.RebarGeneral) objects corresponding to Rebars in Tekla (position and shape)</returns>
		public List<RebarGeneral> ImportSelectedRebarsFromSelectedBeams(OpenModel openStructModel, List<Beam> selectedBeams, List<Reinforcement> selectedReinforcements)
		{
			// Returns null, not an empty list, when there are no beams or no reinforcements.
			if (selectedBeams == null || selectedBeams.Count <= 0)
			{
				return null;
			}

			if (selectedReinforcements == null || selectedReinforcements.Count <= 0)
			{
				return null;
			}

			List<RebarGeneral> rebarGeneralList = new List<RebarGeneral>();
			List<Tuple<Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>> rebarBeamSelectionList = new List<Tuple<Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>>();

			// Rebars found through each beam come first, in beam order. Separately selected
			// reinforcements follow.
			for (int iBeam = 0; iBeam < selectedBeams.Count; ++iBeam)
			{
				List<SyneLin.OpenModel.Model.RebarGeneral> rebarForBeamList = ImportSelectedRebarFromSelectedBeams(openStructModel, selectedBeams[iBeam]);
				if (rebarForBeamList != null)
				{
					for (int iRebarInd = 0; iRebarInd < rebarForBeamList.Count; ++iRebarInd)
					{
						rebarBeamSelectionList.Add(Tuple.Create(selectedBeams[iBeam], rebarForBeamList[iRebarInd], (byte)1));
					}
				}
			}

			for (int iRebarInd = 0; iRebarInd < selectedReinforcements.Count; ++iRebarInd)
			{
				List<Tuple<Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>> rebarForBeamList = ImportSelectedRebarFromSelectedBeams(openStructModel, selectedReinforcements[iRebarInd], selectedBeams);
				if (rebarForBeamList != null)
				{
					rebarBeamSelectionList.AddRange(rebarForBeamList);
				}
			}
                        
			// Only the rebar is returned; the beam and flag of each tuple are dropped.
			for(int iRebarBeamSel = 0; iRebarBeamSel < rebarBeamSelectionList.Count; ++iRebarBeamSel)
			{
				rebarGeneralList.Add(rebarBeamSelectionList[iRebarBeamSel].Item2);
			}

			return rebarGeneralList;
		}

		/// <summary>
		/// Imports a single rebar with its geometry that is connected to one of the selected Tekla beams.
		/// </summary>
		/// <param name="openStructModel">open struct model used for checking if beam is already in the open struct model</param>
		/// <param name="selectedReinforcement">Tekla Reinforcement (rebar) in Tekla model which is to be imported as rebar</param>
		/// <param name="selectedBeams">Tekla Beams to which the rebar may belong</param>
		/// <returns>Item1 = Beam, Item2 = Rebar, tuple</returns>
		public List<Tuple<Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>> ImportSelectedRebarFromSelectedBeams(OpenModel openStructModel, Reinforcement selectedReinforcement, List<Beam> selectedBeams)
		{
			if (selectedBeams == null || selectedBeams.Count <= 0)
			{
				return null;
			}

			if (selectedReinforcement == null)
			{
				return null;
			}

			// Stops at the first beam with a mapping, so later beams are never checked for this
			// reinforcement.
			for(int iBeam = 0; iBeam < selectedBeams.Count; ++iBeam)
			{
				List<Tuple<Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>> rebarForBeamList = GetRebarBeamMapping(openStructModel, selectedReinforcement, selectedBeams[iBeam]);
				if(rebarForBeamList != null)
				{
					return rebarForBeamList;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns list of points that are a part of rebar geometry.
		/// </summary>
		/// <param name="geom"></param>
		/// <returns></returns>
		public IList<CI.Geometry3D.IPoint3D> ConvertRebarGeometryToPointList(RebarGeometry geom)
		{
			if (geom == null)
			{
				return null;
			}

			ArrayList geometryPointList = geom.Shape.Points;

			List<CI.Geometry3D.IPoint3D> pointList = new List<CI.Geometry3D.IPoint3D>(geometryPointList.Count);
			// Entries that are not Point are skipped, so the list can be shorter than the
			// geometry. Coordinates keep model units and are not converted to metres.
			for (int i = 0; i < geometryPointList.Count; ++i)
			{
				if (geometryPointList[i] is Point)
				{
					Point rebarTeklaPoint = geometryPointList[i] as Point;
					pointList.Add(new CI.Geometry3D.Point3D(rebarTeklaPoint.X, rebarTeklaPoint.Y, rebarTeklaPoint.Z));
				}
			}

			return pointList;
		}
	}
}
