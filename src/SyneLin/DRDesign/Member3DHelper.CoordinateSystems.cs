/*
 * Builds WPF 2D matrices and polylines that place openings, dapped ends, walls and member parts
 * relative to a member in the 3D model. The shared pattern takes a member's rotation from its
 * Member1DAttribute matrix and its 2D center line from the model. It then moves a chosen outline
 * vertex onto a chosen center-line point. When a lookup fails, the methods return an identity
 * matrix or null.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.GeometricItems;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        /// <summary>
        /// 部材の座標系から見た位置と回転角から座標系を求める
        /// </summary>
        private static System.Windows.Media.Matrix BuildPartMatrix(IDRModel3D model3D, MemberPart memberPart, double x, double y, double rotation, int pointIndex, int outlinePointIndex, CI.Geometry2D.IPolyLine2D outline)
        {
            // x and y are offsets in the part's own frame, and rotation is in radians; both are
            // adjusted below before the matrix is built.
            var position = new System.Windows.Vector(x, y);
            var angle = rotation;

            if (memberPart != null)
            {
                // A WPF Matrix created this way is the identity, so a member without an attribute
                // leaves the center-line point untransformed.
                var memberMatrix = new System.Windows.Media.Matrix();
                var member1DAttribute = model3D.Model3D.GetMember1DAttribute(memberPart.ID);
                if (member1DAttribute != null)
                {
                    //  部材の回転角
                    var matrix = member1DAttribute.GetMatrix();
                    // Atan2(M12, M11) recovers the member matrix's rotation in radians, and
                    // subtracting it makes the angle relative to the member. For example, a
                    // rotation of π/2 on a member at π/6 leaves π/3.
                    var memberAngle = Math.Atan2(matrix.M12, matrix.M11);
                    angle -= memberAngle;

                    memberMatrix = member1DAttribute.GetMatrix();
                    var memberRotation = new System.Windows.Media.Matrix();
                    // Matrix.Rotate takes degrees, hence the 180/π factor. A member angle of 90°
                    // turns the offset (1, 0) into (0, -1).
                    memberRotation.Rotate(-memberAngle * 180d / Math.PI);
                    position = memberRotation.Transform(position);
                }

                //  部材中心線を取得する
                var centerLine = model3D.GetMember2D(memberPart.ID);
                if (centerLine != null)
                {
                    // The center-line point picked by pointIndex is mapped through the member
                    // matrix, or the identity if no attribute was found.
                    var centerPoint = centerLine.GetPoints().GetPoint(pointIndex, memberMatrix);

                    var rotationMatrix = new System.Windows.Media.Matrix();
                    rotationMatrix.Rotate(angle * 180d / Math.PI);

                    var outlinePoint = new System.Windows.Point();
                    // A negative index keeps outlinePoint at the origin, so the outline is read
                    // only when the index is zero or more.
                    if (outlinePointIndex >= 0)
                    {
                        outlinePoint = outline.GetPoints().GetPoint(outlinePointIndex, rotationMatrix);
                    }

                    // Adds the gap between the center-line point and the rotated outline vertex,
                    // so that vertex lands on the center line plus the offset.
                    position = position + (centerPoint - outlinePoint);
                }
            }

            //  回転角を考慮した座標を求める
            var localMatrix = new System.Windows.Media.Matrix();
            // Rotate comes before Translate, so points turn about the origin first and are then
            // moved to position.
            localMatrix.Rotate(angle * 180d / Math.PI);
            localMatrix.Translate(position.X, position.Y);
            return localMatrix;
        }

        public static System.Windows.Media.Matrix GetOpeningCoordinateSystem(IDRModel3D model3D, IOpeningParam param)
        {
            var polyline = CreateOpeningOutline(model3D, param);
            // Without an outline there is nothing to place, so the identity matrix is returned.
            if (polyline == null) return new System.Windows.Media.Matrix();

            //  相対座標系
            return CreateOpeningMatrix(model3D, param, polyline);
        }

        public static System.Windows.Media.Matrix GetDappedEndCoordinateSystem(IDRModel3D model3D, IDappedEndParam param)
        {
            var polyline = param.GetPolyline(model3D);
            if (polyline == null) return new System.Windows.Media.Matrix();

            //  相対座標系
            return CreateDappedEndMatrix(model3D, param, polyline);
        }

        public static System.Windows.Media.Matrix GetMember1DCoordinateSystem(IDRModel3D model3D, int operationId)
        {
            //  部材が存在しない場合は、何もしない
            var part = model3D.Model3D.MemberParts.FirstOrDefault(x => x.OperationID == operationId);
            // A two-step lookup: the first part with the operation ID, then its parent group by
            // ItemID. A miss at any step yields the identity.
            var member = part != null ? model3D.Model3D.Model3DGroups.FirstOrDefault(x => x.ItemID == part.ParentKey.ItemID) : null;
            var member1DAttribute = member != null ? member.GetAttribute<Member1DAttribute>() : null;
            if (member1DAttribute == null) return new System.Windows.Media.Matrix();

            //  部材中心線を取得する
            return member1DAttribute.GetMatrix();
        }

        /// <summary>
        /// ポリラインを行列で変換する
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static CI.Geometry2D.IPolyLine2D TransformPolyLine2D(System.Windows.Media.Matrix matrix, CI.Geometry2D.IPolyLine2D polyline)
        {
            //  始点を変換する
            var mapPolyline = new CI.Geometry2D.PolyLine2D();
            mapPolyline.StartPoint = matrix.Transform(polyline.StartPoint);
            // polyline must not be null. Each segment is rebuilt as a LineSegment2D from its
            // transformed end point only, so nothing else a segment carries is copied.
            foreach (var span in polyline.Segments)
            {
                //  線分の終点を変換する
                mapPolyline.Segments.Add(new CI.Geometry2D.LineSegment2D(matrix.Transform(span.EndPoint)));
            }

            return mapPolyline;
        }

        public static CI.Geometry2D.IPolyLine2D GetWallPolyline(IDRModel3D model3D, IWallParam param)
        {
            if (param == null) return null;

            CI.Geometry2D.IPolyLine2D polyline = null;

            // Two-channel walls use a rectangle built from the parameters. Other walls need a
            // non-empty Polyline, or else a Polygon with at least three points.
            if (param.GetChannelCount() == 2)
            {
                //  壁パラメータから1回板を作成する
                polyline = CreateOffsetRectanglePolyLine2D(param.Width1, param.Length, param.Height, param.Position, true);
            }
            else
            {
                if (param.Polyline != null && param.Polyline.Count() > 0)
                {
                    polyline = param.Polyline.GetPolyline(true);
                }
                else if (param.Polygon != null && param.Polygon.Count >= 3)
                {
                    polyline = param.Polygon.GetPolyline(true);
                }

                if (polyline == null) return null;
            }

            var position = new System.Windows.Vector(param.Y, param.Z);
            var member = param.Part;
            if (member != null)
            {
                var member2DLine = model3D.GetMember2D(member.ID);
                if (member2DLine != null)
                {
                    // The center-line point selected by X, minus the polyline point selected by
                    // Entang, is added to (Y, Z). This puts that wall vertex on the member's
                    // center line.
                    var mapTop = member2DLine.GetPoints().GetPoint(param.X, new System.Windows.Media.Matrix());
                    var mapNew = polyline.GetPoints().GetPoint(param.Entang, new System.Windows.Media.Matrix());
                    position += mapTop - mapNew;
                }
            }
            return polyline.Move(position, false);
        }
    }
}
