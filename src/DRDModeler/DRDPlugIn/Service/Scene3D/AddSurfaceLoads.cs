/*
 * Rebuilds the 3D scene's surface-load graphics for the load case chosen in the draw setup.
 * ExecuteTask first removes from the target model whatever the shared cache list holds. It then
 * reads the 2D model, picks the calc case whose operation id matches the setup, gathers that
 * case's user-entered surface load impulses and adjusts them by a coefficient from the scene
 * helper. Ordinary cases draw those impulses directly. Serviceability cases instead draw merged
 * combination impulses, split into two groups, and each group is drawn twice: once as calculated
 * and once as user input, each against its own maximum value.
 */
using CI.DataModel;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using System.Collections.Generic;
using System.Linq;



namespace DRDModeler.DRDPlugIn.Service.Scene3D
{
    /// <summary>
    /// Scene-builder task for surface loads with no state of its own, so all data comes in through
    /// ExecuteTask's arguments and the cache list it is given.
    /// </summary>
    internal class AddSurfaceLoads : ISceneBuilderTask<IDRDesignDataRepository, DRDSceneBuilderSetup>
    {
        public AddSurfaceLoads()
        {            
        }
        public void ExecuteTask(IDRDesignDataRepository source, DRDSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Removing the previous run's items first keeps repeated runs from stacking duplicate
            // load graphics, and clearing the list stops the same items being removed twice. This
            // happens even when the method returns early, so a missing model leaves the scene with
            // no surface loads.
            if (cache.Count > 0)
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }
            var drModel = source.DRDesignOperations.DRDesignModel2D;
            if (drModel == null)
            {              
                return;
            }
            // These starting values are always replaced, because the helper fills them as out
            // parameters; they are used only in the serviceability merge below.
            float LoadsCoefficientX = 1;
            float LoadsCoefficientZ = 1;
            float LoadsCoefficientGammaM = 1;
            var loadResultingCoef = StaticHelperMethodsFor3DScene.GetLoadReactiondCoefficient(source, setup, drModel, out LoadsCoefficientX, out LoadsCoefficientZ, out LoadsCoefficientGammaM);
            var LoadReactionScale = setup.DrawSetup.LoadReactionScale;

