/*
 * Builds the 3D line segments that draw one line support's edge, grouped under Model3DEx keys.
 * Height is carried in Y, and plan coordinates in X and Z. It can add a segment across the member
 * part for a non-zero edge width, and an extension segment past the right-bottom edge point for a
 * non-default edge position. It always adds a vertical table segment. Each group maps a segment
 * index to its two end points. If a lookup fails, the method returns null rather than a partial
 * result.
 */
using CI.Common;
using CI.Geometry3D;
using CI.Presenter;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel3DPresenter
    {
        /// <summary>
        /// Returns null when the support or its storey is missing, when the edge geometry can't be
        /// computed, or when a non-zero width finds no matching member part.
        /// </summary>
        private static IDictionary<string, IDictionary<int, IList<Point3D>>> BuildEdgePointGroups(IDRModel3D model, int supportId, int slabId, bool hasParentCurve)
        {
            LineSupportFilter filter = new LineSupportFilter();
            filter.LineSupportParam = Model3DEx.GetLineSupport(model.LineSupports, supportId);
            if (filter.LineSupportParam == null || filter.LineSupportParam.Storey == null)
                return null;

            Dictionary<string, IDictionary<int, IList<Point3D>>> resDict = new Dictionary<string, IDictionary<int, IList<Point3D>>>();
            bool extend = true;
            double baseZ = Model3DEx.GetStoreyLevel(model, filter.LineSupportParam.Storey);
            // dZ is the support's absolute height, the storey level plus the part offset; every
            // point except the table's bottom sits at it.
            double dZ = filter.LineSupportParam.PartOffset + baseZ;

            Point pLB, pLT, pRB;
            if (!GetEdgeGeometryData(model, filter.LineSupportParam.EdgeWidth, filter.LineSupportParam.Storey.Id, filter.LineSupportParam.EdgeIndex, extend, filter.LineSupportParam.EdgeOrientation, out pLB, out pLT, out pRB))
                return null;
            //MembersDO
            if (filter.LineSupportParam.EdgeWidth > 0.001)
            {
                // Widths of 0.001 or less count as zero and skip this storey segment.
                IDictionary<int, IList<Point3D>> pointsDict = new Dictionary<int, IList<Point3D>>();

                MemberPartEdgeData part = Model3DEx.GetModelMemberParts(model, filter.LineSupportParam.Storey.Id, false).FirstOrDefault(filter.MatchesEdge);
                if (part == null)
                    return null;
                Point3D points0, points1;
                Point outerPoint = part.PointTopOuterLeftPosition;
                Point innerPoint = part.PointTopInnerLeftPosition;
                // Plan direction from the inner to the outer top-left corner, with Y zero so
                // normalising ignores height; inner (0,0) and outer (3,4) give (0.6, 0, 0.8).
                Vector3D vec = new Vector3D(outerPoint.X - innerPoint.X, 0, outerPoint.Y - innerPoint.Y);
                vec = vec.Normalize;

                points0 = new Point3D(innerPoint.X, dZ, innerPoint.Y);
                points1 = new Point3D(outerPoint.X, dZ, outerPoint.Y);

                // The default orientation keeps the inner point and places the outer one EdgeWidth
                // along vec; otherwise the outer point stays and the inner one moves back. With
                // the example above and width 2, points1 becomes (1.2, dZ, 1.6).
                if (filter.LineSupportParam.EdgeOrientation == default(EdgeOrientationType))
                {
                    points1.X = points0.X + vec.DirectionX * filter.LineSupportParam.EdgeWidth;
                    points1.Z = points0.Z + vec.DirectionZ * filter.LineSupportParam.EdgeWidth;
                }
                else
                {
                    points0.X = points1.X - vec.DirectionX * filter.LineSupportParam.EdgeWidth;
                    points0.Z = points1.Z - vec.DirectionZ * filter.LineSupportParam.EdgeWidth;
                }
                points1.Y = dZ;
                points0.Y = dZ;

                // pointsDict is new here, so its only key is 1.
                int i = pointsDict.Count + 1;
                List<Point3D> nl = new List<Point3D>
                {
                    points0,
                    points1
                };
                pointsDict.Add(i, nl);
                resDict.Add(Model3DEx.DifferentPointsStoreyKey, pointsDict);
            }

            Point3D pRBp = CreateTransPoint3dFromPoints(pRB, dZ);
            Point3D pLBp = CreateTransPoint3dFromPoints(pLB, dZ);
            Point3D pLTp = CreateTransPoint3dFromPoints(pLT, dZ);
            Dictionary<int, IList<Point3D>> points3D = new Dictionary<int, IList<Point3D>>();
            IPoint3D planePoint = new Point3D() { X = 0d, Y = 0d, Z = 1d };
            if (filter.LineSupportParam.TypeEdgePosition != default(TypeEdgePosition))
            {
                // Local system spanned by the left-bottom and left-top edge points in the ZX
                // plane.
                IMatrix44 lcs = GeomOperation.GetLCSMatrix(pLBp, pLTp, planePoint, Plane.ZX);
                if (lcs != null)
                {
                    // tPoint is pRBp sent into this local system and back out.
                    IPoint3D localPoint = lcs.TransformToLCS(pRBp);
                    Point3D tPoint = lcs.TransformToGCS(localPoint) as Point3D;
                    // Moving the origin to pRBp means adding ExtensionLength to local X extends
                    // the segment from there along the local X axis.
                    lcs.Origin = pRBp;
                    localPoint = lcs.TransformToLCS(tPoint);
                    localPoint.X = localPoint.X + filter.LineSupportParam.ExtensionLength;
                    Point3D extPoint = lcs.TransformToGCS(localPoint) as Point3D;

                    Point3D point3DStart = new Point3D() { X = tPoint.X, Y = dZ, Z = tPoint.Z };
                    Point3D point3DEnd = new Point3D() { X = extPoint.X, Y = dZ, Z = extPoint.Z };
                    points3D.Add(0, new List<Point3D> { point3DStart, point3DEnd });
                }
                // The group is added even when lcs is null, and then it holds no segment.
                resDict.Add(Model3DEx.DifferentPointsInfillTWKey, points3D);
            }

            //Table
            points3D = new Dictionary<int, IList<Point3D>>();
            // The table segment stands vertically at the right-bottom point, from dZ down to the
            // storey level baseZ.
            Point3D point3DTableTop = new Point3D() { X = pRBp.X, Y = filter.LineSupportParam.PartOffset + baseZ, Z = pRBp.Z };
            Point3D point3DTableBottom = new Point3D() { X = pRBp.X, Y = baseZ, Z = pRBp.Z };
            points3D.Add(0, new List<Point3D> { point3DTableTop, point3DTableBottom });
            resDict.Add(Model3DEx.DifferentPointsTableKey, points3D);

            return resDict;
        }
    }
}
