/*
 * Validation checks for a 2D model. They test whether members share one common reference line or
 * reach the frame joint, whether wall openings touch the wall outline, and whether trim lengths at
 * the ends of a reference-line group leave it too short. Each check returns a bool. Each check
 * records nonconformity issues on the offending member, wall or the model itself. Short-segment
 * checking relies on ComputeTrimLength for the trim measured at each end of a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Helpers;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using CI.GraphicModel;
using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign
{
    public static partial class DRModel2DHelper
    {
        /// <summary>
        /// Gets member stiffness reference-line groups only when the model has walls and the first
        /// wall has member parameters; otherwise it passes without checking.
        /// </summary>
        private static bool ValidateMemberConnections(IDRModel2D drModel2D)
        {
            var walls = drModel2D.MemberElement.Objects.OfType<Wall2D>();
            if (walls == null || !walls.Any())
                return true;

            var firstWalls = walls.FirstOrDefault();
            if (drModel2D.GetMember1DParam(firstWalls.Number) == null)
                return true;

            IList<int> aaa = null;
            var memberStiffness = drModel2D.GetMemberStiffnessReferenceLines(aaa);
            if (memberStiffness == null)
                return true;

            if(drModel2D.GetElementType() == DRDType.eFrameJoint)
            {
                // Picks the first support group marked as a joint; when no entry matches,
                // FirstOrDefault yields a default pair and the check is skipped.
                var group = drModel2D.Info.Supports.FirstOrDefault(p => p.Value == DRSupports.Joint).Key;
                if(group != null)
                {
                    var att = group.GetAttribute<FrameJointAttribute>();
                    if (att != null)
                    {
                        foreach (var member in memberStiffness)
                        {
                            var data = member.Data;
                            if (data != null && data.Count > 0)
                            {
                                // A group that shares no member number with the joint attribute
                                // entries has every one of its members flagged as unconnected.
                                if (!data.Intersect(att.Select(p => p.Member)).Any())
                                {
                                    foreach (var item in data)
                                    {
                                        var member1d = drModel2D.MemberElement.Objects.FirstOrDefault(p => p.Number == item);
                                        if (member1d != null)
                                        {
                                            member1d.AddNCIssueObject(drModel2D, typeof(IssueMemberNotConnectedToFrameJointMember));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The frame-joint branch returns true even when issues were added above, so
                // callers learn of them only through the recorded issues.
                return true;
            }

            // Outside frame joints, the first group counts as the common reference line, and each
            // later non-empty group makes the check fail and flags its members.
            if(memberStiffness.Count > 1)
            {
                bool result = true;
                foreach (var member in memberStiffness.Skip(1))
                {
                    var lines = member.Data;
                    if (lines != null && lines.Count > 0)
                    {
                        result = false;
                        foreach (var item in lines)
                        {
                            var member1d = drModel2D.MemberElement.Objects.FirstOrDefault(p => p.Number == item);
                            if (member1d != null)
                            {
                                member1d.AddNCIssueObject(drModel2D, typeof( IssueMemberNotInCommonReferenceLine));
                            }   
                        }
                    }
                }
                return result;
            }

            return true;
        }

        /// <summary>
        /// Only walls that have openings are examined; every opening that touches its wall's
        /// outline adds an issue to that wall, and scanning continues so all are reported.
        /// </summary>
        private static bool ValidateOpeningOutlines(IScriptExecutionContext context, IDRModel2D drModel2D)
        {
            var walls = drModel2D.MemberElement.Objects.OfType<Wall2D>();
            var walls2 = walls.Where(p => p.Openings.Any() == true);

            if (walls2 == null || !walls2.Any())
                return true;

            bool result = true;
            foreach (var wall in walls2)
            {
                var region = wall.Origin;

                foreach (var openingGeome in wall.Origin.Openings)
                {
                    if(!IsPolyLineInsideRegion(region, openingGeome))
                    {
                        result = false;
                        wall.AddNCIssueObject(drModel2D, typeof(IssueOpeningTouchOutline));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only segment start points are tested, so a polyline counts as inside unless one of its
        /// vertices lies on the region boundary within 0.0001.
        /// </summary>
        private static bool IsPolyLineInsideRegion(IRegion2D region, IPolyLine2D line)
        {
            double tolerance = 0.0001;
            foreach (var segment in line.Segments)
            {
                if (region.IsLocatedOnRegionLine(segment.StartPoint, tolerance))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Fails as soon as one group is too short, or when a group has no data or its first or
        /// last member has no parameters; only the short case records an issue, and it goes on the
        /// model.
        /// </summary>
        private static bool ValidateShortSegments(IScriptExecutionContext context, IDRModel2D drModel2D, Member1DCommonRefLines memberStiffness)
        {
            double factor = 1.5;
            foreach (var component in memberStiffness)
            {
                var membersMinimum = component.Data;
                if(membersMinimum == null)
                    return false;

                var member = membersMinimum.FirstOrDefault();

                double h = 0;
                var memberCS = drModel2D.GetMember1DParam(member);

                if (memberCS == null)
                    return false;

                // The begin trim comes from the first member of the group and the end trim from
                // the last.
                if (memberCS.GetTrimType() == TrimMemberType.Begin || memberCS.GetTrimType() == TrimMemberType.Both)
                {
                    h = ComputeTrimLength(context, drModel2D, memberCS, true);
                    if (double.IsNaN(h))
                        return false;
                }

                var member2 = membersMinimum.LastOrDefault();

                memberCS = drModel2D.GetMember1DParam(member2);

                if (memberCS == null)
                    return false;

                double k = 0;
                if (memberCS.GetTrimType() == TrimMemberType.End || memberCS.GetTrimType() == TrimMemberType.Both)
                {
                    k = ComputeTrimLength(context, drModel2D, memberCS, false);
                    if (double.IsNaN(k))
                        return false;
                }

                // For example, a begin trim of 0.2 and an end trim of 0.1 give 1.5 × 0.3 = 0.45,
                // so a group of size 0.4 is reported as short.
                double res = factor * (h + k);

                if (component.GetSize().IsLess(res, 1E-10))
                {
                    drModel2D.AddNCIssueObject(drModel2D, typeof(IssueShortSegmentMember));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns NaN when connection points for the member's global reference points cannot be
        /// obtained, and 0 when the member is not trimmed on the requested side.
        /// </summary>
        private static double ComputeTrimLength(IScriptExecutionContext context, IDRModel2D drModel2D, IMember1DParam member, bool begin)
        {
            List<Member2DHelper.ComponentPoints> pointsMember;
            if (!context.TryGetConnectionPoints(member.GetGlobalRefPoints(), out pointsMember))
                return Double.NaN;

            List<Member2DHelper.ComponentPoints> pointsModelNrefline;
            // End trims use the selected common reference line's points only when the member is a
            // reference line and those points are found; otherwise they use the member's own
            // points.
            if (!member.IsReferenceLine() || string.IsNullOrEmpty(member.GetSelectedCommonRefLine()) || !context.TryGetConnectionPoints(member.GetSelectedCommonRefLine(), out pointsModelNrefline))
            {
                pointsModelNrefline = pointsMember;
            }

            if (begin)
            {
                if (member.GetTrimType() == TrimMemberType.Begin || member.GetTrimType() == TrimMemberType.Both)
                {
                    return Member2DHelper.GetComponentSpan(pointsMember);
                }
            }
            else
            {
                if (member.GetTrimType() == TrimMemberType.End || member.GetTrimType() == TrimMemberType.Both)
                {
                    return Member2DHelper.GetComponentSpan(pointsModelNrefline);
                }
            }
            return 0.0;
        }
    }
}
