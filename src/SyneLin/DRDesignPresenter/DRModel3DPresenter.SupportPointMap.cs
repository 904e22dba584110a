/*
 * Looks up a beam's wall outline and, when it is a four-segment polyline, maps it into the beam's
 * local contour frame by inverting the member's contour transform. It then measures the direction
 * of one edge and tests whether the adjacent edge sits at 90 degrees after rotating by that angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel3DPresenter
    {
        private static IDictionary<string, IDictionary<int, IList<Point3D>>> BuildSupportPointMap(IDRModel3D model,
            int beamIndex, int supportIndex, bool isAscending1)
        {
            var beam = model.Data.GetWallParam(beamIndex);
            var polyLine = beam != null ? model.GetPolyLine(beam) : null;
            // A missing beam, a missing outline or an outline with any segment count other than
            // four yields null rather than a map.
            if (polyLine == null || polyLine.Segments.Count != 4)
                return null;
            var pointSupportParam = model.Data.GetPointSupport(supportIndex);
            if (pointSupportParam != null)
                _ = pointSupportParam.Position;
            var pointSupport3D = model.Data.Supports
                .OfType<PointSupport3D>().FirstOrDefault(s => s.Number == supportIndex);
            var size = new Dictionary<string, IDictionary<int, IList<Point3D>>>();
            var member1DAttribute = GetMember1DAttributeWith3DMatrix(model, beam.Name);
            // Without an attribute, the default WPF matrix is the identity, so the outline stays
            // in model coordinates.
            var rootMatrix = member1DAttribute != null
                ? member1DAttribute.ContourTransform
                : default(System.Windows.Media.Matrix);
            var totalMatrix = new System.Windows.Media.Matrix();
            totalMatrix.Append(rootMatrix);
            // Invert throws if the contour transform is singular, while the identity inverts to
            // itself.
            totalMatrix.Invert();
            var rectangle2D = TransformPolyLine(polyLine, totalMatrix);
            var angle = Math.Abs(GeomOperation.GetAngle(GeomOperation.Normalize(
                (System.Windows.Vector)rectangle2D.Segments[0].EndPoint -
                (System.Windows.Vector)rectangle2D.Segments[1].EndPoint)));

            // Matrix.Rotate takes degrees, so the edge angle must be in degrees for the 90-degree
            // test below to hold.
            var rotateMatrix = new System.Windows.Media.Matrix();
            rotateMatrix.Rotate(angle);
            var isVertical = GeomOperation.IsEqual(
                Math.Abs(GeomOperation.GetAngle(rotateMatrix.Transform(GeomOperation.Normalize(
                    (System.Windows.Vector)rectangle2D.StartPoint -
                    (System.Windows.Vector)rectangle2D.Segments[0].EndPoint)))), 90d, 0.001);
            var beamLength = beam.Length;
            return size;
        }
    }
}
