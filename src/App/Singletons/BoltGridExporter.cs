/*
 * Turns a connection bolt grid into Tekla bolt arrays, one per grid position.
 * GetTeklaStructureObject resolves the grid's connected part names to plate or beam data through
 * GetConnectionObjectId. For each position, GetTeklaBoltGroup then switches the model work plane
 * to the grid's coordinate system and builds a configured array that bolts the last named part to
 * the first, with a cut length covering any parts named in between. After insertion the bolt's
 * normal is checked against the bolted-to part's normal, and the rotation is flipped if they point
 * opposite ways. The work plane in effect on entry is saved first and restored once all positions
 * are done, because GetTeklaBoltGroup changes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.TeklaStructuresPlugin.Exporters;
using PrideZa.TeklaStructuresPlugin.Utilities;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace App.Singletons
{
    internal class BoltGridExporter : IExporter
    {
        /// <summary>
        /// Shared export context that supplies the Tekla model, the current connection data, the
        /// origin offset and the lookup from connection objects to model parts; every method here
        /// reads it.
        /// </summary>
        private readonly IExportContext exportDispatcher;

        public BoltGridExporter(IExportContext exportDispatcher)
        {
            this.exportDispatcher = exportDispatcher;
        }

        /// <summary>
        /// Acts only on BoltGrid input and returns null for every input, so its work is the side
        /// effect of inserting bolts. Grids with fewer than two connected part names are skipped,
        /// as are grids whose first or last name matches no plate or beam.
        /// </summary>
        public object GetTeklaStructureObject(object no)
        {
            if (no is SyneLin.OpenModel.Connection.BoltGrid boltGrid)
            {
                // Refreshed before any part lookup is made.
                exportDispatcher.FillModelObjectsProvider();

                List<string> pointGuids = boltGrid.ConnectedPartIds;

                if (pointGuids.Count < 2)
                    return null;

                string firstPoint = pointGuids.First();
                string lastPoint = pointGuids.Last();
                List<string> modelObjects = new List<string>();
                modelObjects.Add(firstPoint);
                modelObjects.Add(lastPoint);

                // Except yields the middle names without duplicates and drops any that equal the
                // first or last name; for A, B, B, C it gives just B.
                IEnumerable<string> extraPoints = pointGuids.Except(modelObjects);

                OpenElementId connObjId1 = GetConnectionObjectId(exportDispatcher, firstPoint);
                OpenElementId connObjId2 = GetConnectionObjectId(exportDispatcher, lastPoint);
                if (connObjId1 == null || connObjId2 == null)
                    return null;

                // Names with no matching plate or beam map to null here; GetTeklaBoltGroup skips
                // any entry that is neither PlateData nor BeamData.
                List<SyneLin.OpenModel.OpenElementId> extraObjects = extraPoints.Select(p => GetConnectionObjectId(exportDispatcher, p)).Distinct().ToList();

                // Saved because GetTeklaBoltGroup sets the work plane to the grid's system for
                // every position.
                TransformationPlane savedPlane = exportDispatcher.TeklaModel.GetWorkPlaneHandler().GetCurrentTransformationPlane();

                foreach (Point3D pt in boltGrid.Positions)
                {
                    // Null when either main part could not be resolved to a model object; that
                    // position is then skipped.
                    BoltGroup bolt = GetTeklaBoltGroup(connObjId1, connObjId2, extraObjects, boltGrid, pt);
                    if (bolt != null)
                    {
                        bolt.Insert();

                        // Both normals are read while the grid's work plane is still current, so
                        // they are compared in the same frame.
                        CoordinateSystem partCs = bolt.PartToBoltTo.GetCoordinateSystem();
                        Vector partNormal = Vector.Cross(partCs.AxisX, partCs.AxisY);
                        partNormal.Normalize();

                        CoordinateSystem cs = bolt.GetCoordinateSystem();
                        Vector toVect = Vector.Cross(cs.AxisX, cs.AxisY);
                        toVect.Normalize();

                        // A negative dot product means the bolt's local Z points against the
                        // part's; for example, normals (0,0,1) and (0,0,-1) give -1 and trigger
                        // the flip.
                        double prod = Vector.Dot(partNormal, toVect);

                        if (prod < 0)
                        {
                            // Swaps each rotation for its opposite; since GetTeklaBoltGroup always
                            // sets FRONT, this in practice turns FRONT into BACK.
                            switch (bolt.Position.Rotation)
                            {
                                case Position.RotationEnum.FRONT:
                                    bolt.Position.Rotation = Position.RotationEnum.BACK;
                                    break;
                                case Position.RotationEnum.BACK:
                                    bolt.Position.Rotation = Position.RotationEnum.FRONT;
                                    break;
                                case Position.RotationEnum.TOP:
                                    bolt.Position.Rotation = Position.RotationEnum.BELOW;
                                    break;
                                case Position.RotationEnum.BELOW:
                                    bolt.Position.Rotation = Position.RotationEnum.TOP;
                                    break;
                            }

                            // Writes the flipped rotation back to the already inserted bolt.
                            bolt.Modify();
                        }
                    }

                    // Refreshed after each position, whether or not a bolt was inserted, before
                    // the next position's lookups.
                    exportDispatcher.FillModelObjectsProvider();
                }

                // Restores the plane saved before the loop.
                exportDispatcher.TeklaModel.GetWorkPlaneHandler().SetCurrentTransformationPlane(savedPlane);
            }

            return null;
        }

        /// <summary>
        /// Builds, but does not insert, one bolt array for grid position pt, or returns null when
        /// the first or last part has no model object. When it builds one, it leaves the model work
        /// plane set to the grid's coordinate system.
        /// </summary>
        private BoltArray GetTeklaBoltGroup(OpenElementId connObjId1, OpenElementId connObjId2, List<OpenElementId> extraObjects, SyneLin.OpenModel.Connection.BoltGrid boltGrid, Point3D pt)
        {
            BoltArray bolt = null;

            Tekla.Structures.Model.ModelObject mo1 = null;
            if (connObjId1 is SyneLin.OpenModel.Connection.PlateData)
                mo1 = exportDispatcher.GetTeklaStructureObject<ContourPlate>(connObjId1);
            else if (connObjId1 is SyneLin.OpenModel.Connection.BeamData)
                mo1 = exportDispatcher.GetTeklaStructureObject<Beam>(connObjId1);

            Tekla.Structures.Model.ModelObject mo2 = null;
            if (connObjId2 is SyneLin.OpenModel.Connection.PlateData)
                mo2 = exportDispatcher.GetTeklaStructureObject<ContourPlate>(connObjId2);
            else if (connObjId2 is SyneLin.OpenModel.Connection.BeamData)
                mo2 = exportDispatcher.GetTeklaStructureObject<Beam>(connObjId2);

            // Holds both main parts plus every resolved middle part; its count decides how
            // cutLength is found.
            List<ModelObject> extras = new List<ModelObject>();
            extras.Add(mo1);
            extras.Add(mo2);

            if (extraObjects.Count > 0)
            {
                foreach (var extra in extraObjects)
                {
                    ModelObject me = null;
                    if (extra is SyneLin.OpenModel.Connection.PlateData)
                        me = exportDispatcher.GetTeklaStructureObject<ContourPlate>(extra);
                    else if (extra is SyneLin.OpenModel.Connection.BeamData)
                        me = exportDispatcher.GetTeklaStructureObject<Beam>(extra);

                    if (me != null)
                        extras.Add(me);
                }
            }

            if (mo1 != null && mo2 != null)
            {
                CI.Geometry3D.Point3D origin = new CI.Geometry3D.Point3D(
                    UnitExtensions.ToMillimetres(boltGrid.Origin.X),
                    UnitExtensions.ToMillimetres(boltGrid.Origin.Y),
                    UnitExtensions.ToMillimetres(boltGrid.Origin.Z));

                CI.Geometry3D.Vector3D xAxis1 = new CI.Geometry3D.Vector3D(boltGrid.AxisX.X, boltGrid.AxisX.Y, boltGrid.AxisX.Z);
                CI.Geometry3D.Vector3D yAxis1 = new CI.Geometry3D.Vector3D(boltGrid.AxisY.X, boltGrid.AxisY.Y, boltGrid.AxisY.Z);

                // Grid frame with its origin in millimetres; its axes feed the work plane, and its
                // TransformToLCS maps points and directions into grid-local coordinates.
                CI.Geometry3D.Matrix44 matr = new CI.Geometry3D.Matrix44(origin, xAxis1, yAxis1);

                Tekla.Structures.Geometry3d.CoordinateSystem newCs = new Tekla.Structures.Geometry3d.CoordinateSystem();
                newCs.AxisX = TeklaExtensions.ToTeklaVector(matr.AxisX);
                newCs.AxisY = TeklaExtensions.ToTeklaVector(matr.AxisY);
                // The context's OriginOffset shifts the grid origin before it becomes the work
                // plane.
                newCs.Origin = TeklaExtensions.ToTeklaPoint(matr.Origin) + exportDispatcher.OriginOffset;

                // From here on, coordinates given to the bolt and read from parts are local to the
                // grid.
                exportDispatcher.TeklaModel.GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane(newCs));

                bolt = new BoltArray();
                Tekla.Structures.Geometry3d.Point firstPosition = new Tekla.Structures.Geometry3d.Point(0, 0, 0);
                CI.Geometry3D.Vector3D direction = new CI.Geometry3D.Vector3D(matr.AxisX);
                direction = matr.TransformToLCS(direction);

                if (mo1 is ContourPlate plate1)
                    bolt.PartToBoltTo = plate1;
                else if (mo1 is Beam beam1)
                    bolt.PartToBoltTo = beam1;

                if (mo2 is ContourPlate plate2)
                    bolt.PartToBeBolted = plate2;
                else if (mo2 is Beam beam2)
                    bolt.PartToBeBolted = beam2;

                // Five times the first plate's thickness in millimetres, or 50 when the first part
                // is a beam; a 10 mm plate gives 50.
                double edgeDistance = connObjId1 is SyneLin.OpenModel.Connection.PlateData edgePlate ?
                    UnitExtensions.ToMillimetres(edgePlate.Thickness) * 5 :
                    50;

                double cutLength = 0;
                // With only the two main parts, the length is just the edge allowance. Otherwise
                // it is the largest distance of any part's origin from the grid plane, plus that
                // allowance. Example: an edge allowance of 60 and a farthest origin at 30 give 90.
                if (extras.Count == 2)
                {
                    cutLength = edgeDistance;
                }
                else
                {
                    foreach (ModelObject part in extras)
                    {
                        double length = GetBoltLenght(part, matr);
                        if (length > cutLength)
                            cutLength = length;
                    }

                    cutLength += edgeDistance;
                }

                // Doubled, then rounded up to a whole number; 90.2 becomes 180.4 and then 181.
                cutLength *= 2;
                cutLength = Math.Ceiling(cutLength);

                CI.Geometry3D.Point3D backBoltPoint = new CI.Geometry3D.Point3D(0, 0, 0);
                CI.Geometry3D.GeomOperation.Add(backBoltPoint, direction * 0.01);

                // Taken from backBoltPoint in millimetres; together with the zero first position
                // it sets the array's direction in the grid frame.
                Tekla.Structures.Geometry3d.Point secondPosition = new Point(
                    UnitExtensions.ToMillimetres(backBoltPoint.X),
                    UnitExtensions.ToMillimetres(backBoltPoint.Y),
                    UnitExtensions.ToMillimetres(backBoltPoint.Z));

                bolt.FirstPosition = firstPosition;
                bolt.SecondPosition = secondPosition;

                CI.Geometry3D.IPoint3D ptt = new CI.Geometry3D.Point3D(
                    UnitExtensions.ToMillimetres(pt.X),
                    UnitExtensions.ToMillimetres(pt.Y),
                    UnitExtensions.ToMillimetres(pt.Z));
                // The grid position in millimetres, mapped into grid-local coordinates; its X and
                // Y become the start offset, and any local Z is dropped because Dz is zero.
                ptt = matr.TransformToLCS(ptt);
                Tekla.Structures.Geometry3d.Point offsetPoint = new Point(ptt.X, ptt.Y, ptt.Z);
                var offset = new Offset();
                offset.Dx = offsetPoint.X;
                offset.Dy = offsetPoint.Y;
                offset.Dz = 0;

                bolt.StartPointOffset = offset;

                // A single zero spacing in each direction makes the array one bolt at the offset
                // point.
                bolt.AddBoltDistX(0);
                bolt.AddBoltDistY(0);

                bolt.Bolt = true;
                bolt.BoltSize = UnitExtensions.ToMillimetres(boltGrid.Diameter);
                bolt.BoltStandard = boltGrid.Standard;
                bolt.BoltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE;
                bolt.ConnectAssemblies = false;
                bolt.CutLength = cutLength;
                bolt.EndPointOffset = new Offset();
                bolt.ExtraLength = 15;
                bolt.Hole1 = false;
                bolt.Hole2 = false;
                bolt.Hole3 = false;
                bolt.Hole4 = false;
                bolt.Hole5 = false;
                bolt.HoleType = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_SLOTTED;
                bolt.Length = 0;
                bolt.Nut1 = true;
                bolt.Nut2 = false;
                bolt.RotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL;
                bolt.SlottedHoleX = 0.0;
                bolt.SlottedHoleY = 0.0;
                bolt.ThreadInMaterial = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_NO;
                bolt.Tolerance = 2.0;
                bolt.Washer1 = true;
                bolt.Washer2 = true;
                bolt.Washer3 = false;

                bolt.Position.Depth = Position.DepthEnum.MIDDLE;
                bolt.Position.Plane = Position.PlaneEnum.MIDDLE;
                // Always FRONT here; the caller may flip it after insertion.
                bolt.Position.Rotation = Position.RotationEnum.FRONT;

                Position boltPosition = bolt.Position;

                // Compute the distance from the plane
                var bp = connObjId1 as SyneLin.OpenModel.Connection.PlateData;
                // Half the first plate's thickness, or zero for a beam; a 12 mm plate gives a
                // depth offset of 6.
                double disFromPlane = bp != null ? UnitExtensions.ToMillimetres(bp.Thickness) * 0.5 : 0;
                boltPosition.DepthOffset = disFromPlane;
            }

            return bolt;
        }

        /// <summary>
        /// Looks up an element by name in the current connection data, plates before beams, so a
        /// plate wins when both share a name. Returns null when neither matches or the beam list is
        /// null.
        /// </summary>
        private SyneLin.OpenModel.OpenElementId GetConnectionObjectId(IExportContext exportDispatcher, string elementName)
        {
            OpenElementId res = null;

            var plateData = exportDispatcher.ActualConnectionData.Plates;
            res = plateData?.FirstOrDefault(p => p.Name == elementName);
            if (res == null)
            {
                var beams = exportDispatcher.ActualConnectionData.Beams;
                if (beams == null)
                    return null;

                res = beams.FirstOrDefault(p => p.Name == elementName);
            }

            return res;
        }

        /// <summary>
        /// Returns the absolute distance of the part's origin from the local XY plane, which is its
        /// local Z; an origin at z = -25 gives 25. The value is meaningful only while the grid work
        /// plane is current, as it is when GetTeklaBoltGroup calls this method.
        /// </summary>
        private double GetBoltLenght(ModelObject mo, CI.Geometry3D.Matrix44 transformation)
        {
            CoordinateSystem cs = mo.GetCoordinateSystem();

            System.Windows.Media.Media3D.Point3D pt = new System.Windows.Media.Media3D.Point3D(cs.Origin.X, cs.Origin.Y, cs.Origin.Z);
            // The part origin is read in the grid's local plane, so the grid plane is the local XY plane.
            CI.Geometry3D.Plane3D plane = new CI.Geometry3D.Plane3D();
            plane.PointOnPlane = new System.Windows.Media.Media3D.Point3D(0, 0, 0);
            plane.NormalVector = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
            return Math.Abs(CI.Geometry3D.GeomOperation.GetDistance(plane, ref pt));
        }
    }
}
