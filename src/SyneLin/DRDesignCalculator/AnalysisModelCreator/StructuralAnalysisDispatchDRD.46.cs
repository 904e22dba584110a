/*
 * Small predicates and accessors collected in DelegateCache, a nested part of
 * StructuralAnalysisDispatchDRD. Most methods test a value's runtime type, return their argument,
 * or pass it to a delegate held on Singletons; one reads a property and one checks for an
 * attribute. They keep no state of their own, so they can be called in any order. Groups of
 * methods share a delegate: point and node ids go through InstanceHolder0022 or
 * InstanceHolder0277, member-part pairs through SingletonHolder0806 and DefaultHolder1272, and
 * force values through InstanceHolder0506 and ForceValue.
 */
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using StructuralAnalysisDispatch = global::AnalysisModelCreator.StructuralAnalysisDispatch;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// True when the diagram's runtime type is MaterialDiagramReinfSteelULS,
            /// MaterialDiagramConcreteULS or MaterialDiagramSteel; any other type gives false, and
            /// so does null, because an is test fails on null.
            /// </summary>
            internal bool IsUlsMaterialDiagram(MaterialDiagram diagram)
            {
                return diagram is MaterialDiagramReinfSteelULS || diagram is MaterialDiagramConcreteULS || diagram is MaterialDiagramSteel;
            }

            /// <summary>
            /// Accepts the same three diagram types as IsUlsMaterialDiagram, so the two predicates
            /// agree for every input, null included.
            /// </summary>
            internal bool IsSupportedMaterialDiagram(MaterialDiagram diagram)
            {
                return diagram is MaterialDiagramReinfSteelULS || diagram is MaterialDiagramConcreteULS || diagram is MaterialDiagramSteel;
            }

            /// <summary>
            /// Compares the CombinationType that the InstanceHolder09310 delegate returns with
            /// CombinationType.SLS; only that one value yields true.
            /// </summary>
            internal bool IsMaterialCombinationTwo(MaterialDiagram diagram)
            {
                return Singletons.InstanceHolder09310.Invoke(diagram) == CombinationType.SLS;
            }

            internal bool WallPassesFilter(Wall2D wall)
            {
                // Returns whatever bool InstanceHolder485 gives for the wall; this method does no
                // null check of its own.
                return Singletons.InstanceHolder485.Invoke(wall);
            }

            internal bool IsMaterialCombinationType(MaterialDiagram diagram)
            {
                // Same comparison against CombinationType.SLS as IsMaterialCombinationTwo.
                return Singletons.InstanceHolder09310.Invoke(diagram) == CombinationType.SLS;
            }

            /// <summary>
            /// The as cast hands null to InstanceHolder0022 when the point does not implement
            /// IModelItem; what follows then depends on that delegate.
            /// </summary>
            internal int GetModelItemId(IPoint3D point)
            {
                return Singletons.InstanceHolder0022.Invoke(point as IModelItem);
            }

            /// <summary>
            /// Identity projection from IPoint3D to IPoint3D, for call sites that need such a
            /// delegate.
            /// </summary>
            internal IPoint3D AsPoint3D(IPoint3D point)
            {
                return point;
            }

            /// <summary>
            /// Hands null to InstanceHolder0277 when the point is not a Node. GetNodeIndex,
            /// GetNodeNumber, GetNodeOrdinal and GetNodeSequence make the same call.
            /// </summary>
            internal int GetNodeId(IPoint3D point)
            {
                return Singletons.InstanceHolder0277.Invoke(point as Node);
            }

            /// <summary>
            /// pair is a by-value parameter, so ref gives the delegate this method's own copy of
            /// the struct, and nothing the delegate writes reaches the caller. The result is true
            /// only when the returned member part is a Wall2D, so a null part yields false.
            /// </summary>
            internal bool IsWallPart(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal bool IsWallPartEntry(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                // Same Wall2D test as IsWallPart; IsWallMemberPart, IsWallPartPair, IsWallPartKey,
                // IsWallEntry, IsWallKeyPair, IsWallFromPair and IsWallPairEntry repeat it.
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetMemberPart(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                // Returns the member part that SingletonHolder0806 reads from the pair, with no
                // type check, unlike the Wall2D predicates.
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal int GetNodeIndex(IPoint3D point)
            {
                return Singletons.InstanceHolder0277.Invoke(point as Node);
            }

            internal IRegion2D GetWallRegion(Wall2D wall)
            {
                return Singletons.SelfInstanceHolder027.Invoke(wall);
            }

            internal IEnumerable<ISegment2D> GetMemberSegments(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                // Segments come from DefaultHolder1272 over the same pair; GetSegmentsOfPair and
                // GetPairSegments make the same call.
                return Singletons.DefaultHolder1272.Call(ref pair);
            }

            internal double GetNonZeroForce(ForceInNode force)
            {
                // The InstanceHolder0506 check receives the force and 1e-05; when it returns false
                // the result is 0 and ForceValue is not read. Example: if the check passes and
                // ForceValue gives -3.2, the result is -3.2 with its sign kept.
                if (!Singletons.InstanceHolder0506.Invoke(force, 1e-05))
                {
                    return 0d;
                }

                return Singletons.ForceValue.Invoke(force);
            }

            /// <summary>
            /// Returns its argument; System.Windows.Point is a struct, so the caller receives a
            /// copy.
            /// </summary>
            internal System.Windows.Point AsWindowPoint(System.Windows.Point point)
            {
                return point;
            }

            internal Point3D ToPoint3D(System.Windows.Point point)
            {
                // Builds a Point3D through SingletonHolder0207 from two values that
                // InstanceHolder03611 and SelfInstanceHolder088 read from the point, with the
                // third argument fixed at 0. ConvertWindowPointTo3D is built the same way.
                return Singletons.SingletonHolder0207.Call(Singletons.InstanceHolder03611.Call(ref point), Singletons.SelfInstanceHolder088.Call(ref point), 0d);
            }

            internal double GetPositiveForce(ForceInNode force)
            {
                // Adds a sign test to the GetNonZeroForce rule: the force must pass the 1e-05
                // check and its value must be strictly above 0. Example: a value of -3.2 gives 0,
                // +3.2 gives 3.2, and exactly 0 gives 0. On success ForceValue is invoked twice.
                if (!Singletons.InstanceHolder0506.Invoke(force, 1e-05) || !(Singletons.ForceValue.Invoke(force) > 0d))
                {
                    return 0d;
                }

                return Singletons.ForceValue.Invoke(force);
            }

            internal int GetNodeNumber(IPoint3D point)
            {
                return Singletons.InstanceHolder0277.Invoke(point as Node);
            }

            internal bool IsNegligibleForce(ForceInNode force)
            {
                // Negation of the InstanceHolder0506 check, so this is true exactly when
                // GetNonZeroForce returns 0 without reading ForceValue. IsForceBelowTolerance
                // matches it.
                return !Singletons.InstanceHolder0506.Invoke(force, 1e-05);
            }

            internal double GetNonZeroForceValue(ForceInNode force)
            {
                // Same body as GetNonZeroForce; GetEffectiveForce below repeats it.
                if (!Singletons.InstanceHolder0506.Invoke(force, 1e-05))
                {
                    return 0d;
                }

                return Singletons.ForceValue.Invoke(force);
            }

            internal bool IsForceBelowTolerance(ForceInNode force)
            {
                return !Singletons.InstanceHolder0506.Invoke(force, 1e-05);
            }

            internal double GetEffectiveForce(ForceInNode force)
            {
                if (!Singletons.InstanceHolder0506.Invoke(force, 1e-05))
                {
                    return 0d;
                }

                return Singletons.ForceValue.Invoke(force);
            }

            internal int GetNodeOrdinal(IPoint3D point)
            {
                return Singletons.InstanceHolder0277.Invoke(point as Node);
            }

            internal System.Windows.Point PassThroughPoint(System.Windows.Point point)
            {
                return point;
            }

            internal Point3D ConvertWindowPointTo3D(System.Windows.Point point)
            {
                return Singletons.SingletonHolder0207.Call(Singletons.InstanceHolder03611.Call(ref point), Singletons.SelfInstanceHolder088.Call(ref point), 0d);
            }

            internal double GetPositiveForceValue(ForceInNode force)
            {
                // Same rule as GetPositiveForce: both the check and a value above 0 are needed,
                // otherwise 0.
                if (!Singletons.InstanceHolder0506.Invoke(force, 1e-05) || !(Singletons.ForceValue.Invoke(force) > 0d))
                {
                    return 0d;
                }

                return Singletons.ForceValue.Invoke(force);
            }

            internal int GetNodeSequence(IPoint3D point)
            {
                return Singletons.InstanceHolder0277.Invoke(point as Node);
            }

            internal int GetCaseId(IDRCalcCase2D calcCase)
            {
                // Uses the InstanceHolder0022 delegate that the IPoint3D id methods use, here
                // passing the case directly with no cast.
                return Singletons.InstanceHolder0022.Invoke(calcCase);
            }

            internal int GetVertexId(TriangleNet.Geometry.Vertex vertex)
            {
                // The vertex is a TriangleNet mesh vertex; its id is read through
                // InstanceHolder0742.
                return Singletons.InstanceHolder0742.Invoke(vertex);
            }

            internal Point3D GetVertexPoint(TriangleNet.Geometry.Vertex vertex)
            {
                // Same construction as ToPoint3D, with values from HolderFjord and
                // InstanceHolder14012 applied to the vertex and the third argument 0.
                return Singletons.SingletonHolder0207.Call(Singletons.HolderFjord.Invoke(vertex), Singletons.InstanceHolder14012.Invoke(vertex), 0d);
            }

            internal int GetModelItemIndex(IPoint3D point)
            {
                // GetModelItemIndex, GetModelItemNumber and GetModelItemCode all match
                // GetModelItemId, including the null passed for a point that is not an IModelItem.
                return Singletons.InstanceHolder0022.Invoke(point as IModelItem);
            }

            internal int GetModelItemNumber(IPoint3D point)
            {
                return Singletons.InstanceHolder0022.Invoke(point as IModelItem);
            }

            internal bool IsIntersectionAtEndpoint(IntersectionData intersection)
            {
                // Reads a value from InstanceHolder413 and tests it with InstanceHolder0737
                // against 0 with 1e-06. Only if that passes is SingletonHolder136 evaluated
                // against 1 with 1e-06, and its answer is returned. Both tests must succeed for
                // true; a failure of the first short-circuits to false.
                if (Singletons.InstanceHolder0737.Call(Singletons.InstanceHolder413.Invoke(intersection), 0d, 1e-06))
                {
                    return Singletons.SingletonHolder136.Call(Singletons.InstanceHolder413.Invoke(intersection), 1d, 1e-06);
                }

                return false;
            }

            internal IReinforcement2D GetReinforcementFromTuple(Tuple<Node, System.Windows.Vector, IReinforcement2D> tuple)
            {
                // Takes the IReinforcement2D out of the node, vector and reinforcement triple
                // through SlotHolder095.
                return Singletons.SlotHolder095.Invoke(tuple);
            }

            internal int GetWallId(Wall2D wall)
            {
                return Singletons.InstanceHolder067.Invoke(wall);
            }

            internal bool HasFrameJointAttribute(Model2DGroup group)
            {
                // The explicit cast to ModelBase reaches HasAttribute; the result is true when the
                // group carries a FrameJointAttribute.
                return ((ModelBase)group).HasAttribute<FrameJointAttribute>();
            }

            internal double ToDoubleValue(double value)
            {
                return value;
            }

            internal double ToDoubleCopy(double value)
            {
                return value;
            }

            internal double GetWallMeasure(Wall2D wall)
            {
                // Passes the wall to DefaultHolder114 and returns its double unchanged.
                return Singletons.DefaultHolder114.Invoke(wall);
            }

            internal double GetReinforcementValue(IReinforcement2D reinforcement)
            {
                return Singletons.InstanceHolder0139.Invoke(reinforcement);
            }

            internal int GetModelItemCode(IPoint3D point)
            {
                return Singletons.InstanceHolder0022.Invoke(point as IModelItem);
            }

            internal bool IsWallMemberPart(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetMemberPartOfPair(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal IEnumerable<ISegment2D> GetSegmentsOfPair(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.DefaultHolder1272.Call(ref pair);
            }

            internal bool IsWallPartPair(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetPairMemberPart(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal bool IsWallPartKey(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetKeyMemberPart(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal bool IsBearingPlatePart(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                // Reads the part with SingletonHolder0806 as the wall predicates do, but tests for
                // BearingPlate2D; IsBearingPlatePair matches.
                return Singletons.SingletonHolder0806.Call(ref pair) is BearingPlate2D;
            }

            internal bool IsBearingPlatePair(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is BearingPlate2D;
            }

            internal bool IsWallEntry(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal bool IsWallKeyPair(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetPairMemberPartAlt(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal IEnumerable<ISegment2D> GetPairSegments(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.DefaultHolder1272.Call(ref pair);
            }

            internal bool IsWallFromPair(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetPairMemberPartBase(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal bool IsWallPairEntry(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair) is Wall2D;
            }

            internal MemberPart2D GetPairMemberPartEntry(KeyValuePair<MemberPart2D, IList<ISegment2D>> pair)
            {
                return Singletons.SingletonHolder0806.Call(ref pair);
            }

            internal double ReadMinSize(StructuralAnalysisDispatch.AddPosition position)
            {
                // Reads MinSize straight from the AddPosition argument, with no delegate involved.
                return position.MinSize;
            }

            internal double GetPairValue(KeyValuePair<MemberPart2D, double> pair)
            {
                // Reads the double side of a member-part and double pair through SelfHolder142,
                // again passing this method's own copy by ref; GetPairAmount makes the same call.
                return Singletons.SelfHolder142.Call(ref pair);
            }

            internal double GetPairAmount(KeyValuePair<MemberPart2D, double> pair)
            {
                return Singletons.SelfHolder142.Call(ref pair);
            }

            internal ISegment2D GetTupleSegment(Tuple<System.Windows.Point, ISegment2D> tuple)
            {
                // Returns the ISegment2D from a point and segment tuple through SharedHolder036;
                // GetTupleSegmentAlt makes the same call.
                return Singletons.SharedHolder036.Invoke(tuple);
            }

            internal ISegment2D GetTupleSegmentAlt(Tuple<System.Windows.Point, ISegment2D> tuple)
            {
                return Singletons.SharedHolder036.Invoke(tuple);
            }
        }
    }
}
