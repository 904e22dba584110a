/*
 * Ranks candidate welds, builds weld commands for folded plates and finds which plate edges a weld
 * point lies on. GetBestWeldCaseForGroup sorts each candidate of a group into a WeldInRegion
 * category with IsWeldInRegion against a connection point, then keeps the candidate with the best
 * category under a fixed ranking. AddWeldsOfFoldedPlate reads RelationWeldFoldedPlates two entries
 * at a time. For each pair it appends an edge-to-surface weld command to the connection data and
 * advances the shared OperationId counter. GetConnectedPlates uses IsPointOnPltEdge to build
 * WeldedEdgeDescriptor entries whose candidate edge lists FindEdge reduces to one one-based index.
 * FindLocalEdge renumbers an outline index among the weldable segments only.
 */
using CI;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.OpenModelLink
{
    using Diagnostics;
    internal partial class IdeaConProjFactory : IDisposable
    {
        /// <summary>
        /// Categories that IsWeldInRegion returns for a weld relative to the connection point.
        /// GetBestWeldCaseForGroup ranks them in this order: AllEndsInLenFit,
        /// AllEndsInLenNotFitWeldOnMiddle, AllEndsInLenNotFit, AllEndsInLenNotFitWeldOnSide, the
        /// two Mid values, the two OneOfEndsAndMid values, then the two OneOfEnds values; Outside
        /// has no rank.
        /// </summary>
        private enum WeldInRegion
        {
            AllEndsInLenFit = 0,
            AllEndsInLenNotFit = 1,
            AllEndsInLenNotFitWeldOnSide = 2,
            AllEndsInLenNotFitWeldOnMiddle = 3,
            OneOfEndsInLenFit = 4,
            OneOfEndsInLenNotFit = 5,
            Outside = 6,
            MidInLenFit = 7,
            MidInLenNotFit = 8,
            OneOfEndsAndMidInLenFit = 9,
            OneOfEndsAndMidInLenNotFit = 10
        }

        /// <summary>
        /// Names a welded plate either directly through Plate, or as a plate or surface of a beam
        /// through BeamId and PlateId. EdgeInx is the chosen zero-based outline edge (-1 for none),
        /// and EdgeInxCandidates holds every edge the weld point matched.
        /// </summary>
        internal class WeldedEdgeDescriptor
        {
            internal IPlate Plate { get; set; }
            internal int EdgeInx { get; set; }
            internal List<int> EdgeInxCandidates { get; set; }
            internal int BeamId { get; set; }
            internal int PlateId { get; set; }
            /// <summary>
            /// Set true for uncoiled beams, where the descriptor names the beam rather than one of
            /// its sheet plates.
            /// </summary>
            internal bool IsDefinedBySurface { get; set; }

            /// <summary>
            /// A positive BeamId takes priority: the result is the beam's plate path when PlateId
            /// is positive, and null otherwise, as for uncoiled-beam descriptors with PlateId -1.
            /// Without a beam, the path uses Plate.OperationId, or PlateId when Plate is null.
            /// </summary>
            internal string GetPlateScript()
            {
                if (BeamId > 0)
                {
                    if (PlateId > 0)
                        return $"BeamByOperationId({BeamId}).GetPlate({PlateId})";
                }
                else if (Plate != null)
                    return $"PartByOperationId({Plate.OperationId})";
                else
                    return $"PartByOperationId({PlateId})";

                return null;
            }

            /// <summary>
            /// Null for descriptors that are not tied to a beam, that is, BeamId zero or negative.
            /// </summary>
            internal string GetBeamScript()
            {
                if (BeamId > 0)
                    return $"BeamByOperationId({BeamId})";

                return null;
            }
        }

        /// <summary>
        /// Picks one pair from the group. Pairs whose weld lies in the surface plate's plane are
        /// ranked by the WeldInRegion category computed against conPoint1, and the best-ranked pair
        /// is returned.
        /// </summary>
        private Tuple<MissingWeldInfo, WeldDescriptor> GetBestWeldCaseForGroup(Point3D conPoint1,
            Tuple<MissingWeldInfo, WeldDescriptor> potencionalPair, KeyValuePair<string, List<Tuple<MissingWeldInfo, WeldDescriptor>>> group)
        {
            // The passed-in potencionalPair is overwritten, so the group's first pair becomes the
            // result when no later pair qualifies. An empty group throws on this index.
            potencionalPair = group.Value[0];
            if (group.Value.Count == 1)
                return potencionalPair;

            WeldInRegion lastWeldInRegion = WeldInRegion.Outside;

            potencionalPair = group.Value[0];
            foreach (var pair in group.Value)
            {
                var miw = pair.Item1;
                var wd  = pair.Item2;

                // Shifting both ends by conPoint1 cancels out in weldVector, which depends only on
                // the weld's direction.
                Point3D start = new Point3D(wd.Weld.Start.X, wd.Weld.Start.Y, wd.Weld.Start.Z);
                start = (Point3D)(start - conPoint1);
                var endVector = (Point3D)(new Point3D(wd.Weld.End.X, wd.Weld.End.Y, wd.Weld.End.Z) - conPoint1);
                var weldVector = endVector - start;
                weldVector.Normalize();

                // The region test allows a length of the edge plate thickness plus the weld
                // thickness.
                var weldInRegionStage = IsWeldInRegion(pair.Item1, pair.Item2, conPoint1, ((IWeldable)pair.Item1.EdgePlate).Thickness + pair.Item2.Weld.Thickness);
                var mEVectorSurf =
                    Vector3D.DotProduct(weldVector, miw.SurfacePlate.LCS.AxisZ.ToMediaVector());

                var mEVectorSurfStr = Vector3D.CrossProduct(weldVector, miw.SurfacePlate.LCS.AxisZ.ToMediaVector());

                // Only welds in the surface plate's plane are ranked: the direction is
                // perpendicular to the plate normal when the dot product is zero or the cross
                // product's length is 1 within 0.1. Any other pair is skipped entirely.
                if (mEVectorSurf.IsZero() || mEVectorSurfStr.Length.IsEqual(1, 0.1))
                {
                    // A case replaces the current choice only if the last accepted category does
                    // not outrank it. A later pair of the same category replaces an earlier one,
                    // except for the OneOfEnds values, where the first is kept. Example: the
                    // categories OneOfEndsInLenFit, AllEndsInLenNotFit, MidInLenFit in that order
                    // select the second pair, because MidInLenFit is blocked once
                    // AllEndsInLenNotFit is recorded.
                    switch (weldInRegionStage)
                    {
                        case WeldInRegion.AllEndsInLenFit:
                            {
                                potencionalPair = pair; ////weld cover all plate
                                lastWeldInRegion = weldInRegionStage;
                                break;
                            }
                        case WeldInRegion.AllEndsInLenNotFitWeldOnMiddle:
                        {
                            if (lastWeldInRegion != WeldInRegion.AllEndsInLenFit)
                            {
                                potencionalPair = pair;  //// weld is on middle of surface but longer than plate
                                lastWeldInRegion = weldInRegionStage;
                            }

                            break;
                        }
                        case WeldInRegion.AllEndsInLenNotFit:
                            {
                                if (lastWeldInRegion != WeldInRegion.AllEndsInLenFit &&
                                    lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle)
                                {
                                    potencionalPair = pair;
                                    lastWeldInRegion = weldInRegionStage;
                                }

                                break;
                            }
                        case WeldInRegion.AllEndsInLenNotFitWeldOnSide:
                            {
                                if (lastWeldInRegion != WeldInRegion.AllEndsInLenFit &&
                                    lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle)
                                {
                                    if (lastWeldInRegion != WeldInRegion.AllEndsInLenNotFit)
                                    {
                                        potencionalPair = pair;
                                        lastWeldInRegion = weldInRegionStage;
                                    }
                                }

                                break;
                            }
                        case WeldInRegion.MidInLenFit:
                        case WeldInRegion.MidInLenNotFit:
                            if (lastWeldInRegion != WeldInRegion.AllEndsInLenFit &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnSide)
                            {
                                potencionalPair = pair;
                                lastWeldInRegion = weldInRegionStage;
                            }

                            break;
                        case WeldInRegion.OneOfEndsAndMidInLenFit:
                        case WeldInRegion.OneOfEndsAndMidInLenNotFit:
                            if (lastWeldInRegion != WeldInRegion.AllEndsInLenFit &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnSide &&
                                lastWeldInRegion != WeldInRegion.MidInLenFit &&
                                lastWeldInRegion != WeldInRegion.MidInLenNotFit)
                            {
                                potencionalPair = pair; ////weld cover on surface plate one edge and in middle of surface plate
                                lastWeldInRegion = weldInRegionStage;
                            }

                            break;
                        case WeldInRegion.OneOfEndsInLenFit:
                        case WeldInRegion.OneOfEndsInLenNotFit:
                            if (lastWeldInRegion != WeldInRegion.AllEndsInLenFit &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnSide &&
                                lastWeldInRegion != WeldInRegion.OneOfEndsAndMidInLenFit &&
                                lastWeldInRegion != WeldInRegion.OneOfEndsAndMidInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.MidInLenFit &&
                                lastWeldInRegion != WeldInRegion.MidInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.OneOfEndsAndMidInLenFit &&
                                lastWeldInRegion != WeldInRegion.OneOfEndsAndMidInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.OneOfEndsInLenNotFit &&
                                lastWeldInRegion != WeldInRegion.OneOfEndsInLenFit)
                            {
                                potencionalPair = pair;  ////weld cover on surface plate one edge 
                                lastWeldInRegion = weldInRegionStage;
                            }

                            break;
                        // Covers Outside and any unlisted value, and does not consult the ranking.
                        // It accepts the pair whenever the weld is parallel to the edge plate's
                        // welded segment (cross product length within 0.14 of zero), replacing
                        // even an AllEndsInLenFit choice.
                        default:
                            {
                                var miwSegment = GetSegment3D(miw.EdgePlate.Geometry, miw.EdgeIndex);
                                var directionEdgePlateCross = Vector3D.CrossProduct(weldVector, GeomOperation.GetDirection(miwSegment).ToMediaVector());
                                if (directionEdgePlateCross.Length.IsEqual(0, 0.14))
                                {
                                    potencionalPair = pair;  ////weld is plate in plate
                                    lastWeldInRegion = weldInRegionStage;
                                }
                                break;
                            }
                    }
                }
            }

            return potencionalPair;
        }

        /// <summary>
        /// Turns consecutive RelationWeldFoldedPlates entries into edge-to-surface general weld
        /// operations. Each one is marked as imported and named "Weld BentPlate n", with n counting
        /// from 1.
        /// </summary>
        private int AddWeldsOfFoldedPlate(ConnData connectionData, IConnectionEditorContextProvider contextProvider)
        {
            IConnectionEditorContext actualContext = contextProvider.ActualContext;
            int counter = 1;
            var BendedPlatesInfo = RelationWeldFoldedPlates;
            // Entries are consumed in pairs: index i is the plate whose edge is welded, and i+1 is
            // the plate whose surface receives the weld. With an odd count, the last entry has no
            // partner and produces no command.
            for (int iWelds = 0; iWelds < BendedPlatesInfo.Count; iWelds += 2)
            {
                GeneralWeldLibCmd2 cmd = new GeneralWeldLibCmd2(contextProvider);

                // The weld size comes from the edge-side entry's Thickness, and the welded edge is
                // that entry's EdgeInx.
                var generalWeldData = new GeneralWeldData
                {
                    Imported = true,
                    WeldPlacement = GeneralWeldPlacement.EdgeToSurface,
                    Weld = new WeldData
                    {
                        Size = BendedPlatesInfo[iWelds].Thickness,
                        WeldType = WeldTypeCode.RightSide
                    },
                    WeldedEdgeInx = BendedPlatesInfo[iWelds].EdgeInx
                };
                if (iWelds + 1 != BendedPlatesInfo.Count)
                {
                    generalWeldData.SurfaceEdgeInx = BendedPlatesInfo[iWelds + 1].EdgeInx;
                    generalWeldData.WeldedPlateEdgePath = $"PartByOperationId({BendedPlatesInfo[iWelds].OperationId})";
                    generalWeldData.WeldedPlateSurfacePath = $"PartByOperationId({BendedPlatesInfo[iWelds + 1].OperationId})";

                    // The default library data is filled from the general weld data in the current
                    // editor context before it is attached to the operation.
                    LibItemData libData = cmd.GetDefaultLibData();
                    cmd.FromCM(libData, generalWeldData, actualContext);

                    OpCommandData opData = OpCommandData.Default;
                    opData.Data = libData;
                    opData.CommandId = ConnectionCmdTypes.GeneralWeldCommand2Guid;
                    opData.Id = OperationId;
                    opData.Imported = true;
                    opData.Name = "Weld BentPlate " + counter;
                    // The command is registered under the current OperationId. OperationId is then
                    // advanced so the next weld gets a fresh id.
                    connectionData.OpCommands.Add(OperationId, opData);
                    OperationId++;
                    counter++;
                }
            }
            // Returns the next unused operation id, not the number of welds added.
            return OperationId;
        }
        /// <summary>
        /// Returns a one-based edge index, by default EdgeInx+1 (EdgeInx 2 gives 3). When there are
        /// several candidates and a surface plate is given, a candidate whose direction is
        /// perpendicular to the surface plate's normal (cross product length 1) is taken instead.
        /// If several candidates qualify the last one wins; if none does, the default stands.
        /// surfacePlt.Plate must then be set, because its axis is read directly.
        /// </summary>
        private static int FindEdge(WeldedEdgeDescriptor surfacePlt, WeldedEdgeDescriptor item)
        {
            int edgeInx = item.EdgeInx + 1;
            if (item.EdgeInxCandidates != null && item.EdgeInxCandidates.Count != 1 && surfacePlt != null)
            {
                ///very complicated situation where we need to decide what is the best possibility
                var directionSurfacePlate = surfacePlt.Plate.LCS.AxisZ.ToMediaVector();
                foreach (int segIndex in item.EdgeInxCandidates)
                {
                    if (item.Plate != null)
                    {
                        var direction =
                            GeomOperation.GetDirection(item.Plate.Geometry.Outline[segIndex]);
                        var result = Math.Abs(Vector3D.CrossProduct(directionSurfacePlate, direction.ToMediaVector()).Length);
                        if (result.IsEqual(1))
                        {
                            edgeInx = segIndex + 1;
                        }
                    }
                }
            }

            return edgeInx;
        }

        /// <summary>
        /// Converts a one-based index into the surface plate's full outline into a one-based
        /// position among only the segments WeldTools reports as weldable for this plate pair and
        /// placement. Example: in a four-segment outline with weldable segments 2 and 4, index 4
        /// selects Outline[3]; it sits at position 1 in the list, so the result is 2. With at most
        /// one weldable segment, or an index outside 1..Outline.Count, the result is 1. A segment
        /// missing from the list gives 0.
        /// </summary>
        private static int FindLocalEdge(int index, IPlate surfacePlate, IPlate edgePlate, GeneralWeldPlacement placement)
        {
            var segments = WeldTools.GetWeldableSegment(surfacePlate, edgePlate, placement);
            int modifyedIndex = 0;
            if (segments.Count>1  && index > 0 && index <= surfacePlate.Geometry.Outline.Count)
            {
                modifyedIndex = segments.IndexOf(surfacePlate.Geometry.Outline[index-1]);
            }
            ///modifying edgeIndex by counting only wedable segments
            return modifyedIndex+1;
        }

        /// <summary>
        /// Describes a beam's plate as a weld surface. EdgeInx -1 marks that no edge is selected,
        /// and GetPlateScript yields the beam-plate path when both ids are positive.
        /// </summary>
        private static WeldedEdgeDescriptor GetPltSurfaceDescriptor(IConnectedBeam beam, IPlate p)
        {
            return new WeldedEdgeDescriptor
            {
                Plate = p,
                EdgeInx = -1,
                PlateId = p.Id,
                BeamId = beam.OperationId
            };
        }

        /// <summary>
        /// Appends descriptors of plates whose outline the weld point lies on, either for one plate
        /// or for a beam's sheet plates. The result reports whether foundPlates is non-empty
        /// afterwards, so entries already in the list before the call also make it return true.
        /// </summary>
        private bool GetConnectedPlates(IConnectionModel connectionModel, Point3D weldPoint, int objId, AsObjectType objType,
            bool isClosedWeld, List<WeldedEdgeDescriptor> foundPlates)
        {
            if (objType == AsObjectType.Plate)
            {
                // The as-cast yields null for a part that is not a plate, and the list overload of
                // IsPointOnPltEdge then returns false.
                var plateSurface
                    = connectionModel.PartByOperationId(objId) as IPlate;

                if (IsPointOnPltEdge(plateSurface, weldPoint, isClosedWeld, out List<int> foundSegInxList))
                {
                    // EdgeInx takes the first matched segment, while every match is kept as a
                    // candidate for FindEdge.
                    foundPlates.Add(new WeldedEdgeDescriptor { Plate = plateSurface, PlateId = (int)ConnectionModelTools.GetIdentifier((uint)plateSurface.OperationId, 1u), EdgeInx = foundSegInxList[0], EdgeInxCandidates = foundSegInxList});
                }
            }
            else
            {
                var beam = connectionModel.BeamByOperationId(objId);
                object param = beam.Parameters;
                // For an uncoiled beam, isClosed is passed as true, so the thickness distance
                // check is skipped. A single beam-level descriptor is added at the first matching
                // sheet plate; it has no plate and PlateId -1, so the beam path and the candidates
                // identify it.
                if (beam.IsUncoiled)
                {
                    foreach (var sheetPlate in beam.Plates.Values)
                    {
                        if (IsPointOnPltEdge(sheetPlate, weldPoint, true, out List<int> foundSegInxList))
                        {
                            foundPlates.Add(new WeldedEdgeDescriptor { Plate = null, BeamId = beam.OperationId, PlateId = -1, IsDefinedBySurface = true, EdgeInx = -1, EdgeInxCandidates = foundSegInxList});
                            break; ;
                        }
                    }
                }
                else
                {
                    foreach (var sheetPlate in beam.Plates.Values)
                    {
                        // Plates whose PartType has the 2048 bit set are not tested.
                        if (((int)sheetPlate.PartType & 2048) == 0)
                        {
                            bool isPointOnPltEdge;

                            isPointOnPltEdge = IsPointOnPltEdge(sheetPlate, weldPoint, isClosedWeld, out List<int> foundSegInxList);
                            if (isPointOnPltEdge)
                            {
                                foundPlates.Add(new WeldedEdgeDescriptor { Plate = sheetPlate, BeamId = beam.OperationId, 
                                    PlateId = sheetPlate.Id, IsDefinedBySurface = false, EdgeInx = foundSegInxList[0], EdgeInxCandidates = foundSegInxList });

                                // An open weld stops at the first matching plate, while a closed
                                // weld keeps collecting every matching sheet plate of the beam.
                                if (!(isClosedWeld & isPointOnPltEdge))
                                    break; ;
                            }
                        }
                    }
                }
            }

            return (foundPlates.Count > 0);
        }

        /// <summary>
        /// Tests whether pt lies on the plate's outline after projecting it onto the plate's local
        /// XY plane. It reports the first matching zero-based segment, or -1 when none matches.
        /// </summary>
        private bool IsPointOnPltEdge(IPlate plt, Point3D pt, bool isClosed, out int foundSegInx)
        {
            foundSegInx = -1;
            if (plt.Geometry == null || plt.Geometry.Outline == null || plt.Geometry.Outline.Count < 1)
            {
                return false;
            }

            IPoint3D ptGcs = pt.ToIndoPoint3D();
            var ptLcs = plt.LCS.TransformToLCS(ptGcs);
            // For open welds, a point farther from the plate's local plane than the plate
            // thickness is rejected; closed welds skip this check.
            if (!isClosed && (Math.Abs(ptLcs.Z).IsGreater(((IWeldable)plt).Thickness)))
            {
                return false;
            }

            // Zeroing the local Z projects the point onto the plate's local plane before the
            // outline search, so a point off the plane can still match an edge.
            ptLcs.Z = 0;
            ptGcs = plt.LCS.TransformToGCS(ptLcs);
            int index = GeomOperation.GetSegmentInxByPoint(plt.Geometry.Outline, ptGcs, OnLineTolerance, 0.001);
            if (index > -1)
            {
                foundSegInx = index;
                return true;
            }

            return false;
        }



        /// <summary>
        /// Same test as the single-index overload, but it returns every matching segment index, so
        /// a point at a shared vertex can match both adjacent segments. A null plate gives false,
        /// and any exception is logged and reported as false with an empty list.
        /// </summary>
        private bool IsPointOnPltEdge(IPlate plt, Point3D pt, bool isClosed, out List<int> foundSegInxList)
        {
            foundSegInxList = new List<int>();
            try
            {
                if (plt == null || plt.Geometry == null || plt.Geometry.Outline == null || plt.Geometry.Outline.Count < 1)
                {
                    return false;
                }

                IPoint3D ptGcs = pt.ToIndoPoint3D();
                var ptLcs = plt.LCS.TransformToLCS(ptGcs);
                if (!isClosed && (Math.Abs(ptLcs.Z).IsGreater(((IWeldable)plt).Thickness)))
                {
                    return false;
                }

                ptLcs.Z = 0.0;
                ptGcs = plt.LCS.TransformToGCS(ptLcs);

                List<int> foundSegIndex = GeomOperation.GetSegmentsListInxByPoint(plt.Geometry.Outline, ptGcs, OnLineTolerance, 0.001);

                if (foundSegIndex != null && foundSegIndex.Count() > 0)
                {
                    foundSegInxList = foundSegIndex;
                    return true;
                }
            }
            catch (Exception ex)
            {
                ideaLogger.LogInformation("Error during finding point on edge ", ex);
            }
            return false;
        }
    }

    /// <summary>
    /// Property bag for a folded plate: its id, start and end points, Z axis, matrix, edge index
    /// and arc extreme points. Processed starts as false.
    /// </summary>
    public class RelationFoldedPlate
    {
        public double PlateID { get; set; }
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }

        public Vector3D AxisZ { get; set; }

        public Matrix44 PltMatrix { get; set; }

        public bool Processed { get; set; } = false;

        public int EdgeInx { get; set; }

        public CI.Geometry3D.Point3D ArcMax { get; set; }

        public CI.Geometry3D.Point3D ArcMin { get; set; }
    }

    /// <summary>
    /// One entry of the list that AddWeldsOfFoldedPlate reads in pairs. Thickness becomes the weld
    /// size for the edge-side entry, OperationId forms the part path, and EdgeInx gives the welded
    /// or surface edge.
    /// </summary>
    public class RelationWeldFoldedPlate
    {
        public double Thickness { get; set; }
        public int OperationId { get; set; }
        public int EdgeInx { get; set; }
        public double PlateID { get; set; }
    }
}
