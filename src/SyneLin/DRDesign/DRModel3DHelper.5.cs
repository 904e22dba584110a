/*
 * Checks a design model for nonconformities, attaching issue types to member parts, swept solids
 * or the model and returning whether the check passed. The connection check compares the model's
 * common reference lines with frame-joint members, or requires members to lie only on the first
 * reference line. The opening check tests each opening against its area outline with a
 * winding-number helper. The short-segment check takes trim lengths from both ends of each
 * reference line through GetTrimLength, which reads component points from the script execution
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign.Calculation;
using SyneLin.DRDesign.AnalysisModel;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesign.Model;
using SyneLin.DRDesign.Properties;
using System.Windows;
using SyneLin.DRDesign.Nonconformity;

namespace  SyneLin.DRDesign
{
    public static partial class DRModel3DHelper
    {
        /// <summary>
        /// Returns true when there is nothing to check: no swept solid parts, no member parameters
        /// for the first one, or no common reference lines. Only the non-frame-joint branch can
        /// return false.
        /// </summary>
        private static bool ValidateMemberConnections(IDRModel2D model2d)
        {
            var uAxis = model2d.Model3D.GetModelMemberParts().OfType<SweptSolid3DConstant>();
            if (uAxis == null || !uAxis.Any())
                return true;

            var uAxisFirst = uAxis.FirstOrDefault();
            if (model2d.Model3D.GetMember1DParam(uAxisFirst.PolyLine2DConstantId) == null)
                return true;

            IList<Int32> targetRLIDs = null;
            var refLine = model2d.Model3D.GetMember1DCommonRefLines(targetRLIDs);

            if (refLine == null)
                return true;

            // For frame joints, issues are added to members but the method still returns true.
            if (model2d.Model3D.GetModelType() == DRDType.eFrameJoint)
            {
                var group = model2d.Model3D.GetModelGroups().FirstOrDefault(t => t.Name == "Member 2Ds");
                if (group != null)
                {
                    var jointAttribute = group.GetAttribute<FrameJointAttribute>();
                    if (jointAttribute != null)
                    {
                        foreach (var line in refLine.RefLines)
                        {
                            var mIds = line.MemberIDs;
                            if (mIds != null && mIds.Count > 0)
                            {
                                // A line passes if any one of its members is a joint member; only
                                // lines with no joint member flag all of their members.
                                if (!mIds.Intersect(jointAttribute.Members.Select(t => t.MemberID)).Any())
                                {
                                    foreach (var mId in mIds)
                                    {
                                        var memberpart = model2d.Model3D.GetModelMemberParts().FirstOrDefault(t => t.MemberID == mId);
                                        if (memberpart == null)
                                            continue;

                                        memberpart.AddIssue(model2d.Document, typeof(IssueMemberNotConnectedToFrameJointMember));
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }

            // The first reference line is taken as the common one; any later line that carries
            // members fails and flags each of its members.
            if (refLine.RefLines.Count > 1)
            {
                bool isGood = true;
                foreach (var line in refLine.RefLines.Skip(1))
                {
                    var mIds = line.MemberIDs;
                    if (mIds != null && mIds.Count > 0)
                    {
                        isGood = false;
                        foreach (var mId in mIds)
                        {
                            var memberpart = model2d.Model3D.GetModelMemberParts().FirstOrDefault(t => t.MemberID == mId);
                            if (memberpart == null)
                                continue;

                            memberpart.AddIssue(model2d.Document, typeof(IssueMemberNotInCommonReferenceLine));
                        }
                    }
                }

                return isGood;
            }

            return true;
        }

        /// <summary>
        /// Only swept solids whose point plane type is Geometry are checked; each opening outside
        /// the outline adds its own issue, so one solid can receive several.
        /// </summary>
        private static bool ValidateOpeningTouchOutlines(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext sec, IDRModel3D model3d)
        {
            var uAxis = model3d.Model3D.GetSolid3DConstants().OfType<SweptSolid3DConstant>().Where(t => t.GetSweptPointPlane3DType() == SweptPointPlane3DType.Geometry);
            if (uAxis == null || !uAxis.Any())
                return true;

            bool isGood = true;
            foreach (var uAsix in uAxis)
            {
                foreach (var outline in uAsix.UserDefinedArea.Openings)
                {
                    if (!IsPolyLineWithinRegion(uAsix.UserDefinedArea, outline))
                    {
                        isGood = false;
                        uAsix.AddIssue(model3d.Document, typeof(IssueOpeningTouchOutline));
                    }
                }
            }

            return isGood;
        }

        /// <summary>
        /// Only segment end points are tested, with a 1e-4 tolerance; the counter a is passed by
        /// reference and carried from one call to the next.
        /// </summary>
        private static bool IsPolyLineWithinRegion(CI.Geometry2D.IRegion2D uAsix, CI.Geometry2D.IPolyLine2D outline)
        {
            var segs = outline.Segments;
            int a = 0;
            foreach (var s in segs)
            {
                if (!Utils.IsPointInRegionWindingNumber(uAsix.Outline, s.EndPoint, ref a, 1e-4))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Stops at the first failing reference line, so later lines are not examined. A missing
        /// member ID list, missing member parameters or a NaN trim length fails without adding an
        /// issue.
        /// </summary>
        private static bool ValidateShortSegmentMembers(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext sec,IDRModel2D model2d, Member1DCommonRefLines member1DCommonRef)
        {
            var fillet = 1.5f;
            foreach (var refline in member1DCommonRef.RefLines)
            {
                var loopMemIds = refline.MemberIDs;
                if (loopMemIds == null)
                    return false;
                
                // The first member on the line supplies the start trim and the last member the end
                // trim; with a single member both come from it.
                var memId = loopMemIds.FirstOrDefault();
                var member = model2d.Model3D.GetMember1DParam(memId);
                if (member == null)
                    return false;

                var startLength = 0.0;

                if (member.TrimMemberType == TrimMemberType.Begin || member.TrimMemberType == TrimMemberType.Both)
                {
                    startLength = GetTrimLength(sec,model2d, member, true);

                    if (Double.IsNaN(startLength))
                        return false;
                }

                var lastMemId = loopMemIds.LastOrDefault();
                member = model2d.Model3D.GetMember1DParam(lastMemId);
                if (member == null)
                    return false;

                var lastLength = 0.0;

                if (member.TrimMemberType == TrimMemberType.End || member.TrimMemberType == TrimMemberType.Both)
                {
                    lastLength = GetTrimLength(sec,model2d, member, false);

                    if (Double.IsNaN(lastLength))
                        return false;

                }
                var standard = fillet * (startLength + lastLength);

                if(Utils.IsLessThanDouble(refline.RefLine.GetTotalLength(), standard, 1e-10))
                {
                    model2d.Model3D.AddIssue(model2d.Document, typeof(IssueShortSegmentMember));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns NaN when the context has no component points for the member, which the caller
        /// treats as failure, and 0 when the requested end is not trimmed.
        /// </summary>
        static double GetTrimLength(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext sec, IDRModel2D model2d, IMember1DParam member, bool isStart)
        {
            List<Member2DHelper.ComponentPoints> componentPoints;

            if (!sec.GetComponentPoint(member.MemberID, out componentPoints))
                return double.NaN;

            List<Member2DHelper.ComponentPoints> orgComponentPoints;
            // End trims use the original member's component points when its original ID is nonzero
            // and resolvable; otherwise the member's own points are used.
            if (!member.IsOrgMemberID() || member.OrgMemberID == 0 || !sec.GetComponentPoint(member.OrgMemberID, out orgComponentPoints))
                orgComponentPoints = componentPoints;


            if (isStart)
            {
                if (member.TrimMemberType == TrimMemberType.Begin || member.TrimMemberType == TrimMemberType.Both)
                    return Member2DHelper.GetComponentSpan(componentPoints);
            }
            else
            {
                if (member.TrimMemberType == TrimMemberType.End || member.TrimMemberType == TrimMemberType.Both)
                    return Member2DHelper.GetComponentSpan(orgComponentPoints);
            }
            return 0.0;
        }


        /// <summary>
        /// Swaps the components and negates the new Y, so (1, 0) becomes (0, -1) with the same
        /// length.
        /// </summary>
        static Vector GetPerpendicularVector(Vector vector)
        {
            return new Vector(vector.Y, -vector.X);
        }
    }       
}
