/*
 * Starts editing of special modeler data for the current structural model. A worker task reads the
 * model origin and its generator, then queues EditSpecialModelerData through DispatcherHelper. The
 * task returns Success or Failed, and in both cases it records the EditSpecialModelerData action.
 * No value from the edit itself goes into that result.
 */
using CI.ApplicationContracts;
using CI.PresenterSetup;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using GALVENO.StartupApp.Commands;
using GALVENO.StartupApp.Prominence;
using GALVENO.StructModel;
using PrideZa.BimIntegration;
using PrideZa.Diagnostics;
using Microsoft.Win32;
using Prism.Commands;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace App
{
    internal class ThirdModelerCommand : CommandBase<SynchronizeProjectsResult>
    {
        IIdeaLogger Logger = IdeaLoggerFactory.Create<ThirdModelerCommand>();
        IServiceInputParam m_InputParam;

        internal ThirdModelerCommand(MainViewController mainViewController, IServiceInputParam inputParam) : base(mainViewController)
        {
            m_InputParam = inputParam;
        }

        internal override Task<SynchronizeProjectsResult> ExecuteAsync()
        {
            Logger.Info("Called for execution");

            // No dialog comes first here, so the lookup, the queueing and building the result all
            // run inside the task.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // Origin and generator are read before queueing, so the queued lambda captures
                    // these values, and a failure while reading them reaches the catch below.
                    IStructuralModelOrigin structuralModelOrigin = m_InputParam.StructuralModel.Origin;
                    IStructModelGenerator structModelGenerator = structuralModelOrigin.Generator;
                    DispatcherHelper.BeginInvoke(StringParser.GetString(MessageKey.SynchronizeProjects),
                        MessageKey.EditModelerData, () => EditSpecialModelerData(structModelGenerator, m_InputParam, structuralModelOrigin)); // executing in UI thread
                }
                catch (Exception ex)
                {
                    // The exception is logged under EditModelerData and then reported as Failed,
                    // so callers get a result rather than a faulted task.
                    var sentryId = Logger.Error(MessageKey.EditModelerData, ex);
                    SynchronizeProjectsResult result = new SynchronizeProjectsResult(SynchronizeProjectsResult.ActionState.Failed);
                    result.PerformedActions.Add(SynchronizeProjectsResult.PerformedAction.EditSpecialModelerData);
                    return result;
                }

                // Success is built as soon as BeginInvoke returns, without any value coming back
                // from the queued edit.
                SynchronizeProjectsResult successResult = new SynchronizeProjectsResult(SynchronizeProjectsResult.ActionState.Success);
                successResult.PerformedActions.Add(SynchronizeProjectsResult.PerformedAction.EditSpecialModelerData);
                return successResult;
            });
        }

        /// <summary>
        /// Shares its description key with ExportStructModelCommand, so both commands show the same
        /// text.
        /// </summary>
        public override string GetCmdDescription() => StringParser.GetString(MessageKey.SynchronizeProjectsDesc);
    }
}
