/*
 * Derives a separate analysis model for each calculation case from one shared full model.
 * InitializeModel or InitializeModelWithCases must run first, after ModelDR2D is set. Either one
 * has StructuralAnalysisDispatchDRD build the full model and keeps its load case map, SLS stage
 * materials, per-tendon entity and strain maps, supports and last support id in this object.
 * BuildModel and BuildSlsModel then clone the full model into a fresh working folder, leave out
 * the entities of tendons the case does not use, copy the case's load cases with the tendon
 * strains and add one support constraint per support and load case. ReleaseModel or Dispose closes
 * the full model, and no further model can be built after that.
 */
using AnalysisModel;
using AnalysisModelCreator.CrackWidthLines;
using CI;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.AnalysisModelCreator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Singletons
{
    /// <summary>
    /// Creates the analysis models of the single calculation cases
    /// from the common (full) analysis model.
    /// </summary>
    internal class AnalysisModelBuilder : IDisposable
    {
        #region members

        /// <summary>
        /// Set by the first Dispose call, so that later calls do nothing.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Reference to <see cref="DRModelNonConformities"/> object and the messages
        /// that occur while creating the analysis model (not fatal errors).
        /// </summary>
        private readonly DRModelNonConformities _nonConformities;

        /// <summary>
        /// Path handed to the dispatch that creates the full model; ReleaseModel deletes it as a
        /// directory, together with its contents.
        /// </summary>
        private readonly string _filePathOfLorderelFile;

        /// <summary>
        /// Built from ModelDR2D.Structure by CreateModel or CreateModelWithCases, handed to the
        /// dispatch and reused by every build for the result check.
        /// </summary>
        private DRDAnalysisModelSetup _setup;

        /// <summary>
        /// The last id given to a single point constraint.
        /// </summary>
        private int _lastSupportId;

        /// <summary>
        /// Each support paired with the template constraint from the dispatch; AddSupport copies
        /// the template once per load case of every built model.
        /// </summary>
        private IList<Tuple<SyneLin.DRDesign.Support, SinglePointConstraint>> _supports;

        /// <summary>
        /// Lazy cast of the constructor's list: an entry that is not a DRCalcCase2D throws
        /// InvalidCastException only when this sequence is enumerated, first in CreateModel or
        /// CreateModelWithCases, not in the constructor.
        /// </summary>
        private readonly IEnumerable<IDRCalcCase2D> _calcCases;

        #endregion members

        /// <summary>
        /// Only stores the inputs; the full model is created later by InitializeModel or
        /// InitializeModelWithCases.
        /// </summary>
        public AnalysisModelBuilder(IList<IDRCalcCase> calcCases, IAnalysisModel analysisModel,
            string filePathOfLorderelFile, DRModelNonConformities nonConformities)
        {
            this._calcCases = calcCases.Cast<DRCalcCase2D>();

            this._nonConformities = nonConformities;
            this._filePathOfLorderelFile = filePathOfLorderelFile;

            // Stays null until one of the Initialize methods has run, and the build methods read
            // it without a null check.
            this.AnalysisModelFull = null;
        }

        #region properties

        /// <summary>
        /// Per tendon id: the initial strains as node id to strain, and the nodes and elements that
        /// belong to the tendon. The Create methods fill it from the dispatch, and the build
        /// methods use it to add the strains of active tendons and drop the entities of all other
        /// tendons.
        /// </summary>
        internal TendonElementMaps UsedElementData { get; set; } = new TendonElementMaps();

        /// <summary>
        /// Must be set before initialization; its Structure feeds the setup, and its tendons decide
        /// which entities each build keeps.
        /// </summary>
        internal IDRModel2D ModelDR2D { get; set; }

        /// <summary>
        /// Shared source that every build clones from; ReleaseModel and Dispose close it.
        /// </summary>
        internal AnalysisModelK2 AnalysisModelFull { get; set; }

        internal IEnumerable<IDRCalcCase2D> CalcCases { get { return this._calcCases; } }

        /// <summary>
        /// Gets the mapping of analysis load cases with
        /// their corresponding calculation case.
        /// </summary>
        internal IDictionary<IDRCalcCase2D, IList<Tuple<SolverLoadCase, SubCaseType>>> MapAnalysisLoadCase { get; set; }

        /// <summary>
        /// Gets the dictionary of the materials with an iso key paired with specific stage.
        /// </summary>
        internal IDictionary<int, IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteMatS8>>
            MapMaterialNonlinearityConcreteSLS { get; set; } =
                new Dictionary<int, IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteMatS8>>();

        #endregion

        /// <summary>
        /// Creates the full model through the dispatch's common analysis model path; it must run
        /// before any build method.
        /// </summary>
        internal void InitializeModel(IWsCallback callback, CancellationTokenSource cancellation = null,
            ConcurentProgressInfo progress = null)
        {
            CreateModel(callback, cancellation, progress);
        }

        /// <summary>
        /// Works like InitializeModel, but passes the current stage material map into the dispatch,
        /// and the dispatch's map then replaces it.
        /// </summary>
        internal void InitializeModelWithCases(IWsCallback callback, CancellationTokenSource cancellation = null,
            ConcurentProgressInfo progress = null)
        {
            CreateModelWithCases(callback, cancellation, progress);
        }

        /// <summary>
        /// Creates the analysis model of the given calculation case from the full analysis model.
        /// </summary>
        /// <param name="workingFolder">Folder of the created analysis model</param>
        /// <param name="calcCase">Actual calculation case</param>
        /// <param name="nonConformities">Details of non-conformity with reference to the report content</param>
        /// <param name="cancellation">Cancellation of the calculation</param>
        /// <returns>The analysis model of the calculation case</returns>
        internal IAnalysisModel BuildModel(string workingFolder, IDRCalcCase2D calcCase,
            DRModelNonConformities nonConformities, CancellationTokenSource cancellation)
        {
            // The working folder is deleted with all its contents, so files of an earlier model of
            // the same case cannot mix with the new one.
            if (Directory.Exists(workingFolder))
            {
                Directory.Delete(workingFolder, true);
            }

            // Each build gets a new model inside the freshly emptied folder.
            AnalysisModelK2 analysisModel = new AnalysisModelK2(workingFolder, 0);
            nonConformities.ReplaceElements(this._nonConformities);
            // Cancellation is checked between the costly steps; each check disposes the partly
            // built model before it throws.
            CancelTokenNoDelayException(cancellation, analysisModel);

            // Track which tendons are active for this case, the factor of each, the load case its
            // strains go to, and every strain added to the shared load cases so that they can be
            // taken out again.
            HashSet<int> activeTendons = new HashSet<int>();
            Dictionary<int, double> tendonFactors = new Dictionary<int, double>();
            Dictionary<int, SolverLoadCase> tendonLoadCases = new Dictionary<int, SolverLoadCase>();
            List<InitialStrainNode> addedStrains = new List<InitialStrainNode>();
            // Only prestressing sub cases are visited. Every tendon of the case is bound to the
            // first such load case, since activeTendons.Add returns false for later ones; with no
            // prestressing load case, no tendon is active. Example: tendons (7, 0.8) and (9, 1.0)
            // with prestressing load cases 101 and 102 both map to 101, and a second entry for
            // tendon 7 in calcCase.Tendons keeps the first factor.
            foreach (Tuple<SolverLoadCase, SubCaseType> loadCase in this.MapAnalysisLoadCase[calcCase]
                         .Where(a => a.Item2 == SubCaseType.Prestressing))
            {
                foreach (Tuple<ITendon2D, double> tendon in calcCase.Tendons)
                {
                    if (activeTendons.Add(tendon.Item1.Id))
                    {
                        tendonFactors.Add(tendon.Item1.Id, tendon.Item2);
                        tendonLoadCases.Add(tendon.Item1.Id, loadCase.Item1);
                    }
                }
            }

            UnusedModelEntities unusedEntities = new UnusedModelEntities();
            // Walks every tendon of the whole model: active tendons contribute strains, and all
            // others have their entities collected for removal. Example: model tendons 1, 2 and 3
            // with case tendons 1 and 3 leave out the nodes and elements of tendon 2.
            foreach (ITendon2D tendon in this.ModelDR2D.Reinforcement.Tendons)
            {
                if (activeTendons.Contains(tendon.Id))
                {
                    foreach (KeyValuePair<int, double> strain in this.UsedElementData.InitialStrains[tendon.Id])
                    {
                        InitialStrainNode strainNode = new InitialStrainNode();
                        strainNode.LoadCaseId = tendonLoadCases[tendon.Id].Id;
                        strainNode.NodeId = strain.Key;
                        // Stored strain scaled by the case factor; for example, 0.002 with factor
                        // 0.5 gives 0.001.
                        strainNode.Strain = strain.Value * tendonFactors[tendon.Id];
                        // The strains are added to the load case object held in
                        // MapAnalysisLoadCase, not to a copy; CopyLoadCase below copies them into
                        // the new model, and they are then taken out of the shared load case, so a
                        // later model of this calculation case does not get them twice.
                        tendonLoadCases[tendon.Id].InitialStrains.Add(strainNode);
                        addedStrains.Add(strainNode);
                    }

                    // The entities of an active tendon stay in the model, so the collection step
                    // below is skipped.
                    continue;
                }

                // Each map is checked with ContainsKey because a tendon need not have entities of
                // every kind.
                if (this.UsedElementData.Nodes.ContainsKey(tendon.Id))
                {
                    unusedEntities.Nodes.AddRange(this.UsedElementData.Nodes[tendon.Id]);
                }
                if (this.UsedElementData.Elements1D.ContainsKey(tendon.Id))
                {
                    unusedEntities.Elements1D.AddRange(this.UsedElementData.Elements1D[tendon.Id]);
                }
                if (this.UsedElementData.BondElements.ContainsKey(tendon.Id))
                {
                    unusedEntities.BondElements.AddRange(this.UsedElementData.BondElements[tendon.Id]);
                }
                if (this.UsedElementData.PBushes.ContainsKey(tendon.Id))
                {
                    unusedEntities.PBushes.AddRange(this.UsedElementData.PBushes[tendon.Id]);
                }
                if (this.UsedElementData.Rbe3s.ContainsKey(tendon.Id))
                {
                    unusedEntities.Rbe3s.AddRange(this.UsedElementData.Rbe3s[tendon.Id]);
                }
                if (this.UsedElementData.Elements2D.ContainsKey(tendon.Id))
                {
                    unusedEntities.Elements2D.AddRange(this.UsedElementData.Elements2D[tendon.Id]);
                }
                if (this.UsedElementData.Mpcs.ContainsKey(tendon.Id))
                {
                    unusedEntities.Mpcs.AddRange(this.UsedElementData.Mpcs[tendon.Id]);
                }
            }

            // Clones the full model without the collected entities; the load cases copied
            // afterward are the only ones the new model keeps.
            CopyFullModel(analysisModel, unusedEntities);
            CancelTokenNoDelayException(cancellation, analysisModel);

            // Cleared so that the model holds only the load cases mapped to this calculation case,
            // each a copy that carries the tendon strains added above.
            analysisModel.LoadCases.Clear();
            List<int> loadCaseIds = new List<int>();
            foreach (Tuple<SolverLoadCase, SubCaseType> loadCase in this.MapAnalysisLoadCase[calcCase])
            {
                analysisModel.LoadCases.Add(CopyLoadCase(loadCase.Item1));
                // Ids of the copied load cases; supports and the result check are made for exactly
                // these ids.
                loadCaseIds.Add(loadCase.Item1.Id);
            }
            foreach (SolverLoadCase tendonLoadCase in tendonLoadCases.Values)
            {
                // Takes the strains added above out of the shared load cases, restoring them for
                // the next build, while the copies in the new model keep theirs.
                tendonLoadCase.InitialStrains.RemoveAll(addedStrains.Contains);
            }
            CancelTokenNoDelayException(cancellation, analysisModel);

            // Add supports
            foreach (Tuple<SyneLin.DRDesign.Support, SinglePointConstraint> support in this._supports)
            {
                // One constraint per support and load case is added, with fresh ids from the
                // builder-wide counter.
                AddSupport(support.Item1, support.Item2, loadCaseIds, ref analysisModel, null);
            }

            // The check receives the sub case type of each copied load case, in load case order.
            StructuralAnalysisDispatchDRD.CheckLinResult(
                loadCaseIds.ConvertAll(id => StructuralAnalysisDispatchDRD.GetSubCaseType(id)), true,
                analysisModel, this._setup);
            // Spring references and solver data are refreshed only after every entity, load case
            // and support has been added.
            analysisModel.AddSeismicAndRotationSpringsReferences();
            analysisModel.UpdateSolverData();
            CancelTokenNoDelayException(cancellation, analysisModel);
            return analysisModel;
        }

        /// <summary>
        /// Creates the analysis model of the given calculation case and serviceability stage
        /// from the full analysis model.
        /// </summary>
        /// <param name="workingFolder">Folder of the created analysis model</param>
        /// <param name="calcCase">Actual calculation case</param>
        /// <param name="stage">Serviceability stage</param>
        /// <param name="nonConformities">Details of non-conformity with reference to the report content</param>
        /// <param name="cancellation">Cancellation of the calculation</param>
        /// <param name="logger">Callback for messages</param>
        /// <param name="progress">Progress of the calculation</param>
        /// <returns>The analysis model of the calculation case</returns>
        internal IAnalysisModel BuildSlsModel(string workingFolder, IDRCalcCase2D calcCase,
            StructuralAnalysisDispatchDRD.SLSModelType stage, DRModelNonConformities nonConformities,
            CancellationTokenSource cancellation, IWsCallback logger, ConcurentProgressInfo progress)
        {
            // Same preparation as BuildModel: the working folder is deleted and the model is
            // created inside it. Unlike BuildModel, no cancellation check comes before the tendon
            // strains are collected.
            if (Directory.Exists(workingFolder))
            {
                Directory.Delete(workingFolder, true);
            }

            AnalysisModelK2 analysisModel = new AnalysisModelK2(workingFolder, 0);
            nonConformities.ReplaceElements(this._nonConformities);

            // Tendon activity, factors and target load cases are found as in BuildModel, with each
            // active tendon going to the first prestressing load case.
            HashSet<int> activeTendons = new HashSet<int>();
            Dictionary<int, double> tendonFactors = new Dictionary<int, double>();
            Dictionary<int, SolverLoadCase> tendonLoadCases = new Dictionary<int, SolverLoadCase>();
            List<InitialStrainNode> addedStrains = new List<InitialStrainNode>();
            foreach (Tuple<SolverLoadCase, SubCaseType> loadCase in this.MapAnalysisLoadCase[calcCase]
                         .Where(a => a.Item2 == SubCaseType.Prestressing))
            {
                foreach (Tuple<ITendon2D, double> tendon in calcCase.Tendons)
                {
                    if (activeTendons.Add(tendon.Item1.Id))
                    {
                        tendonFactors.Add(tendon.Item1.Id, tendon.Item2);
                        tendonLoadCases.Add(tendon.Item1.Id, loadCase.Item1);
                    }
                }
            }

            UnusedModelEntities unusedEntities = new UnusedModelEntities();
            foreach (ITendon2D tendon in this.ModelDR2D.Reinforcement.Tendons)
            {
                if (activeTendons.Contains(tendon.Id))
                {
                    // For the Long stage, each strain is also reduced by the tendon's long-term
                    // losses, clamped at zero. For example, 0.002 with factor 1.0 and losses of
                    // 0.15 gives 0.0017, and losses of 1.2 give 0 rather than a negative strain.
                    // Other stages use the unreduced value.
                    foreach (KeyValuePair<int, double> strain in this.UsedElementData.InitialStrains[tendon.Id])
                    {
                        InitialStrainNode strainNode = new InitialStrainNode();
                        strainNode.LoadCaseId = tendonLoadCases[tendon.Id].Id;
                        strainNode.NodeId = strain.Key;
                        // long-term losses of prestressing reduce the strain
                        strainNode.Strain = strain.Value * tendonFactors[tendon.Id] *
                            (stage == StructuralAnalysisDispatchDRD.SLSModelType.Long
                                ? Math.Max(0d, 1d - tendon.LongTermLosses)
                                : 1d);
                        // Added to the shared load case, as in BuildModel, and removed again once
                        // the load cases are copied.
                        tendonLoadCases[tendon.Id].InitialStrains.Add(strainNode);
                        addedStrains.Add(strainNode);
                    }

                    continue;
                }

                if (this.UsedElementData.Nodes.ContainsKey(tendon.Id))
                {
                    unusedEntities.Nodes.AddRange(this.UsedElementData.Nodes[tendon.Id]);
                }
                if (this.UsedElementData.Elements1D.ContainsKey(tendon.Id))
                {
                    unusedEntities.Elements1D.AddRange(this.UsedElementData.Elements1D[tendon.Id]);
                }
                if (this.UsedElementData.BondElements.ContainsKey(tendon.Id))
                {
                    unusedEntities.BondElements.AddRange(this.UsedElementData.BondElements[tendon.Id]);
                }
                if (this.UsedElementData.PBushes.ContainsKey(tendon.Id))
                {
                    unusedEntities.PBushes.AddRange(this.UsedElementData.PBushes[tendon.Id]);
                }
                if (this.UsedElementData.Rbe3s.ContainsKey(tendon.Id))
                {
                    unusedEntities.Rbe3s.AddRange(this.UsedElementData.Rbe3s[tendon.Id]);
                }
                if (this.UsedElementData.Elements2D.ContainsKey(tendon.Id))
                {
                    unusedEntities.Elements2D.AddRange(this.UsedElementData.Elements2D[tendon.Id]);
                }
                if (this.UsedElementData.Mpcs.ContainsKey(tendon.Id))
                {
                    unusedEntities.Mpcs.AddRange(this.UsedElementData.Mpcs[tendon.Id]);
                }
            }

            // Clones the full model without the collected entities. CopyFullModel does not copy
            // MaterialsConcreteMatS8, so the stage materials added below are the only ones of that
            // kind in this model.
            CopyFullModel(analysisModel, unusedEntities);
            CancelTokenNoDelayException(cancellation, analysisModel);

            analysisModel.LoadCases.Clear();
            List<int> loadCaseIds = new List<int>();
            foreach (Tuple<SolverLoadCase, SubCaseType> loadCase in this.MapAnalysisLoadCase[calcCase])
            {
                analysisModel.LoadCases.Add(CopyLoadCase(loadCase.Item1));
                loadCaseIds.Add(loadCase.Item1.Id);
            }
            // Restores the shared load cases, as in BuildModel.
            foreach (SolverLoadCase tendonLoadCase in tendonLoadCases.Values)
            {
                tendonLoadCase.InitialStrains.RemoveAll(addedStrains.Contains);
            }
            CancelTokenNoDelayException(cancellation, analysisModel);

            // For each MatS8 material of the full model, the stage variant is looked up by
            // material id and then by stage; a material with no entry at either level is left out
            // of this model.
            foreach (IMaterialNonlinearityConcreteMatS8 material in this.AnalysisModelFull.MaterialsConcreteMatS8)
            {
                if (this.MapMaterialNonlinearityConcreteSLS.TryGetValue(material.Id,
                        out IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteMatS8> stageMaterials))
                {
                    if (stageMaterials.TryGetValue(stage, out MaterialNonlinearityConcreteMatS8 stageMaterial))
                    {
                        // The stage material in the shared map is reused across builds, so its
                        // creep factors are cleared and rebuilt for this case before a clone of it
                        // is added.
                        stageMaterial.CreepFactors.Clear();
                        // Only the quasi-permanent SLS concrete diagrams of the case set creep
                        // factors; each matching diagram appends its own set, and with none the
                        // list stays empty.
                        foreach (SyneLin.DRDesign.MaterialDiagram diagram in calcCase.MaterialDiagrams
                                     .OfType<SyneLin.DRDesign.MaterialDiagram>()
                                     .Where(a => a.CombinationType == CombinationType.QuasiPermanent))
                        {
                            MaterialDiagramConcreteSLS concreteDiagram = diagram as MaterialDiagramConcreteSLS;
                            if (concreteDiagram != null)
                            {
                                if (stage == StructuralAnalysisDispatchDRD.SLSModelType.Long)
                                {
                                    // The Long stage adds one factor per calculation case type, in
                                    // the order of CalcCaseTypes: 1 for Variable, and
                                    // 1/(1+coefficient) for Prestress and Permanent. Example: with
                                    // CreepCoefficient 2.0, CreepCoefficientPrestress 1.5 and
                                    // types Permanent, Prestress, Variable, the factors are 0.333,
                                    // 0.4 and 1. Other types add nothing.
                                    foreach (CalcCaseType caseType in calcCase.CalcCaseTypes)
                                    {
                                        if (caseType == CalcCaseType.Variable)
                                        {
                                            stageMaterial.CreepFactors.Add(1d);
                                        }
                                        else if (caseType == CalcCaseType.Prestress)
                                        {
                                            stageMaterial.CreepFactors.Add(1d / (1d + concreteDiagram.CreepCoefficientPrestress));
                                        }
                                        else if (caseType == CalcCaseType.Permanent)
                                        {
                                            stageMaterial.CreepFactors.Add(1d / (1d + concreteDiagram.CreepCoefficient));
                                        }
                                    }
                                }
                                else if (stage == StructuralAnalysisDispatchDRD.SLSModelType.ShortShort)
                                {
                                    // ShortShort adds three unit factors, so creep has no effect;
                                    // any other stage keeps an empty list.
                                    stageMaterial.CreepFactors.Add(1d);
                                    stageMaterial.CreepFactors.Add(1d);
                                    stageMaterial.CreepFactors.Add(1d);
                                }
                            }
                        }

                        // A clone of the stage material, not the shared object, is added to the
                        // new model.
                        analysisModel.MaterialsConcreteMatS8.Add(stageMaterial.Clone() as MaterialNonlinearityConcreteMatS8);
                    }
                }
            }
            // Checked only after all stage materials have been added.
            CancelTokenNoDelayException(cancellation, analysisModel);

            // Add supports
            foreach (Tuple<SyneLin.DRDesign.Support, SinglePointConstraint> support in this._supports)
            {
                // Supports are added after the load cases, so each support gets one constraint per
                // copied load case id.
                AddSupport(support.Item1, support.Item2, loadCaseIds, ref analysisModel, null);
            }

            // The sub case types of the copied load cases are passed as in BuildModel; only the
            // boolean argument differs.
            StructuralAnalysisDispatchDRD.CheckLinResult(
                loadCaseIds.ConvertAll(id => StructuralAnalysisDispatchDRD.GetSubCaseType(id)), false,
                analysisModel, this._setup);
            analysisModel.AddSeismicAndRotationSpringsReferences();
            analysisModel.UpdateSolverData();
            CancelTokenNoDelayException(cancellation, analysisModel);
            return analysisModel;
        }

        /// <summary>
        /// Creates the full analysis model common to all the calculation cases.
        /// </summary>
        private void CreateModel(IWsCallback callback, CancellationTokenSource cancellation = null,
            ConcurentProgressInfo progress = null)
        {
            // The setup is built from the structure first, because the dispatch takes it in its
            // constructor.
            this._setup = new DRDAnalysisModelSetup();
            this._setup.Create(this.ModelDR2D.Structure);

            // A new dispatch with an empty crack width result storage builds the common model, and
            // its results are taken over below.
            StructuralAnalysisDispatchDRD dispatch = new StructuralAnalysisDispatchDRD(this._filePathOfLorderelFile,
                this.ModelDR2D, this._setup, this._nonConformities, cancellation,
                new CrackWidthForceResultStorage(), callback, progress);
            dispatch.InitializeCommonAnalysisModel(this.CalcCases.ToList());

            // These are the dispatch's own objects; the build methods change the load cases and
            // stage materials reached through them.
            this.AnalysisModelFull = dispatch.AnalysisModelFull;
            this.MapAnalysisLoadCase = dispatch.MapAnalysisLoadCase;
            this.MapMaterialNonlinearityConcreteSLS = dispatch.MapMaterialNonlinearityConcreteSLS;
            // Support ids of later builds continue after the last id the dispatch used.
            this._lastSupportId = dispatch.LastSupportId;

            // UsedElementData keeps its own instance; only its maps are replaced with those of the
            // dispatch.
            this.UsedElementData.InitialStrains = dispatch.loadCaseResults.InitialStrains;
            this.UsedElementData.Nodes = dispatch.loadCaseResults.Nodes;
            this.UsedElementData.Elements1D = dispatch.loadCaseResults.Elements1D;
            this.UsedElementData.BondElements = dispatch.loadCaseResults.BondElements;
            this.UsedElementData.PBushes = dispatch.loadCaseResults.PBushes;
            this.UsedElementData.Rbe3s = dispatch.loadCaseResults.Rbe3s;
            this.UsedElementData.Elements2D = dispatch.loadCaseResults.Elements2D;
            this.UsedElementData.Mpcs = dispatch.loadCaseResults.Mpcs;

            // Supports that AddSupport later replays for every built model.
            this._supports = dispatch.Supports;
        }

        /// <summary>
        /// Creates the full analysis model together with the materials of the serviceability stages.
        /// </summary>
        private void CreateModelWithCases(IWsCallback callback, CancellationTokenSource cancellation = null,
            ConcurentProgressInfo progress = null)
        {
            // Same setup and dispatch as CreateModel; only the dispatch call differs.
            this._setup = new DRDAnalysisModelSetup();
            this._setup.Create(this.ModelDR2D.Structure);

            StructuralAnalysisDispatchDRD dispatch = new StructuralAnalysisDispatchDRD(this._filePathOfLorderelFile,
                this.ModelDR2D, this._setup, this._nonConformities, cancellation,
                new CrackWidthForceResultStorage(), callback, progress);
            // The current stage material map goes in, and the dispatch's map replaces it below.
            dispatch.CreateAnalysisModel(this.CalcCases.ToList(), this.MapMaterialNonlinearityConcreteSLS);

            this.AnalysisModelFull = dispatch.AnalysisModelFull;
            this.MapAnalysisLoadCase = dispatch.MapAnalysisLoadCase;
            this.MapMaterialNonlinearityConcreteSLS = dispatch.MapMaterialNonlinearityConcreteSLS;
            this._lastSupportId = dispatch.LastSupportId;

            this.UsedElementData.InitialStrains = dispatch.loadCaseResults.InitialStrains;
            this.UsedElementData.Nodes = dispatch.loadCaseResults.Nodes;
            this.UsedElementData.Elements1D = dispatch.loadCaseResults.Elements1D;
            this.UsedElementData.BondElements = dispatch.loadCaseResults.BondElements;
            this.UsedElementData.PBushes = dispatch.loadCaseResults.PBushes;
            this.UsedElementData.Rbe3s = dispatch.loadCaseResults.Rbe3s;
            this.UsedElementData.Elements2D = dispatch.loadCaseResults.Elements2D;
            this.UsedElementData.Mpcs = dispatch.loadCaseResults.Mpcs;

            this._supports = dispatch.Supports;
        }

        /// <summary>
        /// Clones each reinforcement under its key and points its elements at the target's 2D
        /// elements. targetElements2D must already hold the copied elements, which CopyFullModel
        /// ensures by copying Elements2D before calling this.
        /// </summary>
        private void CopyNetReinforcements(IDictionary<int, INetReinforcement> source,
            IDictionary<int, INetReinforcement> target, IList<IFemElement2D> targetElements2D)
        {
            foreach (KeyValuePair<int, INetReinforcement> reinforcement in source)
            {
                NetReinforcement copy = (reinforcement.Value as NetReinforcement).Clone() as NetReinforcement;
                // The elements are read from a snapshot, so writes into copy.Elements cannot break
                // the loop. An element whose id is not in the target gets a null slot.
                foreach (KeyValuePair<int, IFemElement2D> element in reinforcement.Value.Elements.ToList())
                {
                    // Reinforcement elements are pointed at the copied 2D elements of the new model
                    // with the same id; FirstOrDefault gives null when no id matches.
                    copy.Elements[element.Key] = targetElements2D
                        .FirstOrDefault(a => element.Value.Id == a.Id);
                }

                target.Add(reinforcement.Key, copy);
            }
        }

        /// <summary>
        /// Copies the full analysis model into the given model without the unused entities.
        /// </summary>
        private void CopyFullModel(AnalysisModelK2 analysisModel, UnusedModelEntities unusedEntities)
        {
            // A null unusedEntities, or a null list inside it, means that kind of entity is copied
            // in full.
            bool hasUnused = unusedEntities != null;
            // Settings, solver settings and units are assigned directly, without Clone, while the
            // mesh setup is cloned.
            analysisModel.Settings = this.AnalysisModelFull.Settings;
            analysisModel.SolverSettings = this.AnalysisModelFull.SolverSettings;
            analysisModel.Units = this.AnalysisModelFull.Units;
            analysisModel.MeshSetup = (this.AnalysisModelFull.MeshSetup as ICloneable).Clone() as IMeshSetup;

            // Materials are cloned; the two maps below are added entry by entry without Clone.
            this.AnalysisModelFull.MaterialsIso.ForEach(a => analysisModel.MaterialsIso.Add(a.Clone() as MaterialIso));
            this.AnalysisModelFull.MaterialDiagrams.ForEach(a => analysisModel.MaterialDiagrams.Add(a.Clone() as IMaterialDiagram));
            this.AnalysisModelFull.MaterialTemperatureDiagrams.ForEach(a =>
                analysisModel.MaterialTemperatureDiagrams.Add(a.Clone() as IMaterialTemperatureDependentDiagram));
            this.AnalysisModelFull.MaterialsNonlinear.ForEach(a => analysisModel.MaterialsNonlinear.Add(a.Clone() as IMaterialNonlinearity));
            this.AnalysisModelFull.MaterialsNonlinearConcrete.ForEach(a =>
                analysisModel.MaterialsNonlinearConcrete.Add(a.Clone() as IMaterialNonlinearityConcrete));
            this.AnalysisModelFull.MaterialsConcreteMatS7.ForEach(a =>
                analysisModel.MaterialsConcreteMatS7.Add(a.Clone() as IMaterialNonlinearityConcreteMatS7));
            this.AnalysisModelFull.Materials30.ForEach(a => analysisModel.Materials30.Add(a.Clone() as IMaterial30));
            this.AnalysisModelFull.MaterialsAnisotropic.ForEach(a => analysisModel.MaterialsAnisotropic.Add(a.Clone() as IMaterialAnisotropic));
            this.AnalysisModelFull.MaterialsHeatTransfer.ForEach(a =>
                analysisModel.MaterialsHeatTransfer.Add(a.Clone() as IMaterialHeatTransferIsotropic));
            this.AnalysisModelFull.MaterialsThermalDependence.ForEach(a =>
                analysisModel.MaterialsThermalDependence.Add(a.Clone() as IMaterialThermalTemperatureDependence));
            this.AnalysisModelFull.MaterialMap.ForEach(a => analysisModel.MaterialMap.Add(a));
            this.AnalysisModelFull.ReinforcementMaterialMap.ForEach(a => analysisModel.ReinforcementMaterialMap.Add(a));

            // Only nodes, 1D and 2D elements, bond elements, Rbe3s, MPCs and PBushes are filtered.
            // Except drops the entries equal to those in the unused lists, so entities of inactive
            // tendons leave the copy. Every other kind is copied in full.
            if (hasUnused && unusedEntities.Nodes != null)
            {
                this.AnalysisModelFull.Points.Except<IPoint3D>(unusedEntities.Nodes)
                    .ForEach(a => analysisModel.Points.Add((a as AnalysisModel.Node).Clone() as IPoint3D));
            }
            else
            {
                this.AnalysisModelFull.Points.ForEach(a => analysisModel.Points.Add((a as AnalysisModel.Node).Clone() as IPoint3D));
            }

            if (hasUnused && unusedEntities.Elements1D != null)
            {
                this.AnalysisModelFull.Elements1D.Except<IFemElement1D>(unusedEntities.Elements1D).ToList()
                    .ForEach(a => analysisModel.Elements1D.Add(a.Clone() as IFemElement1D));
            }
            else
            {
                this.AnalysisModelFull.Elements1D.ForEach(a => analysisModel.Elements1D.Add(a.Clone() as IFemElement1D));
            }

            this.AnalysisModelFull.Vertices.ForEach(a => analysisModel.Vertices.Add((a as Vertex).Clone() as IVertex));
            this.AnalysisModelFull.PhysicalTypes1D.ForEach(a => analysisModel.PhysicalTypes1D.Add(a.Clone() as PhysicalType1DGeneral));

            // Each cord's origin is re-linked to the copied point with the same id; when no copied
            // point matches, as for a removed node, a clone of the source origin is used. The
            // other two points are always cloned.
            foreach (ICord2R sourceCord in this.AnalysisModelFull.Cords)
            {
                ICord2R cord = sourceCord.Clone() as ICord2R;
                cord.Origin = analysisModel.Points.FirstOrDefault(a =>
                    (a as IModelItem).Id == (cord.Origin as IModelItem).Id);
                if (cord.Origin == null)
                {
                    cord.Origin = (sourceCord.Origin as Point3D).Clone() as IPoint3D;
                }

                cord.PointOnX = (sourceCord.PointOnX as Point3D).Clone() as IPoint3D;
                cord.PointInPlane = (sourceCord.PointInPlane as Point3D).Clone() as IPoint3D;
                analysisModel.Cords.Add(cord);
            }

            this.AnalysisModelFull.Pshells.ForEach(a => analysisModel.Pshells.Add(a.Clone() as Pshell));

            // Copied before the net and smeared reinforcements and the 2D groups, which look up
            // these copies by id.
            if (hasUnused && unusedEntities.Elements2D != null)
            {
                this.AnalysisModelFull.Elements2D.Except<IFemElement2D>(unusedEntities.Elements2D).ToList()
                    .ForEach(a => analysisModel.Elements2D.Add(a.Clone() as IFemElement2D));
            }
            else
            {
                this.AnalysisModelFull.Elements2D.ForEach(a => analysisModel.Elements2D.Add(a.Clone() as IFemElement2D));
            }

            this.AnalysisModelFull.Elements2DPoly.ForEach(a => analysisModel.Elements2DPoly.Add(a.Clone() as IFemElement2DPoly));
            this.AnalysisModelFull.ConcreteBonds.ForEach(a => analysisModel.ConcreteBonds.Add(a.Clone() as IConcreteReinforcementBond));

            if (hasUnused && unusedEntities.BondElements != null)
            {
                this.AnalysisModelFull.ConcreteBondElements.Except<IConcreteReinforcementBondElement>(unusedEntities.BondElements).ToList()
                    .ForEach(a => analysisModel.ConcreteBondElements.Add(a.Clone() as IConcreteReinforcementBondElement));
            }
            else
            {
                this.AnalysisModelFull.ConcreteBondElements.ForEach(a =>
                    analysisModel.ConcreteBondElements.Add(a.Clone() as IConcreteReinforcementBondElement));
            }

            this.AnalysisModelFull.ConcreteBushElements.ForEach(a =>
                analysisModel.ConcreteBushElements.Add(a.Clone() as IConcreteReinforcementBushElement));

            // Reinforcement element slots whose 2D element was left out end up null.
            CopyNetReinforcements(this.AnalysisModelFull.NetReinforcements, analysisModel.NetReinforcements, analysisModel.Elements2D);
            CopyNetReinforcements(this.AnalysisModelFull.SmearedReinforcements, analysisModel.SmearedReinforcements, analysisModel.Elements2D);

            // Groups are rebuilt from the copied elements by id, so removed elements drop out and
            // members are the new model's objects. Example: a group with ids 5 and 6, where 6 was
            // removed, becomes [5].
            this.AnalysisModelFull.Poly2DGroups.ForEach(group => analysisModel.Poly2DGroups.Add(group.Key,
                analysisModel.Elements2DPoly.Where(a => group.Value.Select(b => b.Id).Contains(a.Id)).ToList()));
            this.AnalysisModelFull.Element1DGroups.ForEach(group => analysisModel.Element1DGroups.Add(group.Key,
                analysisModel.Elements1D.Where(a => group.Value.Select(b => b.Id).Contains(a.Id)).ToList()));
            this.AnalysisModelFull.Element2DGroups.ForEach(group => analysisModel.Element2DGroups.Add(group.Key,
                analysisModel.Elements2D.Where(a => group.Value.Select(b => b.Id).Contains(a.Id)).ToList()));

            // A null dictionary stays null; otherwise the new dictionary holds the same list
            // objects as the full model.
            IDictionary<string, IList<int>> namedGroups = this.AnalysisModelFull.NamedGroups;
            analysisModel.NamedGroups = namedGroups?.ToDictionary(a => a.Key, a => a.Value);

            this.AnalysisModelFull.ElementMap2D.ForEach(a => analysisModel.ElementMap2D.Add(a));
            // Node groups get new lists, unlike the named groups above.
            this.AnalysisModelFull.NodeGroups.ForEach(a => analysisModel.NodeGroups.Add(a.Key, a.Value.ToList()));
            this.AnalysisModelFull.NodeMap.ForEach(a => analysisModel.NodeMap.Add(a));
            this.AnalysisModelFull.TensionStiffening.ForEach(a => analysisModel.TensionStiffening.Add(a));
            // Rbe2s are never filtered by tendon.
            this.AnalysisModelFull.Rbe2s.ForEach(a => analysisModel.Rbe2s.Add(a.Clone() as Rbe2));

            if (hasUnused && unusedEntities.Rbe3s != null)
            {
                this.AnalysisModelFull.Rbe3s.Except<IRbe3>(unusedEntities.Rbe3s).ToList()
                    .ForEach(a => analysisModel.Rbe3s.Add(a.Clone() as IRbe3));
            }
            else
            {
                this.AnalysisModelFull.Rbe3s.ForEach(a => analysisModel.Rbe3s.Add(a.Clone() as IRbe3));
            }

            if (hasUnused && unusedEntities.Mpcs != null)
            {
                this.AnalysisModelFull.Mpcs.Except<IMpc>(unusedEntities.Mpcs).ToList()
                    .ForEach(a => analysisModel.Mpcs.Add(a.Clone() as IMpc));
            }
            else
            {
                this.AnalysisModelFull.Mpcs.ForEach(a => analysisModel.Mpcs.Add(a.Clone() as IMpc));
            }

            // Map entries are added as they are, without Clone.
            this.AnalysisModelFull.MpcNodeMap.ForEach(a => analysisModel.MpcNodeMap.Add(a));
            this.AnalysisModelFull.RigidNodeMap.ForEach(a => analysisModel.RigidNodeMap.Add(a));

            if (hasUnused && unusedEntities.PBushes != null)
            {
                this.AnalysisModelFull.PBushes.Except<IPBush>(unusedEntities.PBushes).ToList()
                    .ForEach(a => analysisModel.PBushes.Add(a.Clone() as PBush));
            }
            else
            {
                this.AnalysisModelFull.PBushes.ForEach(a => analysisModel.PBushes.Add(a.Clone() as IPBush));
            }

            // These kinds, like the Rbe2s and bush elements above, are never filtered by tendon;
            // embedment zones and gap map entries are added without Clone.
            this.AnalysisModelFull.PBush20s.ForEach(a => analysisModel.PBush20s.Add(a.Clone() as IPBush20));
            this.AnalysisModelFull.ForceElements1D.ForEach(a => analysisModel.ForceElements1D.Add(a.Clone() as IFemElement1D));
            this.AnalysisModelFull.EmbedmentZones.ForEach(a => analysisModel.EmbedmentZones.Add(a));
            this.AnalysisModelFull.Springs.ForEach(a => analysisModel.Springs.Add(a.Clone() as ISpring));
            this.AnalysisModelFull.PGaps.ForEach(a => analysisModel.PGaps.Add(a.Clone() as IPGap));
            this.AnalysisModelFull.GapNodeMap.ForEach(a => analysisModel.GapNodeMap.Add(a));
            this.AnalysisModelFull.CGaps.ForEach(a => analysisModel.CGaps.Add(a.Clone() as ICGap));
        }

        /// <summary>
        /// Creates a deep copy of the given load case.
        /// </summary>
        private SolverLoadCase CopyLoadCase(SolverLoadCase loadCase)
        {
            // Copies the seven load lists by cloning each entry, plus the name and id; keeping the
            // id lets supports and strains refer to the same load case ids as the shared load
            // case.
            SolverLoadCase copy = new SolverLoadCase();
            loadCase.Forces.ForEach(a => copy.Forces.Add(a.Clone() as ForceInNode));
            loadCase.Moments.ForEach(a => copy.Moments.Add(a.Clone() as MomentInNode));
            loadCase.SurfaceLoads.ForEach(a => copy.SurfaceLoads.Add(a.Clone() as LoadSurface));
            loadCase.GravityLoads.ForEach(a => copy.GravityLoads.Add(a.Clone() as LoadGravity));
            // This carries the tendon strains added by the build method into the new model before
            // they are removed from the shared load case.
            loadCase.InitialStrains.ForEach(a => copy.InitialStrains.Add(a.Clone() as InitialStrainNode));
            loadCase.Pload1s.ForEach(a => copy.Pload1s.Add(a.Clone() as IPload1));
            loadCase.Tload1s.ForEach(a => copy.Tload1s.Add(a.Clone() as ITload1));
            copy.Name = loadCase.Name;
            copy.Id = loadCase.Id;
            return copy;
        }

        /// <summary>
        /// Adds the support constraint to the analysis model for every load case.
        /// </summary>
        private void AddSupport(SyneLin.DRDesign.Support support, SinglePointConstraint constraint,
            IList<int> loadCaseIds, ref AnalysisModelK2 analysisModel, IList<SupportDirrection> directions = null)
        {
            // Every load case gets its own copy of the template constraint, with ids from the
            // builder-wide counter so that they never repeat across builds. With the counter at
            // 10, two supports and three load cases take ids 11 to 16, and the next build starts
            // at 17.
            foreach (int loadCaseId in loadCaseIds)
            {
                SinglePointConstraint loadCaseConstraint = new SinglePointConstraint(constraint);
                loadCaseConstraint.LoadCaseId = loadCaseId;
                this._lastSupportId = this._lastSupportId + 1;
                loadCaseConstraint.Id = this._lastSupportId;
                loadCaseConstraint.NodeId = constraint.NodeId;

                // A null support gives id 0; its constraint is still added, but only supports with
                // a positive id are registered by load case below.
                int supportId = support == null ? 0 : support.Id;
                analysisModel.SinglePointConstraints.Add(loadCaseConstraint);

                if (supportId > 0)
                {
                    if (support is PointSupport2D)
                    {
                        if (!analysisModel.PointSupports.TryGetValue(loadCaseId,
                                out IDictionary<int, ISinglePointConstraint> pointSupports))
                        {
                            pointSupports = new Dictionary<int, ISinglePointConstraint>();
                            analysisModel.PointSupports.Add(loadCaseId, pointSupports);
                        }

                        // A point support holds one constraint per load case, and a repeated
                        // support id replaces the earlier entry.
                        pointSupports[supportId] = loadCaseConstraint;
                    }
                    else if (support is LineSupport2D)
                    {
                        if (!analysisModel.LineSupports.TryGetValue(loadCaseId,
                                out IDictionary<int, IList<ISinglePointConstraint>> lineSupports))
                        {
                            lineSupports = new Dictionary<int, IList<ISinglePointConstraint>>();
                            analysisModel.LineSupports.Add(loadCaseId, lineSupports);
                        }

                        // A line support collects all of its constraints for the load case in one
                        // list.
                        if (!lineSupports.TryGetValue(supportId, out IList<ISinglePointConstraint> constraints))
                        {
                            constraints = new List<ISinglePointConstraint>();
                            lineSupports.Add(supportId, constraints);
                        }

                        constraints.Add(loadCaseConstraint);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the full analysis model and deletes its files.
        /// </summary>
        public void ReleaseModel()
        {
            // The full model is closed and its folder deleted only while a full model is open, so
            // a second call does nothing. Afterwards the build methods cannot run, because
            // AnalysisModelFull is null.
            if (this.AnalysisModelFull != null)
            {
                this.AnalysisModelFull.Close();
                this.AnalysisModelFull = null;
                if (Directory.Exists(this._filePathOfLorderelFile))
                {
                    Directory.Delete(this._filePathOfLorderelFile, true);
                }
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Closes the full model but, unlike ReleaseModel, leaves its folder in place.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing of managed resources.
        /// </summary>
        /// <param name="isManuallyDispose">Determines whether resources are disposed manually.</param>
        private void Dispose(bool isManuallyDispose)
        {
            // The flag makes repeated calls harmless.
            if (!this._disposed)
            {
                if (isManuallyDispose)
                {
                    if (this.AnalysisModelFull != null)
                    {
                        this.AnalysisModelFull.Close();
                        this.AnalysisModelFull = null;
                    }
                }
                this._disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the analysis model and throws when the calculation was cancelled.
        /// </summary>
        private void CancelTokenNoDelayException(CancellationTokenSource cancellation, IAnalysisModel analysisModel)
        {
            // A null source means the calculation cannot be cancelled. On cancellation, the model
            // being built is disposed first, and then ThrowIfCancellationRequested throws
            // OperationCanceledException; the working folder is not deleted here.
            if (cancellation != null)
            {
                if (cancellation.IsCancellationRequested)
                {
                    analysisModel.Dispose();
                    CancellationToken token = cancellation.Token;
                    token.ThrowIfCancellationRequested();
                }
            }
        }
    }
}
