/*
 * Loads a model through a generator created by reflection from a separately loaded assembly,
 * running the load on the WPF dispatcher while the calling thread blocks on an event. A nonzero
 * import status is mapped and returned at once; otherwise the filled input parameters get a source
 * file, output path, context and stage name and are wrapped as Success. Any exception is logged
 * and becomes a Failed result.
 */
using CI.Imports;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using PrideZa.Diagnostics;
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace App
{
    #region commands

    internal class ModelImportCommand : CommandBase<HostedModelerResult>
    {
        private static IIdeaLogger logger = IdeaDiagnostics.GetLogger("", default(LoggerCreationOptions));

        private string m_Fileinput;


        internal ModelImportCommand(MainViewController mainController, string fileinput) : base(mainController)
        {
            m_Fileinput = fileinput;
        }

        internal HostedModelerResult RunImport(string assemblyName, string modelName, string outputPath)
        {
            try
            {
                // Load the service assembly
                Assembly serviceAssembly = CI.ServicesPresentation.ServicePresentationHelper.LoadDLLPresenter("CI.EpwSupportProvider");
                IStructModelGenerator keywordService = (IStructModelGenerator)serviceAssembly.CreateInstance("CI.EpwSupportProvider.StructModelGeneratorEpwSupport", true);
                IServiceInputParam inputParams = null;
                // Signalled by the dispatcher delegate so this thread can wait for the load to
                // finish before reading importResult and inputParams.
                ManualResetEventSlim reset = new ManualResetEventSlim(false);
                IImportResult importResult = null;
                Exception loadError = null;

                try
                {
                    // Generate the input for AnalysisModel
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            importResult = keywordService.LoadModelDocumentForModelLoaderService(assemblyName, modelName, MainController.ImportSetup, null, ref inputParams);
                        }
                        catch (Exception ex)
                        {
                            loadError = ex;
                        }
                        finally
                        {
                            reset.Set();
                        }
                    }));
                    reset.Wait();
                    if (loadError != null)
                    {
                        // Rethrows the UI-thread exception on this thread with its original stack
                        // trace, so the outer catch logs it and returns Failed.
                        ExceptionDispatchInfo.Capture(loadError).Throw();
                    }
                }
                finally
                {
                    reset.Dispose();
                }

                // Any status other than the enum's zero value stops the import and is mapped
                // directly into a result.
                if (importResult.Status != default(ImportStatus))
                {
                    return ImportResultMapper.MapImportResult(importResult);
                }

                ServiceInputParamHelper.AssignSourceFile(assemblyName, inputParams);
                inputParams.OutputFileName = outputPath;
                // Builds the context from the model, settings and codes the loader filled in; this
                // must follow the load, since inputParams is null until then.
                inputParams.Context = new ModelContext(inputParams.Model, inputParams.Settings, inputParams.Codes);
                int stageCount = inputParams.Model.Project.Stages.Count;
                inputParams.Model.Project.Stages.GetStage(stageCount).Name = modelName;

                return new HostedModelerResult()
                {
                    ServiceInputParam = inputParams,
                    OpenningResult = HostedModelerResult.LoadOutcome.Success,
                    IssueDescription = "",
                    NonConfEntities = importResult.NonConformityIssues
                };
            }
            catch (Exception e)
            {
                // Every failure, including a rethrown load error, ends here with a result carrying
                // only the Failed outcome.
                logger.LogError($"Cannot generate model file={modelName} input={assemblyName} output=", e, null);
                return new HostedModelerResult()
                {
                    OpenningResult = HostedModelerResult.LoadOutcome.Failed
                };
            }
        }
          

        public override string GetCmdDescription()
        {
            return CI.ServicesPresentation.Resources.sResX.AS_EDIT_EPWS_CMD_NOT_DECOMPOSED_WITHOUT_REST;
        }
    }
    #endregion
}
