/*
 * Cuts a connected beam with a plane. It first rejects a plane parallel to the beam's first
 * reference segment and shifts the plane when an offset is given. It then splits each plate region
 * of the beam along the plane and keeps one side, carrying over the region's openings. When the
 * cutting plane is a plate surface, it adds a weld along each new cut edge. Finally it records the
 * unshifted plane as a new cut on the beam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Builders;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Command to create new cut
    /// </summary>
    public partial class CutCommand : ConnectionCommandBase
    {
        /// <summary>
        /// extendingFromPlane shifts the cut plane along its normal. extendedCutPlane only decides
        /// which side of each clipped plate is kept; when null, a plane through the beam axis point
        /// and normal to the axis is used.
        /// </summary>
        internal static void ApplyCut(IScriptExecutionContext scriptExecutionContext, IConnectionModel connectionModel,
            Plane3D cutPlane, IConnectedBeam cutBeam, double extendingFromPlane,
            IWeldDataParam weldDataParam, IWeldDataParam weldToBeamDataParam, Plane3D extendedCutPlane = null)
        {
            var beamSegment = cutBeam.ReferenceLine.GetSegments()[0];
            System.Windows.Media.Media3D.Vector3D v = new System.Windows.Media.Media3D.Vector3D(
                    (beamSegment.EndPoint.X - beamSegment.StartPoint.X),
                    (beamSegment.EndPoint.Y - beamSegment.StartPoint.Y),
                    (beamSegment.EndPoint.Z - beamSegment.StartPoint.Z)
                );
            v.Normalize();
            // v is a unit vector, so the dot product is the cosine between the plane normal and
            // the beam. For example, a beam along X and a normal along Y give 0, which means the
            // plane never crosses the beam.
            if (Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(cutPlane.Normal, v)) < 1e-9)
            {
                throw new Exception(String.Format(Resource.errCutIsParallelWithBeam, cutBeam.Id));
            }

            IPlate cutPlate = null;
            if (cutPlane is PlateSurface cutSurface) cutPlate = cutSurface.Plate;
            // Offsets with magnitude below 1e-10 are treated as zero, so the original plane object
            // is reused.
            var plane = Math.Abs(extendingFromPlane) < 1e-10 ? cutPlane : cutPlane.GetOffsetPlane(extendingFromPlane);
            double zDistanceToPlate = 0;
            Vector3D dir = new Vector3D();
            // dir is the negated plate normal times the signed distance from the cut plane's point
            // to the plate's upper surface. For example, a normal (0,0,1) and a distance of 10
            // give (0,0,-10). Weld lines are later moved by this vector.
            if (cutPlate != null)
            {
                PlateSurface plateSurface = cutPlate.UpperPlane;
                var originPlane = plane.PointOnPlane;
                zDistanceToPlate = plateSurface.GetPointDistance(ref originPlane);
                var projectedVector = plateSurface.Normal * zDistanceToPlate;
                dir.DirectionX = -1d * projectedVector.X;
                dir.DirectionY = -1d * projectedVector.Y;
                dir.DirectionZ = -1d * projectedVector.Z;
            }
            var beamAxis = cutBeam.GetStraightLine();
            if (extendedCutPlane == null)
            {
                extendedCutPlane = Plane3D.CreateByPointAndNormal(beamAxis.Point, beamAxis.Direction);
            }
            else
            {
                // The axis point is moved only when the intersection lies at least 1e-9 away from
                // it.
                var ip = extendedCutPlane.GetIntersection(ref beamAxis);
                if ((ip - beamAxis.Point).Length >= 1e-9)
                {
                    beamAxis.Point = ip;
                    beamAxis.Direction.Normalize();
                }
            }

            bool isOutsideRegion = false;

            // isOutsideRegion is set again in each iteration that reaches the weld check, so no
            // value leaks between plates.
            foreach (var surface in cutBeam.GetPlates())
            {
                Tuple<List<Tuple<Region3D, List<LineSegment3D>>>,
                    List<Tuple<Region3D, List<LineSegment3D>>>,
                    List<Tuple<LineSegment3D, LineSegment3D, LineSegment3D>>> clipInfo = null;
                var region = surface.Value.Region;

                bool isInside = false;
                try
                {
                    // Clipping fills clipInfo with the two sides of the region and their cut
                    // segments. A plate that is not inside and has no cut segment on the first
                    // side is not crossed and is skipped. Any failure in clipping becomes a single
                    // resource error.
                    isInside = region.IsPointInside(plane, ref clipInfo);
                    if (!isInside && !clipInfo.Item1[0].Item2.Any())
                    {
                        continue;
                    }
                }
                catch
                {
                    throw new Exception(Resource.errCutPointInsideRegion);
                }
                if (isInside)
                {
                    var firstSegment = clipInfo.Item1[0].Item1.Outline.Segments.GetClosestSegment(extendedCutPlane);
                    var secondSegment = clipInfo.Item2[0].Item1.Outline.Segments.GetClosestSegment(extendedCutPlane);
                    var firstDistance = Math.Min(Math.Abs(extendedCutPlane.GetDistance(firstSegment.StartPoint)), Math.Abs(extendedCutPlane.GetDistance(firstSegment.EndPoint)));
                    var secondDistance = Math.Min(Math.Abs(extendedCutPlane.GetDistance(secondSegment.StartPoint)), Math.Abs(extendedCutPlane.GetDistance(secondSegment.EndPoint)));

                    // The side whose closest outline segment lies farther from extendedCutPlane is
                    // kept. For example, a first distance of 120 and a second of 5 keep Item1.
                    isOutsideRegion = firstDistance > secondDistance;

                    Region3D newGeometry = isOutsideRegion ? clipInfo.Item1[0].Item1 : clipInfo.Item2[0].Item1;

                    if (region.Openings.Count > 0)
                    {
                        // Clipping returns only the outline, so each opening of the old region is
                        // copied onto the kept piece.
                        foreach (var hole in region.Openings)
                        {
                            newGeometry.AddOpening(new PolyLine3D(hole));
                        }
                    }

                    if (!newGeometry.Outline.IsClosed)
                    {
                        throw new Exception(Resource.errCutRegionIsNotClosed);
                    }

                    surface.Value.Region = newGeometry;
                }
                else
                {
                    // A plane that touches the region without enclosing it still produces
                    // first-side cut segments, and those are used for the weld.
                    isOutsideRegion = true;
                }

                // Welds are made only for non-wide beams that are cut by a plate and have a weld
                // type other than noWeld. The chosen side must also have at least one cut segment.
                if (cutBeam.IsWide() == false && weldDataParam != null && cutPlate != null && (isOutsideRegion ? clipInfo.Item1[0].Item2.Count > 0 : clipInfo.Item2[0].Item2.Count > 0) && weldDataParam.WeldType != WeldTypeCode.noWeld)
                {
                    IWeld weld;
                    // The FakePlate flag is masked out so that fake web, flange and end plates get
                    // the beam weld parameters too.
                    var partType = surface.Value.PartType & ~ConnectionPartType.FakePlate;
                    if (partType == ConnectionPartType.WebPlate || partType == ConnectionPartType.FlangePlate || partType == ConnectionPartType.EndPlate)
                    {
                        weld = connectionModel.Factory.CreateWeld(scriptExecutionContext, cutPlate, surface.Value, weldToBeamDataParam);
                    }
                    else
                    {
                        weld = connectionModel.Factory.CreateWeld(scriptExecutionContext, cutPlate, surface.Value, weldDataParam);
                    }

                    WeldGeometry weldGeometry = new WeldGeometry();

                    PolyLine3D shifter = new PolyLine3D();

                    // Only the first cut segment of the chosen side is welded. It is cloned so
                    // that moving it leaves the region's geometry unchanged.
                    var weldSegment = (LineSegment3D)(isOutsideRegion ? clipInfo.Item1[0].Item2[0] : clipInfo.Item2[0].Item2[0]).CloneSegment();
                    shifter.Add(weldSegment);
                    var welder = new PolyLine3D(shifter);
                    GeomOperation.Move(welder, dir);

                    // The weld line is the moved polyline, and the original curve is
                    // the unmoved one.
                    weldGeometry.WeldLine = welder;
                    weldGeometry.OriginalCurve = shifter;
                    weld.Geometry = weldGeometry;
                    weld.SetOwnerPlate(cutBeam);
                }
            }

            IList<ICut> cutsCanBeInfluenced = cutBeam.Cuts;
            var newCut = new SyneLin.Connections.Model.Cut();
            // The cut stores the original plane, not the offset one.
            newCut.CuttingPlane = cutPlane;
            cutsCanBeInfluenced.Add(newCut);
        }

    }
}
