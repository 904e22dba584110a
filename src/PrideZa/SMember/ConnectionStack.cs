/*
 * Adds concrete check results of steel members' connected concrete beams to a 3D scene.
 * ExecuteTask walks the members of the steel structure model, takes each member's first connected
 * beam and goes on only when that beam's material is IMatConcrete. It then picks a drawing path by
 * the solver analysis type from the setup: zone colours from stored check results for First, or
 * per-cross-section and per-member values from FrameNonLinear or XFEMNonLinear results. Every
 * created view item is added to the target model and appended to the shared cache list, so the
 * caller can track what was built. GetMaxConcreteRatios and GetGMax choose which result index to
 * show when no position is selected. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Concrete.Results;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Presentation.Scene3D;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Helpers;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services.RCS;

namespace PrideZa.SMember
{
    #region Connection stack configuration

    /// <summary>
    /// Scene builder task which adds the concrete results of the connected members to the scene.
    /// </summary>
    class ConnectionStack : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Runs once per scene build; both target and cache are written to by every drawing path
        /// below, and cache is also passed to the toggles at the start, so it must be a live,
        /// writable list.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // The two further TogglePlugin calls run only when
            // ComponentTreeWindowDictionary.TogglePlugin returns a count above zero for the cache.
            if (ComponentTreeWindowDictionary.TogglePlugin(cache) > 0)
            {
                ProjectInfoWindowDictionary.TogglePlugin(target, cache);
                VectorCollectionWindowDictionary.TogglePlugin(cache);
            }

            // steelSub is filled through the out parameter and is read only by the skip test for
            // SMember models inside the loop.
            ISubStructure steelSub;
            // The container passed in is the ISubStructure taken from the
            // CommandCollectionWindowDictionary result for the source.
            bool res = DiskSetWindowDictionary.TogglePlugin(CommandCollectionWindowDictionary.TogglePlugin(source).GetContainer<ISubStructure>(), BitmapInvokerWindowDictionary.TogglePlugin(source), out steelSub);

            // The as cast gives null when the source model is not an ISteelStructureModel; the
            // task then ends with nothing added if SelectionEditor.TogglePlugin yields null.
            ISteelStructureModel steel = PageLoaderWindowDictionary.TogglePlugin(source) as ISteelStructureModel;
            if (SelectionEditor.TogglePlugin(steel) == null)
                return;

            IEnumerable<IMemberInSubstructureModel> memberModels = DeviceCollectionImageSerializer.TogglePlugin(SelectionEditor.TogglePlugin(steel));
            // Each member is handled on its own, so a skip or a missing result for one member does
            // not stop the others.
            foreach (IMemberInSubstructureModel item in memberModels)
            {
                // plot free space for steel members
                if (StubEventArgsWindowDictionary.TogglePlugin(source) == Structure.StructureModelType.SMember && BuilderInvoker.TogglePlugin(ContextLayout.TogglePlugin(steelSub)).Any(delegate (IDesignMemberInSubStructure o) { return SymbolConverter.TogglePlugin(o) == SymbolConverter.TogglePlugin(PackageEditorImageSerializer.TogglePlugin(item)); }))
                    continue;

                // Only the first connected beam is checked. If a member has none, it is skipped
                // and the remaining members are still processed.
                IConnectedBeam con = ConditionTokenImageSerializer.TogglePlugin(EditorServiceImageSerializer.TogglePlugin(item)).FirstOrDefault();
                // A member with no connected beam adds nothing to the scene.
                if (con == null)
                    continue;

                // Only the material at index 0 of the connected beam is tested; a beam whose
                // material there is not IMatConcrete is passed over.
                if (ControlInvoker.TogglePlugin(DriveTable.TogglePlugin(NetworkTree.TogglePlugin(PluginLoader.TogglePlugin(NetworkEventArgsImageSerializer.TogglePlugin(con))), 0)) is IMatConcrete)
                {
                    // ViewLayout.TogglePlugin takes the analysis type by ref, so it is first
                    // copied into a local.
                    SetupAnalysisType type = SelectionStack.TogglePlugin(NetworkFactoryWindowDictionary.TogglePlugin(setup));
                    // Analysis types other than the three listed, such as NonLinear, draw nothing
                    // for this member.
                    switch (ViewLayout.TogglePlugin(ref type))
                    {
                        case AnalysisModel.SolverAnalysisType.First:
                            // Linear results come from the stored check results of this member,
                            // keyed by load case.
                            SetConcreteZoneResults(source, item, target, cache, setup);
                            break;
                        case AnalysisModel.SolverAnalysisType.FrameNonLinear:
                            {
                                // A null checkResults is passed through as null, and
                                // SetConcreteZoneFrameNLAResults then returns without drawing.
                                SMemberCheckResults checkResults = GetCheckResults(source);
                                // FrameNonLinear reads its results through ClientFactory, the same
                                // choice GetMaxConcreteRatios makes for this type.
                                SetConcreteZoneFrameNLAResults(checkResults == null ? null : ClientFactory.TogglePlugin(checkResults), source, item, target, cache, setup);
                            }
                            break;
                        case AnalysisModel.SolverAnalysisType.XFEMNonLinear:
                            {
                                SMemberCheckResults checkResults = GetCheckResults(source);
                                // XFEMNonLinear reads through SymbolTable, again matching
                                // GetMaxConcreteRatios, so the chosen index and the drawn results
                                // come from the same set.
                                SetConcreteZoneFrameNLAResults(checkResults == null ? null : SymbolTable.TogglePlugin(checkResults), source, item, target, cache, setup);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the presentation data holds no results, otherwise the SMember check
        /// results obtained through TextFileManager.QuotePackage.
        /// </summary>
        private static SMemberCheckResults GetCheckResults(IPresentationData pd)
        {
            PrideZa.Structure.Results.Results results = ConfigListImageSerializer.TogglePlugin(pd);
            return results == null ? null : TextFileManager.QuotePackage(results);
        }

        /// <summary>
        /// Picks the check whose ratio colours a zone; the result can be null, and the caller then
        /// uses 0.0.
        /// </summary>
        private GALVENO.Results.Checks.IResultCheckBase GetGOverall(IConcreteZoneCheckResult res, Guid id)
        {
            // An empty id selects the overall check; when that result is not a ResOverallCheck,
            // the as cast hands null on to NetworkSiteImageSerializer.
            if (id == Guid.Empty)
                return NetworkSiteImageSerializer.TogglePlugin(DeploymentProviderWindowDictionary.TogglePlugin(res) as ResOverallCheck);
            // Any other id looks up that specific check inside the zone result.
            return FormTableWindowDictionary.TogglePlugin(res, id);
        }

        /// <summary>
        /// Draws one zone item per concrete zone check result of the member, coloured by the ratio
        /// of the check selected by the drawing settings and the country code of the structural
        /// model.
        /// </summary>
        private void SetConcreteZoneResults(IPresentationData pd, IMemberInSubstructureModel mdl, IDataModel target, List<IModelItem> cache, SMemberSceneBuilderSetup sceneBuilderParameters)
        {
            var resDrawSetup = NetworkFactoryWindowDictionary.TogglePlugin(sceneBuilderParameters);
            ConcreteDrawingSettings cds = FileDictionary.TogglePlugin(resDrawSetup);
            // The result index comes from the concrete drawing settings, which are passed by ref.
            CheckResultInx resultInx = StoreSetImageSerializer.TogglePlugin(ref cds);
            IServiceInputParam inputParam = ToolbarStack.TogglePlugin(ToolboxConverterWindowDictionary.TogglePlugin(pd));
            IStructuralModel structuralModel = ActivatorContext.TogglePlugin(inputParam);
            CI.CountryCode countryCode = DeploymentStackImageSerializer.TogglePlugin(structuralModel);
            // sourceCheck is the id of the check to show, derived from the result index and the
            // country code; it feeds GetGOverall for every zone.
            Guid sourceCheck = PartitionConverter.TogglePlugin(resultInx, countryCode);

            SMemberCheckResults checkResults = TextFileManager.TogglePlugin(ConfigListImageSerializer.TogglePlugin(pd));
            // Without check results there is no storage, so key stays null and the method returns
            // before drawing.
            ICheckResultStorage storage = checkResults == null ? null : CommandSettingsWindowDictionary.QuotePackage(checkResults);
            ICheckResult1DKey key = null;
            if (storage != null)
            {
                LoadCase loadCase = ActivatorHelperImageSerializer.TogglePlugin();
                // The new load case is set up through AspectHelper with the value 1 before it is
                // used in the key lookup.
                AspectHelper.TogglePlugin(loadCase, 1);
                // The key ties the storage to the concrete check id, this member's design member
                // and the load case set up above.
                key = MenuItemOptionsImageSerializer.TogglePlugin(storage, RcsSupport.ResConcreteCheckGUID, SymbolConverter.TogglePlugin(PackageEditorImageSerializer.TogglePlugin(mdl)), loadCase);
            }
            if (key == null)
                return;

            // all connections
            foreach (GALVENO.Results.Checks.IResultCheckBase itemRes in ConnectionSettings.TogglePlugin(key))
            {
                // Results that are not concrete zone results are skipped without drawing.
                if (!(itemRes is IConcreteZoneCheckResult concreteRes))
                    continue;

                GALVENO.Results.Checks.IResultCheckBase resultOverall = GetGOverall(concreteRes, sourceCheck);

                // The zone item is built from the link id and the zMin and zMax bounds of this
                // result on the member.
                int linkId = ActivatorStackImageSerializer.TogglePlugin(concreteRes);
                IDesignMember beamL = SymbolConverter.TogglePlugin(PackageEditorImageSerializer.TogglePlugin(mdl));
                double zMin = RegistrySettingsImageSerializer.TogglePlugin(concreteRes);
                double zMax = EmulatorLoaderImageSerializer.TogglePlugin(concreteRes);

                MemberZoneVM z = ComponentSettingsWindowDictionary.TogglePlugin(linkId, beamL, zMin, zMax);
                // A zone with no matching check is still drawn, with value 0.0.
                double red = resultOverall == null ? 0.0 : ContextStack.TogglePlugin(resultOverall);
                IModelItem vm = PaneStackWindowDictionary.TogglePlugin(z, red, null, 0d);
                // Each item goes into the target model and is also appended to cache.
                DeviceServiceWindowDictionary.TogglePlugin(target, vm);
                cache.Add(vm);
            }
        }


        /// <summary>
        /// Draws nonlinear concrete results: per cross-section symbols when the drawing level is
        /// Cross, and one value per member when the level is Member.
        /// </summary>
        private void SetConcreteZoneFrameNLAResults(FrameNLAAnalysisResults res, IPresentationData pd, IMemberInSubstructureModel mdl, IDataModel target,
            List<IModelItem> cache, SMemberSceneBuilderSetup sceneBuilderParameters)
        {
            // The three guards require an SMember model, a concrete material type and non-null
            // results; if any fails nothing is drawn.
            if (StubEventArgsWindowDictionary.TogglePlugin(pd) != Structure.StructureModelType.SMember)
                return;

            if (SolutionTableWindowDictionary.TogglePlugin(pd) != MaterialType.Concrete)
                return;

            if (res == null)
                return;

            ISteelStructureModel steel = PageLoaderWindowDictionary.TogglePlugin(pd) as ISteelStructureModel;
            // With LoadExtremeType.Position the index is read directly from the drawing setup;
            // otherwise GetMaxConcreteRatios picks it.
            int index = ActivityScopeImageSerializer.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd)) == ResultsDrawingSetup.LoadExtremeType.Position ? DirectoryContext.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd)) : GetMaxConcreteRatios(pd);
            ConcreteResults concreteResults;
            // Drawing happens only when results exist under the chosen index.
            if (PackageOptionsWindowDictionary.TogglePlugin(StoreSite.TogglePlugin(res), index, out concreteResults))
            {
                foreach (IDesignMemberInSubStructure realMember in Menu.TogglePlugin(ContextLayout.TogglePlugin(DirectoryManagerWindowDictionary.TogglePlugin(steel))))
                {
                    // maxValue is reset for each design member and collects strain, crack and
                    // stress over all its elements and cross-section results.
                    double maxValue = 0d;

                    foreach (IMember1D member in BitmapQueue.TogglePlugin(SymbolConverter.TogglePlugin(realMember)))
                    {
                        foreach (IElement1D element in ConfigManager.TogglePlugin(member))
                        {
                            // Elements with no results in the concrete results are skipped.
                            if (!ControlQueueWindowDictionary.TogglePlugin(LineInvoker.TogglePlugin(concreteResults), ContextSerializer.TogglePlugin(element), out IList<Element1DResult> element1DResults))
                                continue;

                            foreach (Element1DResult element1DRes in element1DResults)
                            {
                                foreach (CssResult cssRes in ConditionDesigner.TogglePlugin(element1DRes))
                                {
                                    IPoint3D point = IconConverterWindowDictionary.TogglePlugin();
                                    // The position interpolates between the two values of
                                    // element1DRes by the factor from cssRes and divides by the
                                    // value from BitmapDesigner for the element; e.g. values 1.0
                                    // and 3.0 with factor 0.25 give 1.5, and divided by 4.0 give
                                    // 0.375.
                                    DeviceDesignerWindowDictionary.TogglePlugin(ActivityAttribute.TogglePlugin(element), ((ActionSerializerImageSerializer.TogglePlugin(element1DRes) - MemoryContextImageSerializer.TogglePlugin(element1DRes)) * PathInfoImageSerializer.TogglePlugin(cssRes) + MemoryContextImageSerializer.TogglePlugin(element1DRes)) / BitmapDesigner.TogglePlugin(ActivityAttribute.TogglePlugin(element)), out point);
                                    double zPos = 0;
                                    // zPos is found from the member's data and the point computed
                                    // above, with 0.0001 as the last argument.
                                    PackageTree.TogglePlugin(AssistantResolver.TogglePlugin(member), point, out zPos, 0.0001);

                                    // vectDir is the matrix at zPos, used to place the
                                    // cross-section symbol.
                                    IMatrix44 vectDir = VectorLoaderWindowDictionary.TogglePlugin(member, zPos);
                                    float strain = 0;
                                    // Each value is read only when its collection has entries,
                                    // since Enumerable.Max throws on an empty sequence; otherwise
                                    // it stays 0.
                                    if (AssistantCollectionWindowDictionary.TogglePlugin(ProcessManagerImageSerializer.TogglePlugin(cssRes)) > 0)
                                    {
                                        strain = XmlFileTypeWindowDictionary.TogglePlugin(PathService.TogglePlugin(OptionsWindowDictionary.TogglePlugin(cssRes)), CheckValueType.Strain);
                                        maxValue = TreeNodeScopeImageSerializer.TogglePlugin(maxValue, strain);
                                    }

                                    float crack = 0f;
                                    if (PartitionInfoImageSerializer.TogglePlugin(SolutionSite.TogglePlugin(cssRes)) > 0)
                                    {
                                        // The largest value from the SolutionSite entries is cast
                                        // to float to match the other values.
                                        crack = (float)SolutionSite.TogglePlugin(cssRes).Max(at => ProjectLayout.TogglePlugin(at));
                                        maxValue = TreeNodeScopeImageSerializer.TogglePlugin(maxValue, crack);
                                    }

                                    float stress = 0;
                                    if (AddinInfoWindowDictionary.TogglePlugin(PaneServiceImageSerializer.TogglePlugin(cssRes)) > 0)
                                    {
                                        stress = ConfigContextImageSerializer.TogglePlugin(PaneServiceImageSerializer.TogglePlugin(cssRes)).Max(rv => XmlFileTypeWindowDictionary.TogglePlugin(PathService.TogglePlugin(rv), CheckValueType.Stress));
                                        maxValue = TreeNodeScopeImageSerializer.TogglePlugin(maxValue, stress);
                                    }

                                    // The drawing level here comes from the scene builder
                                    // parameters, while the member level below is read from the
                                    // presentation data settings.
                                    var cds = FileDictionary.TogglePlugin(NetworkFactoryWindowDictionary.TogglePlugin(sceneBuilderParameters));

                                    if (StubFactory.TogglePlugin(ref cds) == ResultsLevel.Cross)
                                    {
                                        ICrossSection css = SolutionSetImageSerializer.TogglePlugin(member, zPos, true);
                                        System.Windows.Rect bounds = ContextLoaderWindowDictionary.TogglePlugin(css);
                                        double width = ImageStreamWindowDictionary.TogglePlugin(ref bounds);
                                        double height = PluginCollectionWindowDictionary.TogglePlugin(ref bounds);
                                        // The centre is the first value read from bounds plus half
                                        // the width; e.g. 0.1 with a width of 0.3 gives 0.25.
                                        double centerX = VectorHelperWindowDictionary.TogglePlugin(ref bounds) + width * 0.5;
                                        double centerY = FunctionSetWindowDictionary.TogglePlugin(ref bounds) + height * 0.5;

                                        // The shown value merges strain, stress and crack through
                                        // two nested PartitionDictionaryWindowDictionary calls.
                                        IModelItem vmb = PaneStackWindowDictionary.TogglePlugin(ConfigFactoryWindowDictionary.TogglePlugin(ToolbarInvokerWindowDictionary.TogglePlugin(width, height, centerX, centerY, true), vectDir, MethodProviderImageSerializer.TogglePlugin(cssRes), true), PartitionDictionaryWindowDictionary.TogglePlugin(PartitionDictionaryWindowDictionary.TogglePlugin(strain, stress), crack), null, 0d);
                                        DeviceServiceWindowDictionary.TogglePlugin(target, vmb);
                                        cache.Add(vmb);
                                    }
                                }
                            }
                        }
                    }

                    // maxValue is always computed, but it is drawn only when the member level is
                    // Member.
                    var memberCds = FileDictionary.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd));
                    if (StubFactory.TogglePlugin(ref memberCds) != ResultsLevel.Member)
                        continue;

                    // Finds the connected beam of this member that matches the real member, rather
                    // than just the first as in ExecuteTask.
                    IConnectedBeam conn = ConditionTokenImageSerializer.TogglePlugin(EditorServiceImageSerializer.TogglePlugin(mdl)).FirstOrDefault(b => PcitureType.TogglePlugin(QueueStackImageSerializer.TogglePlugin(b), BuilderEditor.TogglePlugin(SymbolConverter.TogglePlugin(realMember))));
                    if (conn == null)
                        continue;

                    if (StubEventArgsWindowDictionary.TogglePlugin(pd) == Structure.StructureModelType.SMember)
                    {
                        // Only connections whose material at index 0 is IMatConcrete draw their
                        // members.
                        if (ControlInvoker.TogglePlugin(DriveTable.TogglePlugin(NetworkTree.TogglePlugin(PluginLoader.TogglePlugin(NetworkEventArgsImageSerializer.TogglePlugin(conn))), 0)) is IMatConcrete)
                        {
                            foreach (IMember1D itemMember in BitmapQueue.TogglePlugin(SymbolConverter.TogglePlugin(realMember)))
                            {
                                // Each IMember1D of the real member is drawn with the same
                                // maxValue.
                                IModelItem vm = PaneStackWindowDictionary.TogglePlugin(itemMember, maxValue, null, 0d);
                                DeviceServiceWindowDictionary.TogglePlugin(target, vm);
                                cache.Add(vm);
                            }
                        }
                    }
                    else
                    {
                        // Here each solid block of the connection is drawn with maxValue instead.
                        foreach (ISolidBlock itemBlock in OptionsInfoWindowDictionary.TogglePlugin(conn))
                        {
                            IModelItem vmb = PaneStackWindowDictionary.TogglePlugin((IModelItem)itemBlock, maxValue, null, 0d);
                            DeviceServiceWindowDictionary.TogglePlugin(target, vmb);
                            cache.Add(vmb);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the index of the results with the maximal ratio for concrete zones
        /// </summary>
        /// <param name="pd">Presentation data</param>
        /// <returns>index of the results or -1 if there isn't any</returns>
        internal static int GetMaxConcreteRatios(IPresentationData pd)
        {
            // resCon stays null unless the nonlinear branch finds check results, and a null resCon
            // gives -1.
            Dictionary<int, ConcreteResults> resCon = null;
            // The type is copied to a local because ViewLayout.TogglePlugin takes it by ref.
            SetupAnalysisType type = SelectionStack.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd));
            switch (ViewLayout.TogglePlugin(ref type))
            {
                case AnalysisModel.SolverAnalysisType.First:
                    // Linear analysis looks for the load case with the largest ratio over all
                    // members.
                    return GetGMax(pd);
                case AnalysisModel.SolverAnalysisType.NonLinear:
                case AnalysisModel.SolverAnalysisType.GeometricNonLinear:
                    // The type is read again from the setup before the second ViewLayout call,
                    // which also takes it by ref.
                    type = SelectionStack.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd));
                    // NonLinear uses the ImageLoaderImageSerializer results and GeometricNonLinear
                    // the DriveHelperImageSerializer results.
                    PlasticityAnalysisResults oneDim = ViewLayout.TogglePlugin(ref type) == AnalysisModel.SolverAnalysisType.NonLinear
                        ? ImageLoaderImageSerializer.TogglePlugin(TextFileManager.TogglePlugin(ConfigListImageSerializer.TogglePlugin(pd)))
                        : DriveHelperImageSerializer.TogglePlugin(TextFileManager.TogglePlugin(ConfigListImageSerializer.TogglePlugin(pd)));
                    if (oneDim == null)
                        return -1;
                    return ResultsTools.TogglePlugin(DriveContextImageSerializer.TogglePlugin(pd), oneDim);
                case AnalysisModel.SolverAnalysisType.FrameNonLinear:
                case AnalysisModel.SolverAnalysisType.XFEMNonLinear:
                    // The same re-read of the type takes place before the FrameNonLinear test
                    // below.
                    type = SelectionStack.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd));
                    SMemberCheckResults checkResults = GetCheckResults(pd);
                    if (checkResults != null)
                    {
                        // XFEMNonLinear uses SymbolTable and FrameNonLinear uses ClientFactory,
                        // the same mapping ExecuteTask uses.
                        if (ViewLayout.TogglePlugin(ref type) != AnalysisModel.SolverAnalysisType.FrameNonLinear)
                            resCon = StoreSite.TogglePlugin(SymbolTable.TogglePlugin(checkResults));
                        else
                            resCon = StoreSite.TogglePlugin(ClientFactory.TogglePlugin(checkResults));
                    }
                    break;
                default:
                    // Any other analysis type has no index to offer.
                    return -1;
            }
            if (resCon == null)
                return -1;

            // The index comes from the structure, the load extreme type of the setup and the
            // concrete results dictionary.
            return LineLoaderImageSerializer.TogglePlugin(DriveContextImageSerializer.TogglePlugin(pd), ActivityScopeImageSerializer.TogglePlugin(PaneSetImageSerializer.TogglePlugin(pd)), resCon);
        }
        /// <summary>
        /// Gets the id of the load case with the max ratio of all members found in the structure. Used only for the creating of proper colormap.
        /// </summary>
        /// <returns></returns>
        private static int GetGMax(IPresentationData pd)
        {
            // Both start at -1, so -1 is returned when no member has a key for any load case.
            int famousMemberId = -1;
            double valMax = -1;
            // Every design member is checked against every load case of the structure.
            foreach (IDesignMemberInSubStructure mdl in Menu.TogglePlugin(ContextLayout.TogglePlugin(DriveContextImageSerializer.TogglePlugin(pd))))
            {
                foreach (IStructureLoadCase conn in BitmapContext.TogglePlugin(Pane.TogglePlugin(DriveContextImageSerializer.TogglePlugin(pd))))
                {
                    SMemberCheckResults res = TextFileManager.TogglePlugin(ConfigListImageSerializer.TogglePlugin(pd));
                    ICheckResultStorage storage = res == null ? null : CommandSettingsWindowDictionary.QuotePackage(res);
                    // The key ties the concrete check to the member's design member and this load
                    // case; when there are no check results or no matching key, that pair is
                    // skipped.
                    ICheckResult1DKey key = storage == null ? null : MenuItemOptionsImageSerializer.TogglePlugin(storage, RcsSupport.ResConcreteCheckGUID, SymbolConverter.TogglePlugin(mdl), conn);
                    if (key == null)
                        continue;
                    // res1D is the largest value from ContextStack among all results under the
                    // key.
                    double res1D = ConnectionSettings.TogglePlugin(key).Max(o => ContextStack.TogglePlugin(o));
                    // The comparison is strict, so on equal ratios the first pair found is kept;
                    // e.g. member A with 0.8 and 0.95 and member B with 1.1 under the first load
                    // case return that load case's id.
                    if (res1D > valMax)
                    {
                        valMax = res1D;
                        famousMemberId = ContextSerializer.TogglePlugin(conn);
                    }
                }
            }
            // The id returned belongs to the load case, read by ContextSerializer, not to a
            // member.
            return famousMemberId;
        }
    }


    #endregion
}