            if (drModel.Cases.Count > 0)
            {
                // Only the case whose operation id equals the setup's chosen id is drawn; if none
                // matches, nothing is added and the scene stays cleared.
                var actLoadCase = drModel.Cases.OfType<IDRCalcCase2D>().FirstOrDefault((IDRCalcCase2D x) => (x as ModelBase).OperationId == setup.DrawSetup.ActualIdLoadCase);
                if (actLoadCase != null)
                {
                    // Distinct keeps first-appearance order, so the loop below regroups impulses
                    // by master component. For master ids A, B, A in that order, the list becomes
                    // both A impulses, then the B impulse. Only impulses with user-input origin
                    // are taken here.
                    var masterId = actLoadCase.Impulses.OfType<SurfaceLoadImpulse2D>().Where((SurfaceLoadImpulse2D c) => c.Origin == ItemOrigin.UserInput).Select(c => c.MasterComponentOperationId).Distinct();
                    if (masterId != null)
                    {
                        List<LoadImpulse2D> loadImpulses = new List<LoadImpulse2D>();
                        foreach (var impulseId in masterId)
                        {
                            var LSI = actLoadCase.Impulses.OfType<SurfaceLoadImpulse2D>().Where(c => c.Origin == ItemOrigin.UserInput && c.MasterComponentOperationId == impulseId);
                            if (LSI != null)
                            {
                                loadImpulses.AddRange(LSI);
                            }
                        }
                        // The helper returns the impulses adjusted by the resulting load
                        // coefficient; when it returns an empty list, no surface load is drawn for
                        // this case.
                        var surfaceLoadImpulses = StaticHelperMethodsFor3DScene.UpdateLoadSurfaceLoadImpulses2DByLoadResultCoeficient(loadImpulses, loadResultingCoef);
                        if (surfaceLoadImpulses.Count > 0)
                        {
                            // Index 0 of the returned maxima is paired with the user-input drawing
                            // and index 1 with the calculated drawing in every call below.
                            var maxValueForLoad = StaticHelperMethodsFor3DScene.GetMaximalValueForLoads(drModel, actLoadCase);
                            var s = DRModel2DPresenter.GetScaleLoads(drModel.Member);
                            // Arrow spacing comes from the member-based load scale combined with
                            // the setup's load-reaction scale; both values are passed unchanged to
                            // every drawing call.
                            double arrowDistances = DRModel2DPresenter.GetLoadsArrowDistances(s, LoadReactionScale);
                            // For serviceability cases, the coefficient-adjusted list above only
                            // decides whether this branch runs. The impulses actually drawn come
                            // from merging the case's impulses in combination with the three
                            // coefficients.
                            if (actLoadCase.CalcCaseType == CalcCaseType.Serviceability)
                            {
                                var mergeLoadImpulsesInCombination = actLoadCase.MergeLoadImpulsesInCombination(LoadsCoefficientZ, LoadsCoefficientGammaM, LoadsCoefficientX);

                                // Only surface load impulses from the merged result are kept; if
                                // none remain, nothing is drawn for this case.
                                var SurfaceLoadImpulse2Ds = mergeLoadImpulsesInCombination?.Where(imp => imp as SurfaceLoadImpulse2D != null).ToList();
                                if (SurfaceLoadImpulse2Ds != null && SurfaceLoadImpulse2Ds.Count > 0)
                                {
                                    var SurfaceLoadImpulse2DsStickBorder = new List<LoadImpulse2D>();
                                    var SurfaceLoadImpulse2DsNonStickBorder = new List<LoadImpulse2D>();

                                    // The helper fills the two empty lists passed in, dividing the
                                    // merged impulses between them using the case, model and
                                    // setup.
                                    StaticHelperMethodsFor3DScene.GetSelectedAndUnselectedCombiImpulses(SurfaceLoadImpulse2Ds, SurfaceLoadImpulse2DsStickBorder, SurfaceLoadImpulse2DsNonStickBorder, actLoadCase, drModel, setup);
                                    if (SurfaceLoadImpulse2DsStickBorder.Count > 0)
                                    {                                       
                                        // Each drawing call gets the same cache list, so whatever
                                        // it holds when the task next runs is removed first. This
                                        // group is drawn with the colour type's default value,
                                        // calculated first and user input second.
                                        AddLoadsMethods.AddSurfaceLoadsMethod(
                                            SurfaceLoadImpulse2DsStickBorder,
                                            drModel,
                                            setup,
                                            target,
                                            cache,
                                            ItemOrigin.Calculated,
                                            maxValueForLoad[1],
                                            s,
                                            arrowDistances,
                                            default(CI.GraphicModel.Strategy.PointStrategy.ColorType));

                                        AddLoadsMethods.AddSurfaceLoadsMethod(
                                            SurfaceLoadImpulse2DsStickBorder,
                                            drModel,
                                            setup,
                                            target,
                                            cache,
                                            ItemOrigin.UserInput,
                                            maxValueForLoad[0],
                                            s,
                                            arrowDistances,
                                            default(CI.GraphicModel.Strategy.PointStrategy.ColorType));
                                    }
                                    // The second group gets the warning colour so it stands apart
                                    // from the first group in the scene.
                                    if (SurfaceLoadImpulse2DsNonStickBorder.Count > 0)
                                    {
                                        AddLoadsMethods.AddSurfaceLoadsMethod(
                                            SurfaceLoadImpulse2DsNonStickBorder,
                                            drModel,
                                            setup,
                                            target,
                                            cache,
                                            ItemOrigin.Calculated,
                                            maxValueForLoad[1],
                                            s,
                                            arrowDistances,
                                            CI.GraphicModel.Strategy.PointStrategy.ColorType.WarningColor);

                                        AddLoadsMethods.AddSurfaceLoadsMethod(
                                            SurfaceLoadImpulse2DsNonStickBorder,
                                            drModel,
                                            setup,
                                            target,
                                            cache,
                                            ItemOrigin.UserInput,
                                            maxValueForLoad[0],
                                            s,
                                            arrowDistances,
                                            CI.GraphicModel.Strategy.PointStrategy.ColorType.WarningColor);
                                    }
                                    // Returning here skips the ordinary drawing path; it is
                                    // reached only when merged surface impulses were found.
                                    return;
                                }
                            }
                            else
                            {                                
                                // Non-serviceability cases draw the coefficient-adjusted impulses
                                // directly, passing null for the colour type, unlike the
                                // serviceability groups.
                                AddLoadsMethods.AddSurfaceLoadsMethod(
                                    surfaceLoadImpulses,
                                    drModel,
                                    setup,
                                    target,
                                    cache,
                                    ItemOrigin.Calculated,
                                    maxValueForLoad[1],
                                    s,
                                    arrowDistances,
                                    null);


                                // The same list is drawn a second time as user input, against
                                // maximum index 0.
                                AddLoadsMethods.AddSurfaceLoadsMethod(
                                    surfaceLoadImpulses,
                                    drModel,
                                    setup,
                                    target,
                                    cache,
                                    ItemOrigin.UserInput,
                                    maxValueForLoad[0],
                                    s,
                                    arrowDistances,
                                    null);
                            }

                        }
                    }
                }
            }
        }
    }
}
