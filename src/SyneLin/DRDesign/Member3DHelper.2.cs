/*
 * Splits or deletes the swept solids of a 3D member using a 2D polyline, axis, and records a
 * nonconformity issue when axis is not inside the member or cuts nothing. Both entry methods first
 * check that the member exists, contains the given part and that axis is non-null, returning false
 * if not; a failed containment check also inserts an issue before returning false. They then walk
 * a snapshot of the member's swept solids. Solids enclosed by axis are detached from their 3D
 * group and from the member. Overlapped solids are split by SplitRegionByPolyLine: each keeps the
 * first piece as its own region and takes on meshes built from the other pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.OpenModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.StandardType.Prestress;
using System.Windows;
using System.Windows.Media;
using CI.StandardType.StructuralElements;
using CI.UIServicesCommon.Analysis;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        /// <summary>
        /// Returns false without touching any solid when a precondition fails, and true once the
        /// loop has run, even if no solid was cut; in that case the TypeOfICAX issue is inserted
        /// instead.
        /// </summary>
        internal static bool ProcessMemberPart(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext scriptExecutionContext, IDRModel3D model, IPolyLine2D axis, MemberPart memberPart, object errorGroup, string textErrorType, Type TypeOfICAX)
        {
            // The matcher carries memberPart so that its HasMemberPartChild predicate can be
            // handed to FirstOrDefault further down, when the group whose rotation is copied is
            // looked up.
            MemberPartAnyChildMatcher childMatcher = new MemberPartAnyChildMatcher();
            childMatcher.memberPart = memberPart;
            DRMember3D member = model.Get3DMember();
            if (member == null)
                return false;
            // Membership is tested by reference, so a part of some other member ends the method
            // here with no issue recorded.
            if (!member.MemberParts.Any(y => y == memberPart))
                return false;
            if (axis == null)
                return false;
            // The issue inserted here always has the IssueModelInsideNewOpening type, whatever
            // TypeOfICAX the caller passes.
            if (!IsInsideSweptSolid(model, axis))
            {
                SweptSolid3DConstant solid3DConstant = new SweptSolid3DConstant();
                solid3DConstant.Name = textErrorType;
                InsertIssue(scriptExecutionContext, model, solid3DConstant, errorGroup, typeof(IssueModelInsideNewOpening), 0);
                return false;
            }
            bool foundIntersections = false;

            // ToList takes a snapshot, so the removals at the bottom of the loop change
            // MemberParts without changing the sequence being walked.
            foreach (SweptSolid3DConstant solid in model.Get3DMember().MemberParts.OfType<SweptSolid3DConstant>().ToList())
            {
                // A fresh state object per solid binds the group predicates IsSameSweptSolid and
                // HasSweptSolidChild to the current solid.
                PartLoopState loopState = new PartLoopState();
                loopState.sweptSolid = solid;
                if (!IsEnclosedBy(solid.Region.OuterBoundary, axis))
                {
                    // The split runs only when the outlines overlap; otherwise the list is null
                    // and the solid keeps its region but is still re-meshed below.
                    IList<IRegion2D> intersectionRegion = PolylinesOverlap(solid.Region.OuterBoundary, axis) ? SplitRegionByPolyLine(solid.Region, axis) : null;
                    if (intersectionRegion != null)
                    {
                        if (intersectionRegion.Count > 0)
                        {
                            // One solid yielding at least one piece is enough to suppress the
                            // TypeOfICAX issue after the loop.
                            foundIntersections = true;
                            IRegion2D intersection = intersectionRegion.FirstOrDefault();
                            if (intersection != null)
                            {
                                // The first piece replaces the region of the existing solid in
                                // place; with three pieces, the solid takes piece 0 and pieces 1
                                // and 2 become extra meshes.
                                solid.Region.OuterBoundary = intersection.Outline;
                                solid.Region.InnerBoundaries = new List<IPolyLine2D>(intersection.InnerBoundaries);
                                Model3DGroup model3DGroup = model.Get3DMember().GetModel3DGroup().FirstOrDefault(loopState.IsSameSweptSolid);
                                Member1DAttribute attribute1;
                                // The error group and the rotation are attached only when the
                                // solid's group exists and errorGroup is non-null; the extra
                                // pieces are processed either way.
                                if (model3DGroup != null && errorGroup != null)
                                {
                                    model3DGroup.AddAttribute(errorGroup);
                                    if (memberPart != null)
                                    {
                                        Model3DGroup memberGroup = model.Get3DMember().GetModel3DGroup().FirstOrDefault(childMatcher.HasMemberPartChild);
                                        if (memberGroup != null)
                                        {
                                            attribute1 = memberGroup.GetAttribute<Member1DAttribute>();
                                            if (attribute1 != null)
                                            {
                                                // Recovers the member's in-plane angle from its
                                                // matrix and negates it; for M11 = 0 and M21 = 1,
                                                // Atan2 gives π/2, so angle is -π/2 and the matrix
                                                // is rotated by -90 degrees, since Matrix.Rotate
                                                // takes degrees.
                                                double angle = -Math.Atan2(attribute1.GetMatrix().M21, attribute1.GetMatrix().M11);
                                                Matrix matrix = new Matrix();

                                                matrix.Rotate(angle * 180 / Math.PI);
                                                CoordSystemAttribute addRotation = new CoordSystemAttribute();
                                                addRotation.SetMatrixRotate(matrix);
                                                CoordSystemAttribute CoordSystemAttribute2 = addRotation;
                                                CoordSystemAttribute CoordSystemAttribute1 = CoordSystemAttribute2;
                                                model3DGroup.AddAttribute(CoordSystemAttribute1);
                                            }
                                        }
                                    }
                                }
                                {
                                    // A hand-written form of foreach over every piece after the
                                    // first; it runs only when the first piece was non-null.
                                    IEnumerator<IRegion2D> enumerator = intersectionRegion.Skip(1).GetEnumerator();
                                    try
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            IRegion2D nextIntersection = enumerator.Current;
                                            Region2D region2D1 = new Region2D(nextIntersection.Outline);
                                            region2D1.InnerBoundaries = new List<IPolyLine2D>(nextIntersection.InnerBoundaries);
                                            // Each extra piece is built from the original solid,
                                            // keeping its IsVoid flag. Its meshes go onto that
                                            // solid, which is re-tessellated after every piece.
                                            SweptSolid3DConstant solid3DConstant = BuildSweptSolid3D(scriptExecutionContext, model, solid, region2D1, solid.IsVoid);
                                            solid.AddMeshes(CreateSweptSolidMeshes(solid3DConstant));
                                            solid.Tessellate(0.001, 5d);
                                        }
                                    }
                                    finally
                                    {
                                        if (enumerator != null)
                                            enumerator.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    // Runs for every solid not enclosed by axis, cut or not, so meshes are
                    // regenerated from the region as it now stands.
                    solid.AddMeshes(CreateSweptSolidMeshes(solid));
                    solid.Tessellate(0.001, 5d);
                    continue;
                }
                // An enclosed solid is first taken out of the 3D group that holds it, if any, and
                // then out of the member's parts.
                Model3DGroup model3DGroup1 = model.Get3DMember().GetModel3DGroup().FirstOrDefault(loopState.HasSweptSolidChild);
                if (model3DGroup1 != null)
                {
                    bool c = model3DGroup1.Children.Remove(solid);
                }
                bool removed = model.Get3DMember().MemberParts.Remove(solid);
            }
            // No solid was split by axis, so an issue of the caller's type is recorded, named
            // after textErrorType.
            if (!foundIntersections)
            {
                SweptSolid3DConstant solid3DConstant = new SweptSolid3DConstant();
                solid3DConstant.Name = textErrorType;
                InsertIssue(scriptExecutionContext, model, solid3DConstant, errorGroup, TypeOfICAX, 0);
            }
            return true;
        }

        /// <summary>
        /// Same contract as ProcessMemberPart for a MemberPart2D. It differs in the containment
        /// check, in the Wall2D issue object used when nothing is cut, and in refreshing the solid
        /// before adding meshes for the extra pieces.
        /// </summary>
        internal static bool ProcessMemberPart2D(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext scriptExecutionContext, IDRModel3D model, IPolyLine2D axis, MemberPart2D memberPart, object errorGroup, string textErrorType, Type TypeOfICAX)
        {
            MemberPart2DChildMatcher childMatcher = new MemberPart2DChildMatcher();
            childMatcher.memberPart2D = memberPart;
            DRMember3D member = model.Get3DMember();
            if (member == null)
                return false;
            if (!member.MemberParts.Any(y => y == memberPart))
                return false;
            if (axis == null)
                return false;

            // Containment is judged against the 2D member here; failing it records an
            // IssueModelInsideNewOpening issue and returns false.
            if (!IsInsideMember2D(model, axis))
            {
                SweptSolid3DConstant solid3DConstant = new SweptSolid3DConstant();
                solid3DConstant.Name = textErrorType;
                InsertIssue(scriptExecutionContext, model, solid3DConstant, errorGroup, typeof(IssueModelInsideNewOpening), 0);
                return false;
            }
            bool IntersectionsFound = false;

            foreach (var solid in model.Get3DMember().MemberParts.OfType<SweptSolid3DConstant>().ToList())
            {
                // Binds IsSameSweptSolidGroup and HasSweptSolidGroupChild to the current solid for
                // the group lookups below.
                PartLoopState2D loopState = new PartLoopState2D();
                loopState.sweptSolid = solid;

                if (!IsEnclosedBy(solid.Region.OuterBoundary, axis))
                {
                    IList<IRegion2D> listIRegion2D = PolylinesOverlap(solid.Region.OuterBoundary, axis) ? SplitRegionByPolyLine(solid.Region, axis) : null;
                    // The null and Count checks are merged, so IntersectionsFound is set only when
                    // at least one piece exists.
                    if (listIRegion2D != null && listIRegion2D.Count > 0)
                    {
                        IntersectionsFound = true;
                        IRegion2D first = listIRegion2D.FirstOrDefault();
                        if (first != null)
                        {
                            // As in ProcessMemberPart, the first piece becomes the solid's own
                            // outline and holes.
                            solid.Region.OuterBoundary = first.Outline;
                            solid.Region.InnerBoundaries = new List<IPolyLine2D>(first.InnerBoundaries);
                            Model3DGroup memberPartPresent1 = model.Get3DMember().GetModel3DGroup().FirstOrDefault(loopState.IsSameSweptSolidGroup);
                            Member1DAttribute attribute1;
                            if (memberPartPresent1 != null && errorGroup != null)
                            {
                                memberPartPresent1.AddAttribute(errorGroup);
                                if (memberPart != null)
                                {
                                    Model3DGroup memberGroup = model.Get3DMember().GetModel3DGroup().FirstOrDefault(childMatcher.HasMemberPart2DChild);
                                    if (memberGroup != null)
                                    {
                                        attribute1 = memberGroup.GetAttribute<Member1DAttribute>();
                                        if (attribute1 != null)
                                        {
                                            // Same angle derivation as in ProcessMemberPart: a
                                            // matrix with M11 = 1 and M21 = 0 gives angle 0 and an
                                            // unrotated attribute.
                                            double angle = -Math.Atan2(attribute1.GetMatrix().M21, attribute1.GetMatrix().M11);
                                            var matrix = new Matrix();
                                            matrix.Rotate(angle * 180 / Math.PI);
                                            CoordSystemAttribute addRotation = new CoordSystemAttribute();
                                            addRotation.SetMatrixRotate(matrix);
                                            memberPartPresent1.AddAttribute(addRotation);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // This runs for every solid that is not enclosed, whether or not it was cut.
                    // Each piece after the first is built as a separate solid, and its meshes are
                    // added to the original solid.
                    RefreshSweptSolid(solid);
                    if (listIRegion2D != null)
                    {
                        // Unlike ProcessMemberPart, these pieces are processed after the solid's
                        // own refresh, and even when the first piece was null.
                        foreach (IRegion2D nextPiece in listIRegion2D.Skip(1))
                        {
                            Region2D pieceRegion = new Region2D(nextPiece.Outline);
                            pieceRegion.InnerBoundaries = new List<IPolyLine2D>(nextPiece.InnerBoundaries);
                            SweptSolid3DConstant pieceSolid = BuildSweptSolid3D(scriptExecutionContext, model, solid, pieceRegion, solid.IsVoid);
                            solid.AddMeshes(CreateSweptSolidMeshes(pieceSolid));
                            solid.Tessellate(0.001, 5d);
                        }
                    }
                    continue;
                }
                // An enclosed solid is detached from its group and then removed from the member.
                Model3DGroup memberPartPresent = model.Get3DMember().GetModel3DGroup().FirstOrDefault(loopState.HasSweptSolidGroupChild);
                if (memberPartPresent != null)
                {
                    bool removedFromGroup = memberPartPresent.Children.Remove(solid);
                }

                bool remove = model.Get3DMember().MemberParts.Remove(solid);
            }

            if (!IntersectionsFound)
            {
                // The issue object here is a Wall2D, not a swept solid, named after textErrorType.
                Wall2D wall2D = new Wall2D();
                wall2D.Name = textErrorType;
                InsertIssue(scriptExecutionContext, model, wall2D, errorGroup, TypeOfICAX, 0);
            }

            return true;
        }

        /// <summary>
        /// Treats axis as one more cutting boundary beside the region's existing holes. For a
        /// region with one hole, the list passed on holds that hole and axis, and the outline
        /// builds its closed regions from them.
        /// </summary>
        private static IList<IRegion2D> SplitRegionByPolyLine(IRegion2D intersectionRegion, IPolyLine2D Axis1)
        {
            List<IPolyLine2D> polyLine2DList = new List<IPolyLine2D>(intersectionRegion.InnerBoundaries);
            polyLine2DList.Add(Axis1);
            IList<IPolyLine2D> dummy;
            // Only the returned regions are used; the polylines handed back through the out
            // parameter are discarded.
            return intersectionRegion.Outline.CreateClosedRegions(polyLine2DList, out dummy);
        }
    }
}
