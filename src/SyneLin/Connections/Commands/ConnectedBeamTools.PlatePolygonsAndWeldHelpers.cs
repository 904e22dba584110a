/*
 * Builds 2D and 3D geometry and lookups for beam connections: plate cross-section polygons in a
 * beam's local frame, the plate edges that meet the beam, a bounding-box test for a plane-plane
 * line, material and weld selection, and bolted plate dimensions. GetPlatePolygons relies on
 * FindAdjacentEdgeIndices to choose the two outline segments of each plate to cut. The remaining
 * helpers are independent, each reading a beam, plate, fastening or model and returning a value or
 * throwing a ConnectionCmdException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
        /// <summary>
        /// Passes the operation id to every plate of the beam, each cast to ConnectionPartBase, so
        /// their bolts take it as connected to the beam.
        /// </summary>
        internal static void ApplyToConnectionParts(IConnectedBeam cb, int operId)
        {
            foreach (var item in cb.GetPlates().Values)
                (item as ConnectionPartBase).UpdateBoltConnectedToBeam(operId);
        }

        internal static void EnsureNotAlreadyConnected(IConnectedBeam cb, string id)
        {
            // A null beam passes without any check.
            if (cb == null)
            {
                return;
            }

            // Throws only when the beam is outside the current connection model; the id is used
            // solely in the message text.
            if (cb.IsNotInCurrentConnectionModel())
            {
                throw new ConnectionCmdException(string.Format(Texts.SRc.CommandTextBeamIsNotInModelFormat, id));
            }
        }

        internal static IList<IPolygon2D> GetPlatePolygons(IConnectedBeam cb, ICollection<IPlate> plates = null, bool shortenBoltHoles = true)
        {
            // The cutting plane passes through the local origin and is built from the beam line's
            // direction, so each chosen plate edge is cut where it crosses that plane.
            var pt = new Point3D();
            var line = cb.GetLineInLocal();
            var ocsPlane = new Plane3D(pt, line.Direction);

            // A null plates argument means all plates attached to the beam.
            var connectedPlates = plates ?? cb.GetPlates().Values;
            var matrix = cb.GetTransformToLocalMatrix();

            var outPlates = new List<IPolygon2D>(connectedPlates.Count);

            foreach (var plate in connectedPlates)
            {
                // The two edge indices select the outline segments whose cut points become the
                // polygon's first two vertices.
                FindAdjacentEdgeIndices(cb, plate, out int id1, out int id2);

                Polygon2D polygon = new Polygon2D();
                outPlates.Add(polygon);

                // Project first intersection
                var orig = ocsPlane.GetIntersection(plate.Region.Outline.Segments[id1] as LineSegment3D);
                // The cut point is moved into the beam's local frame; only X and Y are kept, so Z
                // is dropped.
                orig = matrix.Transform(orig);
                polygon.Add(new System.Windows.Point(orig.X, orig.Y));

                // Project second intersection
                orig = ocsPlane.GetIntersection(plate.Region.Outline.Segments[id2] as LineSegment3D);
                orig = matrix.Transform(orig);
                polygon.Add(new System.Windows.Point(orig.X, orig.Y));

                // Without shortening, each polygon holds just the two projected points and is not
                // closed.
                if (shortenBoltHoles)
                {
                    // Both points shift along their own direction by half the plate thickness;
                    // e.g. (0,0) and (10,0) with thickness 4 give delta (2,0) and points (2,0) and
                    // (12,0).
                    var delta = polygon[1] - polygon[0];
                    delta.Normalize();
                    delta *= plate.Thickness / 2;
                    polygon[0] += delta;
                    polygon[1] += delta;

                    // Reversing and doubling gives a step of one full thickness back, e.g. (-4,0),
                    // which builds the last two vertices from the shifted pair.
                    delta *= -2;
                    polygon.Add(polygon[1] + delta);
                    polygon.Add(polygon[0] + delta);

                    polygon.Close();
                    // Reversal guarantees clockwise winding for the closed polygon.
                    if (!polygon.IsClockwise())
                        polygon.Reverse();
                }
            }

            return outPlates;
        }

        /// <summary>
        /// get the segments on the plate which are in intersection with the beam
        /// </summary>
        internal static void FindAdjacentEdgeIndices(IConnectedBeam cb, IPlate pl, out int idx1, out int idx2)
        {
            // An index remains -1 when no segment matches.
            idx1 = idx2 = -1;
            int count = pl.Region.Outline.Segments.Count;
            if (cb.SupportedEdges != null)
            {
                for (int i = 0; i < count; i++)
                {
                    var segment = pl.Region.Outline.Segments[i];
                    // A segment matches when any supported edge's LineSegment equals it by ==; the
                    // result is the segments before and after it, wrapping at both ends, so with 4
                    // segments a match at 0 gives 3 and 1.
                    if (cb.SupportedEdges.Any(s => s.LineSegment == segment))
                    {
                        idx1 = i - 1;
                        idx2 = i + 1;
                        if (idx1 < 0)
                            idx1 = count - 1;
                        if (idx2 == count)
                            idx2 = 0;
                        return;
                    }
                }
            }

            // Fallback with no supported edges or no match: find the first and last segments whose
            // end-minus-start vector equals the normalized beam direction within 1e-10.
            StraightLine line = cb.GetLineInLocal();
            var dir = line.Direction.Normalize();
            // find intersection 1
            for (int i = 0; i < count; i++)
            {
                var contour = pl.Region.Outline.Segments[i];
                if (MathHelpers.DoubleEqual(dir, contour.EndPoint.Subtract(contour.StartPoint), 1E-10))
                {
                    idx1 = i;
                    break;
                }
            }

            // find intersection 2
            for (int i = count - 1; i >= 0; i--)
            {
                var contour = pl.Region.Outline.Segments[i];
                if (MathHelpers.DoubleEqual(dir, contour.EndPoint.Subtract(contour.StartPoint), 1E-10))
                {
                    idx2 = i;
                    return;
                }
            }
        }

        public static bool GetBBLineInteresect(this CircumscribedBox bb, Plane3D pln1, Plane3D pln2, out StraightLine resLine)
        {
            bool res = false;
            resLine = default(StraightLine);
            Point3D crossPoint;
            System.Windows.Media.Media3D.Vector3D crossPointDir;
            // Returns false with a default line when the planes have no intersection line.
            if (Plane3D.GetIntersection(pln1, pln2, out crossPoint, out crossPointDir))
            {
                var extendedBox = new CircumscribedBox(bb);
                // The box is enlarged by 5 before the ray test so a line just grazing the original
                // box still counts as a hit.
                extendedBox.Extend(5);
                var ray = new Ray(crossPoint, crossPointDir);
                res = extendedBox.Intersects(ref ray);
                if (res)
                {
                    // The line is set only on a hit; otherwise resLine stays default.
                    resLine = new StraightLine(ref crossPoint, ref crossPointDir);
                }
            }
            return res;
        }

        internal static IMaterial GetMaterialForSection(IScriptExecutionContext scriptExecutionContext, IBeamProperties props, ICrossSection cs)
        {
            if (cs != null)
            {
                // A given cross-section takes precedence; its first component's material is used
                // and props are ignored.
                return cs.Components.Items[0].Material;
            }

            // With no cross-section, the material is looked up by the beam's material name as
            // steel.
            return MaterialProvider.GetMaterial(scriptExecutionContext, props.MaterialName, MaterialType.Steel);
        }

        internal static void ValidateBeamsAreDistinct(params IConnectedBeam[] cbs)
        {
            // Throws if any passed beam is a BeamFreeEnd; a null array passes.
            if (cbs != null && cbs.Any(it => it is BeamFreeEnd))
            {
                throw new ConnectionCmdException(Texts.SRc.CommandTextCantMixFreeEndWithOthers);
            }
        }

        public static (IEnumerable<IWeld> weldsOnPlate, IEnumerable<IWeld> weldsOnBeam) GetWeldsForOperationAndMember(IConnectionModel connectionModel, int operId, IConnectionPart member, bool allWeldsOnMember = false)
        {
            // If the model has no welds, this is null and every returned sequence is null too.
            var weldsForOperation = connectionModel.GetWelds()?.Where(w => w.Value.IsIncludedInMeasurementOperation(operId)).Select(w => w.Value).ToList();

            var plates = new List<IPlate>();
            if (member is IConnectedBeam cb)
            {
                plates.AddRange(cb.GetPlates()?.Values);
            }
            else if (member is IPlate plate)
            {
                plates.Add(plate);
            }

            // In this mode the first item holds every operation weld touching any of the member's
            // plates, and the second is null.
            if (allWeldsOnMember)
            {
                return (
                    weldsForOperation?.Where(w => w.IsConnectedToPart(plates)),
                    null
                    );
            }

            // Plate links and the plates connected to them are deferred queries, evaluated only
            // when the caller enumerates the results.
            var plateLinks = plates.Where(x => x is IPlateLink);
            var plateConnectedToPlateLink = plates.Where(x => x.IsConnectedToPart(plateLinks));

            return (
                //weldsOnPlate
                weldsForOperation?.Where(w => w.IsConnectedToPart(plateConnectedToPlateLink)),
                //weldsOnBeam
                weldsForOperation?.Where(w => w.IsConnectedToPart(plateLinks))
            );
        }

        public static (double dimLeft, double dimRight) CalculateBoltedPlateDimensions(IFastening fastening)
        {
            //Calculation of dimensions of the bolted plate
            double minOrdinateX = double.NegativeInfinity;
            double minOrdinateY = double.NegativeInfinity;
            // Tracks the largest X and Y over the rectangle's points; with no points both remain
            // negative infinity.
            foreach (var point in fastening.CalculateBoltedPlateRect(new Rect()))
            {
                if (MathHelpers.DoubleGreaterThen(point.X, minOrdinateX, 1e-10))
                    minOrdinateX = point.X;
                if (MathHelpers.DoubleGreaterThen(point.Y, minOrdinateY, 1e-10))
                    minOrdinateY = point.Y;
            }

            var dx = fastening.GetRowsOrds();
            double dimLeft;
            // The second row ordinate is used when present, else the first; the same applies to
            // columns below.
            if (!dx.HasMoreThanOneItem())
                dimLeft = minOrdinateX + dx[0];
            else
                dimLeft = minOrdinateX + dx[1];
            var dy = fastening.GetColsOrds();
            double dimRight;
            if (dy.HasMoreThanOneItem())
                dimRight = minOrdinateY + dy[1];
            else
                dimRight = minOrdinateY + dy[0];

            return (dimLeft, dimRight);
        }

        /// <summary>
        /// Also available as an extension method on any IConnectedBeam.
        /// </summary>
        public static ICreateSegmentParam GetParameters(this IConnectedBeam m)
        {
            // A segment stub reports its parent beam's parameters; the result is null when they are
            // not ICreateSegmentParam.
            return (m is IBeamSegmentStub ss
                ? ss.ParentBeam.Parameters
                : m.Parameters) as ICreateSegmentParam;
        }
    }
}
