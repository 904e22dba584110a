/*
 * Builds 2D reinforcement regions for selected member parts and works out which outline segments
 * touch cut shapes. BuildReinforcementRegions takes grouped outlines from CreateGraphics3DGeometry
 * and can merge them. It then gathers cut-shape segment indices from FindPartIndicesAlongLine or
 * FindPartIndicesInListOnLine, plus any edge data. Segments that touch a cut shape get no cover
 * loss before the regions are generated. Both index finders scan the horizontal section lines that
 * GetReinforcementLines picks from the solver data.
 */
using CI.ConcreteSetup;
using CI.VelsadexAdapter;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material;
using CI.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign {
    public static partial class Reinforcement3DHelper {
        /// <summary>
        /// Returns null rather than an empty list when there is no geometry or when no outline
        /// produces a region.
        /// </summary>
        internal static IList<IRegion2D> BuildReinforcementRegions(IDRModel3D model, IList<MemberPart> selectedMemberParts, double clearCover, double spacing, int axisIndex, bool skipFirst, bool isIncludeRCWallOrCutShapes, bool isRCWallCreation, bool isStartOnCentralLine, MemberPartEdgeData edgeData = null) {
            var modelGeometries = CreateGraphics3DGeometry(selectedMemberParts, axisIndex, skipFirst);
            if (modelGeometries == null) return null;

            var regionList = new List<IRegion2D>();
            foreach (var modelGeomttry in modelGeometries) {
                // When merging is on, the shapes in a group are merged before regions are built,
                // so adjacent parts yield one outline instead of several.
                var polyLine2ds = isIncludeRCWallOrCutShapes ? MergeRegions(modelGeomttry.Value.Select(c => c.Item2).ToList()) : modelGeomttry.Value.Select(c => c.Item2).ToList();

                var polyLine2dEdges = polyLine2ds.ToList();
                foreach (var polyLine2dEdge in polyLine2dEdges) {
                    IList<double> losts = null;
                    // A positive axisIndex searches the model's section lines directly, while zero
                    // or a negative value searches per selected member.
                    IList<int> cutShapes = axisIndex > 0 ? FindPartIndicesAlongLine(model, polyLine2dEdge.Outline, axisIndex) :
                         FindPartIndicesInListOnLine(model, selectedMemberParts, polyLine2dEdge.Outline);
                    if (edgeData != null) {
                        // The finders may return null, so a list is created here so that indices
                        // from the edge data can still be collected.
                        if (cutShapes == null) cutShapes = new List<int>();
                        Model.Helper.ReinforcementHelper.GetCutShapeIdsFromEdgeData(cutShapes, polyLine2dEdge.Outline, edgeData.StartPoint, edgeData.EndPoint);
                    }

                    // Builds one loss per outline segment: zero where the segment index is a cut
                    // shape, otherwise the clear cover. For example, four segments with cut shapes
                    // {1, 3} and cover 0.03 give [0.03, 0, 0.03, 0]. Wall creation, or finding no
                    // cut shapes, leaves losts null.
                    if (!isRCWallCreation && cutShapes != null && cutShapes.Count > 0) {
                        losts = new List<double>();
                        for (var i = 0; i < polyLine2dEdge.Outline.Segments.Count; i++) {
                            losts.Add(cutShapes.Any(p => p == i) ? 0d : clearCover);
                        }
                    }

                    var regions = polyLine2dEdge.GetReinforcementRegions(losts, clearCover, spacing, isRCWallCreation, isStartOnCentralLine);
                    if (regions == null || regions.Count() <= 0) continue;
                    else
                        regionList.AddRange(regions);
                }
            }
            if (regionList.Count() <= 0) return null;

            return regionList;
        }

        /// <summary>
        /// Uses every qualifying section line, because the line search passes -1, which turns off
        /// grid-axis filtering. Returns null when there are no lines and an empty list when no
        /// segment matched.
        /// </summary>
        internal static IList<int> FindPartIndicesAlongLine(IDRModel3D model, IPolyLine2D polyLine, int axisIndex) {
            var modelGeometries = GetReinforcementLines(model, -1);

            if (modelGeometries == null) return null;

            var cutShapeIndexList = new List<int>();
            foreach (var modelGeomtry in modelGeometries) {
                var startPoint = modelGeomtry.StartPoint;
                // Each section line is reduced to its first start point and last end point before
                // matching.
                var endPoint = modelGeomtry.Segments.LastOrDefault().EndPoint;

                Model.Helper.ReinforcementHelper.GetCutShapeIdsFromEdgeData(cutShapeIndexList, polyLine, startPoint, endPoint);
            }
            return cutShapeIndexList;
        }

        internal static IList<int> FindPartIndicesInListOnLine(IDRModel3D model, IList<MemberPart> selectedMemberParts, IPolyLine2D polyLine) {
            var solverData = model.Model.SolverData;
            // Returns null unless at least one solver item has end tags.
            if (!solverData.Any(p => p.EndTags != null && p.EndTags.Length > 0)) return null;

            var cutShapeIndexList = new List<int>();
            var memberIds = new List<int>();
            foreach (var swept in selectedMemberParts.OfType<SweptSolid3DConstant>()) {
                // Each member is searched only once, even when several of its parts are selected.
                if (!memberIds.Any(p => p == swept.Member.Id)) {
                    memberIds.Add(swept.Member.Id);
                    var reg = FindPartIndicesAlongLine(model, polyLine, swept.Member.Id);
                    if (reg != null)
                        cutShapeIndexList.AddRange(reg);
                }
            }

            if (cutShapeIndexList.Count <= 0) return null;
            return cutShapeIndexList;
        }

        #region helper for create Graphics3D geometry
        private static IList<IPolyLine2D> GetReinforcementLines(IDRModel3D modelGeometry, int axisIndex = -1) {
            var grphObjects = new List<IPolyLine2D>();
            foreach (var linear in modelGeometry.Model.SolverData.OfType<Line2D>()) {
                var line = linear.GetGeometric() as IPolyLine2D;
                // Only lines whose start and end Y differ by at most 0.001 are kept, so sloped
                // lines are skipped.
                if (line != null && line.Segments.Count > 0 && Math.Abs(line.StartPoint.Y - line.Segments.Last().EndPoint.Y) <= 0.001) {
                    if (linear.HasAttribute<Section1DAttribute>()) {
                        var section = linear.GetAttribute<Section1DAttribute>();
                        if (section != null) {
                            // A non-negative axisIndex also requires the section's grid axis to
                            // contain an item with that Id.
                            if (axisIndex >= 0) {
                                var guAdd = section.GridAxis;
                                if (guAdd == null) continue;
                                var axes = guAdd.Items;
                                if (axes == null || !axes.Any(p => p.Id == axisIndex)) continue;
                            }
                            grphObjects.Add(linear.GetGeometric() as IPolyLine2D);
                        }
                    }
                }
            }

            if (grphObjects.Count <= 0) return null;
            return grphObjects;
        }
        #endregion
    }
}
