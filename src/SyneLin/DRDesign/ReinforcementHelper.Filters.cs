/*
 * Small holder classes whose public fields carry values that are set before their methods are used
 * as predicates, for example as delegates to LINQ queries. They test integers for equality,
 * compare a kind from GildedHarborHolder.GetKind with a stored key, check whether a point lies on
 * one polygon segment within a tolerance, and check whether any model in a group uses a
 * reinforcement.
 */
using SyneLin.OpenModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.CrossSection;
using System.Linq;
using System;

namespace SyneLin.DRDesign
{
    public static partial class ReinforcementHelper
    {
        private sealed partial class ReinforcementModelFilter
        {
            internal bool AnyModelMatches(Model2DGroup group)
            {
                // The delegate is created on the first call and stored in ModelPredicate, so later
                // calls reuse it. Any stops at the first model that uses Reinforcement and returns
                // false when GetModels yields no match.
                return Enumerable.Any<ModelBase>(Singletons.SingletonHolder1202.GetModels(group), ModelPredicate ?? (ModelPredicate = ModelMatchesReinforcement));
            }

            internal bool ModelMatchesReinforcement(ModelBase model)
            {
                return Singletons.Holder1222.UsesReinforcement(model, Reinforcement);
            }
        }

        private sealed class PolygonPointFilter
        {
            public CI.Geometry2D.IPolygon2D Polygon;
            public int Index;
            public Func<System.Windows.Point, bool> PointPredicate;

            internal bool IsPointInPolygon(System.Windows.Point point)
            {
                // The point passes only when its distance to the segment at Index is zero within
                // 0.0001. A point at distance 0.00005 passes, and one at 0.001 fails.
                return Singletons.GlacierAnchor.IsZero(Singletons.SingletonHolder605.GetDistance(point, Singletons.SingletonHolder11110.GetSegment(Polygon, Index)), 0.0001);
            }
        }

        private sealed class IndexPairFilter
        {
            public int FirstIndex;
            public int SecondIndex;

            internal bool MatchesFirstIndex(int index)
            {
                return index == FirstIndex;
            }

            internal bool MatchesSecondIndex(int index)
            {
                return index == SecondIndex;
            }
        }

        private sealed class IntValueFilter
        {
            public int Value;
            public Func<int, bool> IntPredicate;

            internal bool MatchesValue(int value)
            {
                return value == Value;
            }
        }

        private sealed class MemberPartKeyFilter
        {
            public int MemberPartKey;

            internal bool MatchesMemberPartKey(MemberPart memberPart)
            {
                // The kind is read from each member part on every call and compared with
                // MemberPartKey by plain integer equality.
                return Singletons.GildedHarborHolder.GetKind(memberPart) == MemberPartKey;
            }
        }

        private sealed class IntKeyFilter
        {
            public int Key;
            public Func<int, bool> KeyPredicate;

            internal bool MatchesKey(int key)
            {
                return key == Key;
            }
        }

        private sealed class WallKeyFilter
        {
            public Wall2D Wall;

            internal bool MatchesWallKey(int key)
            {
                // The wall's kind is computed again on every call, so a change to Wall takes
                // effect on the next test.
                return key == Singletons.GildedHarborHolder.GetKind(Wall);
            }
        }

        private sealed class ModelKeyFilter
        {
            public int ModelKey;
            public Func<ModelBase, bool> ModelPredicate;

            internal bool MatchesModelKey(ModelBase model)
            {
                return Singletons.GildedHarborHolder.GetKind(model) == ModelKey;
            }
        }
    }
}
