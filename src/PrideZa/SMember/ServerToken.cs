/*
 * Reruns a results command only when the current drawing and results settings differ from those
 * seen at the last load, caching those settings in fields between calls. Setting ResultLoaded to
 * false forces the next LoadResults call to reload. A nonlinear solver type or a project with no
 * loads makes every call reload.
 */
using AnalysisModel;
using Results = GALVENO.Results;
using CI;
using ConModeler;
using ConModeler.ConnectionPlugIn;
using ConnectionPlugIn = ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Results;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
    class ServerToken
    {
        /// <summary>
        /// Starts false, so the first LoadResults call always executes the command.
        /// </summary>
        bool resultLoaded = false;

        ConnectionPlugIn.eSelectedPresentation reason;

        Results.TypeResults results = Results.TypeResults.Both;
        SolverAnalysisType type;
        ConnectionPlugIn.eResultNodesElements elements;
        int item = -1;

        public bool ResultLoaded { set => resultLoaded = value; }

        public ServerToken()
        {
        }

        public void LoadResults(IPresentationData source, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, IConnectionSetup connectionAnalysisSetup)
        {
            // Any mismatch with the cached values, or any of the unconditional triggers, causes a
            // reload; otherwise the call does nothing.
            if (reason != drawSetup.SelectedPresentation ||
              elements != drawSetup.ResultNodesElements || item != drawSetup.GetCurCutIndex() ||
              results != source.Model.Project.ConnectionData.ResultsSetup.ActiveResult ||
              drawSetup.AnalysisType.SolverType == SolverAnalysisType.Nonlinear || !resultLoaded ||
              this.type != drawSetup.AnalysisType.SolverType ||
              source.Model.Project.ConnectionData.Loads.Count == 0
              )
            {
                // The cached settings are refreshed before Execute, so they hold the settings this
                // load used.
                reason = drawSetup.SelectedPresentation;
                resultLoaded = true;
                this.type = drawSetup.AnalysisType.SolverType;
                elements = drawSetup.ResultNodesElements;
                item = drawSetup.GetCurCutIndex();

                var args = new ResultsCommandArg();
                args.IsSolverInput = SourceService.IsSolverInput(source.Model.Project);
                args.IsSolverResult = SourceService.IsSolverResult(source.Model.Project);
                args.DrawSetup = drawSetup;
                args.CheckSetup = checkSetup;
                args.ConnectionAnalysisSetup = connectionAnalysisSetup;
                args.ConnectionData = source.Model.Project.ConnectionData;
                args.Results = source.Model.Project.ActiveResultSources;
                args.ActiveConDesTable = null;
                args.ModelExplorer = source.Model.Project.ModelExplorer;
                args.NodesTables = null;
                args.Execute();
                // Read after Execute, so the next comparison sees any active result the command
                // itself set.
                this.results = source.Model.Project.ConnectionData.ResultsSetup.ActiveResult;
            }
        }

    }
}
