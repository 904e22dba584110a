/*
 * Each nested filter holds one target object and answers whether a Model2DGroup contains a model
 * that the StaticHolder016.Matches overload for that target's type accepts. Each filter builds the
 * delegate for its own match method on first use and stores it in a field, so later calls reuse
 * that delegate instead of creating a new one. The target field must be set before a query runs,
 * because the match method reads it again for every element. ExtentAccumulator instead adds a
 * measure of a scene's bounds to a running total.
 */
using App.Singletons;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        private sealed partial class ReinforcementGroupModel
        {
            /// <summary>
            /// Returns true at the first model in the group's list that matches Reinforcement; an
            /// empty list gives false. The predicate is created once and kept in MatchPredicate, so
            /// repeated calls share one delegate.
            /// </summary>
            internal bool HasAnyModel(Model2DGroup group)
            {
                return ModelGroupAccessor.GetModels(group).Any(
                    MatchPredicate ?? (MatchPredicate = MatchesReinforcement));
            }

            /// <summary>
            /// This is the method the cached predicate wraps; the Matches overload is picked at
            /// compile time from the declared type of Reinforcement.
            /// </summary>
            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    Reinforcement);
            }
        }

        /// <summary>
        /// Targets an IReinforcement2D; assign reinforcement before calling HasAnyModelInList.
        /// </summary>
        private sealed class InterfaceReinforcementListFilter
        {
            public IReinforcement2D reinforcement;

            /// <summary>
            /// Null until the first query, then a delegate bound to this instance; since it reads
            /// the field on each call, changing reinforcement later still changes the result.
            /// </summary>
            public Func<ModelBase, bool> cachedPredicate;

            public InterfaceReinforcementListFilter()
            {
            }

            internal bool HasAnyModelInList(Model2DGroup group)
            {
                IList<ModelBase> source = ModelGroupAccessor.GetModels(group);
                // The delegate is copied to a local, created and stored only if still null, then
                // passed to Any, which stops at the first match.
                Func<ModelBase, bool> obj = cachedPredicate;
                if (obj == null)
                {
                    obj = (cachedPredicate = MatchesReinforcement);
                }
                return source.Any(obj);
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        /// <summary>
        /// Same contract as the list filter above, written with the ?? form; both send
        /// IReinforcement2D targets to the same Matches overload.
        /// </summary>
        private sealed class InterfaceReinforcementFilter
        {
            public IReinforcement2D reinforcement;

            public Func<ModelBase, bool> cachedPredicate;

            public InterfaceReinforcementFilter()
            {
            }

            internal bool HasAnyModel(Model2DGroup group)
            {
                return ModelGroupAccessor.GetModels(group).Any(
                    cachedPredicate ?? (cachedPredicate = MatchesReinforcement));
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        /// <summary>
        /// The field is declared as Reinforcement2D, so the Matches call binds to the overload that
        /// accepts that type; changing the field's type could change which overload runs.
        /// </summary>
        private sealed class ReinforcementAnyFilter
        {
            public Reinforcement2D reinforcement;

            public Func<ModelBase, bool> cachedPredicate;

            public ReinforcementAnyFilter()
            {
            }

            internal bool HasAnyModel(Model2DGroup group)
            {
                return ModelGroupAccessor.GetModels(group).Any(
                    cachedPredicate ?? (cachedPredicate = MatchesReinforcement));
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        private sealed class ReinforcementListFilter
        {
            public Reinforcement2D reinforcement;

            public Func<ModelBase, bool> cachedPredicate;

            public ReinforcementListFilter()
            {
            }

            internal bool HasAnyModelInList(Model2DGroup group)
            {
                IList<ModelBase> source = ModelGroupAccessor.GetModels(group);
                Func<ModelBase, bool> obj = cachedPredicate;
                if (obj == null)
                {
                    obj = (cachedPredicate = MatchesReinforcement);
                }
                return source.Any(obj);
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        private sealed class ReinforcementCachedListFilter
        {
            public Reinforcement2D reinforcement;

            public Func<ModelBase, bool> cachedPredicate;

            public ReinforcementCachedListFilter()
            {
            }

            /// <summary>
            /// Same lazy caching as the other list filters: the first call stores the delegate, and
            /// every later call on this instance reuses it.
            /// </summary>
            internal bool HasAnyModelInList(Model2DGroup group)
            {
                IList<ModelBase> source = ModelGroupAccessor.GetModels(group);
                Func<ModelBase, bool> obj = cachedPredicate;
                if (obj == null)
                {
                    obj = (cachedPredicate = MatchesReinforcement);
                }
                return source.Any(obj);
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        /// <summary>
        /// Same caching pattern, but the target is a Hanging, so the call binds to the Matches
        /// overload for Hanging.
        /// </summary>
        private sealed class HangingListFilter
        {
            /// <summary>
            /// Must be assigned before HasAnyModelInList runs, since MatchesHanging reads it for
            /// each model.
            /// </summary>
            public Hanging hanging;

            public Func<ModelBase, bool> cachedPredicate;

            public HangingListFilter()
            {
            }

            internal bool HasAnyModelInList(Model2DGroup group)
            {
                IList<ModelBase> source = ModelGroupAccessor.GetModels(group);
                Func<ModelBase, bool> obj = cachedPredicate;
                if (obj == null)
                {
                    obj = (cachedPredicate = MatchesHanging);
                }
                return source.Any(obj);
            }

            internal bool MatchesHanging(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    hanging);
            }
        }

        private sealed class ReinforcementListMatcher
        {
            public Reinforcement2D reinforcement;

            public Func<ModelBase, bool> cachedPredicate;

            public ReinforcementListMatcher()
            {
            }

            internal bool HasAnyModelInList(Model2DGroup group)
            {
                IList<ModelBase> source = ModelGroupAccessor.GetModels(group);
                Func<ModelBase, bool> obj = cachedPredicate;
                if (obj == null)
                {
                    obj = (cachedPredicate = MatchesReinforcement);
                }
                return source.Any(obj);
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        private sealed class ReinforcementPlainFilter
        {
            public Reinforcement2D reinforcement;

            public Func<ModelBase, bool> cachedPredicate;

            public ReinforcementPlainFilter()
            {
            }

            internal bool HasAnyModel(Model2DGroup group)
            {
                return ModelGroupAccessor.GetModels(group).Any(
                    cachedPredicate ?? (cachedPredicate = MatchesReinforcement));
            }

            internal bool MatchesReinforcement(ModelBase model)
            {
                return StaticHolder016.Matches(model,
                    reinforcement);
            }
        }

        private sealed class ExtentAccumulator
        {
            /// <summary>
            /// Running total that starts at zero on construction; each ComputeExtent call adds to
            /// it, and nothing here resets it.
            /// </summary>
            public double extent;

            public ExtentAccumulator()
            {
            }

            /// <summary>
            /// Adds the measure of the scene's bounds to extent. Example: with extent at 2.5 and a
            /// measure of 4.0, extent becomes 6.5; a second scene measuring 1.0 makes it 7.5.
            /// </summary>
            internal void ComputeExtent(Scene2D scene)
            {
                double extent = this.extent;
                // The bounds are held in a local because Measure takes the rectangle by ref, and a
                // ref argument must be a variable rather than a method's return value.
                Rect rect = InstanceHolder0397.GetBounds(scene);
                this.extent =
                    extent + TokenHolder138.Measure(ref rect);
            }
        }
    }
}
