/*
 * Collects Advance Steel model objects that the user picks and turns them into connection
 * selections. CollectSelectionDescriptor builds one selection from a picked joint point and up to
 * two filtered picks. CollectJointSelections converts picked beams, plates, folded plates, bolt
 * and anchor patterns and weld points into BIM.Common items. It passes them to ItemsSorter and
 * turns each resulting joint back into a SelectionDescriptor of object ids. The
 * GetTransformFromCAD overloads, GetProfileContour, GetBoltLocations and GetBeamData supply the
 * coordinate systems and geometry that FilerObjectToIdeaDataAdapter receives. Interactive methods
 * clear earlier highlights through WindowsManager before they mark new objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.DocumentManagement;
using CI.Geometry3D;
using PrideZa.Plugin;
using PrideZa.CADConnect;
using PrideZa.CADCommon;
using Media3D = System.Windows.Media.Media3D;

namespace PrideZa.AdvanceSteelPlugin
{
    public class AdvanceSteelToIdeaTool
    {
        private string _exportedConDir;

        public string ExportedConDir
        {
            get
            {
                return _exportedConDir;
            }
            set
            {
                _exportedConDir = value;
            }
        }

        /// <summary>
        /// Profile name given to the placeholder StraightBeam built for each anchor pattern.
        /// CollectJointSelections later checks ProfName against this value to keep those
        /// placeholders out of a joint's ObjectIds and Beams.
        /// </summary>
        const string cAnchor = "Anchor";

        public AdvanceSteelToIdeaTool()
        {
            
        }
        
		internal static double Tolerance = 1e-9;

        /// <summary>
        /// Treats two items as equal when their underlying Advance Steel objects have the same
        /// database handle, so separate wrapper instances of one model object compare equal. Each
        /// item's Object must be a FilerObject; otherwise the as-cast yields null and reading
        /// Handle throws a NullReferenceException.
        /// </summary>
        private class ItemIdComparer : IEqualityComparer<BIM.Common.Item>
        {
            public bool Equals(BIM.Common.Item x, BIM.Common.Item y)
            {
				long x_nHandle = (x.Object as FilerObject).Handle;
				long y_nHandle = (y.Object as FilerObject).Handle;
                return x_nHandle == y_nHandle;
            }

            /// <summary>
            /// Hashes the same handle that Equals compares, so items that are equal always land in
            /// the same hash bucket.
            /// </summary>
            public int GetHashCode(BIM.Common.Item obj)
            {
				long nHandle = (obj.Object as FilerObject).Handle;
				return nHandle.GetHashCode();
            }
        }

        /// <summary>
        /// Builds one selection interactively and returns null if the point prompt throws or the
        /// first pick is null or empty. When bIgnoreEmptySelection is true, both the point prompt
        /// and the first pick are skipped, leaving JointPoint unset and ObjectIds empty. When
        /// bNoPlateFilter is false, a second pick is appended to Plates and highlighted.
        /// </summary>
        internal SelectionDescriptor CollectSelectionDescriptor(bool bNoPlateFilter = false, bool bIgnoreEmptySelection = false)
        {
            SelectionDescriptor sSelection = new SelectionDescriptor();
            // The collections are set up front so the descriptor starts with empty lists even when
            // the prompts below are skipped.
            sSelection.ObjectIds = new List<ObjectId>();
            sSelection.AddBeams(new List<Beam>());
            sSelection.AddPlates(new List<ObjectId>());

            // Clears highlights left by an earlier command before any new objects are marked.
            WindowsManager.UnmarkFilterSelectedObjs();

            if (!bIgnoreEmptySelection)
            {
                try
                {
                    // Any exception from the point prompt ends the method with null, before any
                    // object pick is made.
                    sSelection.JointPoint = WindowsManager.GetPoint("", 0);
                }
                catch (Exception)
                {
                    return null;
                }

                WindowsManager.WriteMessage("");
                // The first filtered pick replaces the empty list assigned above and becomes the
                // selection's main object set.
                sSelection.ObjectIds = WindowsManager.FilterSelectedObjFromViewCmd();
                if (sSelection.ObjectIds == null || sSelection.ObjectIds.Count == 0)
                {
                    return null;
                }

                ObjectDiagnosticUtils.PrintToConsole(sSelection);
            }

            if (!bNoPlateFilter)
            {
                WindowsManager.WriteMessage("");
                // The second pick goes into Plates, separate from ObjectIds, whatever object types
                // it contains.
                sSelection.AddPlates(WindowsManager.FilterSelectedObjFromViewCmd());
                WindowsManager.MarkSelectedObjInView(sSelection.Plates);
            }

            return sSelection;
        }

        /// <summary>
        /// Refresh selection to add the joints of aliases and the parts of UserAutoConstructionObject
        /// </summary>
        public static void RefreshSelection(List<ObjectId> selection)
        {
            // New ids are collected first and merged at the end. Adding to selection while a
            // foreach walks it would throw InvalidOperationException.
            List<ObjectId> newSelection = new List<ObjectId>();

            // First pass: for each valid alias whose main object is a user auto construction,
            // queue that construction unless it is already selected.
            foreach (ObjectId objId in selection)
            {
                FilerObject filerObject = FilerObject.GetFilerObject(objId.AsOldId());

                if (filerObject != null)
                {
                    if (filerObject is MainAlias mainAlias)
                    {
                        if (mainAlias.IsValid())
                        {
                            if (mainAlias.GetMainObject() is UserAutoConstructionObject userAutoConstruction)
                            {
                                if (!selection.Contains(userAutoConstruction.ObjectId))
                                {
                                    newSelection.Add(userAutoConstruction.ObjectId);
                                }
                            }
                        }
                    }
                }
            }

            // Second pass walks only the caller's entries. Constructions queued by the first pass
            // are added to the result, but their inner objects are not expanded here.
            foreach (ObjectId objId in selection)
            {
                FilerObject filerObject = FilerObject.GetFilerObject(objId.AsOldId());

                if (filerObject != null)
                {
                    // A selected user auto construction stays in the selection, and every inner
                    // object it returns is queued as well.
                    if (filerObject.ObjectType == FilerObject.eObjectType.kUserAutoConstruction)
                    {
                        IEnumerator<FilerObject> innerObjectsEnumerator = ((UserAutoConstructionObject)filerObject).GetInnerObjects().GetEnumerator();
                        while (innerObjectsEnumerator.MoveNext())
                        {
                            FilerObject tempChld = innerObjectsEnumerator.Current;
                            if (!selection.Contains(tempChld.ObjectId))
                            {
                                newSelection.Add(tempChld.ObjectId);
                            }
                        }                        
                    }
                    else
                    {
                        if (!selection.Contains(filerObject.ObjectId))
                        {
                            newSelection.Add(filerObject.ObjectId);
                        }

                    }
                }
            }

            // The merge checks selection again because newSelection can repeat an id, for example
            // an inner object reached from two constructions; each id is added only once.
            newSelection.ForEach(id =>
            {
                if (!selection.Contains(id))
                {
                    selection.Add(id);
                }
            });
        }

        /// <summary>
        /// Appends to selection.Beams every straight, compound straight or poly beam found among
        /// ObjectIds. Other types and ids that open to null are skipped. Existing entries are kept,
        /// so calling this twice on one selection adds each beam twice.
        /// </summary>
        public static void GetSelectedBeams(SelectionDescriptor selection)
        {
            if (selection.Beams == null)
            {
                selection.AddBeams(new List<Beam>());
            }
            foreach (ObjectId objId in selection.ObjectIds)
            {
                FilerObject filerObject = DatabaseManager.Open(objId);

                if (filerObject != null)
                {
                    switch (filerObject.ObjectType)
                    {
                        case FilerObject.eObjectType.kStraightBeam:
                            Beam bm = filerObject as Beam;

                            selection.Beams.Add(bm);
                            break;

                        case FilerObject.eObjectType.kCompoundStraightBeam:
                            CompoundStraightBeam cpB = filerObject as CompoundStraightBeam;

                            selection.Beams.Add(cpB);
                            break;

                        case FilerObject.eObjectType.kPolyBeam:
                            PolyBeam pb = filerObject as PolyBeam;

                            selection.Beams.Add(pb);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the plate outline in the plate's own coordinate system, then maps each point
        /// through the Plate overload of GetTransformFromCAD. A closed profile polyline is sampled
        /// as a circle around the first vertex's center, using the value from Bulge as the radius,
        /// at 24 points 15° apart with z = 0. Any other outline comes from
        /// GetApproxPolyFromPolyline.
        /// </summary>
        List<IPoint3D> GetProfileContour(Plate plate)
        {
            // move the contour to plate coordinate system to get the 2d profile points
            Matrix3d m = plate.CS;
            Polyline3d profPlyLine = plate.GetProfilePolyline(m, true, true, BodyContext.eBodyContext.kBodyContextSTD);

            Point3d[] contourPoints;
            if (profPlyLine.IsClosed())
            {
                VertexInfo vi = profPlyLine.GetVertexesInfo()[0];
                Point3d c = vi.GetCenter();
                double r = vi.Bulge();

                // 24 = 360° / 15°
                contourPoints = new Point3d[24];
                for (int i = 0; i < 24; i++)
                {
                    // Converts degrees to radians: for i = 6 the angle is 90° (π/2), so with a
                    // radius value of 50 the point is (c.x, c.y + 50, 0).
                    double angle = Math.PI / 180 * 15 * i;
                    double x = r * Math.Cos(angle);
                    double y = r * Math.Sin(angle);

                    Point3d p = new Point3d(x + c.x, y + c.y, 0.0);
                    contourPoints[i] = p;
                }
            }
            else
            {
                contourPoints = profPlyLine.GetApproxPolyFromPolyline();
            }

            List<IPoint3D> points = new List<IPoint3D>();
            // This is the same matrix GetPlateData passes with the contour, so the outline and the
            // plate frame share one origin, including the portioning shift.
            Matrix44 toCADTransform = GetTransformFromCAD(plate);

            foreach (Point3d res in contourPoints)
            {
                points.Add(toCADTransform.Transform(new Point3D(res.x, res.y, res.z)));
            }

            return points;
        }

        /// <summary>
        /// Reads bolt positions through the out parameter and copies them into Point3D with no
        /// transform, so they stay in the coordinates GetScrewBoltLocationPoints returns.
        /// Rectangular, circular and anchor patterns are all passed in here from
        /// CollectJointSelections.
        /// </summary>
        List<Point3D> GetBoltLocations(ScrewBoltPattern plate)
        {
            Point3d[] screwBoltsPts;

            plate.GetScrewBoltLocationPoints(out screwBoltsPts);

            List<Point3D> points = new List<Point3D>();
            foreach (var res in screwBoltsPts)
            {
                Point3D p = new Point3D();
                p.X = res.x;
                p.Y = res.y;
                p.Z = res.z;
                points.Add(p);
            }
            return points;
        }

        /// <summary>
        /// Get all items needed to sort data.
        /// </summary>
        /// <returns></returns>
        internal List<SelectionDescriptor> CollectJointSelections(bool bNoPlateFilter = false, bool bIgnoreEmptySelection = false) 
        {
            // Lets the user pick objects once and converts them into sorter items. It groups those
            // items into joints and returns one descriptor per joint. Descriptors whose ObjectIds
            // all appear in another descriptor are dropped. Every kept descriptor's Plates are
            // highlighted.
            WindowsManager.UnmarkFilterSelectedObjs();

            List<ObjectId> oSelectedObjectsFiltered = null;
            // An ApplicationException from the pick leaves the list null, and the method returns
            // an empty list. Other exception types propagate to the caller.
            try
            {
                WindowsManager.WriteMessage("");
                oSelectedObjectsFiltered = WindowsManager.FilterSelectedObjFromViewCmd();
                WindowsManager.MarkSelectedObjInView(oSelectedObjectsFiltered);
            }
            catch (System.ApplicationException)
            {
            }

            if (oSelectedObjectsFiltered == null)
            {
                return new List<SelectionDescriptor>();
            }

            List<BIM.Common.Member> memberList = new List<BIM.Common.Member>();
            List<BIM.Common.Plate> plateList = new List<BIM.Common.Plate>();
            List<BIM.Common.Weld> weldList = new List<BIM.Common.Weld>();
            List<BIM.Common.FastenerGrid> gridList = new List<BIM.Common.FastenerGrid>();

            // Each picked object is converted by its type into one of four lists fed to the
            // sorter. Ids that resolve to null and types with no case, such as compound straight
            // beams, are ignored.
            oSelectedObjectsFiltered.ForEach(res =>
            {
                FilerObject filerObject = FilerObject.GetFilerObject(res.AsOldId());
                if (filerObject is null)
                    return;
                switch (filerObject.ObjectType)
                {
                    case FilerObject.eObjectType.kStraightBeam:
                    case FilerObject.eObjectType.kPolyBeam:
                        {
                            if (filerObject is Beam bm)
                            {
                                var bar = GetBeamData(bm);
                                memberList.Add(bar);
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kPlate:
                        {
                            plateList.Add(GetPlateData(filerObject));

                            break;
                        }
                    // Each fold becomes its own plate item with its own transform and contour, so
                    // a folded plate adds as many plates as it has folds.
                    case FilerObject.eObjectType.kFoldedPlate:
                        {
                            foreach (PlateFold pf in (filerObject as FoldedPlate).GetFolds())
                            {
                                Matrix44 platTransMatrix = GetTransformFromCAD((Plate)pf);
                                List<IPoint3D> points = GetProfileContour(pf);

                                plateList.Add(FilerObjectToIdeaDataAdapter.GetPlateData(pf, platTransMatrix, points, pf.Thickness));
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kScrewBoltPattern:
                        {

                            if (filerObject is ScrewBoltPattern sbp)
                            {
                                Matrix44 noseTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, noseTransMatrix, points));
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kFinitRectScrewBoltPattern:
                        {
                            if (filerObject is FinitRectScrewBoltPattern sbp)
                            {
                                Matrix44 noseTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, noseTransMatrix, points));
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kInfinitRectScrewBoltPattern:
                        {
                            if (filerObject is InfinitRectScrewBoltPattern sbp)
                            {
                                Matrix44 sboltTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, sboltTransMatrix, points));
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kInfinitMidScrewBoltPattern:
                        {

                            if (filerObject is InfinitMidScrewBoltPattern sbp)
                            {
                                Matrix44 noseTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, noseTransMatrix, points));
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kCircScrewBoltPattern:
                        {
                            if (filerObject is CircleScrewBoltPattern sbp)
                            {
                                Matrix44 noseTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, noseTransMatrix, points));
                            }

                            break;
                        }

                    // Single screw bolts are only converted when the object is also a
                    // ScrewBoltPattern instance.
                    case FilerObject.eObjectType.kScrewBolt:
                        {

                            if (filerObject is ScrewBoltPattern sbp)
                            {
                                Matrix44 sboltTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, sboltTransMatrix, points));
                            }

                            break;
                        }
                    // An anchor pattern adds its fastener grid and a placeholder member, which
                    // ties the anchor to the beam it belongs to.
                    case FilerObject.eObjectType.kAnchor:
                        {

                            if (filerObject is AnchorPattern sbp)
                            {
                                Matrix44 noseTransMatrix = GetTransformFromCAD(sbp);
                                List<Point3D> points = GetBoltLocations(sbp);
                                gridList.Add(FilerObjectToIdeaDataAdapter.GetBoltData(sbp, noseTransMatrix, points));

                                // The first construction object of the anchor's main object must
                                // be a Beam. If it is not, only the fastener grid is added.
                                if (!(FilerObject.GetFilerObject(sbp.GetMainObject().GetConstructionObjects().First().AsOldId()) is Beam b)) { break; }

                                BIM.Common.Member member = GetBeamData(b);
                                Point3d beamStart = b.StartUcsPtAt();
                                Point3d beamEnd = b.EndUcsPtAt();

                                // The placeholder runs from the anchor center to the beam's
                                // CenterPoint when the beam start is nearer the anchor; otherwise
                                // it runs from the beam center to the anchor. For example, a start
                                // at (0,0,0), an end at (0,0,3000) and an anchor at (0,0,-20) give
                                // 20 < 3020, so the placeholder starts at the anchor.
                                if (beamStart.DistanceTo(sbp.CenterPoint) < beamEnd.DistanceTo(sbp.CenterPoint))
                                {
                                    beamStart = new Point3d(sbp.CenterPoint.x, sbp.CenterPoint.y, sbp.CenterPoint.z);
                                    beamEnd = b.CenterPoint;
                                }
                                else
                                {
                                    beamStart = b.CenterPoint;
                                    beamEnd = new Point3d(sbp.CenterPoint.x, sbp.CenterPoint.y, sbp.CenterPoint.z);
                                }

                                // The placeholder StraightBeam has profile name cAnchor and zero
                                // geometry. It reuses the real beam's LCS and profile bounds, so
                                // the sorter sees a member with that section spanning the
                                // anchor-to-beam segment.
                                BIM.Common.Member item = FilerObjectToIdeaDataAdapter.GetBeamData(
                                    new StraightBeam(cAnchor, new Point3d(), new Point3d(), new Vector3d()),
                                    member.Lcs,
                                    new Point3D(beamStart.x, beamStart.y, beamStart.z),
                                    new Point3D(beamEnd.x, beamEnd.y, beamEnd.z),
                                    member.Bounding
                                );

                                memberList.Add(item);
                            }

                            break;
                        }
                    case FilerObject.eObjectType.kWeldPoint:
                        {
                            if (filerObject is WeldPoint weldPoint)
                            {
                                weldPoint.GetAssemblyMembersID(out IEnumerable<ObjectId> weldPointMembersIds,
                                    AtomicElement.eAssemblyLocation.kModel);

                                var oMembersOfWeld = new List<BIM.Common.Item>();
                                foreach (ObjectId id in weldPointMembersIds)
                                {
                                    FilerObject fo = DatabaseManager.Open(id);
                                    // Only plates and beams count as joined members; other
                                    // assembly members of the weld point are ignored.
                                    if (fo.Is(FilerObject.eObjectType.kPlate) || fo.Is(FilerObject.eObjectType.kBeam))
                                    {
                                        if (fo is Plate plate)
                                        {
                                            oMembersOfWeld.Add(GetPlateData(plate));
                                        }
                                        else if (fo is Beam beam)
                                        {
                                            oMembersOfWeld.Add(GetBeamData(beam));
                                        }
                                    }
                                }

                                // A weld with fewer than two plate or beam members is left out.
                                // With more than two, only the first two are passed to
                                // GetWeldData.
                                if (oMembersOfWeld.Count <= 1)
                                {
                                    // not enough members for a joint
                                    break;
                                }

                                weldList.Add(FilerObjectToIdeaDataAdapter.GetWeldData(weldPoint,
                                    oMembersOfWeld[0],
                                    oMembersOfWeld[1]));
                            }

                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            });

            //Sort data
            BIM.Common.SorterData data = new BIM.Common.SorterData();
            data.AddMembers(memberList);
            data.AddPlates(plateList);
            data.AddWelds(weldList);
            data.AddFastenerGrids(gridList);
      

            PrideZa.BIM.Common.ItemsSorter itemsSorter = new PrideZa.BIM.Common.ItemsSorter();
            BIM.Common.SorterSettings settings = new BIM.Common.SorterSettings();

            // Sorts the items into joints using default SorterSettings; each resulting joint
            // becomes one SelectionDescriptor.
            BIM.Common.SorterResult sorterResult = itemsSorter.Sort(data, settings);
            List<SelectionDescriptor> selections = new List<SelectionDescriptor>();

            foreach (BIM.Common.Joint joint in sorterResult.Joints)
            {
                SelectionDescriptor selection = new SelectionDescriptor();
                selection.ObjectIds = new List<ObjectId>();
                // The joint centroid becomes the selection's joint point, in place of a point
                // picked by the user.
                selection.JointPoint = new Point3d(joint.Centroid.X, joint.Centroid.Y, joint.Centroid.Z);
                selection.AddBeams(new List<Beam>());

                IEnumerator<BIM.Common.Member> memberEnumerator = joint.Members.GetEnumerator();
                while (memberEnumerator.MoveNext())
                {
                    BIM.Common.Member tempItem = memberEnumerator.Current;
                    var genericObject = tempItem.Object as FilerObject;
                    if (genericObject == null) { continue; }

                    if (genericObject is StraightBeam sb)
                    {
                        // Anchor placeholders are skipped here, so ObjectIds and Beams hold only
                        // real members.
                        if (sb.ProfName == cAnchor)
                        {
                            continue;
                        }
                    }                    

                    selection.ObjectIds.Add(genericObject.ObjectId);
                    // Every member that is not a placeholder must wrap a Beam; otherwise this cast
                    // throws InvalidCastException.
                    selection.Beams.Add((Beam)tempItem.Object);

                }
                // From here on, plates, anchor items, fastener grids and welds are all stored in
                // Plates. Plates therefore holds every part of the joint that is not a beam.
                selection.AddPlates(new List<ObjectId>());
                IEnumerator<BIM.Common.Plate> plateEnumerator = joint.Plates.GetEnumerator();
                while (plateEnumerator.MoveNext())
                {

                    var genericObject = plateEnumerator.Current.Object as FilerObject;
                    if (genericObject == null) { continue; }
                    selection.Plates.Add(genericObject.ObjectId);
                }

                IEnumerator<BIM.Common.Member> anchorEnumerator = joint.GetAnchorItems().GetEnumerator(); 

                while (anchorEnumerator.MoveNext())
                {
                    var genericObject = anchorEnumerator.Current.Object as FilerObject;
                    if (genericObject == null) { continue; }
                    selection.Plates.Add(genericObject.ObjectId);
                }

                IEnumerator<BIM.Common.FastenerGrid> fastenerEnumerator = joint.FastenerGrids.GetEnumerator();
                while (fastenerEnumerator.MoveNext())
                {

                    var genericObject = fastenerEnumerator.Current.Object as FilerObject;
                    if (genericObject == null) { continue; }
                    selection.Plates.Add(genericObject.ObjectId);
                }

                IEnumerator<BIM.Common.Weld> weldEnumerator = joint.Welds.GetEnumerator();
                while (weldEnumerator.MoveNext())
                {

                    var genericObject = weldEnumerator.Current.Object as FilerObject;
                    if (genericObject == null) { continue; }
                    selection.Plates.Add(genericObject.ObjectId);
                }
                selections.Add(selection);
            }

            // This is the same list object as selections, so removals below change it in place.
            List<SelectionDescriptor> remainingSelections = selections;

            // When every ObjectId of selection m is also in selection n, one of the pair is
            // dropped: n if m has at least as many Plates entries, otherwise m. The scan then
            // moves to the next m. For example, m {A,B} with 3 plates and n {A,B,C} with 2 plates
            // gives an intersection of 2, so n is removed. An m with empty ObjectIds matches any
            // n, because the intersection count 0 equals 0.
            for (int m = 0; m < remainingSelections.Count - 1; m++)
            {
                for (int n = m + 1; n < remainingSelections.Count; n++)
                {
                    if (remainingSelections[m].ObjectIds.Intersect(remainingSelections[n].ObjectIds).Count() ==
                        remainingSelections[m].ObjectIds.Count)
                    {
                        if (remainingSelections[m].Plates.Count >= remainingSelections[n].Plates.Count)
                        {
                            remainingSelections.Remove(remainingSelections[n]);
                            break;
                        }
                        remainingSelections.Remove(remainingSelections[m]);
                        break;
                    }
                }
            }

            foreach (SelectionDescriptor selection in remainingSelections)
            {
                WindowsManager.MarkSelectedObjInView(selection.Plates);
            }

            return remainingSelections;
        }

        /// <summary>
        /// fo must be a Plate. Both the transform and the contour use the Plate overloads, so the
        /// outline and the frame agree.
        /// </summary>
        private BIM.Common.Plate GetPlateData(FilerObject fo)
        {
            var p = fo as Plate;
            var m = GetTransformFromCAD(p);
            var points = GetProfileContour(p);
            return FilerObjectToIdeaDataAdapter.GetPlateData(p, m, points, p.Thickness);
        }


        /// <summary>
        /// Builds a member from the beam's coordinate system, its start and end points, and a 2D
        /// bounding rectangle of its profile.
        /// </summary>
        private static BIM.Common.Member GetBeamData(Beam b)
        {
            Matrix44 matrix = GetTransformFromCAD(b);
            Point3d start = b.StartUcsPtAt();
            Point3d end = b.EndUcsPtAt();
            Point3D startP = new Point3D(start.x, start.y, start.z);
            Point3D endP = new Point3D(end.x, end.y, end.z);
            Autodesk.AdvanceSteel.Profiles.ProfileType profileType = b.ProfileType.GetProfile();

            // The profile reference points span the section's bounding rectangle. For example, min
            // (-50,-100) and max (50,100) give a 100 × 200 Rect whose corner is at (-50,-100).
            profileType.GetReferencePoints(out Point3d min, out Point3d max);
            System.Windows.Rect profileBound = new System.Windows.Rect(new System.Windows.Point(min.x, min.y), new System.Windows.Point(max.x, max.y));

            return FilerObjectToIdeaDataAdapter.GetBeamData(b, matrix, startP, endP, profileBound);
        }

        /// <summary>
        /// Uses the plate's first axis as X and its second axis as Y. The origin is moved along the
        /// third axis by the plate's portioning and thickness. Both axes are normalized before the
        /// matrix is built.
        /// </summary>
        private static Matrix44 GetTransformFromCAD(Plate plate)
        {
            // get UCS of the Plate - defined by origin and axes
            plate.CS.GetCoordSystem(out Point3d o, out Vector3d ax, out Vector3d n, out Vector3d p);

            Media3D.Vector3D x = new Media3D.Vector3D(ax.x, ax.y, ax.z);

            Media3D.Vector3D y = new Media3D.Vector3D(n.x, n.y, n.z);

            Media3D.Vector3D p1 = new Media3D.Vector3D(p.x, p.y, p.z);
            // move the origin by the plate portioning
            Media3D.Point3D RefTransformed = new Media3D.Point3D(o.x, o.y, o.z);
            double t = plate.Portioning;
            int dir;
            if (plate.LCSDirection == true)
            {
                dir = 1;
            }
            else
            {
                dir = -1;
            }
            // The shift is dir × (t − 0.5) × thickness. With thickness 10 and dir 1, t = 0 moves
            // the origin −5 along p, t = 0.5 leaves it in place, and t = 1 moves it +5. When
            // LCSDirection is false, the signs flip.
            RefTransformed += (dir) * (t - 0.5) * plate.Thickness * p1;

            Media3D.Vector3D originV = new Media3D.Vector3D(RefTransformed.X, RefTransformed.Y, RefTransformed.Z);

            CI.Geometry3D.Point3D cOrigin = new CI.Geometry3D.Point3D(originV.X, originV.Y, originV.Z);

            CI.Geometry3D.Vector3D cX = new CI.Geometry3D.Vector3D(x.X, x.Y, x.Z);
            cX = cX.Normalize;
            CI.Geometry3D.Vector3D cY = new CI.Geometry3D.Vector3D(y.X, y.Y, y.Z);
            cY = cY.Normalize;
            return new CI.Geometry3D.Matrix44(cOrigin, cX, cY);
        }

        /// <summary>
        /// Used for bolt and anchor patterns. It builds the same axes as the Plate overload but
        /// applies no portioning shift, and it ignores the third axis p.
        /// </summary>
        private static Matrix44 GetTransformFromCAD(ActiveConstructionElement plate)
        {
            plate.CS.GetCoordSystem(out Point3d o, out Vector3d ax, out Vector3d n, out Vector3d p);

            CI.Geometry3D.Point3D origin = new CI.Geometry3D.Point3D(o.x, o.y, o.z);

            CI.Geometry3D.Vector3D x = new CI.Geometry3D.Vector3D(ax.x, ax.y, ax.z);
            x = x.Normalize;

            CI.Geometry3D.Vector3D y = new CI.Geometry3D.Vector3D(n.x, n.y, n.z);
            y = y.Normalize;

            return new CI.Geometry3D.Matrix44(origin, x, y);
        }

        /// <summary>
        /// Takes the beam's first axis as x and its third axis p as y, then sets z = x × y. The
        /// vectors are passed to Matrix44 in the order origin, x, z, y. For example, x = (1,0,0)
        /// and p = (0,0,1) give z = (0,−1,0).
        /// </summary>
        private static Matrix44 GetTransformFromCAD(Beam plate)
        {
            plate.CS.GetCoordSystem(out Point3d o, out Vector3d ax, out Vector3d n, out Vector3d p);

            CI.Geometry3D.Point3D origin = new CI.Geometry3D.Point3D(o.x, o.y, o.z);

            CI.Geometry3D.Vector3D x = new CI.Geometry3D.Vector3D(ax.x, ax.y, ax.z);
            x = x.Normalize;

            CI.Geometry3D.Vector3D y = new CI.Geometry3D.Vector3D(p.x, p.y, p.z);
            y = y.Normalize;


            CI.Geometry3D.Vector3D z = CI.Geometry3D.Vector3D.CrossProduct(x, y);
            z = z.Normalize;

            return new CI.Geometry3D.Matrix44(origin, x, z, y);
        }

        /// <summary>
        /// Returns the point halfway between the two inputs, component by component; (0,0,0) and
        /// (10,4,2) give (5,2,1).
        /// </summary>
        Point3d MiddleOfBoltGroup(Point3d p1, Point3d p2)
        {
            double x = p1.x + (p2.x - p1.x) / 2;
            double y = p1.y + (p2.y - p1.y) / 2;
            double z = p1.z + (p2.z - p1.z) / 2;

            return new Point3d(x, y, z);
        }

    }
}
