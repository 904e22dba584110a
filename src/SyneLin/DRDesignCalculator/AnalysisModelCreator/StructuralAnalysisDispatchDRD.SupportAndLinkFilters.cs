/*
 * Defines small nested helper classes that each keep a few values in public fields and expose
 * instance methods that test a candidate against them. The methods can then be passed as Func or
 * Predicate delegates to LINQ-style filters over groups, member parts, supports, links,
 * reinforcements, connection lines and material diagrams. Each test reads its fields when it is
 * called, so callers must set the fields before handing out a method. Many tests compare by object
 * identity through ReferenceEquals, so an equal-looking copy does not match. ForceScaler instead
 * computes a rescaled force value, and AnalysisContext gathers shared state, including two
 * SpinLocks.
 */
using AM = AnalysisModel;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.EmbedmentProcessor.AnalysisModelCreator;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ISegment2D = CI.Geometry2D.ISegment2D;
using IdaComPoint2D = CI.Geometry2D.IdaComPoint2D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator {
    public partial class StructuralAnalysisDispatchDRD {
        /// <summary>
        /// Holds one line support so IsSupportMatch can be used as a Func&lt;Model2DGroup,
        /// bool&gt;; GroupCondition can hold such a delegate alongside it.
        /// </summary>
        private sealed class LineSupportContext {
            public LineSupport2D Support;
            public Func<Model2DGroup, bool> GroupCondition;

            internal bool IsSupportMatch(Model2DGroup group) {
                return SingletonHolder48.Invoke(SingletonHolder0953.Invoke(group), Support);
            }
        }

        private sealed class MemberEntry {
            public MemberPart2D MemberPart;
            public Func<KeyValuePair<object, double>, bool> LoadCondition;

            /// <summary>
            /// The pair arrives by value and is passed on by ref to PairKeyAccessor.Call, so that
            /// call works on this method's own copy and not on the caller's dictionary entry.
            /// </summary>
            internal bool IsMemberPartMatch(KeyValuePair<object, double> entry) {
                return MemberPartComparer.Invoke(PairKeyAccessor.Call(ref entry), MemberPart);
            }
        }

        private sealed class ForceNodeEntry {
            public AM.ForceInNode ForceNode;

            /// <summary>
            /// A point that is not an AM.Node reaches InstanceHolder0277 as null rather than
            /// failing the cast; the result is compared with ==, so equality follows the returned
            /// type's operator rather than plain identity.
            /// </summary>
            internal bool IsForceNode(IPoint3D point) {
                return InstanceHolder0277.Invoke(point as AM.Node) == InstanceHolder0936.Invoke(ForceNode);
            }
        }

        private sealed class LinkContext {
            public Point2DLink Link;

            /// <summary>
            /// True only when both accessors return the very same object; two distinct but equal
            /// objects give false.
            /// </summary>
            internal bool IsPointLink(PointSupport2D support) {
                return ReferenceEquals(SharedHolder008.Invoke(support), InstanceHolder48.Invoke(Link));
            }
        }

        private sealed class ReinforcementContext {
            public Point2D Point;

            internal bool HasStartAtPoint(IReinforcement2D reinforcement) {
                return SingletonHolder1142.Call(InstanceHolder128.Invoke(Holder49.Invoke(reinforcement)), SelfInstanceHolder016.Call(Holder09.Invoke(Point)), 1e-09);
            }

            /// <summary>
            /// Last() throws InvalidOperationException when SlotHolder129 yields an empty sequence,
            /// so every reinforcement filtered here needs at least one element there.
            /// </summary>
            internal bool HasLastSegmentAtPoint(IReinforcement2D reinforcement) {
                return SingletonHolder1142.Call(InstanceHolder0387.Invoke(SlotHolder129.Invoke(Holder49.Invoke(reinforcement)).Last()), SelfInstanceHolder016.Call(Holder09.Invoke(Point)), 1e-09);
            }
        }

        private sealed class ThresholdFilter {
            public double Threshold;

            /// <summary>
            /// The bound is inclusive: with Threshold 2.0, a value of 2.0 passes and 2.0001 fails;
            /// a NaN value always fails, because any comparison with NaN is false.
            /// </summary>
            internal bool IsWithinThreshold(double value) {
                return value <= Threshold;
            }
        }

        private sealed class SolverDataFilter {
            public PointSupport2D PointSupport;

            /// <summary>
            /// The type pattern makes every SolverData that is not a SegmentLine2D return false
            /// without calling any accessor; IsSegmentOnSupport below applies the same test.
            /// </summary>
            internal bool IsLineSegmentAtSupport(SolverData data) {
                if (data is SegmentLine2D segment) {
                    return ReferenceEquals(StaticHolder27.Invoke(segment), SharedHolder008.Invoke(PointSupport));
                }
                return false;
            }

            /// <summary>
            /// Same identity test as above, but only Point2DLink instances can match.
            /// </summary>
            internal bool IsLinkAtSupport(SolverData data) {
                if (data is Point2DLink link) {
                    return ReferenceEquals(InstanceHolder48.Invoke(link), SharedHolder008.Invoke(PointSupport));
                }
                return false;
            }

            internal bool IsFixingDeviceAtSupport(FixingDevicePoint2D device) {
                return ReferenceEquals(SingletonHolder086.Invoke(device), SharedHolder008.Invoke(PointSupport));
            }

            internal bool IsSegmentOnSupport(SolverData data) {
                if (data is SegmentLine2D segment) {
                    return ReferenceEquals(StaticHolder27.Invoke(segment), SharedHolder008.Invoke(PointSupport));
                }
                return false;
            }
        }

        private sealed class BearingPlateConnectionFilter {
            public BearingPlate2D Plate;
            public Func<ConnectionLine2D, bool> LineCondition;

            /// <summary>
            /// Matches when either accessor returns Plate itself; || short-circuits, so
            /// SingletonHolder1348 runs only when the first comparison fails.
            /// </summary>
            internal bool IsConnectedToPlate(ConnectionLine2D line) {
                return ReferenceEquals(LinePlateResolver.Invoke(line), Plate) || ReferenceEquals(SingletonHolder1348.Invoke(line), Plate);
            }
        }

        private sealed class SegmentEndPointFilter {
            public IdaComPoint2D StartPoint;
            public List<IdaComPoint2D> Points;
            public Predicate<List<IdaComPoint2D>> PointsCondition;
            public Func<ISegment2D, bool> SegmentCondition;

            /// <summary>
            /// On an empty list FirstOrDefault supplies the default value instead of throwing, so
            /// InstanceHolder455.Call must accept that; a null list throws ArgumentNullException.
            /// </summary>
            internal bool StartsAtPoint(List<IdaComPoint2D> points) {
                return InstanceHolder455.Call(points.FirstOrDefault(), StartPoint);
            }

            /// <summary>
            /// Reads the last entry of the Points field, not of the segment, so Points has to be
            /// set first; an empty Points list passes the default value.
            /// </summary>
            internal bool EndsAtPoint(ISegment2D segment) {
                return InstanceHolder455.Call(InstanceHolder0387.Invoke(segment), Points.LastOrDefault());
            }
        }

        private sealed class BearingPlateScope {
            public MemberPart2D Member;
            public Func<ConnectionLine2D, bool> LineCondition;
            public Func<KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>>, bool> SegmentPairCondition;
            public Func<KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>>, bool> SegmentPairFilter;

            /// <summary>
            /// Member is compared with whatever the two accessors return; || short-circuits, so the
            /// second accessor runs only when the first comparison fails.
            /// </summary>
            internal bool IsConnectedToMember(ConnectionLine2D line) {
                return ReferenceEquals(LinePlateResolver.Invoke(line), Member) || ReferenceEquals(SingletonHolder1348.Invoke(line), Member);
            }

            internal bool IsPairMember(KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> pair) {
                return ReferenceEquals(InstanceHolder11811.Call(ref pair), Member);
            }

            /// <summary>
            /// For any given pair this returns the exact negation of IsPairMember, so using the two
            /// as filters splits a pair sequence into two disjoint parts.
            /// </summary>
            internal bool IsNotPairMember(KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> pair) {
                return !ReferenceEquals(InstanceHolder11811.Call(ref pair), Member);
            }
        }

        private sealed class FirstLineScope {
            public ConnectionLineSegment Reference;

            /// <summary>
            /// Both conditions must hold: the InstanceHolder05811 values and the InstanceHolder0387
            /// values of the two segments are each compared, with 1e-06 passed as the third
            /// argument; SecondLineScope.IsSameSpan runs the same test.
            /// </summary>
            internal bool IsCoincident(ConnectionLineSegment segment) {
                return InstanceHolder06311.Call(InstanceHolder05811.Invoke(segment), InstanceHolder05811.Invoke(Reference), 1e-06)
                    && SingletonHolder1142.Call(InstanceHolder0387.Invoke(SingletonHolder1182.Invoke(segment)), InstanceHolder0387.Invoke(SingletonHolder1182.Invoke(Reference)), 1e-06);
            }
        }

        private sealed class SecondLineScope {
            public ConnectionLineSegment Reference;

            internal bool IsSameSpan(ConnectionLineSegment segment) {
                return InstanceHolder06311.Call(InstanceHolder05811.Invoke(segment), InstanceHolder05811.Invoke(Reference), 1e-06)
                    && SingletonHolder1142.Call(InstanceHolder0387.Invoke(SingletonHolder1182.Invoke(segment)), InstanceHolder0387.Invoke(SingletonHolder1182.Invoke(Reference)), 1e-06);
            }
        }

        private sealed class MaterialDiagramFilter2 {
            public DRMaterial Material;
            public MemberPart2D Member;

            /// <summary>
            /// Steel diagrams match Material directly, while concrete diagrams match whatever
            /// InstanceHolder0757 returns for Member; MaterialDiagramSelector,
            /// MaterialDiagramMatcher and MaterialDiagramChecker apply the same two tests.
            /// </summary>
            internal bool IsSteelOfMaterial(IMaterialDiagramReinfSteel diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), Material);
            }

            internal bool IsConcreteOfMaterial(IMaterialDiagramConcrete diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), InstanceHolder0757.Invoke(Member));
            }
        }

        private sealed class MaterialDiagramSelector {
            public DRMaterial Material;
            public MemberPart2D Member;

            internal bool IsSteelOfSelection(IMaterialDiagramReinfSteel diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), Material);
            }

            internal bool IsConcreteOfSelection(IMaterialDiagramConcrete diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), InstanceHolder0757.Invoke(Member));
            }
        }

        private sealed class MaterialDiagramMatcher {
            public DRMaterial Material;
            public MemberPart2D Member;

            internal bool IsSteelOfMatch(IMaterialDiagramReinfSteel diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), Material);
            }

            internal bool IsConcreteOfMatch(IMaterialDiagramConcrete diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), InstanceHolder0757.Invoke(Member));
            }
        }

        private sealed class MaterialDiagramChecker {
            public DRMaterial Material;
            public MemberPart2D Member;

            internal bool IsSteelOfCheck(IMaterialDiagramReinfSteel diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), Material);
            }

            internal bool IsConcreteOfCheck(IMaterialDiagramConcrete diagram) {
                return ReferenceEquals(InstanceHolder03711.Invoke(diagram), InstanceHolder0757.Invoke(Member));
            }
        }

        private sealed class PointSupportLinkFilter {
            public Point2DLink Link;

            /// <summary>
            /// Same identity test as LinkContext.IsPointLink.
            /// </summary>
            internal bool IsPointAtLink(PointSupport2D support) {
                return ReferenceEquals(SharedHolder008.Invoke(support), InstanceHolder48.Invoke(Link));
            }
        }

        private sealed class ForceScaler {
            public double Divisor;

            /// <summary>
            /// Passes the force together with its current value divided by Divisor; for example, a
            /// value of 10 with Divisor 4 gives 2.5. A Divisor of zero throws no exception, because
            /// double division yields infinity or NaN.
            /// </summary>
            internal void ScaleForce(AM.ForceInNode force) {
                SingletonHolder1024.Invoke(force, ForceValue.Invoke(force) / Divisor);
            }
        }

        private sealed partial class AnalysisContext {
            public StructuralAnalysisDispatchDRD Owner;
            /// <summary>
            /// SpinLock is a mutable struct, so it must be entered and exited through this field
            /// directly; a copy in a local or a parameter passed by value is a separate lock that
            /// excludes nothing. It is also not reentrant, so the owning thread must not enter it
            /// twice.
            /// </summary>
            public SpinLock PrimaryLock;
            public IDictionary<MemberPart2D, Tuple<double, double>> MemberSections;
            public SpinLock SecondaryLock;
            /// <summary>
            /// Tuple keys compare by value, so keys with the same int and exactly the same double
            /// share one entry, while doubles that differ in the last bit give separate entries.
            /// </summary>
            public IDictionary<Tuple<int, double>, AM.PhysicalType1DGeneral> PhysicalTypes;
            public bool IsEnabled;
            public double FirstValue;
            public double SecondValue;
            public IDRCalcCase CalcCase;
            public DirectionOfConcreting Direction;
            public IDictionary<int, RealReinforcementElement> Reinforcements;
            public LaneBuilder ElementIndexMap;
            public IList<int> Indexes;
            /// <summary>
            /// Keyed by an int, each entry ties a member part to a steel diagram and a
            /// reinforcement in one tuple, so the three are looked up together.
            /// </summary>
            public IDictionary<int, Tuple<MemberPart2D, IMaterialDiagramReinfSteel, IReinforcement2D>> ReinforcementMap;
            public FreeLoadMapper SettingsProvider;
        }
    }
}
