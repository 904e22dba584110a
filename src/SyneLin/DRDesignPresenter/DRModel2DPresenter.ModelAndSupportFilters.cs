/*
 * Private nested predicate classes for the 2D presenter, used as filters over groups, walls,
 * supports, nonconformities, calculation cases and load impulses. Each class holds one or more
 * captured values in public fields, which callers set before using the instance. Its methods
 * compare a value read from the candidate through a static holder delegate against a value read
 * from, or stored in, those fields. Several classes keep a lazily created member-predicate
 * delegate, so that repeated group or case scans reuse one delegate instead of allocating a new
 * one per call.
 */
using App.Singletons;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Tests whether a group contains a member that StaticHolder016 pairs with the captured
        /// Tendon.
        /// </summary>
        private sealed class TendonGroupFilter
        {
            public Tendon2D Tendon;
            public Func<ModelBase, bool> CachedPredicate;

            internal bool HasTendonMember(Model2DGroup group)
            {
                IList<ModelBase> members = GroupMembersHolder.Invoke(group);
                // The first call creates a delegate bound to this instance and stores it, and
                // later calls reuse it. Because it targets the instance method, it reads Tendon at
                // call time, so changing Tendon later still takes effect.
                Func<ModelBase, bool> predicate = CachedPredicate ?? (CachedPredicate = new Func<ModelBase, bool>(MatchesTendon));
                // Any stops at the first matching member, and an empty member list yields false.
                return members.Any(predicate);
            }

            internal bool MatchesTendon(ModelBase model)
            {
                return StaticHolder016.Invoke(model, Tendon);
            }
        }

        /// <summary>
        /// Same group scan as TendonGroupFilter: a group qualifies when at least one member
        /// satisfies IsTendonMember for the captured Tendon.
        /// </summary>
        private sealed class TendonModelFilter
        {
            public Tendon2D Tendon;
            public Func<ModelBase, bool> CachedPredicate;

            /// <summary>
            /// The predicate is cached on first use, and a group with no members returns false.
            /// </summary>
            internal bool ModelHasTendon(Model2DGroup group)
            {
                IList<ModelBase> members = GroupMembersHolder.Invoke(group);
                Func<ModelBase, bool> predicate = CachedPredicate ?? (CachedPredicate = new Func<ModelBase, bool>(IsTendonMember));
                return members.Any(predicate);
            }

            internal bool IsTendonMember(ModelBase model)
            {
                return StaticHolder016.Invoke(model, Tendon);
            }
        }

        /// <summary>
        /// Selects walls whose SingletonHolder098 value equals the captured Index.
        /// </summary>
        private sealed class WallIndexFilter
        {
            public int Index;

            internal bool MatchesIndex(Wall2D wall)
            {
                return SingletonHolder098.Invoke(wall) == Index;
            }
        }

        /// <summary>
        /// Captures a MemberPart and offers two checks: an int comparison against the part's
        /// SingletonHolder098 value, and a group scan for members related to the part.
        /// </summary>
        private sealed class MemberPartFilter
        {
            public MemberPart Part;
            public Func<ModelBase, bool> CachedPredicate;

            /// <summary>
            /// The part's value is re-read on every call, so the comparison follows later changes
            /// to Part.
            /// </summary>
            internal bool MatchesPart(int number)
            {
                return number == SingletonHolder098.Invoke(Part);
            }

            internal bool HasPartMember(Model2DGroup group)
            {
                // Uses the same lazy delegate caching as the tendon filters; false for groups
                // without members.
                return GroupMembersHolder.Invoke(group).Any(CachedPredicate ?? (CachedPredicate = new Func<ModelBase, bool>(IsPartMember)));
            }

            internal bool IsPartMember(ModelBase model)
            {
                return StaticHolder016.Invoke(model, Part);
            }
        }

        /// <summary>
        /// Matches an int against the value InstanceHolder0795 reads from the captured opening
        /// parameter.
        /// </summary>
        private sealed class OpeningParamFilter
        {
            public IOpeningParam Param;

            internal bool MatchesOpeningParam(int number)
            {
                return number == InstanceHolder0795.Invoke(Param);
            }
        }

        /// <summary>
        /// Matches an int against the value TokenHolder083 reads from the captured dapped-end
        /// parameter.
        /// </summary>
        private sealed class DappedEndParamFilter2
        {
            public IDappedEndParam Param;

            internal bool MatchesParam(int number)
            {
                return number == TokenHolder083.Invoke(Param);
            }
        }

        /// <summary>
        /// Compares the captured Index with the SingletonHolder098 value of either a wall or a
        /// group. The two wall methods give identical results, so callers may use either.
        /// </summary>
        private sealed class WallIndexMatcher
        {
            public int Index;

            internal bool MatchesIndex(Wall2D wall)
            {
                return SingletonHolder098.Invoke(wall) == Index;
            }

            internal bool MatchesWallIndex(Wall2D wall)
            {
                return SingletonHolder098.Invoke(wall) == Index;
            }

            internal bool MatchesGroupIndex(Model2DGroup group)
            {
                return SingletonHolder098.Invoke(group) == Index;
            }
        }

        /// <summary>
        /// A wall matches when its SingletonHolder098 value equals the value SingletonHolder114
        /// reads from the captured attribute. Both sides are evaluated on every call.
        /// </summary>
        private sealed class FrameJointAttributeFilter
        {
            public FrameJointMemberAttribute Attribute;

            internal bool MatchesAttribute(Wall2D wall)
            {
                return SingletonHolder098.Invoke(wall) == SingletonHolder114.Invoke(Attribute);
            }
        }

        private sealed class LineSupportIndexFilter
        {
            public int Index;

            internal bool IsLineSupportAtIndex(Support support)
            {
                // The type check comes first, so any support that is not a LineSupport2D is
                // rejected whatever its index.
                if (support is LineSupport2D)
                    return SingletonHolder098.Invoke(support) == Index;
                return false;
            }
        }

        private sealed class PointLoadImpulseFilter
        {
            public Point2D Point;
            public Func<LoadImpulse2D, bool> CachedPredicate;

            internal bool HasImpulseAtPoint(IDRCalcCase calcCase)
            {
                // Cases that are not IDRCalcCase2D, including null, return false without reading
                // their impulses.
                IDRCalcCase2D calcCase2D = calcCase as IDRCalcCase2D;
                if (calcCase2D != null)
                    return InstanceHolder0218.Invoke(calcCase2D).Any(CachedPredicate ?? (CachedPredicate = new Func<LoadImpulse2D, bool>(IsPointLoadAtPoint)));
                return false;
            }

            internal bool IsPointLoadAtPoint(LoadImpulse2D impulse)
            {
                // Only point-load impulses are considered: the value SharedInstanceHolder070 reads
                // from the impulse is passed with Point to StaticHolder016.
                if (impulse is PointLoadImpulseBase2D)
                    return StaticHolder016.Invoke(SharedInstanceHolder070.Invoke(impulse as PointLoadImpulseBase2D), Point);
                return false;
            }
        }

        private sealed class PresenterState
        {
            public DRModel2DPresenterSetup Setup;
            public Func<ModelBase, bool> CachedPredicate;

            /// <summary>
            /// A model matches when its SingletonHolder098 value equals the one SingletonHolder0013
            /// reads from Setup.
            /// </summary>
            internal bool MatchesSetup(ModelBase model)
            {
                return SingletonHolder098.Invoke(model) == SingletonHolder0013.Invoke(Setup);
            }
        }

        private sealed class PointSupportNonConformityFilter
        {
            public DRModel2DPresenterSetup Setup;

            internal bool IsPointSupportSetup(DRModelNonConformity nonConformity)
            {
                // SingletonHolder32 is invoked twice, once for the type test and once for the
                // comparison. A nonconformity whose subject is not a PointSupport2D is rejected.
                if (SingletonHolder32.Invoke(nonConformity) is PointSupport2D)
                    return SingletonHolder098.Invoke(SingletonHolder32.Invoke(nonConformity)) == SingletonHolder0013.Invoke(Setup);
                return false;
            }
        }

        private sealed class PointSupportContext
        {
            public DRModel2DPresenterSetup Setup;

            /// <summary>
            /// Compares a support's SingletonHolder098 value with the setup's SingletonHolder0013
            /// value, with no type restriction.
            /// </summary>
            internal bool MatchesSetupSupport(Support support)
            {
                return SingletonHolder098.Invoke(support) == SingletonHolder0013.Invoke(Setup);
            }

            internal bool IsDistributedPointSupportSetup(DRModelNonConformity nonConformity)
            {
                // Restricted to nonconformities whose SingletonHolder32 result is a
                // DistributedPointSupport2D, then compared against the setup value.
                if (SingletonHolder32.Invoke(nonConformity) is DistributedPointSupport2D)
                    return SingletonHolder098.Invoke(SingletonHolder32.Invoke(nonConformity)) == SingletonHolder0013.Invoke(Setup);
                return false;
            }

            internal bool IsDistributedPointSupportMatch(DRModelNonConformity nonConformity)
            {
                // Same test as IsDistributedPointSupportSetup.
                if (SingletonHolder32.Invoke(nonConformity) is DistributedPointSupport2D)
                    return SingletonHolder098.Invoke(SingletonHolder32.Invoke(nonConformity)) == SingletonHolder0013.Invoke(Setup);
                return false;
            }
        }

        private sealed class LineSupportContext
        {
            public DRModel2DPresenterSetup Setup;

            internal bool IsLineSupportSetup(DRModelNonConformity nonConformity)
            {
                // Accepts only nonconformities whose SingletonHolder32 result is a LineSupport2D,
                // with the same setup comparison.
                if (SingletonHolder32.Invoke(nonConformity) is LineSupport2D)
                    return SingletonHolder098.Invoke(SingletonHolder32.Invoke(nonConformity)) == SingletonHolder0013.Invoke(Setup);
                return false;
            }
        }

        private sealed class LineCreationContext
        {
            public Line2D Line;
            public DRModel2DPresenterSetup Setup;

            /// <summary>
            /// True only for a LineSupport2D on Line (per StaticHolder016 on its SupportLineHolder
            /// value) whose value equals the setup's.
            /// </summary>
            internal bool MatchesLineSetup(Support support)
            {
                if (support is LineSupport2D)
                {
                    if (StaticHolder016.Invoke(SupportLineHolder.Invoke(support as LineSupport2D), Line))
                        return SingletonHolder098.Invoke(support) == SingletonHolder0013.Invoke(Setup);
                }
                return false;
            }

            /// <summary>
            /// These two methods are not complements: a support that is not a line support, or a
            /// line support not on Line, makes both return false. For a line support on Line,
            /// exactly one of them returns true.
            /// </summary>
            internal bool IsNotSetupOnLine(Support support)
            {
                if (support is LineSupport2D)
                {
                    if (StaticHolder016.Invoke(SupportLineHolder.Invoke(support as LineSupport2D), Line))
                        return !(SingletonHolder098.Invoke(support) == SingletonHolder0013.Invoke(Setup));
                }
                return false;
            }
        }

        private sealed class LineSupportLineMatcher
        {
            public Line2D Line;

            /// <summary>
            /// Checks whether the line obtained from the line support matches Line, with no setup
            /// comparison.
            /// </summary>
            internal bool IsOnLine(Support support)
            {
                if (support is LineSupport2D)
                    return StaticHolder016.Invoke(SupportLineHolder.Invoke(support as LineSupport2D), Line);
                return false;
            }
        }

        private sealed class CommandFilterContext
        {
            /// <summary>
            /// Plain equality filter over ints against the captured Value.
            /// </summary>
            public int Value;

            internal bool MatchesValue(int value)
            {
                return value == Value;
            }
        }

        private sealed class CalcCaseSetupFilter
        {
            public DRModel2DPresenterSetup Setup;

            internal bool MatchesSetup(IDRCalcCase2D calcCase)
            {
                // Compares SelfHolder060 of the case with SelfHolder0262 of Setup. IsSetupCase
                // performs the identical test.
                return SelfHolder060.Invoke(calcCase) == SelfHolder0262.Invoke(Setup);
            }

            internal bool IsSetupCase(IDRCalcCase2D calcCase)
            {
                return SelfHolder060.Invoke(calcCase) == SelfHolder0262.Invoke(Setup);
            }
        }

        private sealed class InternalForceWallFilter
        {
            public MemberInternalForce InternalForce;

            internal bool MatchesInternalForce(Wall2D wall)
            {
                return SingletonHolder098.Invoke(wall) == SingletonHolder0092.Invoke(InternalForce);
            }
        }

        private sealed class CombinationGroupFilter
        {
            public IDRCalcCase2D Case;
            public DRModel2DPresenterSetup Setup;
            public int Index;

            internal bool HasCombinationMember(Model2DGroup group)
            {
                // A group qualifies only if SingletonHolder1017 accepts its members together with
                // Case as a ModelBase, and the group also carries an ICombinationParam attribute.
                // If Case is not a ModelBase, null is passed.
                if (SingletonHolder1017.Invoke(GroupMembersHolder.Invoke(group), Case as ModelBase))
                    return ((ModelBase)group).HasAttribute<ICombinationParam>();
                return false;
            }

            internal bool MatchesCombinationItem(CombinationItem item)
            {
                // Matches a combination item whose SelfHolder0442 value equals InstanceHolder0758
                // of Setup.
                return SelfHolder0442.Invoke(item) == InstanceHolder0758.Invoke(Setup);
            }

            internal bool MatchesIndex(IDRCalcCase2D calcCase)
            {
                // The case is cast with as, so a case that is not a ModelBase reaches
                // SingletonHolder098 as null. MatchesIndexOfCase repeats this test.
                return SingletonHolder098.Invoke(calcCase as ModelBase) == Index;
            }

            internal bool MatchesIndexOfCase(IDRCalcCase2D calcCase)
            {
                return SingletonHolder098.Invoke(calcCase as ModelBase) == Index;
            }
        }

        private sealed class ImpulseEntry
        {
            public LoadImpulse2D Impulse;

            internal bool MatchesOrigin(LoadImpulse2D impulse)
            {
                // Two impulses match when SingletonHolder0963 yields equal values for the
                // candidate and the captured Impulse.
                return SingletonHolder0963.Invoke(impulse) == SingletonHolder0963.Invoke(Impulse);
            }
        }

        private sealed class OriginFilter
        {
            public ItemOrigin Origin;
            public Func<LoadImpulse2D, bool> CachedPredicate;

            internal bool IsOriginPointLoad(LoadImpulse2D impulse)
            {
                // Only point-load impulses whose InstanceHolder0852 value equals Origin pass.
                // MatchesOriginPointLoad gives the same result.
                if (impulse is PointLoadImpulseBase2D)
                    return InstanceHolder0852.Invoke(impulse) == Origin;
                return false;
            }

            internal bool MatchesOriginPointLoad(LoadImpulse2D impulse)
            {
                if (impulse is PointLoadImpulseBase2D)
                    return InstanceHolder0852.Invoke(impulse) == Origin;
                return false;
            }
        }

        private sealed partial class LineLoadOriginFilter
        {
            /// <summary>
            /// Origin and the cached impulse predicate are declared here, and the class is split
            /// across partial declarations.
            /// </summary>
            public ItemOrigin Origin;
            public Func<LoadImpulse2D, bool> CachedPredicate;
        }
    }
}
