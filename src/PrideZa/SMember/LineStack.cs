/*
 * Adds support reaction items for the point supports of the shown substructure to the scene, using
 * the results of one load case. ExecuteTask picks the analysis model through GetAnalysisModel and
 * the map of result files through GetResultFiles. Both choices depend on the model type, the
 * selected view and the solver type of the drawing setup. After the result file opens and a solver
 * status is present, two independent passes read reactions: one per single point constraint and
 * one per supported node. Each match adds a ReactionVM to both target and cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
    /// <summary>
    /// Provides method for adding support reactions from the analysis results of the current sub structure to scene.
    /// </summary>
    /// <seealso cref="ISceneBuilderTask{IPresentationData, SMemberSceneBuilderSetup}" />
    internal class LineStack : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        private const SolverAnalysisType LinearAnalysis = 0;
        private const SolverAnalysisType LinearStabilityAnalysis = (SolverAnalysisType)8;
        private const SolverAnalysisType GeometricNonlinearAnalysis = (SolverAnalysisType)10;
        private const StructureModelType MemberModel = (StructureModelType)1;
        private const StructureModelType ConnectionModel = (StructureModelType)2;
        /// <summary>
        /// Enum values compared by the selection methods below; in DefaultView, GetResultFiles
        /// forces linear results and GetAnalysisModel keeps the plain connection analysis model.
        /// </summary>
        private const SelectedViewEnum DefaultView = 0;

        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // TryGetValue leaves subStructureToShow null for an unknown id, and the
            // null-conditional then skips the whole task, as it does for a substructure without a
            // point support container.
            source.Model.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out ISubStructure subStructureToShow);
            if (subStructureToShow?.GetContainer<IStructurePointSupportNode>() != null)
            {
                IAnalysisModel analysisModel = GetAnalysisModel(source);

                ISteelStructureModel steelStructureModel = source.Model as ISteelStructureModel;

                // Any non-default LoadExtreme selects the extreme load case id; otherwise the load
                // case id comes from the drawing setup. FirstOrDefault yields null for an unknown
                // id, and nothing is drawn.
                int loadCaseId = source.ResultsDrawingSetup.LoadExtreme != default(ResultsDrawingSetup.LoadExtremeType) ? source.ExtremeLoadCaseId : setup.DrawingSetup.LoadCaseId;
                ILoadCase loadCase = steelStructureModel.Loading.LoadCases.FirstOrDefault(lc => lc.Id == loadCaseId);
                if (analysisModel != null && loadCase != null)
                {
                    // The result files are keyed by load case id, so a load case without a file
                    // for the chosen analysis draws nothing.
                    if (GetResultFiles(source).TryGetValue(loadCase.Id, out string resultsFile))
                    {
                        // The results must be opened on the analysis model before the solver
                        // status is queried; without a status, no reader is created.
                        analysisModel.OpenResults(resultsFile);
                        if (analysisModel.TryGetSolverStatus(out ISolverStatus solverStatus))
                        {
                            // The reader is bound to the analysis model and opened on it, and is
                            // closed and disposed at the end of this branch.
                            SolverK2Files results = new SolverK2Files();
                            results.SetModel(analysisModel);
                            results.Open(analysisModel);
                            if (analysisModel.SinglePointConstraints.Any())
                            {
                                // The constraints are indexed first by load case id and then by
                                // the model item id of each support's node.
                                IDictionary<int, ISinglePointConstraint> dictionary = analysisModel.SinglePointConstraints[loadCase.Id];
                                foreach (IStructurePointSupportNode pointSupportNode in subStructureToShow.GetContainer<IStructurePointSupportNode>().Items)
                                {
                                    if (dictionary.TryGetValue((pointSupportNode.Node as IModelItem).Id, out ISinglePointConstraint singlePointConstraint))
                                    {
                                        results.ReadReactions(singlePointConstraint, analysisModel, true, out float[] forces);
                                        SyneLin.ConnectionPresenter.Structure.ReactionVM modelItem = new SyneLin.ConnectionPresenter.Structure.ReactionVM();
                                        modelItem.SupportNode = pointSupportNode;
                                        modelItem.Forces = forces;
                                        // Forces refers to the array returned by ReadReactions, so
                                        // its six components are zeroed in place when their
                                        // magnitude is under 50; for example, -12.3 becomes 0
                                        // while 73 stays 73.
                                        for (int index = 0; index < 6; ++index)
                                            modelItem.Forces[index] = Math.Abs(modelItem.Forces[index]) < 50.0f ? 0.0f : modelItem.Forces[index];
                                        target.Add(modelItem);
                                        cache.Add(modelItem);
                                    }
                                }
                            }

                            // The second pass matches on the support node's own Id rather than its
                            // node's id and fills a fresh six-element array by ref, with no
                            // zeroing of small values.
                            if (analysisModel.SupportedNodes.Any())
                            {
                                foreach (IStructurePointSupportNode supportNode in subStructureToShow.GetContainer<IStructurePointSupportNode>().Items)
                                {
                                    if (analysisModel.SupportedNodes.ContainsKey(supportNode.Id))
                                    {
                                        float[] forces = new float[6];
                                        results.ReadNodeReactions(analysisModel, supportNode.Id, ref forces);
                                        SyneLin.ConnectionPresenter.Structure.ReactionVM modelItem = new SyneLin.ConnectionPresenter.Structure.ReactionVM();
                                        modelItem.SupportNode = supportNode;
                                        modelItem.Forces = forces;

                                        target.Add(modelItem);
                                        cache.Add(modelItem);
                                    }
                                }
                            }

                            results.Close();
                            results.Dispose();
                        }
                    }
                }
            }
        }

        #region Private methods

        /// <summary>
        /// Gets the result files of the selected analysis type by load case id.
        /// </summary>
        /// <param name="source">The presentation data.</param>
        /// <returns>The result files by load case id.</returns>
        private IDictionary<int, string> GetResultFiles(IPresentationData source)
        {
            SetupAnalysisType setupAnalysisType = source.ResultsDrawingSetup.AnalysisType;
            SolverAnalysisType analysisType = setupAnalysisType.SolverType;
            // In the default view, the chosen solver type is ignored and linear results are always
            // used.
            if (source.SelectedView == DefaultView)
            {
                analysisType = LinearAnalysis;
            }

            switch (analysisType)
            {
                case LinearAnalysis:
                    {
                        // For linear results, any model type other than the member model uses the
                        // structure linear files; the member model and the default case use
                        // LinearResultFiles.
                        if (source.ModelType != MemberModel)
                            return source.Results.StructureLinearResultFiles;

                        return source.Results.LinearResultFiles;
                    }

                case LinearStabilityAnalysis:
                    return source.Results.BucklingResultFiles;

                case GeometricNonlinearAnalysis:
                    return source.Results.NonlinearResultFiles;

                default:
                    return source.Results.LinearResultFiles;
            }
        }

        /// <summary>
        /// Gets the analysis model of the shown structure.
        /// </summary>
        /// <param name="source">The presentation data.</param>
        /// <returns>The analysis model.</returns>
        private IAnalysisModel GetAnalysisModel(IPresentationData source)
        {
            SetupAnalysisType setupAnalysisType = source.ResultsDrawingSetup.AnalysisType;
            SolverAnalysisType analysisType = setupAnalysisType.SolverType;
            // A connection model uses the connection analysis model, replaced by the stability
            // analysis model outside the default view for linear stability or geometric nonlinear
            // analysis; every other model type gets the member analysis model.
            if (source.ModelType == ConnectionModel)
            {
                IAnalysisModel analysisModel = source.Results.ConnectionAnalysisModel;
                if (source.SelectedView != DefaultView)
                {
                    if (analysisType == LinearStabilityAnalysis || analysisType == GeometricNonlinearAnalysis)
                    {
                        analysisModel = source.Results.ConnectionStabilityAnalysisModel;
                    }
                }

                return analysisModel;
            }

            return source.Results.MemberAnalysisModel;
        }

        #endregion
    }
}
