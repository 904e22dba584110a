/*
 * Two helper classes answer whether a model group contains a model that matches a given member
 * internal force. Each one gets the group's models from SingletonHolder1202, then tests them with
 * a caller-supplied predicate or, if none is set, with its own member comparison. The two classes
 * hold the same code.
 */
using System;
using System.Collections.Generic;
using CI.Common.Models;
using CI.Math;
using CI.GraphicModel;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using Singletons;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// InternalForce creation
    /// </summary>
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        private sealed class InternalForceMatchOne
        {
            public MemberInternalForce Member;
            public Func<ModelBase, bool> MatchPredicate;

            internal bool HasMatchingModel(Model2DGroup group)
            {
                IList<ModelBase> models = SingletonHolder1202.GetKind(group);
                // The default is stored in the field, so later calls keep using IsSameMember until
                // a caller replaces it.
                if (MatchPredicate == null)
                {
                    MatchPredicate = IsSameMember;
                }

                // This is false when the list is empty.
                return models.Any(MatchPredicate);
            }

            internal bool IsSameMember(ModelBase model)
            {
                // A model matches when the key read from it equals the key read from Member under
                // the type's == operator.
                return GildedHarborHolder.GetKind(model) == Holder0693.GetKind(Member);
            }
        }

        private sealed class InternalForceMatchTwo
        {
            public MemberInternalForce Member;
            public Func<ModelBase, bool> MatchPredicate;

            internal bool HasMatchingModel(Model2DGroup group)
            {
                IList<ModelBase> models = SingletonHolder1202.GetKind(group);
                if (MatchPredicate == null)
                {
                    MatchPredicate = IsSameMember;
                }

                // As in the first class, the stored predicate is reused on every later call.
                return models.Any(MatchPredicate);
            }

            internal bool IsSameMember(ModelBase model)
            {
                return GildedHarborHolder.GetKind(model) == Holder0693.GetKind(Member);
            }
        }
    }
}
