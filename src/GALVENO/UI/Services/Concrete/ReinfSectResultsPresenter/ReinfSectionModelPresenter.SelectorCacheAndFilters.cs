/*
 * Collects small predicate and accessor methods for the reinforced-section results presenter, plus
 * four single-field matcher classes. SelectorCache runs type tests on section components and bar
 * groups, compares the component attribute read through SelfInstanceHolder095, applies tolerance
 * checks to values read from points and edge covers, and reads fields from result entries; the
 * methods shown here read no instance fields. Each matcher class stores the component or entry it
 * compares against in a public field, which must be assigned before its match method is called.
 * Several methods have identical bodies under different names.
 */
using App;
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        internal sealed partial class SelectorCache
        {
            /// <summary>
            /// Casting to object makes the null test a plain reference comparison, so no overloaded
            /// != on the returned type is used.
            /// </summary>
            internal bool HasOneLoopedBar(IOneLoopedBar bar)
            {
                return (object)InstanceHolder0043.Get(bar) != null;
            }

            /// <summary>
            /// Compares the component's attribute with Concrete; the other IsAttributeKind methods
            /// below use the same accessor with other enum members.
            /// </summary>
            internal bool IsAttributeKindOne(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Concrete;
            }

            internal bool IsPolygonComponentChecked(ISectCompModel component)
            {
                // A null component already fails the type test, so the extra null check does not
                // change the result.
                return component is ModelPolygonComponent && component != null;
            }

            internal bool IsPolygonComponent(ISectCompModel component)
            {
                return component is ModelPolygonComponent;
            }

            internal bool IsReinforcementComponent(ISectCompModel component)
            {
                return component is IReinforcementComponent;
            }

            internal bool IsTendonComponent(ISectCompModel component)
            {
                return component is ITendonComponent;
            }

            internal bool IsPolygonComponentAlt(ISectCompModel component)
            {
                return component is ModelPolygonComponent;
            }

            internal bool IsReinforcementComponentAlt(ISectCompModel component)
            {
                return component is IReinforcementComponent;
            }

            internal bool IsTendonComponentAlt(ISectCompModel component)
            {
                return component is ITendonComponent;
            }

            internal bool IsXNotZero(Point point)
            {
                // Uses InstanceHolder113 with tolerance 0.0005, while IsXZero uses
                // InstanceHolder0342 with 1e-10, so IsXNotZero is not simply the negation of
                // IsXZero.
                return !InstanceHolder113.Invoke(SelfInstanceHolder094.Invoke(ref point), 0d, 0.0005);
            }

            internal bool IsXZero(Point point)
            {
                return InstanceHolder0342.Invoke(SelfInstanceHolder094.Invoke(ref point), 0d, 1e-10);
            }

            internal bool IsXZeroAlt(Point point)
            {
                return InstanceHolder0342.Invoke(SelfInstanceHolder094.Invoke(ref point), 0d, 1e-10);
            }

            internal double GetX(Point point)
            {
                return SelfInstanceHolder094.Invoke(ref point);
            }

            internal bool IsYZero(Point point)
            {
                return InstanceHolder0642.Invoke(SelfInstanceHolder094.Invoke(ref point), 0d, 1e-10);
            }

            internal bool IsYZeroAlt(Point point)
            {
                return InstanceHolder0642.Invoke(SelfInstanceHolder094.Invoke(ref point), 0d, 1e-10);
            }

            internal double GetY(Point point)
            {
                return SelfInstanceHolder094.Invoke(ref point);
            }

            internal bool IsYNotOne(Point point)
            {
                // SingletonHolder115 takes only the value and the tolerance 1e-09, with no target
                // value, and its result is negated.
                return !SingletonHolder115.Invoke(SelfInstanceHolder094.Invoke(ref point), 1e-09);
            }

            internal bool IsZNotZero(Point point)
            {
                // Same pattern as IsXNotZero, but the value is read through InstanceHolder0092
                // instead of SelfInstanceHolder094.
                return !InstanceHolder113.Invoke(InstanceHolder0092.Invoke(ref point), 0d, 0.0005);
            }

            internal bool IsZZero(Point point)
            {
                return InstanceHolder0342.Invoke(InstanceHolder0092.Invoke(ref point), 0d, 1e-10);
            }

            internal bool IsZZeroAlt(Point point)
            {
                return InstanceHolder0342.Invoke(InstanceHolder0092.Invoke(ref point), 0d, 1e-10);
            }

            internal double GetZ(Point point)
            {
                return InstanceHolder0092.Invoke(ref point);
            }

            internal bool IsWZero(Point point)
            {
                return InstanceHolder0642.Invoke(InstanceHolder0092.Invoke(ref point), 0d, 1e-10);
            }

            internal bool IsWZeroAlt(Point point)
            {
                return InstanceHolder0642.Invoke(InstanceHolder0092.Invoke(ref point), 0d, 1e-10);
            }

            internal double GetW(Point point)
            {
                return InstanceHolder0092.Invoke(ref point);
            }

            internal bool IsWNotOne(Point point)
            {
                return !SingletonHolder115.Invoke(InstanceHolder0092.Invoke(ref point), 1e-09);
            }

            internal bool IsPolygonOwner(ISectCompModel component)
            {
                return component is ModelPolygonComponent;
            }

            internal bool IsPolygonHost(ISectCompModel component)
            {
                return component is ModelPolygonComponent;
            }

            internal bool IsAttributeKindTwoOrEight(ISectCompModel component)
            {
                // Bar returns true without a second read; any other attribute is read again and
                // tested against Stirrup, so only Bar or Stirrup yields true.
                if (SelfInstanceHolder095.Get(component) != CssCompModelAttribute.Bar)
                {
                    return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Stirrup;
                }
                return true;
            }

            internal bool IsAttributeKindTwo(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Bar;
            }

            internal bool IsUniformSlabGroup(IReinfBarsGroupBase group)
            {
                return group is IReinfBarsGroupUniformSlab;
            }

            internal bool HasFlag1024(ISectCompModel component)
            {
                // Compares the whole attribute value to 1024 after an int cast, so a value with
                // extra bits set besides 1024 does not match.
                return (int)SelfInstanceHolder095.Get(component) == 1024;
            }

            /// <summary>
            /// The negated group tests return true for null, because the type test fails on null.
            /// </summary>
            internal bool IsNotUniformSlabGroup(IReinfBarsGroupBase group)
            {
                return !(group is IReinfBarsGroupUniformSlab);
            }

            internal bool IsNotUniformSlabGroupAlt(IReinfBarsGroupBase group)
            {
                return !(group is IReinfBarsGroupUniformSlab);
            }

            internal bool IsUniformSlabGroupAlt(IReinfBarsGroupBase group)
            {
                return group is IReinfBarsGroupUniformSlab;
            }

            internal bool IsUniformSlabGroupSecond(IReinfBarsGroupBase group)
            {
                return group is IReinfBarsGroupUniformSlab;
            }

            /// <summary>
            /// The result-entry readers below each return one value read through
            /// PrimaryValueHolder, SingletonHolder124 or LabelHolder; SectionPairMatcher compares
            /// entries on these same values.
            /// </summary>
            internal double GetPrimaryDimension(ResultEntry entry)
            {
                return PrimaryValueHolder.Get(entry);
            }

            internal double GetSecondaryDimension(ResultEntry entry)
            {
                return SingletonHolder124.Get(entry);
            }

            internal string GetLabel(ResultEntry entry)
            {
                return LabelHolder.Get(entry);
            }

            internal double GetPrimaryDimensionAlt(ResultEntry entry)
            {
                return PrimaryValueHolder.Get(entry);
            }

            internal double GetSecondaryDimensionAlt(ResultEntry entry)
            {
                return SingletonHolder124.Get(entry);
            }

            internal string GetLabelAlt(ResultEntry entry)
            {
                return LabelHolder.Get(entry);
            }

            internal double GetTertiaryDimension(ResultEntry entry)
            {
                return SingletonHolder124.Get(entry);
            }

            internal string GetDescription(ResultEntry entry)
            {
                return LabelHolder.Get(entry);
            }

            internal bool IsAttributeKindFour(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Strand;
            }

            internal bool IsSingleBarGroup(IReinfBarsGroupBase group)
            {
                int? count = StaticHolder010.Get(group);
                // A null count returns false rather than relying on the lifted comparison; the
                // count is read a second time and that second value is compared.
                if (count.HasValue)
                {
                    count = StaticHolder010.Get(group);
                    // Example: a count of 0 gives true, 3 gives false, and no value gives false.
                    return count < 1;
                }
                return false;
            }

            internal bool IsAttributeKindFourAlt(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Strand;
            }

            internal bool HasPositiveBarCount(IReinfBarsGroupBase group)
            {
                int? count = StaticHolder010.Get(group);
                if (count.HasValue)
                {
                    count = StaticHolder010.Get(group);
                    // Example: a count of 2 gives true, 0 gives false, and no value gives false,
                    // so this and IsSingleBarGroup can both be false for the same group.
                    return count > 0;
                }
                return false;
            }

            internal bool IsAttributeKindSixteen(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Tendon;
            }

            internal bool IsAttributeKindEight(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Stirrup;
            }

            internal bool IsAttributeKindEightAlt(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Stirrup;
            }

            internal bool HasValidEdgeCover(ICssEdgeCover edgeCover)
            {
                // Only an Absolute cover can be valid; a Relative cover returns false without
                // reading InstanceHolder036.
                if (StaticHolder027.Get(edgeCover) == EdgeCoverType.Absolute)
                {
                    // The bound is exclusive of -1: a value of 0 gives true, -1 gives false.
                    return InstanceHolder036.Get(edgeCover) > -1;
                }
                return false;
            }

            internal bool IsEdgeCoverTypeZero(ICssEdgeCover edgeCover)
            {
                return StaticHolder027.Get(edgeCover) == EdgeCoverType.Absolute;
            }

            internal bool IsEdgeCoverNearZero(ICssEdgeCover edgeCover)
            {
                // Reads through SelfInstanceHolder146, not the InstanceHolder036 accessor used by
                // HasValidEdgeCover, and tests it against 0 with tolerance 1e-05.
                return SingletonHolder102.Invoke(SelfInstanceHolder146.Get(edgeCover), 0d, 1e-05);
            }

            internal bool IsEdgeCoverTypeOne(ICssEdgeCover edgeCover)
            {
                return StaticHolder027.Get(edgeCover) == EdgeCoverType.Relative;
            }

            internal bool IsAttributeKindTwoAlt(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Bar;
            }

            internal bool IsAttributeKindEightAlt2(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Stirrup;
            }

            internal bool IsAttributeKindFourAlt2(ISectCompModel component)
            {
                return SelfInstanceHolder095.Get(component) == CssCompModelAttribute.Strand;
            }

            internal double GetXAlt(Point point)
            {
                return SelfInstanceHolder094.Invoke(ref point);
            }
        }

        private sealed class ResultPolygonFilter
        {
            /// <summary>
            /// The component whose SingletonHolder047 value Matches looks for; assign it before
            /// calling Matches.
            /// </summary>
            public ISectCompModel Component;

            internal bool Matches(IResultComponentBase resultComponent)
            {
                // Result components of any other type are rejected before StaticHolder107 is read.
                if (resultComponent is ResultPolygonComponent)
                {
                    return StaticHolder107.Get(resultComponent) == SingletonHolder047.Get(Component);
                }
                return false;
            }
        }

        private sealed class BarsGroupMembershipFilter
        {
            /// <summary>
            /// The component whose StaticHolder14 value is searched for in each group's
            /// InstanceHolder0712 sequence.
            /// </summary>
            public ISectCompModel Component;

            internal bool Contains(IReinfBarsGroupBase group)
            {
                // Enumerable.Contains with the default equality comparer for object decides
                // membership, so the match depends on the element type's Equals.
                return InstanceHolder0712.Get(group).Contains<object>(StaticHolder14.Get(Component));
            }
        }

        private sealed class ResultPolygonMatcher
        {
            /// <summary>
            /// Same role and comparison as ResultPolygonFilter.Component.
            /// </summary>
            public ISectCompModel Component;

            internal bool Matches(IResultComponentBase resultComponent)
            {
                if (resultComponent is ResultPolygonComponent)
                {
                    return StaticHolder107.Get(resultComponent) == SingletonHolder047.Get(Component);
                }
                return false;
            }
        }

        private sealed partial class SectionPairMatcher
        {
            /// <summary>
            /// The entry every candidate is compared with; assign it before calling Matches.
            /// </summary>
            public ResultEntry target;

            internal bool Matches(ResultEntry entry)
            {
                // The checks short-circuit in order: label, SingletonHolder124 value within 1e-05,
                // PrimaryValueHolder value within 1e-10, then the angle value within 1e-06; the
                // first failure returns false.
                if (SelfInstanceHolder078.Invoke(LabelHolder.Get(entry), LabelHolder.Get(target)))
                {
                    if (InstanceHolder113.Invoke(SingletonHolder124.Get(entry), SingletonHolder124.Get(target), 1e-05))
                    {
                        if (InstanceHolder113.Invoke(PrimaryValueHolder.Get(entry), PrimaryValueHolder.Get(target), 1e-10))
                        {
                            // Both entries pass through an as-cast, so an entry that is not an
                            // AngleResultEntry reaches InstanceHolder1102 as null.
                            return InstanceHolder113.Invoke(InstanceHolder1102.Get(entry as AngleResultEntry), InstanceHolder1102.Get(target as AngleResultEntry), 1e-06);
                        }
                    }
                }
                // Reached when the label or either of the first two value comparisons fails.
                return false;
            }
        }
    }
}
