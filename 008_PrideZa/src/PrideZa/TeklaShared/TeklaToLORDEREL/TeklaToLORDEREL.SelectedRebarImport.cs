/*
 * Converts Tekla reinforcing bar data into OpenModel rebar objects and supporting geometry. The
 * public import methods take selected beams and reinforcements, gather rebars per beam and per
 * reinforcement through helpers elsewhere in the partial class, and flatten the results into one
 * RebarGeneral list. The private helpers scale Tekla points by 0.001 into RebarPoint3D values with
 * bending radii, pick hook end points, and build a normalized coordinate system from three
 * bounding-box points. ConvertRebarGeometryToPointList copies shape points unscaled into
 * CI.Geometry3D points.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.WsBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;

using Model = Tekla.Structures.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    /// <summary>
    /// Conversion of Tekla model to OpenModel format
    /// </summary>
    public partial class TeklaToLORDEREL
    {

        /// <summary>
        /// Scales each coordinate by 0.001 with no rounding, so (1500, 0, 250) becomes (1.5, 0,
        /// 0.25).
        /// </summary>
        private RebarPoint3D ConvertToRebarPoint3D(Tekla.Structures.Geometry3d.Point aPoint)
        {
            RebarPoint3D point = new RebarPoint3D();
            point.X = aPoint.X * 0.001; // Tekla uses millimeters, but our data model is in meters
            point.Y = aPoint.Y * 0.001;
            point.Z = aPoint.Z * 0.001;
            return point;
        }


        /// <summary>
        /// Reads the bending radius at poiIndex and advances the index for the next call, but never
        /// past the last element. With three radii and poiIndex 2, the third radius is read and
        /// poiIndex stays 2, so later calls reuse it. If poiIndex is already out of range, the
        /// radius is 0 and the index does not move. Elements must be boxed doubles for the cast to
        /// succeed.
        /// </summary>
        private RebarPoint3D ConvertToRebarPoint3D(System.Collections.ArrayList reinforcingBarShape, ref int poiIndex, Tekla.Structures.Geometry3d.Point refPoint)
        {
            double radiusBend = 0;
            if (poiIndex < reinforcingBarShape.Count)
            {
                radiusBend = (double)reinforcingBarShape[poiIndex];
            }
            if (poiIndex < reinforcingBarShape.Count - 1)
            {
                poiIndex = poiIndex + 1;
            }

            var poi = ConvertToRebarPoint3D(refPoint);

            // The radius is passed through ToMetres, while the point itself uses the 0.001 factor
            // directly.
            poi.BendingRadius = ToMetres(radiusBend);
            
            return poi;
        }

        /// <summary>
        /// A hook counts only if it exists, its shape is not NO_HOOK, and both its length and
        /// radius exceed a 1e-9 tolerance. A hook with a length but a zero radius is treated as no
        /// hook.
        /// </summary>
        private static bool HasHook(Tekla.Structures.Model.RebarHookData hook)
        {
            if (hook == null)
            {
                return false;
            }

            if (hook.Shape == Model.RebarHookData.RebarHookShapeEnum.NO_HOOK)
            {
                return false;
            }

            if (CompareUtil.IsZero(hook.Length, 1e-09))
            {
                return false;
            }

            if (CompareUtil.IsZero(hook.Radius, 1e-09))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns copies of the first and last shape points when the matching hook is real. Both
        /// outputs are reset to null first, so any early return leaves the caller with no hook
        /// points.
        /// </summary>
        private static void GetHookEndPoints(
            Model.RebarGeometry geom,
            Model.RebarHookData startHook,
            Model.RebarHookData endHook,
            ref Tekla.Structures.Geometry3d.Point extraPointStart,
            ref Tekla.Structures.Geometry3d.Point extraPointEnd)
        {
            extraPointStart = null;
            extraPointEnd = null;

            var reinforcingBarShape = geom.Shape.Points;
            if (reinforcingBarShape == null)
            {
                return;
            }

            int reinforcingBarShapeCount = reinforcingBarShape.Count;

            if (reinforcingBarShapeCount <= 1) // One or zero points
            {
                return;
            }

            bool isStartHook = HasHook(startHook);
            bool isEndHook = HasHook(endHook);

            // Two points are needed for the straight part, plus one per hook. With both hooks and
            // three shape points the minimum is 4, so neither point is returned.
            int minimumPointCount = 2;
            if (isStartHook)
            {
                // start hook needs extra point
                minimumPointCount++;
            }

            if (isEndHook)
            {
                // end hook needs extra point
                minimumPointCount++;
            }

            if (reinforcingBarShapeCount < minimumPointCount)
            {
                return;
            }

            if (isStartHook)
            {
                // An entry that is not a Point yields null from the cast and leaves
                // extraPointStart null.
                var startPoint = reinforcingBarShape[0] as Tekla.Structures.Geometry3d.Point;
                if (startPoint != null)
                {
                    // A new Point is built so the caller does not hold the same object as the
                    // shape list.
                    extraPointStart = new Tekla.Structures.Geometry3d.Point(startPoint.X, startPoint.Y, startPoint.Z);
                }
            }

            if (isEndHook)
            {
                var endPoint = reinforcingBarShape[reinforcingBarShape.Count - 1] as Tekla.Structures.Geometry3d.Point;
                if (endPoint != null)
                {
                    extraPointEnd = new Tekla.Structures.Geometry3d.Point(endPoint.X, endPoint.Y, endPoint.Z);
                }
            }
        }

        /// <summary>
        /// Builds a right-handed axis set from an origin and two direction points. If any input is
        /// null, it returns the unit X, Y and Z axes.
        /// </summary>
        private static CoordSystemByVector CreateCoordSystem(Tekla.Structures.Geometry3d.Point boundingBoxOrigin, Tekla.Structures.Geometry3d.Point boundingBoxXPoint, Tekla.Structures.Geometry3d.Point boundingBoxYPoint)
        {
            CoordSystemByVector cs = new CoordSystemByVector();
            cs.VecX = new Vector3D();
            cs.VecX.X = 1.0;
            cs.VecY = new Vector3D();
            cs.VecY.Y = 1.0;
            cs.VecZ = new Vector3D();
            cs.VecZ.Z = 1.0;

            if (boundingBoxOrigin == null || boundingBoxXPoint == null || boundingBoxYPoint == null)
            {
                return cs;
            }

            cs.VecX.X = boundingBoxXPoint.X - boundingBoxOrigin.X;
            cs.VecX.Y = boundingBoxXPoint.Y - boundingBoxOrigin.Y;
            cs.VecX.Z = boundingBoxXPoint.Z - boundingBoxOrigin.Z;

            Vector3D tempVector = new Vector3D();
            tempVector.X = boundingBoxYPoint.X - boundingBoxOrigin.X;
            tempVector.Y = boundingBoxYPoint.Y - boundingBoxOrigin.Y;
            tempVector.Z = boundingBoxYPoint.Z - boundingBoxOrigin.Z;

            // Z is X cross the origin-to-YPoint vector, and Y is then Z cross X, so Y is
            // perpendicular to X even if YPoint is not. Example: origin (0,0,0), XPoint (2,0,0)
            // and YPoint (1,3,0) give X (2,0,0), Z (0,0,6) and Y (0,12,0), which normalize to the
            // unit axes.
            cs.VecZ.X = cs.VecX.Y * tempVector.Z - cs.VecX.Z * tempVector.Y;
            cs.VecZ.Y = cs.VecX.Z * tempVector.X - cs.VecX.X * tempVector.Z;
            cs.VecZ.Z = cs.VecX.X * tempVector.Y - cs.VecX.Y * tempVector.X;

            cs.VecY.X = cs.VecZ.Y * cs.VecX.Z - cs.VecZ.Z * cs.VecX.Y;
            cs.VecY.Y = cs.VecZ.Z * cs.VecX.X - cs.VecZ.X * cs.VecX.Z;
            cs.VecY.Z = cs.VecZ.X * cs.VecX.Y - cs.VecZ.Y * cs.VecX.X;

            // If XPoint and YPoint are collinear with the origin, Z and Y come out zero and stay
            // zero, because NormalizeVector leaves zero-length vectors unchanged.
            NormalizeVector(cs.VecX);
            NormalizeVector(cs.VecY);
            NormalizeVector(cs.VecZ);

            return cs;
        }

        /// <summary>
        /// Normalizes in place. A vector whose length is within 1e-9 of zero is not divided, which
        /// avoids division by zero.
        /// </summary>
        private static void NormalizeVector(Vector3D axis)
        {
            if (axis == null)
            {
                return;
            }

            double l = 0.0;

            l = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);

            if (!CompareUtil.IsZero(l, 1e-09))
            {
                axis.X = axis.X / l;
                axis.Y = axis.Y / l;
                axis.Z = axis.Z / l;
            }
        }

        /// <summary>
        /// Splits the enumerated selection into beams and reinforcements, then imports with null in
        /// place of an OpenModel.
        /// </summary>
        public List<RebarGeneral> ImportSelectedRebarsFromSelectedBeams(Model.ModelObjectEnumerator selectedObjects)
        {
            Tuple<List<Model.Beam>, List<Model.Reinforcement>> selectedModelGeometry = GetSupportedModelObjects(selectedObjects);
            return this.ImportSelectedRebarsFromSelectedBeams(null, selectedModelGeometry.Item1, selectedModelGeometry.Item2);
        }

        /// <summary>
        /// Returns null, not an empty list, when either selection is empty. Rebars are gathered
        /// first per beam, then per selected reinforcement, and the returned list keeps that order
        /// without removing duplicates.
        /// </summary>
        public List<RebarGeneral> ImportSelectedRebarsFromSelectedBeams(OpenModel openStructModel, List<Model.Beam> selectedBeams, List<Model.Reinforcement> selectedReinforcements)
        {
            if (selectedBeams == null || selectedBeams.Count <= 0)
            {
                return null;
            }

            if (selectedReinforcements == null || selectedReinforcements.Count <= 0)
            {
                return null;
            }

            List<RebarGeneral> rebarGenerals = new List<RebarGeneral>();

            List<Tuple<Model.Beam, RebarGeneral, byte>> modelRebarGeometries = new List<Tuple<Model.Beam, RebarGeneral, byte>>();

            for (int beamId = 0; beamId < selectedBeams.Count; beamId++)
            {
                List<RebarGeneral> beamResults = ImportSelectedRebarFromSelectedBeamAndAllReinforcements(openStructModel, selectedBeams[beamId]);
                if (beamResults != null)
                {
                    for (int barId = 0; barId < beamResults.Count; barId++)
                    {
                        // The beam and the flag value 1 are stored with each rebar, but only the
                        // rebar reaches the returned list.
                        modelRebarGeometries.Add(new Tuple<Model.Beam, RebarGeneral, byte>(selectedBeams[beamId], beamResults[barId], 1));
                    }
                }
            }

            for (int reinforcementId = 0; reinforcementId < selectedReinforcements.Count; reinforcementId++)
            {
                List<Tuple<Model.Beam, RebarGeneral, byte>> beamResults = ImportSelectedRebarFromSelectedBeams(openStructModel, selectedReinforcements[reinforcementId], selectedBeams);
                if (beamResults != null)
                {
                    modelRebarGeometries.AddRange(beamResults);
                }
            }

            for (int i = 0; i < modelRebarGeometries.Count; i++)
            {
                rebarGenerals.Add(modelRebarGeometries[i].Item2);
            }

            return rebarGenerals;
        }

        /// <summary>
        /// Tries the beams in selection order and returns the first non-null list from
        /// CollectRebarBeamAssignments. Later beams are not checked, and null is returned when no
        /// beam yields a result.
        /// </summary>
        public List<Tuple<Model.Beam, RebarGeneral, byte>> ImportSelectedRebarFromSelectedBeams(OpenModel openStructModel, Model.Reinforcement selectedReinforcement, List<Model.Beam> selectedBeams)
        {
            if (selectedBeams == null || selectedBeams.Count <= 0)
            {
                return null;
            }

            if (selectedReinforcement == null)
            {
                return null;
            }

            for (int beamId = 0; beamId < selectedBeams.Count; beamId++)
            {
                List<Tuple<Model.Beam, RebarGeneral, byte>> rld = CollectRebarBeamAssignments(openStructModel, selectedReinforcement, selectedBeams[beamId]);
                if (rld != null)
                {
                    return rld;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies shape points without the 0.001 scaling used by ConvertToRebarPoint3D, so
        /// coordinates stay in the units Tekla supplies. Entries that are not Tekla points are
        /// skipped, so the result can be shorter than the shape list.
        /// </summary>
        public IList<CI.Geometry3D.IPoint3D> ConvertRebarGeometryToPointList(Model.RebarGeometry geom)
		{
			if (geom == null)
			{
                return null;
			}

			var reinforcingBarShape = geom.Shape.Points;
			var pointList = new List<CI.Geometry3D.IPoint3D>(reinforcingBarShape.Count);
			for (int i = 0; i < reinforcingBarShape.Count; i++)
			{
				if (reinforcingBarShape[i] is Tekla.Structures.Geometry3d.Point)
				{
					var p = reinforcingBarShape[i] as Tekla.Structures.Geometry3d.Point;

					pointList.Add(new CI.Geometry3D.Point3D(p.X, p.Y, p.Z));
				}
			}

			return pointList;
		}
	}
}
