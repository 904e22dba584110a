/*
 * Cuts a connected member by a plane: each of its plates is trimmed to the piece on the kept side,
 * and plates lying wholly on the other side are removed. The kept side is where points have
 * non-negative distance to both the seam plane and the cut plane, once the cut plane is turned to
 * face the same way as the seam. If the section is not a plate and does not cross the member, the
 * work is handed to ExecuteCut. If the section is a plate, welds are also created along the new
 * edges. Plates to drop are collected during the loop and detached only after the cut has been
 * recorded.
 */
using CI;
using CI.CrossSection;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.Material;
using CI.StructuralElements;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Model.Helpers.ConnectJoint.Interface;
using SyneLin.Connections.Model.Readers;
using SyneLin.Connections.Presenter;
using SyneLin.Connections.Presenter.CrossSections;
using SyneLin.Connections.Presenter.Interface;
using SyneLin.Connections.Rest;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using LineSegment3D = CI.Geometry3D.LineSegment3D;
using PolyLine3D = CI.Geometry3D.PolyLine3D;
using Region3D = CI.Geometry3D.Region3D;
using SyneLin.OpenModel.Message;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConDesignProposer.Common.Interface;
using PrideZa.ConDesignProposer.Common.Readers;
using PrideZa.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Unity;
using Vector3D = CI.Geometry3D.Vector3D;
using WpfVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    using SyneLin.Connections.BusinessLogics;

    public partial class CutCommand : ConnectionCommandBase
    {
        #region Cut

        /// <summary>
        /// Throws ArgumentException when the section cannot cut across the member axis. When no
        /// seam is passed, it uses a plane through the member line's point whose normal runs along
        /// that line.
        /// </summary>
        internal static void ApplyBeamCut(IScriptExecutionContext context, IConnectionModel joint, Plane3D section, IConnectedBeam unit, double sectionThickness, IWeldDataParam weldData, IWeldDataParam globalWeldData, Plane3D seam = null)
        {
            // The result is non-null only when the section is a PlateSurface that resolves to a
            // plate. That decides both the early hand-off to ExecuteCut and whether welds are
            // made.
            IPlate plate = (section as PlateSurface)?.PlateSurface2Plate();
            ISegment3D axis = unit.OriginalMemberAxis().Segment(0);
            WpfVector3D axisVec = new WpfVector3D(axis.EndPoint.X - axis.StartPoint.X, axis.EndPoint.Y - axis.StartPoint.Y, axis.EndPoint.Z - axis.StartPoint.Z);
            axisVec.Normalize();
            // A zero dot product with the normalized axis means the plane runs parallel to the
            // member axis, so it would never cross the member.
            if (WpfVector3D.DotProduct(section.Normal, axisVec).IsZero(1e-9))
            {
                throw new ArgumentException($"Section: section is perpendicular to the member {unit.Name}");
            }
            // Create a plane based on the axis of the bar
            var axis1Line = unit.GetStraightLine();

            if (seam == null)
            {
                seam = Geometry.PlaneFromOriginAndNormal(axis1Line.Point, axis1Line.Direction);
            }
            else
            {
                var intersection = seam.Intersection(ref axis1Line);
                var iToP = intersection - axis1Line.Point;
                if (!iToP.Length.IsZero(1e-9))
                {
                    axis1Line.Point = intersection;
                    axis1Line.Direction.Normalize();
                }
            }

            // A thickness within 1e-10 of zero uses the section unchanged; any other value offsets
            // the plane through ApplyThicknessPlane.
            var cPlane = sectionThickness.Equals(0, 1e-10) ? section : Geometry.ApplyThicknessPlane(section, sectionThickness);

            Vector3D translVector = new Vector3D();
            if (plate == null)
            {
                // With no cutting plate and no crossing, nothing here is trimmed and the cut is
                // done as a parallel end cut instead.
                if (!CrossesPlane(unit, section))
                {
                    ExecuteCut(context, joint, cPlane, unit, 0, null, null, CutOrientation.Parallel, CutPart.End);
                    return;
                }
            }
            else
            {
                PlateSurface cutPlate = plate.CenterPlane;
                var cutOrigin = cPlane.Origin;
                // The offset from the cut plane's origin to the plate's centre plane, negated
                // along that plane's normal, becomes translVector.
                double distance = cutPlate.GetPointDistance(ref cutOrigin);
                WpfVector3D dataTr = cutPlate.Normal * distance;
                translVector.X += -1.0 * dataTr.X;
                translVector.Y += -1.0 * dataTr.Y;
                translVector.Z += -1.0 * dataTr.Z;
            }

            List<IPlate> misplates = new List<IPlate>();

            Plane3D featurePlane = new Plane3D();
            featurePlane.Normal = cPlane.Normal;
            featurePlane.PointOnPlane = cPlane.PointOnPlane;
            // IsBehindCut needs both planes to agree on which side is kept. For example, with seam
            // normal (1,0,0) and cut normal (-1,0,0), the dot product is -1, so the cut normal is
            // flipped to (1,0,0).
            if (WpfVector3D.DotProduct(seam.Normal, featurePlane.Normal).IsLesser(0, 1e-10))
            {
                featurePlane.Normal *= -1;
            }

            foreach (var oldPlate in unit.Plates)
            {
                Tuple<List<Tuple<Region3D, List<LineSegment3D>>>, List<Tuple<Region3D, List<LineSegment3D>>>, List<Tuple<LineSegment3D, LineSegment3D, LineSegment3D>>> intersection = null;
                IRegion3D pArea = oldPlate.Value.Region;
                bool intr = false;
                try
                {
                    // Item1 and Item2 are used as the two resulting pieces, each a region with its
                    // edge segments. The cut plane (with thickness applied) is intersected here,
                    // not the raw section.
                    intr = pArea.Intersection(cPlane, ref intersection);

                    // With no intersection and no edges, the plate is either kept whole or dropped
                    // whole, depending on where its outline lies.
                    if (!intr && intersection.Item1[0].Item2.Count == 0)
                    {
                        if (!IsBehindCut(pArea.Outline.Segments.ToList(), seam, featurePlane))
                        {
                            misplates.Add(oldPlate.Value);
                        }

                        continue;
                    }
                }
                catch (NotImplementedException) { throw new ArgumentException(string.Empty); }

                bool hasResults = false;
                if (intr)
                {
                    // Only the Item1 piece is tested. If it lies behind the cut it is kept;
                    // otherwise the Item2 piece is kept.
                    var backSection = IsBehindCut(intersection.Item1[0].Item1.Outline.Segments.ToList(), seam, featurePlane);
                    hasResults = backSection ? true : false;

                    var newArea = hasResults ? intersection.Item1[0].Item1 : intersection.Item2[0].Item1;

                    // The new region carries only the trimmed outline, so the old plate's openings
                    // are added back to it.
                    if (pArea.Openings.Count > 0)
                    {
                        // Concat inner lines
                        foreach (var inner in pArea.Openings)
                            newArea.AddOpening(new PolyLine3D(inner));
                    }

                    oldPlate.Value.Region = newArea;
                }
                else
                {
                    // When there is no region intersection but Item1 has edges, the Item1 side is
                    // used for the weld edges below.
                    hasResults = true;
                }

                // Plates belonging to the member take the global weld data; any other plate takes
                // weldData.
                IWeldDataParam plateWeldData = oldPlate.Value.IsPlateOfMember() ? globalWeldData : weldData;
                // Welds are made only when the cut comes from a plate, the member is not solid,
                // and the chosen weld data has a real weld type.
                if (plateWeldData != null && plateWeldData.WeldType != WeldTypeCode.None && unit.BeamType != BeamType.Solid && plate != null)
                {
                    // The Modified flag is masked off, so a modified web or flange still counts as
                    // a main part.
                    ConnectionPartType partType = oldPlate.Value.PartType & ~ConnectionPartType.Modified;
                    // No weld is created when the kept piece has no edge on the cut plane.
                    if ((hasResults ? intersection.Item1[0].Item2 : intersection.Item2[0].Item2).Count != 0)
                    {
                        bool isMainPart = partType == ConnectionPartType.Web || partType == ConnectionPartType.BottomFlange || partType == ConnectionPartType.TopFlange;
                        IWeld weld = joint.Factory.CreateWeld(context, plate, oldPlate.Value, isMainPart ? globalWeldData : weldData);

                        var weldGeometry = new WeldGeometry();
                        var weldLine = new PolyLine3D();
                        // Only the first edge of the kept piece becomes the weld line.
                        var edge = hasResults ? intersection.Item1[0].Item2[0] : intersection.Item2[0].Item2[0];
                        weldLine.Add(edge.CloneSegment());
                        // OriginalCurve keeps the edge on the cut plane, while WeldLine is moved by
                        // translVector onto the plate.
                        var movedLine = new PolyLine3D(weldLine);
                        GeomOperation.Move(movedLine, translVector);
                        weldGeometry.WeldLine = movedLine;
                        weldGeometry.OriginalCurve = weldLine;
                        weld.Geometry = weldGeometry;
                        weld.AssignToMember(unit);
                    }
                }
            }

            // The recorded cut keeps the original section, not the plane offset by thickness.
            IList<ICut> cuts = unit.Cuts;
            Cut item_ = new Cut();
            item_.CuttingPlane = section;
            cuts.Add(item_);

            // Removal happens after the loop so unit.Plates is not changed while it is being
            // enumerated. Each dropped plate is removed from the joint, the member's plate map,
            // the joint's plate list, and the member itself.
            foreach (IPlate m in misplates)
            {
                joint.DetachPart(m);
                unit.Plates.Remove(m.Index);
                joint.AllPlates.Remove(m.Id);
                unit.DetachPlate(m, false);
            }
        }

        /// <summary>
        /// Returns true only when both endpoints of every segment have non-negative distance to
        /// both planes. It stops at the first segment that fails, and an empty list returns true.
        /// </summary>
        private static bool IsBehindCut(List<ISegment3D> segments, Plane3D circlePlane, Plane3D circlePlaneCache)
        {
            bool allSegmentCached = true;
            for (int i = 0; i < segments.Count; i++)
            {
                var segment = segments[i];
                var start = segment.StartPoint;
                var end = segment.EndPoint;

                var circlePlaneOrigin = circlePlane.GetDistance(start);
                var circlePlaneEnd = circlePlane.GetDistance(end);
                var circlePlaneCacheDistOrigin = circlePlaneCache.GetDistance(start);
                var circlePlaneCacheDistEnd = circlePlaneCache.GetDistance(end);

                // Distances within 1e-9 are clamped to zero, so points lying on a plane count as
                // kept. For example, -5e-10 becomes 0 and passes, while -1e-6 fails.
                circlePlaneOrigin = circlePlaneOrigin.IsZero(1e-9) ? 0 : circlePlaneOrigin;
                circlePlaneEnd = circlePlaneEnd.IsZero(1e-9) ? 0 : circlePlaneEnd;
                circlePlaneCacheDistOrigin = circlePlaneCacheDistOrigin.IsZero(1e-9) ? 0 : circlePlaneCacheDistOrigin;
                circlePlaneCacheDistEnd = circlePlaneCacheDistEnd.IsZero(1e-9) ? 0 : circlePlaneCacheDistEnd;
                allSegmentCached = circlePlaneOrigin.CompareTo(0) >= 0 && circlePlaneEnd.CompareTo(0) >= 0
                    && circlePlaneCacheDistOrigin.CompareTo(0) >= 0 && circlePlaneCacheDistEnd.CompareTo(0) >= 0;
                if (!allSegmentCached)
                    break;
            }
            return allSegmentCached;
        }
    }

    #endregion

}
