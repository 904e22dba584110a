/*
 * Builds closed 2D and 3D outlines for member shapes: rectangles, rectangles whose top corners are
 * shifted by flange offsets, quadrilaterals given by edge coordinates, and rotated regular
 * polygons. Each has an optional half-size shift so that a shape built around the origin is moved
 * to start at it. The file also finds the outline and local coordinate system of whichever master
 * object is given. It picks reference points on a region's bounding box within such a system, and
 * tests whether a point matches a swept-solid connection point.
 */
using CI;
using CI.Geometry3D;
using CI.StructuralElements;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesign {
    public static partial class Member3DHelper {
        [Obsolete]
        internal static CI.Geometry2D.IPolyLine2D CreateRectanglePolyLine2D(double light, double heigth, bool isCenter) {
            // With isCenter, the origin-centred rectangle is moved by half its size: light 4 and
            // heigth 2 give corners (0,0) to (4,2) instead of (-2,-1) to (2,1).
            Point point = isCenter ? new Point(light / 2, heigth / 2) : new Point();

            var polyline2D = CI.Geometry2D.Polyline2DFactory.CreatePolyline();
            polyline2D.Add(new Point(-light / 2 + point.X, -heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(light / 2 + point.X, -heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(light / 2 + point.X, heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(-light / 2 + point.X, heigth / 2 + point.Y));
            // Repeating the first corner closes the outline after bottom-right, top-right and
            // top-left.
            polyline2D.AddSegmentLinePL(new Point(-light / 2 + point.X, -heigth / 2 + point.Y));

            return polyline2D;
        }
        /// <summary>
        /// The bottom edge is as in the plain rectangle, but the top-right corner is shifted in X
        /// by DownFlange and the top-left by UpFlange. With light 4, heigth 2, UpFlange 1,
        /// DownFlange -1 and no centring, the points are (-2,-1), (2,-1), (1,1), (-1,1).
        /// </summary>
        internal static CI.Geometry2D.IPolyLine2D CreateOffsetRectanglePolyLine2D(double light, double heigth, double UpFlange, double DownFlange, bool isCenter) {
            Point point = isCenter ? new Point(light / 2, heigth / 2) : new Point();

            var polyline2D = CI.Geometry2D.Polyline2DFactory.CreatePolyline();
            polyline2D.Add(new Point(-light / 2 + point.X, -heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(light / 2 + point.X, -heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(light / 2 + point.X + DownFlange, heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(-light / 2 + point.X + UpFlange, heigth / 2 + point.Y));
            polyline2D.AddSegmentLinePL(new Point(-light / 2 + point.X, -heigth / 2 + point.Y));

            return polyline2D;
        }
        /// <summary>
        /// The outline lies in the XZ plane at Y = point.Y, so the centred variant sits at Y =
        /// width, not at half of it. Top corners take the same flange shifts as the 2D offset
        /// rectangle.
        /// </summary>
        internal static CI.Geometry3D.IPolyLine3D CreateRectanglePolyLine3D(double light, double heigth, double width, double upFlange, double downFlange, bool isCenter) {
            Point3D point = isCenter ? new Point3D(light / 2, width, heigth / 2) : new Point3D();

            var polyline3D = CI.Geometry3D.Polyline3DFactory.CreatePolyLine();

            polyline3D.AddSegmentLinePL(new Point3D(light / 2 + point.X, point.Y, -heigth / 2 + point.Z));
            polyline3D.AddSegmentLinePL(new Point3D(light / 2 + point.X + downFlange, point.Y, heigth / 2 + point.Z));
            polyline3D.AddSegmentLinePL(new Point3D(-light / 2 + point.X + upFlange, point.Y, heigth / 2 + point.Z));
            polyline3D.AddSegmentLinePL(new Point3D(-light / 2 + point.X, point.Y, -heigth / 2 + point.Z));

            return polyline3D;
        }
        internal static CI.Geometry2D.IPolyLine2D CreateBoundedPolyLine2D(double upLeft, double upRight, double downLeft, double downRight, double upDeg, double upHeigth, double downDeg, double downHeigth, bool isCenter) {
            // The swaps order both coordinate pairs so that light and heigth below are never
            // negative. The up pair are X values and the down pair are Y values.
            if (upLeft > upRight) {
                var tmp = upLeft;
                upLeft = upRight;
                upRight = tmp;
            }

            if (downLeft > downRight) {
                var tmp = downLeft;
                downLeft = downRight;
                downRight = tmp;
            }

            var light = upRight - upLeft;
            var heigth = downRight - downLeft;

            // Centring adds half of each span to coordinates that are already absolute. It does
            // not move the shape's middle to the origin.
            Point point = isCenter ? new Point(light / 2, heigth / 2) : new Point();

            CI.Geometry2D.PolyLine2D polyline2D = CI.Geometry2D.Polyline2DFactory.CreatePolyline();
            polyline2D.Add(new Point(upLeft + point.X, downLeft + point.Y));//левый нижний
            // downDeg raises the bottom-right corner, upHeigth and downHeigth shift the top-right
            // corner in X and Y, and upDeg shifts the top-left corner in X. With upLeft 0, upRight
            // 4, downLeft 0, downRight 2 and upDeg 1 only, the top-left corner is (1,2).
            polyline2D.AddSegmentLinePL(new Point(upRight + point.X, downLeft + point.Y + downDeg));//правый нижний
            polyline2D.AddSegmentLinePL(new Point(upRight + point.X + upHeigth, downRight + point.Y + downHeigth));//правый верхний
            polyline2D.AddSegmentLinePL(new Point(upLeft + point.X + upDeg, downRight + point.Y));//левый верхний
            polyline2D.AddSegmentLinePL(new Point(upLeft + point.X, downLeft + point.Y));

            return polyline2D;
        }
        internal static CI.Geometry2D.IPolyLine2D CreateCenteredPolyLine2D(double light, bool isCenter, double arcRadial = 5d, bool isCorrect = false) {
            // A light within 0.001 of zero gives null instead of a polygon.
            if (!light.IsEqual(0d, 0.001)) {
                double correct = isCenter ? light / 2 : 0d;
                CI.Geometry2D.IPolyLine2D poly = CreateRegularPolygon(light / 2, arcRadial).ToPolyLine2D();
                if (isCorrect) {
                    Matrix matrix = new Matrix();
                    // WPF Matrix.Rotate takes degrees, so the polygon turns by half of arcRadial
                    // degrees around the origin, before any offset.
                    matrix.Rotate(arcRadial / 2);
                    poly = CI.Geometry2D.Region2DTransform.Transform(poly, ref matrix);
                }
                Matrix matrix0 = new Matrix();
                // The same light/2 shift is applied on both axes, so a centred polygon moves
                // diagonally.
                matrix0.OffsetX = correct;
                matrix0.OffsetY = correct;
                return CI.Geometry2D.Region2DTransform.Transform(poly, ref matrix0);
            }
            return null;
        }
        /// <summary>
        /// Получить полилинию ведущей/базисной конструктивной единицы (положение смещения)
        /// </summary>
        public static CI.Geometry2D.IPolyLine2D GetInputPointMasterCompPolyline(IDRModel3D model, MemberPart2D masterComponent,
            IOpeningParam masterOpening, IDappedEndParam masterDappedEnd, out Matrix matrix) {
            // Identity is returned with null when no master is given. Otherwise the first non-null
            // of component, opening and dapped end decides both the outline and the matrix.
            matrix = new Matrix();

            if (masterComponent != null) {
                matrix = model.GetLocalCoordinateSystem(masterComponent.GetIndex_());
                return model.GetDesignInputPointPolyline2D(masterComponent.GetIndex_());
            }

            if (masterOpening != null) {
                matrix = model.GetMemberOpeningLocalCoordinateSystem(masterOpening);
                return model.GetMemberOpeningContourInputPoint(masterOpening);
            }

            if (masterDappedEnd != null) {
                matrix = model.GetDappedEndLocalCoordinateSystem(masterDappedEnd);
                return masterDappedEnd.GetRegion2D(model);
            }
            return null;
        }

        /// <summary>
        /// A default Matrix is identity, so without a coordinate system the region is measured in
        /// its own coordinates.
        /// </summary>
        public static Point GetRegionBoundPoint(CI.Geometry2D.IRegion2D region, int inxPoint, Matrix coordSystem = new Matrix() ) {
            Matrix matrix = new Matrix();
            matrix.Append(coordSystem);
            // The region is mapped into the coordinate system's local frame so that the bounding
            // box is axis-aligned there. Invert fails if the matrix is singular.
            matrix.Invert();

            CI.Geometry2D.IRegion2D transformedRegion = CI.Geometry2D.Region2DTransform.Transform(region, ref matrix);
            Rect bounds = transformedRegion.Outline.Bounds;
            Point inPoint = new Point();
            // Index 0 is the centroid. Indexes 1 to 4 are the four corners, 5 to 8 are the
            // midpoints of the top, right, bottom and left edges in that order, and 9 is the box
            // centre.
            switch (inxPoint) {
                case 0: {
                        CI.Geometry2D.Characteristics.Characteristics characteristics = new CI.Geometry2D.Region2DCharacteristics().GetCharacteristics(transformedRegion);
                        // A region with area within 1E-9 of zero keeps the local origin, which
                        // maps to the coordinate system's origin.
                        if (!characteristics.Area.IsZero(1E-9)) {
                            inPoint.SetPoint(characteristics.CentroidX, characteristics.CentroidY);
                        }
                    }
                    break;
                case 1:
                    inPoint = bounds.LeftTop();
                    break;
                case 2:
                    inPoint = bounds.RightTop();
                    break;
                case 3:
                    inPoint = bounds.RightBottom();
                    break;
                case 4:
                    inPoint = bounds.LeftBottom();
                    break;
                case 5:
                    inPoint.SetPoint((bounds.LeftTop().X + bounds.RightTop().X) / 2, bounds.RightTop().Y);
                    break;
                case 6:
                    inPoint.SetPoint(bounds.RightBottom().X, (bounds.RightTop().Y + bounds.RightBottom().Y) / 2);
                    break;
                case 7:
                    inPoint.SetPoint((bounds.LeftBottom().X + bounds.RightTop().X) / 2, bounds.RightBottom().Y);
                    break;
                case 8:
                    inPoint.SetPoint(bounds.LeftBottom().X, (bounds.LeftTop().Y + bounds.LeftBottom().Y) / 2);
                    break;
                case 9:
                    inPoint.SetPoint((bounds.LeftTop().X + bounds.RightBottom().X) / 2,
                    (bounds.LeftBottom().Y + bounds.RightTop().Y) / 2);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(inxPoint));
            }
            // The chosen local point is mapped back into the original frame.
            return coordSystem.Transform(inPoint);
        }


        internal static bool ContainsPointInSweptSolid(IDRModel3D model, Point point) {
            // The first swept solid whose connection point has the same location ends the search.
            // Elements without a connection point are skipped.
            foreach (var item2 in model.GetNodeElementConstList().OfType<SweptSolid3DConstant>()) {
                if (item2.GetConnectionPoint() != null) {
                    if (item2.GetConnectionPoint().EqualsLocation(point)) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
