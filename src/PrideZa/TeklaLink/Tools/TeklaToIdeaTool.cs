/*
 * Turns a Tekla Structures selection into joint data for further processing. SelectItems lets the
 * user box-select parts, converts beams, plates, bent plates, bolt groups and welds into the
 * common Member, Plate, FastenerGrid and Weld items, and hands them to ItemsSorter, which groups
 * them into joints. The joints come back as SelectedItemsInTS lists of beams and parts.
 * PickBeamsAndParts and PickItemsWithoutCheck build a single SelectedItemsInTS from direct picks
 * instead. RefreshItems reloads stored parts from the model by identifier. Every public entry
 * point first checks that a Tekla model connection exists and throws ApplicationException if it
 * does not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Tekla;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Solid;
using IPoint3D = CI.Geometry3D.IPoint3D;
using Matrix44 = CI.Geometry3D.Matrix44;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using Vector = Tekla.Structures.Geometry3d.Vector;
using Point = Tekla.Structures.Geometry3d.Point;
using Member = PrideZa.BIM.Common.Member;
using Plate = PrideZa.BIM.Common.Plate;
using Weld = PrideZa.BIM.Common.Weld;
using FastenerGrid = PrideZa.BIM.Common.FastenerGrid;
using Item = PrideZa.BIM.Common.Item;
using Joint = PrideZa.BIM.Common.Joint;
using SorterData = PrideZa.BIM.Common.SorterData;
using SorterSettings = PrideZa.BIM.Common.SorterSettings;
using SorterResult = PrideZa.BIM.Common.SorterResult;
using ItemsSorter = PrideZa.BIM.Common.ItemsSorter;

namespace PrideZa.TeklaLink.Tools
{
    /// <summary>
    /// Instances hold no state, so the instance helpers here depend only on their arguments and the
    /// open Tekla model.
    /// </summary>
    public class TeklaToIdeaTool
    {
        public TeklaToIdeaTool()
        {
        }

        /// <summary>
        /// Refreshes the items by selecting them again from the model
        /// </summary>
        /// <param name="selection"></param>
        public static void RefreshItems(SelectedItemsInTS selection)
        {
            Model model = new Model();
            if (!model.GetConnectionStatus())
            {
                throw new System.ApplicationException("No connection to Tekla.");
            }
            for (int i = 0; i < selection.Beams.Count; i++)
            {
                if (model.SelectModelObject(selection.Beams[i].Identifier) is Beam beam)
                {
                    selection.Beams[i] = beam;
                }
            }
            for (int i = 0; i < selection.Bolts.Count; i++)
            {
                if (model.SelectModelObject(selection.Bolts[i].Identifier) is Part part)
                {
                    selection.Bolts[i] = part;
                }
            }
        }

        /// <summary>
        /// Reads the plate's "THICKNESS" report property through Tekla's batch report-property
        /// call, which fills the hashtable keyed by property name. Unboxing to double throws if the
        /// property was not returned.
        /// </summary>
        private double GetPlateThickness(ContourPlate contourPlate)
        {
            string reportProperty = "THICKNESS";
            Hashtable reportProperties = new Hashtable();
            ArrayList reportPropertiesNames = new ArrayList();
            reportPropertiesNames.Add(reportProperty);
            ArrayList names = reportPropertiesNames;
            contourPlate.GetDoubleReportProperties(names, ref reportProperties);
            return (double)reportProperties[reportProperty];
        }

        /// <summary>
        /// Builds the plate outline by finding the solid face whose normal points along the plate's
        /// local Z axis. That axis is the cross product of the coordinate system's X and Y axes.
        /// The vertices of that face's first loop are then collected. Points are kept as the solid
        /// reports them, not moved into the plate's local system.
        /// </summary>
        private List<IPoint3D> TransformContourPlateToPolygon(ContourPlate contourPlate)
        {
            Solid solid = contourPlate.GetSolid(Solid.SolidCreationTypeEnum.HIGH_ACCURACY);
            CoordinateSystem coordinateSystem = contourPlate.GetCoordinateSystem();
            Vector vector = Vector.Cross(coordinateSystem.AxisX, coordinateSystem.AxisY);
            System.Windows.Media.Media3D.Vector3D referenceNormal = new System.Windows.Media.Media3D.Vector3D(vector.X, vector.Y, vector.Z);
            referenceNormal.Normalize();
            FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();
            Face face = null;
            while (faceEnumerator.MoveNext())
            {
                Face currentFace = faceEnumerator.Current as Face;
                System.Windows.Media.Media3D.Vector3D currentFaceNormal =
                    new System.Windows.Media.Media3D.Vector3D(currentFace.Normal.X, currentFace.Normal.Y, currentFace.Normal.Z);
                currentFaceNormal.Normalize();
                // Both normals are unit length here, so a tolerance of 1e-8 only accepts faces
                // facing the same way. A face with the opposite normal, at distance 2, is
                // rejected.
                if (Vector3DsAreEqual(currentFaceNormal, referenceNormal, 1e-8))
                {
                    face = currentFace;
                    break;
                }
            }
            // When no face matched, the face falls back to whatever the enumerator holds after the
            // loop has run out.
            if (face == null)
            {
                face = faceEnumerator.Current as Face;
            }

            LoopEnumerator loopEnumerator = face.GetLoopEnumerator();
            // A face with no loop has no outline to read, so the method stops with an exception.
            if (!loopEnumerator.MoveNext())
            {
                throw new System.Exception(Messages.PolyBeamNotSupported);
            }
            VertexEnumerator vertexEnumerator = (loopEnumerator.Current as Loop).GetVertexEnumerator();
            List<IPoint3D> polygon2D = new List<IPoint3D>();
            while (vertexEnumerator.MoveNext())
            {
                polygon2D.Add(new Point3D(vertexEnumerator.Current.X, vertexEnumerator.Current.Y, vertexEnumerator.Current.Z));
            }
            return polygon2D;
        }

        /// <summary>
        /// Compares two vectors by the length of their difference. For example, (1,0,0) and
        /// (1,0,1e-9) differ by 1e-9, which passes a tolerance of 1e-8.
        /// </summary>
        private static bool Vector3DsAreEqual(System.Windows.Media.Media3D.Vector3D first, System.Windows.Media.Media3D.Vector3D second, double tolerance)
        {
            return (first - second).Length <= tolerance;
        }

        /// <summary>
        /// Copies each bolt position of the group into a Point3D, in the order Tekla lists them. No
        /// transformation is applied.
        /// </summary>
        private List<Point3D> BoltGroup2IdeaCB(BoltGroup boltGroup)
        {
            ArrayList positions = boltGroup.BoltPositions;
            var points = new List<Point3D>();
            foreach (var pos in positions)
            {
                Point position = pos as Point;
                points.Add(new Point3D() { X = position.X, Y = position.Y, Z = position.Z });
            }
            return points;
        }

        /// <summary>
        /// Derives a frame for one flat segment of a bent plate from its contour. The origin is the
        /// first contour point, X is the first edge direction, Z is the normal of the plane through
        /// the first edges, and Y is Z × X. For example, points (0,0,0), (2,0,0), (2,3,0) give X =
        /// (1,0,0) and normal (2,0,0) × (0,3,0) = (0,0,6). That yields Z = (0,0,1) and Y = (0,1,0).
        /// At least three contour points are needed, or indexing throws.
        /// </summary>
        private Tuple<Matrix44, List<IPoint3D>> GetBentPlateCoordinates(PolygonNode polygonNode, BentPlate bentPlate)
        {
            List<System.Windows.Media.Media3D.Point3D> bbpc = new List<System.Windows.Media.Media3D.Point3D>();
            List<IPoint3D> bbpcZeroZ = new List<IPoint3D>();
            foreach (ContourPoint point in polygonNode.Contour.ContourPoints)
            {
                bbpc.Add(new System.Windows.Media.Media3D.Point3D(point.X, point.Y, point.Z));
                // The returned polygon keeps the contour points unchanged, including their Z
                // values.
                bbpcZeroZ.Add(new Point3D(point.X, point.Y, point.Z));
            }

            System.Windows.Media.Media3D.Vector3D planeOrigin = new System.Windows.Media.Media3D.Vector3D(bbpc[0].X, bbpc[0].Y, bbpc[0].Z);
            System.Windows.Media.Media3D.Vector3D edgeFromOrigin = bbpc[1] - bbpc[0];
            edgeFromOrigin.Normalize();
            Vector3D xAxis = new Vector3D(edgeFromOrigin.X, edgeFromOrigin.Y, edgeFromOrigin.Z);
            // The edge is taken again without normalizing, because only its direction matters for
            // the cross product and the normalized copy is already stored in xAxis.
            edgeFromOrigin = bbpc[1] - bbpc[0];
            System.Windows.Media.Media3D.Vector3D edgeFromOriginPerCutPlane = bbpc[2] - bbpc[1];
            System.Windows.Media.Media3D.Vector3D planeNormal = System.Windows.Media.Media3D.Vector3D.CrossProduct(edgeFromOrigin, edgeFromOriginPerCutPlane);
            // When the first two edges are collinear the cross product is zero, so a later vertex
            // that is off the first edge's line gives the normal instead.
            if (planeNormal.LengthSquared == 0)
            {
                for (int k = 3; k < bbpc.Count && planeNormal.LengthSquared == 0; k++)
                {
                    planeNormal = System.Windows.Media.Media3D.Vector3D.CrossProduct(edgeFromOrigin, bbpc[k] - bbpc[0]);
                }
            }
            System.Windows.Media.Media3D.Vector3D zAxisV3d = planeNormal;
            zAxisV3d.Normalize();
            Vector3D zAxis = new Vector3D(zAxisV3d.X, zAxisV3d.Y, zAxisV3d.Z);
            // Y is computed from the unit Z and unit X. Since they are perpendicular, Y is also
            // unit length and the frame is orthonormal.
            Vector3D yAxis = Vector3D.CrossProduct(zAxis, xAxis);
            // The axes are passed in the order Y, X, Z.
            Matrix44 ct = new Matrix44(new Point3D(planeOrigin.X, planeOrigin.Y, planeOrigin.Z), yAxis, xAxis, zAxis);
            return Tuple.Create(ct, bbpcZeroZ);
        }

        /// <summary>
        /// select the Tekla items
        /// </summary>
        internal List<SelectedItemsInTS> SelectItems(bool skipPlates = false, bool skipBeams = false)
        {
            // Reassigned for each beam. It holds the beam's section rectangle, spanning from
            // -Extent to +Extent in each direction.
            System.Windows.Rect boundingRectangle = default;
            Model model = new Model();
            if (!model.GetConnectionStatus())
            {
                throw new System.ApplicationException("No connection to Tekla.");
            }
            Picker picker = new Picker();
            ModelObjectEnumerator enumerator = null;
            try
            {
                // If the user cancels the pick, Tekla throws ApplicationException and the method
                // returns null instead of a list.
                enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, "Select box around joints:");
            }
            catch (System.ApplicationException) { return null; }

            List<Member> Members = new List<Member>();
            List<Plate> Plates = new List<Plate>();
            List<Weld> Welds = new List<Weld>();
            List<FastenerGrid> FastenerGrids = new List<FastenerGrid>();
            // Compares items by the Tekla Identifier of their model object.
            HashSet<Item> uniqueItems = new HashSet<Item>(new ModelObjectComparer());

            while (enumerator.MoveNext())
            {
                if (enumerator.Current is Beam currentBeam)
                {
                    Matrix44 beamCoordinates = GetBeamCoordinateSystem(currentBeam);
                    OBB obb = GetBeamOrCutPlaneOBB(model, currentBeam);
                    Point[] centerLine = currentBeam.GetCenterLine(false).OfType<Point>().ToArray();
                    Point3D start = new Point3D(centerLine[0].X, centerLine[0].Y, centerLine[0].Z);
                    Point3D end = new Point3D(centerLine[1].X, centerLine[1].Y, centerLine[1].Z);
                    // For Extent0 = 50 and Extent1 = 10, the rectangle spans x from -50 to 50 and
                    // y from -10 to 10. That gives Bottom = 10 and Height = 20.
                    boundingRectangle = new System.Windows.Rect(new System.Windows.Point(-1d * obb.Extent0, -1d * obb.Extent1), new System.Windows.Point(obb.Extent0, obb.Extent1));

                    LibraryProfileItem libraryProfile = new LibraryProfileItem();
                    libraryProfile.Select(currentBeam.Profile.ProfileString);
                    // A profile the library does not know may be a parametric plate profile. Such
                    // a beam is modelled as a plate and not as a member.
                    if (libraryProfile.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
                    {
                        ParametricProfileItem parametricProfile = new ParametricProfileItem();
                        if (parametricProfile.Select(currentBeam.Profile.ProfileString)
                            && parametricProfile.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_PL
                            && currentBeam.Material.MaterialString == Messages.PlateMaterial)
                        {
                            // The plate outline is a rectangle around the centre line. Its start
                            // and end points are shifted by plus and minus Bottom, which is half
                            // the rectangle height, along the beam's Z axis. With Bottom = 10, the
                            // corners lie 10 above and 10 below the centre line, and the plate
                            // thickness passed on is Height = 20.
                            Vector3D offsetUp = beamCoordinates.AxisZ * boundingRectangle.Bottom;
                            Vector3D offsetDown = beamCoordinates.AxisZ * -boundingRectangle.Bottom;
                            System.Windows.Media.Media3D.Point3D startPoint = new System.Windows.Media.Media3D.Point3D(start.X, start.Y, start.Z);
                            System.Windows.Media.Media3D.Point3D endPoint = new System.Windows.Media.Media3D.Point3D(end.X, end.Y, end.Z);
                            System.Windows.Media.Media3D.Vector3D upVector = new System.Windows.Media.Media3D.Vector3D(offsetUp.X, offsetUp.Y, offsetUp.Z);
                            System.Windows.Media.Media3D.Vector3D downVector = new System.Windows.Media.Media3D.Vector3D(offsetDown.X, offsetDown.Y, offsetDown.Z);
                            System.Windows.Media.Media3D.Point3D startUp = startPoint + upVector;
                            System.Windows.Media.Media3D.Point3D startDown = startPoint + downVector;
                            System.Windows.Media.Media3D.Point3D endUp = endPoint + upVector;
                            System.Windows.Media.Media3D.Point3D endDown = endPoint + downVector;

                            Plates.Add(new Plate(currentBeam, beamCoordinates, new List<IPoint3D> {
                                new Point3D(startUp.X, startUp.Y, startUp.Z),
                                new Point3D(endUp.X, endUp.Y, endUp.Z),
                                new Point3D(endDown.X, endDown.Y, endDown.Z),
                                new Point3D(startDown.X, startDown.Y, startDown.Z)
                            }, boundingRectangle.Height));
                            // Skips the remaining type checks, including the Part block below.
                            // Welds and bolts attached to such a plate-like beam are therefore not
                            // collected.
                            continue;
                        }
                    }
                    Members.Add(new Member(currentBeam, beamCoordinates, start, end, boundingRectangle));
                }
                // Poly beams stop the whole selection with an exception, so no partial result is
                // returned.
                if (enumerator.Current is PolyBeam)
                {
                    throw new System.ApplicationException(Messages.PolyBeamNotSupported);
                }

                if (enumerator.Current is ContourPlate contourPlate)
                {
                    Matrix44 plateCoordinates = GetCoordinateSystem(contourPlate);
                    List<IPoint3D> localCoordinates = TransformContourPlateToPolygon(contourPlate);
                    Plates.Add(new Plate(contourPlate, plateCoordinates, localCoordinates, GetPlateThickness(contourPlate)));
                }

                if (enumerator.Current is BoltGroup boltGroup)
                {
                    Matrix44 boltGroupCoordinates = GetCoordinateSystem(boltGroup);
                    List<Point3D> localCoordinates = BoltGroup2IdeaCB(boltGroup);

                    FastenerGrids.Add(new FastenerGrid(boltGroup, boltGroupCoordinates, localCoordinates));
                }

                // Each polygon section of a bent plate becomes a separate Plate with its own
                // frame. All of them share the bent plate's thickness.
                if (enumerator.Current is BentPlate bentPlate)
                {
                    GeometrySectionEnumerator enumeratorbentPlate = bentPlate.Geometry.GetEnumerator();
                    while (enumeratorbentPlate.MoveNext())
                    {
                        if (enumeratorbentPlate.Current != null && enumeratorbentPlate.Current.GeometryNode is PolygonNode polygonNode)
                        {
                            (Matrix44 ct, List<IPoint3D> cto) = GetBentPlateCoordinates(polygonNode, bentPlate);
                            Plates.Add(new Plate(bentPlate, ct, cto, bentPlate.Thickness));
                        }
                    }
                }

                if (enumerator.Current is BaseWeld weld)
                {
                    // Both welded objects must be contour plates or beams, because
                    // TransformModelObjectToItem throws for any other type.
                    Welds.Add(new Weld(weld, TransformModelObjectToItem(model, weld.MainObject), TransformModelObjectToItem(model, weld.SecondaryObject)));
                }

                // A Beam, ContourPlate or BentPlate is also a Part and reaches this block after
                // its own branch. Its attached welds and bolt groups are then collected, even if
                // they were not picked directly.
                if (enumerator.Current is Part part)
                {
                    ModelObjectEnumerator children = part.GetWelds();
                    while (children.MoveNext())
                    {
                        if (children.Current is BaseWeld childWeld)
                        {
                            Welds.Add(new Weld(childWeld, TransformModelObjectToItem(model, childWeld.MainObject), TransformModelObjectToItem(model, childWeld.SecondaryObject)));
                        }
                    }

                    ModelObjectEnumerator boltGroups = part.GetBolts();
                    while (boltGroups.MoveNext())
                    {
                        if (boltGroups.Current is BoltGroup subBoltgroup)
                        {
                            Matrix44 boltGroupCoordinates = GetCoordinateSystem(subBoltgroup);
                            List<Point3D> localCoordinates = BoltGroup2IdeaCB(subBoltgroup);

                            FastenerGrids.Add(new FastenerGrid(subBoltgroup, boltGroupCoordinates, localCoordinates));
                        }
                    }
                }
            }

            SorterData sorterData = new SorterData();
            sorterData.AddMembers(Members);
            sorterData.AddPlates(Plates);
            sorterData.AddWelds(Welds);
            sorterData.AddFastenerGrids(FastenerGrids);
            SorterData originalSortData = sorterData;
            ItemsSorter itemsSorter = new ItemsSorter();
            SorterSettings sorterSettings = new SorterSettings();
            // The sorter groups the collected items into joints using default settings.
            SorterResult sorterResult = itemsSorter.Sort(originalSortData, sorterSettings);

            List<SelectedItemsInTS> selectedItemsInTS = new List<SelectedItemsInTS>();
            foreach (Joint joint in sorterResult.Joints)
            {
                SelectedItemsInTS selectedItems = new SelectedItemsInTS();
                // The joint centroid becomes the connection point of the returned selection.
                selectedItems.ConnectionPoint = new Point(joint.Centroid.X, joint.Centroid.Y, joint.Centroid.Z);
                // Members must wrap Beams and joint plates must wrap Parts, or these casts throw
                // InvalidCastException.
                selectedItems.Beams.AddRange(joint.Members.Select(m => (Beam)m.Object).ToList());
                selectedItems.Bolts.AddRange(joint.Plates.Select(p => (Part)p.Object).ToList());

                SelectedItemsInTS selectedPartsInSelectedItems = selectedItems;
                // Connected members of the joint are stored in Bolts as parts, next to the joint's
                // plates.
                foreach (Member member in joint.ConnectedMembers)
                {
                    selectedPartsInSelectedItems.Bolts.Add((Part)member.Object);
                }
                selectedItemsInTS.Add(selectedItems);
            }
            Operation.DisplayPrompt(Messages.DataPreparedFromTeklaStructures);
            return selectedItemsInTS;
        }

        /// <summary>
        /// Converts a welded object into the matching item type, so a weld can refer to its main
        /// and secondary parts. Only contour plates and beams are handled; anything else throws
        /// ApplicationException.
        /// </summary>
        private Item TransformModelObjectToItem(Model model, ModelObject modelObject)
        {
            if (modelObject is ContourPlate contourPlate)
            {
                Matrix44 contourPlateCoordinates = GetCoordinateSystem(contourPlate);
                List<IPoint3D> localCoordinates = TransformContourPlateToPolygon(contourPlate);
                return new Plate(contourPlate, contourPlateCoordinates, localCoordinates, GetPlateThickness(contourPlate));
            }

            if (modelObject is Beam currentBeam)
            {
                // The beam axes here come from GetCoordinateSystem and the ends from StartPoint
                // and EndPoint, not from the centre line.
                Matrix44 beamCoordinates = GetCoordinateSystem(currentBeam);
                OBB oBB = GetBeamOrCutPlaneOBB(model, currentBeam);
                Point3D currentBeamStart = new Point3D(currentBeam.StartPoint.X, currentBeam.StartPoint.Y, currentBeam.StartPoint.Z);
                Point3D currentBeamEnd = new Point3D(currentBeam.EndPoint.X, currentBeam.EndPoint.Y, currentBeam.EndPoint.Z);
                // The rectangle spans -Extent to +Extent, as in SelectItems: Extent0 = 100 gives a
                // width of 200.
                System.Windows.Rect currentBeamRect = new System.Windows.Rect(new System.Windows.Point(-1d * oBB.Extent0, -1d * oBB.Extent1), new System.Windows.Point(oBB.Extent0, oBB.Extent1));

                return new Member(currentBeam, beamCoordinates, currentBeamStart, currentBeamEnd, currentBeamRect);
            }

            throw new System.ApplicationException(Messages.CBTransformError);
        }

        /// <summary>
        /// Returns the object's origin and normalized X and Y axes as a Matrix44. The Z axis is
        /// left to the Matrix44 constructor.
        /// </summary>
        private static Matrix44 GetCoordinateSystem(ModelObject modelObject)
        {
            CoordinateSystem coordinateSystem = modelObject.GetCoordinateSystem();
            Point3D localOrigin = new Point3D(coordinateSystem.Origin.X, coordinateSystem.Origin.Y, coordinateSystem.Origin.Z);
            Vector3D axisX = new Vector3D(coordinateSystem.AxisX.X, coordinateSystem.AxisX.Y, coordinateSystem.AxisX.Z);
            axisX = axisX.Normalize;
            Vector3D axisY = new Vector3D(coordinateSystem.AxisY.X, coordinateSystem.AxisY.Y, coordinateSystem.AxisY.Z);
            axisY = axisY.Normalize;
            return new Matrix44(localOrigin, axisX, axisY);
        }

        /// <summary>
        /// Adds Z = X × Y, normalized, and passes the axes in the order X, Z, Y.
        /// </summary>
        private static Matrix44 GetBeamCoordinateSystem(ModelObject modelObject)
        {
            CoordinateSystem coordinateSystem = modelObject.GetCoordinateSystem();
            Point3D localOrigin = new Point3D(coordinateSystem.Origin.X, coordinateSystem.Origin.Y, coordinateSystem.Origin.Z);
            Vector3D axisX = new Vector3D(coordinateSystem.AxisX.X, coordinateSystem.AxisX.Y, coordinateSystem.AxisX.Z);
            axisX = axisX.Normalize;
            Vector3D axisY = new Vector3D(coordinateSystem.AxisY.X, coordinateSystem.AxisY.Y, coordinateSystem.AxisY.Z);
            axisY = axisY.Normalize;
            Vector3D axisZ = Vector3D.CrossProduct(axisX, axisY);
            axisZ = axisZ.Normalize;
            return new Matrix44(localOrigin, axisX, axisZ, axisY);
        }

        /// <summary>
        /// Gets the oriented bounding box of the beam in its local coordinate system
        /// </summary>
        private OBB GetBeamOrCutPlaneOBB(Model model, Beam beam)
        {
            if (beam == null)
            {
                return null;
            }

            var wpHandler = model.GetWorkPlaneHandler();
            var currentTransformationPlane = wpHandler.GetCurrentTransformationPlane();

            var solid = beam.GetSolid();
            var solidMin = solid.MinimumPoint;
            var solidMax = solid.MaximumPoint;
            var systemOrigin = CalculateMidpoint(solidMin, solidMax);

            var beamCoordinateSystem = beam.GetCoordinateSystem();
            var beamTransformationPlane = new TransformationPlane(beamCoordinateSystem);
            // The work plane must be set before the second GetSolid call, because Tekla reports
            // solid points in the current plane.
            wpHandler.SetCurrentTransformationPlane(beamTransformationPlane);

            var bSolid = beam.GetSolid();
            var bSolidMin = bSolid.MinimumPoint;
            var bSolidMax = bSolid.MaximumPoint;
            var halfX = (bSolidMax.X - bSolidMin.X) / 2.0;
            var halfY = (bSolidMax.Y - bSolidMin.Y) / 2.0;
            var halfZ = (bSolidMax.Z - bSolidMin.Z) / 2.0;

            // Restoring the plane keeps later geometry calls in the coordinates the caller was
            // using.
            wpHandler.SetCurrentTransformationPlane(currentTransformationPlane);

            return new OBB(systemOrigin, beamCoordinateSystem.AxisX, beamCoordinateSystem.AxisY, beamCoordinateSystem.AxisX.Cross(beamCoordinateSystem.AxisY), halfX, halfY, halfZ);
        }

        /// <summary>
        /// Midpoint of the two corners: min (0,0,0) and max (10,4,2) give (5,2,1).
        /// </summary>
        private Point CalculateMidpoint(Point minPoint, Point maxPoint)
        {
            double midX = minPoint.X + (maxPoint.X - minPoint.X) / 2;
            double midY = minPoint.Y + (maxPoint.Y - minPoint.Y) / 2;
            double midZ = minPoint.Z + (maxPoint.Z - minPoint.Z) / 2;

            return new Point(midX, midY, midZ);
        }

        /// <summary>
        /// Select the Tekla items for the clicked joint.
        /// </summary>
        internal SelectedItemsInTS PickBeamsAndParts(bool skipPlates = false, bool skipBeams = false)
        {
            if (!new Model().GetConnectionStatus())
            {
                throw new System.ApplicationException("No connection to Tekla.");
            }

            Picker picker = new Picker();
            Point origin = new Point();
            List<Beam> beams = new List<Beam>();
            List<Part> platesSelected = new List<Part>();
            if (!skipBeams)
            {
                origin = picker.PickPoint("Pick origin for one joint:");
                if (origin == null)
                {
                    throw new System.ApplicationException(Messages.OriginPointNotSelected);
                }

                beams = new List<Beam>();

                ModelObjectEnumerator enumerator = null;
                try
                {
                    enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, "Select items in one joint:");
                }
                catch (System.ApplicationException ex)
                {
                    // Only a user interruption returns null here. Any other ApplicationException
                    // leaves the enumerator null, so no beams are found and the empty-selection
                    // prompt below returns null.
                    if (ex.Message == Messages.UserInterrupted)
                    {
                        return null;
                    }
                }

                if (enumerator != null)
                {
                    HashSet<Identifier> beamsIdentifiers = new HashSet<Identifier>();
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current is Beam tmp)
                        {
                            if (beamsIdentifiers.Contains(tmp.Identifier))
                            {
                                continue;
                            }

                            beams.Add(tmp);
                            beamsIdentifiers.Add(tmp.Identifier);
                        }
                    }
                }

                // A beam pick with no beams in it shows a prompt and returns null instead of an
                // empty selection.
                if (beams.Count < 1)
                {
                    Operation.DisplayPrompt(Messages.NoItemState);
                    return null;
                }
            }

            if (!skipPlates)
            {
                platesSelected = PickParts(picker);
            }
            SelectedItemsInTS selectedItems = new SelectedItemsInTS();
            selectedItems.ConnectionPoint = origin;
            selectedItems.Beams.AddRange(beams);
            selectedItems.Bolts.AddRange(platesSelected);
            Operation.DisplayPrompt(Messages.ItemsCreated);
            return selectedItems;
        }

        /// <summary>
        /// Works like PickBeamsAndParts without the origin pick, so the connection point is always
        /// (0,0,0). Any ApplicationException from picking is ignored, and an empty beam pick
        /// returns null.
        /// </summary>
        internal SelectedItemsInTS PickItemsWithoutCheck(bool skipPlates = false, bool skipBeams = false)
        {
            if (!new Model().GetConnectionStatus())
            {
                throw new System.ApplicationException("No connection to Tekla.");
            }

            Picker picker = new Picker();
            Point origin = new Point();
            List<Beam> beams = new List<Beam>();
            List<Part> platesSelected = new List<Part>();
            if (!skipBeams)
            {
                ModelObjectEnumerator enumerator = null;
                try
                {
                    enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, "Select items in one joint:");
                }
                catch (System.ApplicationException) { }

                if (enumerator != null)
                {
                    HashSet<Identifier> beamsIdentifiers = new HashSet<Identifier>();
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current is Beam tmp)
                        {
                            if (beamsIdentifiers.Contains(tmp.Identifier))
                            {
                                continue;
                            }

                            beams.Add(tmp);
                            beamsIdentifiers.Add(tmp.Identifier);
                        }
                    }
                }

                if (beams.Count < 1)
                {
                    Operation.DisplayPrompt(Messages.NoItemState);
                    return null;
                }
            }

            if (!skipPlates)
            {
                platesSelected = PickParts(picker);
            }
            SelectedItemsInTS selectedItems = new SelectedItemsInTS();
            selectedItems.ConnectionPoint = origin;
            selectedItems.Beams.AddRange(beams);
            selectedItems.Bolts.AddRange(platesSelected);
            Operation.DisplayPrompt(Messages.DataPreparedFromTeklaStructures);
            return selectedItems;
        }

        /// <summary>
        /// Lets the user pick the plates and other parts of the joint
        /// </summary>
        internal static List<Part> PickParts(Picker picker)
        {
            ModelObjectEnumerator platesEnumerator = null;
            try
            {
                platesEnumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, "Select plates (Enter - continue):");
            }
            catch (System.Exception) { }
            List<Part> platesSelected = new List<Part>();
            if (platesEnumerator != null)
            {
                while (platesEnumerator.MoveNext())
                {
                    if (platesEnumerator.Current is Beam maybePlate)
                    {
                        platesSelected.Add(maybePlate as Part);
                    }
                    else
                    {
                        if (platesEnumerator.Current is Part plate)
                        {
                            platesSelected.Add(plate as Part);
                        }
                    }
                }
            }
            return platesSelected;
        }

        /// <summary>
        /// Treats items as equal when their model objects share a Tekla Identifier. Both methods
        /// assume Item.Object is a ModelObject and throw otherwise.
        /// </summary>
        private class ModelObjectComparer : IEqualityComparer<Item>
        {
            public ModelObjectComparer()
            {
            }

            public bool Equals(Item x, Item y)
            {
                return (x.Object as ModelObject).Identifier.Equals((y.Object as ModelObject).Identifier);
            }

            public int GetHashCode(Item obj)
            {
                return (obj.Object as ModelObject).Identifier.GetHashCode();
            }
        }
    }
}
