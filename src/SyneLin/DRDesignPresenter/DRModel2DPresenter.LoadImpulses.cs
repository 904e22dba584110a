/*
 * Draws a calculation case's load impulses into a 2D scene. PresentLoadImpulses first asks for
 * unit-weight impulses scaled by the setup's step sizes, and if that yields a list it draws it as
 * one group. Otherwise it picks a reference calc case from the combination data. It then splits
 * the case's impulses into those matching the reference, drawn in the default color, and the rest,
 * drawn in the comparison color. Each group passes through DrawLoadGroup, which runs load, stress
 * and point-item writers into a fresh sub-scene and nests that sub-scene into the target scene
 * only when it has content. DrawImpulseItems adds point loads, routing prevailing ones into the
 * sub-scene and all others straight into the main scene.
 */
using CI.PresentationStrategy;
using CI.SceneDrw2D;
using CI.Math;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common.Descriptors;
using CI.BasicTypes;
using SyneLin.DRDesign;
namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Returns false only when there is no unit-weight list and no group carries a combination
        /// parameter with items. equalLoadSize reaches the writers as hideLowStrain only on the
        /// unit-weight path; the split path always passes true.
        /// </summary>
        private static bool PresentLoadImpulses(IDRModel2D model, IDRCalcCase2D calcCase, Scene2D scene, DRModel2DPresenterSetup setup, double transformLoadImpulsesForceValue, IDictionary<Type, double> maxLoadValues, ItemOrigin origins, bool equalLoadSize = true)
        {
            var combinationFilter = new CombinationGroupFilter();
            combinationFilter.Case = calcCase;
            combinationFilter.Setup = setup;
            // -10 is not positive, so DrawImpulseItems never marks a load as prevailing when
            // called through this method.
            var prevailingLoader = -10;

            double appearanceFactorForce;
            // A missing setup or a step size below 1E-06 in magnitude gives 0.0 here. For example,
            // ForcesStepSize 5E-07 yields 0.0, whereas DrawImpulseItems maps the same value to
            // 1.0.
            if (setup == null || (Math.Abs(setup.ForcesStepSize) < 1E-06d))
            {
                appearanceFactorForce = 0.0;
            }
            else
            {
                appearanceFactorForce = setup.ForcesStepSize;
            }
            double appearanceFactorMoment;
            if (setup == null || (Math.Abs(setup.MomentsStepSize) < 1E-06d))
            {
                appearanceFactorMoment = 0.0;
            }
            else
            {
                appearanceFactorMoment = setup.MomentsStepSize;
            }
            double appearanceFactorForceStress;
            if (setup == null || (Math.Abs(setup.StrainsStepSize) < 1E-06d))
            {
                appearanceFactorForceStress = 0.0;
            }
            else
            {
                appearanceFactorForceStress = setup.StrainsStepSize;
            }
            // The factors are passed in the order moment, strain, force, which differs from the
            // order they are computed above.
            IList<LoadImpulse2D> loadImpulses = LoadImpulse2D.GetLoadImpulsesOfUnitWeight(calcCase, appearanceFactorMoment, appearanceFactorForceStress, appearanceFactorForce);
            // A null list sends control to the combination-based split below.
            if (loadImpulses != null)
            {
                DrawLoadGroup(model, calcCase, loadImpulses, scene, setup, transformLoadImpulsesForceValue, maxLoadValues, origins, prevailingLoader, GetDefaultLoadColor, equalLoadSize);
                return true;
            }
            else
            {
                // Takes the first Model2DGroup the filter accepts as having a combination member,
                // then that group's first ICombinationParam attribute.
                var combParam = model.GetAll<Model2DGroup>().FirstOrDefault(combinationFilter.HasCombinationMember)
                    ?.GetAttributesOfType<ICombinationParam>()
                    .FirstOrDefault();
                if (combParam == null || combParam.Combination?.Items == null || combParam.Combination.Items.Count <= 0)
                {
                    return false;
                }

                // Keeps the setup's combination index when any item matches the filter; otherwise
                // falls back to the first item's index.
                combinationFilter.Index = combParam.Combination.Items.Any(combinationFilter.MatchesCombinationItem)
                    ? setup.CombinationIndex
                    : combParam.Combination.Items.FirstOrDefault().Index;

                var calcCases = model.CalcCases.OfType<IDRCalcCase2D>();
                // Falls back to the first 2D calc case when none matches the chosen index.
                var referenceCalcCase = calcCases.Any(combinationFilter.MatchesIndex)
                    ? calcCases.FirstOrDefault(combinationFilter.MatchesIndexOfCase)
                    : calcCases.FirstOrDefault();

                var loadImpulses_maincalccase = new List< LoadImpulse2D > ();
                var loadImpulses_compcalccase = new List< LoadImpulse2D > ();
                // Each impulse lands in exactly one list: main if the reference case holds an
                // impulse whose origin matches, comparison otherwise.
                foreach (var impulse in calcCase.LoadImpulses)
                {
                    var impulseEntry = new ImpulseEntry();
                    impulseEntry.Impulse = impulse;
                    if (referenceCalcCase.LoadImpulses.Any(impulseEntry.MatchesOrigin))
                    {
                        loadImpulses_maincalccase.Add(impulseEntry.Impulse);
                    }
                    else
                    {
                        loadImpulses_compcalccase.Add(impulseEntry.Impulse);
                    }
                }

                // The comparison group is drawn first, so the main group's sub-scene is inserted
                // into scene after it.
                if (loadImpulses_compcalccase.Count > 0)
                {
                    DrawLoadGroup(model, calcCase, loadImpulses_compcalccase, scene, setup, transformLoadImpulsesForceValue, maxLoadValues, origins, prevailingLoader, GetComparisonLoadColor, true);
                }
                if (loadImpulses_maincalccase.Count > 0)
                {
                    DrawLoadGroup(model, calcCase, loadImpulses_maincalccase, scene, setup, transformLoadImpulsesForceValue, maxLoadValues, origins, prevailingLoader, GetDefaultLoadColor, true);
                }
                return true;
            }
        }

        /// <summary>
        /// The writers run in a fixed order: loads, stresses, then point items. All three can add
        /// to either scene or resultScene. If resultScene's fitted bounds stay empty it is not
        /// nested, so scene only receives what the writers added to it directly.
        /// </summary>
        private static void DrawLoadGroup(IDRModel2D model, IDRCalcCase2D calcCase, IEnumerable<LoadImpulse2D> loadImpulses, Scene2D scene, DRModel2DPresenterSetup setup, double transformLoadImpulsesForceValue, IDictionary<Type, double> maxLoadValues, ItemOrigin origins, int prevailingLoader, Func<DRModel2DPresenterSetup, LoadImpulse2D, bool, Color> colorEvaluator, bool hideLowStrain = true)
        {
            var resultScene = new Scene2D();
            WriteSceneLoad(model, calcCase, loadImpulses, scene, resultScene, setup, transformLoadImpulsesForceValue, maxLoadValues, origins, prevailingLoader, colorEvaluator, hideLowStrain);
            WriteSceneLoadStress(model, calcCase, loadImpulses, scene, resultScene, setup, transformLoadImpulsesForceValue, maxLoadValues, origins, prevailingLoader, colorEvaluator, hideLowStrain);
            DrawImpulseItems(model, calcCase, loadImpulses, scene, resultScene, setup, transformLoadImpulsesForceValue, maxLoadValues, origins, prevailingLoader, colorEvaluator, hideLowStrain);
            Rect boundsFitted = resultScene.GetBoundsFitted();
            if (!boundsFitted.IsEmpty)
            {
                scene.Insert(resultScene, 1.0, 0.0, default, "", null, "");
            }

        }

        private static void DrawImpulseItems(IDRModel2D model, IDRCalcCase2D calcCase, IEnumerable<LoadImpulse2D> loadImpulses, Scene2D scene, Scene2D resultScene, DRModel2DPresenterSetup setup, double transformLoadImpulsesForceValue, IDictionary<Type, double> maxLoadValues, ItemOrigin origins, int prevailingLoader, Func<DRModel2DPresenterSetup, LoadImpulse2D, bool, Color> colorEvaluator, bool hideLowStrain = true)
        {
            // The filter is bound to the requested origin before both the early-exit check and the
            // loop selection use it.
            var originFilter = new OriginFilter();
            originFilter.Origin = origins;
            // Returns early when no impulse passes the origin point-load check, which also skips
            // the max-value evaluation below.
            if (!loadImpulses.Any(originFilter.IsOriginPointLoad))
            {
                return;
            }

            double transformValue = 0.0;
            double transformValueForce = 0.0;
            double transformValueMoment = 0.0;
            // When hideLowStrain is false, the force and moment factors take their step size, or
            // 1.0 if it is near zero. The strain factor takes StrainsStepSize as is, even when it
            // is zero.
            if (!hideLowStrain)
            {
                if (setup == null || (Math.Abs(setup.ForcesStepSize) < 1E-06))
                {
                    transformValueForce = 1.0;
                }
                else
                {
                    transformValueForce = setup.ForcesStepSize;
                }
                if (setup == null || (Math.Abs(setup.MomentsStepSize) < 1E-06))
                {
                    transformValueMoment = 1.0;
                }
                else
                {
                    transformValueMoment = setup.MomentsStepSize;
                }
                transformValue = (setup != null) ? setup.StrainsStepSize : 1.0;
            }

            // These flags tell the evaluator whether the origin is Start or End; for any other
            // origin both are false.
            bool valueArgument = origins == ItemOrigin.Start;
            bool valueArgument2 = origins == ItemOrigin.End;
            IDictionary<Type, double> joinMaxLoadValues = EvaluationOfMaxLoadValuesProvider.Evaluate(model, calcCase, setup, valueArgument, valueArgument2);

            foreach (LoadImpulse2D loadImpulse in loadImpulses.Where(originFilter.MatchesOriginPointLoad))
            {
                if (IsMLoadOrNLoad(setup, loadImpulse, joinMaxLoadValues))
                {
                    // The strain factor is the default. The axial-force check takes precedence
                    // over the moment check. For example, StrainsStepSize 0 on a load that is
                    // neither axial nor moment gives 0, which the 0.001 test then skips.
                    double loadValue = transformValue;
                    if (!hideLowStrain)
                    {
                        if (IsAxialForceLoad(calcCase, loadImpulse))
                        {
                            loadValue = transformValueForce;
                        }
                        else if (IsMomentLoad(calcCase, loadImpulse))
                        {
                            loadValue = transformValueMoment;
                        }
                        if (Math.Abs(loadValue) < 0.001 || double.IsNaN(loadValue))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // With hideLowStrain true, every selected load is drawn with factor 1.0
                        // and none is skipped.
                        loadValue = 1.0;
                    }
                    bool hideLowStrain3;
                    // A load counts as prevailing only when prevailingLoader is positive, its
                    // LoadType equals it, and either its origin is Start or the case uses
                    // stress-strain input.
                    if (prevailingLoader > 0)
                    {
                        bool isPztLoad;
                        if (loadImpulse.LoadType == prevailingLoader)
                        {
                            isPztLoad = loadImpulse.Origin == ItemOrigin.Start || (calcCase.LoadInputType == LoadInputType.StressStrain);
                        }
                        else
                        {
                            isPztLoad = false;
                        }
                        hideLowStrain3 = isPztLoad;
                    }
                    else
                    {
                        hideLowStrain3 = false;
                    }
                    bool shouldShowZeroLoad = hideLowStrain3;
                    Point point = default(Point);
                    // Because of short-circuiting, the point lookup only runs for End origin in
                    // stress-strain cases. In every other case point stays default(Point) when
                    // passed to CreatePointCombLoad.
                    bool shouldMoveUp = origins == ItemOrigin.End
                        && calcCase.LoadInputType == LoadInputType.StressStrain
                        && EffectiveStrengthProvider.GetPointWithEffectiveStrength(model, loadImpulse as PointLoadImpulseBase2D, out point);
                    // Prevailing loads get the prevailing color without consulting the evaluator;
                    // other loads pass shouldMoveUp to the evaluator.
                    Color color = shouldShowZeroLoad ? GetPrevailingLoadColor(setup) : colorEvaluator(setup, loadImpulse, shouldMoveUp);
                    Scene2D loadScene = LoadItemComposite.CreatePointCombLoad(model, setup, loadImpulse as PointLoadImpulseBase2D, transformLoadImpulsesForceValue, loadValue, color, shouldShowZeroLoad, joinMaxLoadValues, point);
                    if (loadScene != null)
                    {
                        // Prevailing loads go into the sub-scene, so they count toward
                        // DrawLoadGroup's bounds test and are nested with the group; all others go
                        // straight into scene.
                        if (shouldShowZeroLoad)
                        {
                            resultScene.Insert(loadScene, 1.0, 0.0, default, "", null, "");
                        }
                        else
                        {
                            scene.Insert(loadScene, 1.0, 0.0, default, "", null, "");
                        }
                    }
                }
            }
        }
    }
}
