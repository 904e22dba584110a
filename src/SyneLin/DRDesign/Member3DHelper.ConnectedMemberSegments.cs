/*
 * Answers geometric questions about a design model: whether a bearing plate's connection lines
 * cover its 1D members end to end, which overlapping pieces two polylines share, where a relative
 * input point lands in absolute 2D coordinates, and which 3D member groups belong to each common
 * reference line. A small selector also maps a concrete material to its diagram type. The methods
 * share no state and need no call order; each works only on its arguments and the model passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign.Analysis;
using SyneLin.OpenModel;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        /// <summary>
        /// Returns true only when each 1D member reached by the plate's connection lines,
        /// optionally limited to the indices in memberNoes, has its whole length, taken as the
        /// range 0..1, covered by the union of its segments. It returns false when the plate has no
        /// member parts or no matching 1D segment is found.
        /// </summary>
        internal static bool HasConnectedMemberSegments(IDRModel3D model, BearingPlate3D bearingPlate, IList<int> memberNoes = null)
        {
            var memberParts = bearingPlate.GetMemberParts(model);
            if (memberParts == null || memberParts.Count == 0) return false;

            // Keyed by member index, each value collects the (min, max) ranges of that member's
            // segments, with ends sorted so a reversed segment gives the same range.
            var has1DInternalLines = new Dictionary<int, IList<Tuple<double, double>>>();
            foreach (var memberPart in memberParts)
            {
                // A temporary line holding a single member part, so its Geometry yields only that
                // part's pieces.
                var line = new ConnectionLine3D();
                line.MemberParts.Add(memberPart);
                line.OwnerMember = bearingPlate;

                var geometry = line.Geometry;
                if (geometry != null)
                {
                    if (geometry.Any(c => c.Value is Member1DConnectionLine2D))
                    {
                        var lines = geometry.Where(c => c.Value is Member1DConnectionLine2D);

                        foreach (var member2DLine in lines)
                        {
                            var member1DLine = member2DLine.Value
                                .Where(c => c.Position2DType == DR3DPositionType.Position_1D_Line);

                            foreach (var lineSegment in member1DLine)
                            {
                                // The member's index in the model's member list serves both as the
                                // dictionary key and as the value checked against memberNoes.
                                var no = bearingPlate.OwnerModel.Model.Members.IndexOf(lineSegment.Member);
                                if (memberNoes != null && !memberNoes.Contains(no)) continue;

                                var pos1 = lineSegment.Member.MidPoint.X;
                                var pos = lineSegment.PointA;
                                // The direction runs from the segment's PointA toward the member
                                // midpoint, and both segment ends are measured along it to get
                                // their positions on the member.
                                var direction = new Vector(pos1 - pos.X, lineSegment.Member.MidPoint.Y - pos.Y);
                                double pointA_Z = GetRelativePosition(lineSegment.PointA, direction, lineSegment.StartPoint);
                                double pointB_Z = GetRelativePosition(lineSegment.PointA, direction, lineSegment.EndPoint);

                                if (!has1DInternalLines.TryGetValue(no, out var position1D))
                                {
                                    position1D = new List<Tuple<double, double>>();
                                    position1D.Add(Tuple.Create(Math.Min(pointA_Z, pointB_Z), Math.Max(pointA_Z, pointB_Z)));
                                    has1DInternalLines[no] = position1D;
                                }
                                else
                                {
                                    position1D.Add(Tuple.Create(Math.Min(pointA_Z, pointB_Z), Math.Max(pointA_Z, pointB_Z)));
                                }
                            }
                        }
                    }
                }
            }

            if (has1DInternalLines.Count == 0) return false;

            foreach (var element1DInternalLines in has1DInternalLines)
            {
                // listCount holds the still-uncovered pieces of the member, starting with the
                // whole range 0..1.
                var listCount = new List<Tuple<double, double>>();
                listCount.Add(Tuple.Create(0.0, 1.0));

                foreach (var valuePosition in element1DInternalLines.Value)
                {
                    int i = 0;
                    // An overlapping piece is replaced by its parts left and right of the segment;
                    // new parts are appended and i is not advanced after a removal, so the loop
                    // checks whatever now sits at i. Example: [(0,1)] minus (0,0.4) leaves
                    // (0.4,1); then (0.3,1) overlaps it, adds nothing and removes it, leaving no
                    // piece.
                    while (i < listCount.Count)
                    {
                        var value = listCount[i];

                        // The overlap test uses a 1e-6 tolerance, so a segment that only touches a
                        // piece's end leaves that piece unchanged.
                        if (IsLess(valuePosition.Item1, value.Item2, 0.000001) && IsGreater(valuePosition.Item2, value.Item1, 0.000001))
                        {
                            if (IsGreater(valuePosition.Item1, value.Item1, 0.000001))
                            {
                                listCount.Add(Tuple.Create(value.Item1, valuePosition.Item1));
                            }
                            if (IsLess(valuePosition.Item2, value.Item2, 0.000001))
                            {
                                listCount.Add(Tuple.Create(valuePosition.Item2, value.Item2));
                            }

                            bool uu = listCount.Remove(value);
                            continue;
                        }

                        i++;
                    }
                }

                // Any remaining piece other than (1,0) counts as an uncovered gap, and a single
                // such member makes the whole result false.
                if (listCount.Any(c => !AreEqual(c.Item1, 1.0) || !AreEqual(c.Item2, 0.0)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A null context gives null; any other context is wrapped in a new member data object.
        /// </summary>
        internal static IDRDesignMemberData GetMemberData(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext member) =>
            (member == null) ? null : new JS_DRDesignMemberData(member);

        /// <summary>
        /// Returns null when line1 reports no common parts with line2; otherwise it returns line1's
        /// common parts with any extra pieces found from line2's side appended.
        /// </summary>
        public static IList<IPolyLine2D> GetCommonEdges(IPolyLine2D line1, IPolyLine2D line2, double tolerance)
        {
            var ortaKisim = line1.GetCommonParts(line2, 0.000001, 0.000001);
            if (ortaKisim != null)
            {
                var ortaKisim1 = line2.GetCommonParts(line1, 0.000001, 0.000001);
                if (ortaKisim1 != null)
                {
                    if (ortaKisim1.Count > 0)
                    {
                        foreach (var cur in ortaKisim1)
                        {
                            // A piece from line2's side is kept only when it contains no kept
                            // piece's start and no kept piece contains its start, so an overlap
                            // found from both sides appears once; pieces added here also take part
                            // in later checks.
                            if (!ortaKisim.Any(c => cur.IsCurveOverlap(c.StartPoint, out _, 1e-6)))
                            {
                                if (!ortaKisim.Any(c => c.IsCurveOverlap(cur.StartPoint, out _, 1e-6)))
                                {
                                    ortaKisim.Add(cur);
                                }
                            }

                        }
                    }
                }
                return ortaKisim;
            }
            return null;
        }

        public static Point GetPoint(IDRModel3D model, IRelativeInputPointParam pointData)
        {
            // Null point data gives the origin.
            if (pointData == null) return new Point();


            Matrix transform = new Matrix();

            // The helper resolves the reference line and fills transform, which is used both to
            // place the relative position on the line and to turn the user offsets.
            IPolyLine2D line = ConvertRelativePositionTo2DGeometryHelper.GetPosition(model, pointData.ReferenceLine, pointData.CommonReferenceLineData, null, out transform);

            Point lineStart = line != null ? line.GetAbsolutePostion(pointData.RelativePosition, transform) : new Point();
            
            // Clearing the translation means the offsets are only rotated and scaled; otherwise
            // the line's origin would be added a second time. Example: a 90° rotation turns offset
            // (1,0) into (0,1), which is then added to the point on the line.
            transform.OffsetX = 0.0;
            transform.OffsetY = 0.0;
            var userStart = transform.Transform(new Point(pointData.OffsetX, pointData.OffsetY));

            return new Point(lineStart.X + userStart.X, lineStart.Y + userStart.Y);
        }

        /// <summary>
        /// Maps each common reference line to the 3D member groups on it, or returns null when the
        /// model yields no common reference lines.
        /// </summary>
        public static System.Collections.Generic.Dictionary<CommonRefLineData, List<Model3DGroup>> GetSortedMembers(IDRModel3D model)
        {
            var model1DCommonRefLines = Member1DCommonRefLines.GetMember1DCommonRefLines(model.Model3D, null);

            if (model1DCommonRefLines == null)
                return null;

            var sortedMembers = new System.Collections.Generic.Dictionary<CommonRefLineData, List<Model3DGroup>>();
            foreach (var commonRefLine in model1DCommonRefLines.GetRefLinesNames())
            {
                var memberNos = commonRefLine.GetMemberNos();
                var memberList = new List<Model3DGroup>();

                for (int iMemberNo = 0; iMemberNo < memberNos.Count; iMemberNo++)
                {
                    var memberNo = memberNos[iMemberNo];
                    // Member numbers are matched by No, and numbers with no 3D group are skipped,
                    // so each list keeps the reference line's order but may be shorter. Example:
                    // [3,7,5] with 7 missing gives groups 3 and 5.
                    var childMember = model.Model3D.Members3DGroup.FirstOrDefault(c => c.No == memberNo);

                    if (childMember != null)
                        memberList.Add(childMember);
                }
                // Dictionary.Add throws if the same reference line key appears twice.
                sortedMembers.Add(commonRefLine, memberList);
            }

            return sortedMembers;
        }


        /// <summary>
        /// Eurocode 2 concrete returns the diagram stored on the material, and ACI concrete always
        /// gets the parabolic nonlinear type; any other material, including null, throws
        /// NotSupportedException.
        /// </summary>
        private static ConcDiagramType GetConcreteDiagramType(DRMaterial material)
        {
            if (material is DRMaterialConcreteEc2)
                return (material as DRMaterialConcreteEc2).ConcreteDiagram;
            if (material is DRMaterialConcreteACI)
                return ConcDiagramType.cdtParabolaNonLinear;
            throw new NotSupportedException("MATERIAL SHOULD BE eurocode 2 design code");
        }

    }
}
