/*
 * Builds the 3D line segments used to place dimension and label graphics for one member and its
 * point support, grouped by label name and then by integer line index. The member's centre line is
 * moved into a local frame by inverting the member attribute matrix, so the plan corners can be
 * read from fixed segment positions, then mapped back to world plan and lifted to top height. With
 * a point support, a short tick and a leader to the support are produced, and with reverse set
 * only those are returned. Otherwise top, side and height lines are filled in that order.
 */
using System;
using System.Windows.Media.Media3D;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using Matrix = System.Windows.Media.Matrix;
using CI.Geometry3D;
using System.Windows.Media;
using System.Linq;
using System.Collections.Generic;
using SyneLin.DRDesign;
using CI.GiCL2D;
using SyneLin.Controls.ModelWork.AttributeObject.Enum;
using SyneLin.Controls.ModelWork.AttributeObject.MemberObject;
using CI.SceneControl.Model;
using AttributeTool = SyneLin.Controls.ModelWork.AttributeObject.AttributeTool;
using CI.Geometry2D;
using CI.GraphicModel;
using SyneLin.DRDesignCalculator.Revit.Data;
using SyneLin.DRDesignCalculator;


namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel3DPresenter
    {
        private static IDictionary<string, IDictionary<int, IList<Point3D>>> BuildMemberGeometry(IDRModel3D model, int memberID, int memberPartID, bool reverse)
        {
            var member = model.Model.GetMember(memberID);

            var t = member != null ? model.GetLineAndSize(member) : null;

            // The corner lookups below index segments 0, 2 and 3 of the centre line, so exactly
            // four segments are required; any other shape yields null.
            if (t == null || t.Item1 == null || member.Element == null || t.Item1.Segments.Count != 4)
                return null;


            var f = model.Model.GetPointSupportParam(memberPartID);
            double offsetTop = 0;
            if (f != null) offsetTop = f.PointSupport;

            var attribute = model.Model.Objects.OfType<PointSupport3D>().FirstOrDefault(g => g.MemberPart.ID == memberPartID);

            var result = new Dictionary<string, IDictionary<int, IList<Point3D>>>();

            var attribute3D = GetMember1DAttribute(model, member.Element.ID);
            var Attribute3DMatrix = attribute3D != null ? attribute3D.Matrix : default(Matrix);

            // A new WPF Matrix is the identity, so after appending the attribute matrix and
            // inverting, data_Trans maps world plan coordinates into the member's local frame.
            var data_Trans = new Matrix();

            data_Trans.Append(Attribute3DMatrix);

            data_Trans.Invert();

            var centerLine = CreateCenterLine(t.Item1, data_Trans);

            var baseLevel = model.GetBaseLevel(member.Element);
            // Top lines sit at the member height raised by the base level of its element.
            var height = member.Height + baseLevel;

            var start = centerLine.Segments[2].EndPoint;
            var end = centerLine.Segments[3].EndPoint;

            var startPoint = Attribute3DMatrix.Transform(start.ToPoint());
            var P1 = ConvertMatrix2Dto3D(startPoint, height);
            var endPoint = Attribute3DMatrix.Transform(end.ToPoint());
            var P2 = ConvertMatrix2Dto3D(endPoint, height);

            var top = new List<Point3D>();
            top.Add(P1);
            top.Add(P2);

            IList<Point3D> left = null;

            var direct = startPoint.GetDirection(endPoint);

            IDictionary<int, IList<Point3D>> leftDra;

            Point sp;

            if (attribute != null)
            {
                // The support leader and tick are built only when offsetTop is not almost equal to
                // 0.000001 under the relative comparison.
                if (!Utility.AlmostEqualRelative(offsetTop, 0.000001d))
                {

                    // The midpoint is taken in local coordinates and transformed back to world
                    // plan coordinates below.
                    sp = new Point((start.X + end.X) / 2d, (start.Y + end.Y) / 2d);

                    var p1 = ConvertMatrix2Dto3D(Attribute3DMatrix.Transform(sp), height);

                    var p2 = attribute.Point as IPoint3D;


                    left = new List<Point3D>() { p1, p2 as Point3D };

                    var u = new Vector(direct.X, direct.Y).Normalized();

                    // a and b lie 0.3 either side of the midpoint along the member direction,
                    // giving a 0.6 long tick across the top at its centre.
                    var a = ConvertMatrix2Dto3D(Attribute3DMatrix.Transform(sp) + u * 0.3, height);

                    var b = ConvertMatrix2Dto3D(Attribute3DMatrix.Transform(sp) - u * 0.3, height);

                    var leftdata = new List<Point3D>() { a, b };

                    IDictionary<int, IList<Point3D>> linedictionary = new Dictionary<int, IList<Point3D>>();
                    linedictionary.Add(0, leftdata);
                    leftDra = linedictionary;

                    result.Add(PresenterExtends.Heitto_Label_NAME, leftDra);

                    if (reverse)
                    {
                        IDictionary<int, IList<Point3D>> linedictionary2 = new Dictionary<int, IList<Point3D>>();
                        linedictionary2.Add(0, left);

                        leftDra = linedictionary2;

                        result.Add(PresenterExtends.Side_Label_NAME, leftDra);

                        // This early return skips the top, side and height entries entirely.
                        return result;
                    }
                }
            }


            IDictionary<int, IList<Point3D>> linedictionary3 = new Dictionary<int, IList<Point3D>>();
            linedictionary3.Add(0, top);
            leftDra = linedictionary3;

            result.Add(PresenterExtends.Hokui_Label_NAME, leftDra);

            // The leader is added to the same dictionary stored under the top label, so it appears
            // there at index 1.
            if (left != null)
                leftDra[1] = left;

            if (Utility.IsGreater(member.SectionX, 0d, 0.001))
            {
                leftDra = new Dictionary<int, IList<Point3D>>();

                // A missing edge for the member's side discards all geometry built so far and
                // returns null.
                MemberPartEdgeData partEdge = model.GetEdgeData(member.Element.ID, false).FirstOrDefault(g => g.EdgeOrientation == member.Side);

                if (partEdge == null)
                    return null;

                // The width direction runs from the right edge point to the left one in plan, with
                // plan Y mapped to 3D Z and height on 3D Y.
                var wvec = new Vector3D(partEdge.EdgeLeft.X - partEdge.EdgeRight.X, 0, partEdge.EdgeLeft.Y - partEdge.EdgeRight.Y);
                wvec = wvec.Normalize;

                Point3D pointA = new Point3D(partEdge.EdgeRight.X, height - member.SectionY / 2, partEdge.EdgeRight.Y);
                Point3D pointB = new Point3D(partEdge.EdgeLeft.X, height - member.SectionY / 2, partEdge.EdgeLeft.Y);

                // The line is measured SectionX along the edge from the right point for the top
                // side and back from the left point otherwise; with EdgeRight (0,0), EdgeLeft
                // (2,0) and SectionX 0.5 on the top side, pointB becomes (0.5, h, 0).
                if (member.Side == EdgeOrientationType.Top)
                {
                    pointB.X = pointA.X + wvec.DirectionX * member.SectionX;
                    pointB.Z = pointA.Z + wvec.DirectionZ * member.SectionX;
                }
                else
                {
                    pointA.X = pointB.X - wvec.DirectionX * member.SectionX;
                    pointA.Z = pointB.Z - wvec.DirectionZ * member.SectionX;
                }

                var leftdata2 = new List<Point3D>() { pointA, pointB };

                // The dictionary is empty here, so this line is stored at index 1.
                int count = leftDra.Count() + 1;

                leftDra.Add(count, leftdata2);
            }

            // When SectionX is not above 0.001, leftDra is still the top-label dictionary, so the
            // side label shares that same instance.
            result.Add(PresenterExtends.Side_Label_NAME, leftDra);

            IDictionary<int, IList<Point3D>> linedictionary5 = new Dictionary<int, IList<Point3D>>();
            linedictionary5.Add(0, top);
            leftDra = linedictionary5;

            if (Utility.IsGreater(member.SectionX, 0d, 0.001))
            {
                // Clearing drops the top line, leaving only the vertical height line at index 1.
                leftDra.Clear();

                var upper = new Point3D();
                upper.X = centerLine.Segments[0].EndPoint.X;
                // Both ends are raised by half the thickness, so the line spans exactly the member
                // height.
                upper.Y = member.Height + baseLevel + member.Thickness / 2d;
                upper.Z = centerLine.Segments[2].EndPoint.Y;

                var lower = new Point3D();
                lower.X = centerLine.Segments[0].EndPoint.X;
                lower.Y = baseLevel + member.Thickness / 2d;
                lower.Z = centerLine.Segments[2].EndPoint.Y;

                var heightdata = new List<Point3D>() { upper, lower };

                int heightCount = leftDra.Count() + 1;

                leftDra.Add(heightCount, heightdata);
            }

            result.Add(PresenterExtends.Height_Label_NAME, leftDra);

            return result;
        }
    }
}
