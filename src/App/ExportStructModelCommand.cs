/*
 * Two commands let the user pick a file through a save dialog and then write to it inside a task.
 * ExportStructModelCommand passes the chosen path to the active struct model generator and reports
 * the outcome as a SynchronizeProjectsResult. ExportCheckCommand writes a startup file from the
 * structural model and reports true or false. Both show the dialog synchronously on the calling
 * thread, and only the file writing runs inside the task.
 */
using CI.VelsadexStarter;
using CI.PresenterSetup;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using GALVENO.StartupApp.Commands;
using GALVENO.StartupApp.Prominence;
using PrideZa.BimApi.Communication;
using PrideZa.Diagnostics;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace App
{
    internal class ExportStructModelCommand : CommandBase<SynchronizeProjectsResult>
    {
        IIdeaLogger Logger = IdeaLoggerFactory.Create<ExportStructModelCommand>();
        IServiceInputParam m_InputParam;

        internal ExportStructModelCommand(MainViewController mainViewController, IServiceInputParam inputParam) : base(mainViewController)
        {
            m_InputParam = inputParam;
        }

        internal override Task<SynchronizeProjectsResult> ExecuteAsync()
        {
            Logger.Info("Called for execution");
            // CheckFileExists is turned off so the dialog does not require the chosen file to
            // exist already.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                CheckFileExists = false
            };
            saveFileDialog.Filter = ServiceHelper.GetExportFileFilter();

            // ShowDialog returns bool?, so comparing with true sends both false and null to the
            // else branch.
            if (saveFileDialog.ShowDialog() == true)
            {
                return Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The generator is looked up under ActiveGenerator with error: true and
                        // then held as dynamic, so the Export call below is bound at run time
                        // against the object's actual type.
                        dynamic structModelGenerator = (IStructModelGenerator)m_InputParam.GetServiceData<IStructModelGenerator>(MessageKey.ActiveGenerator, error: true);
                        structModelGenerator.Export(m_InputParam, saveFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the lookup or the export is logged and turned into a
                        // Failed result with UpdateSourceProject recorded, so the task completes
                        // with a value instead of faulting.
                        var sentryId = Logger.Error(MessageKey.UpdateSourceProject, ex);
                        SynchronizeProjectsResult result = new SynchronizeProjectsResult(SynchronizeProjectsResult.ActionState.Failed);
                        result.PerformedActions.Add(SynchronizeProjectsResult.PerformedAction.UpdateSourceProject);
                        return result;
                    }

                    SynchronizeProjectsResult successResult = new SynchronizeProjectsResult(SynchronizeProjectsResult.ActionState.Success);
                    successResult.PerformedActions.Add(SynchronizeProjectsResult.PerformedAction.UpdateSourceProject);
                    return successResult;
                });
            }
            else
            {
                // A cancelled dialog still gives a Success result, but it records the Export
                // action rather than UpdateSourceProject, so the two outcomes differ only by the
                // action.
                return Task.Factory.StartNew(() =>
                {
                    SynchronizeProjectsResult successResult = new SynchronizeProjectsResult(SynchronizeProjectsResult.ActionState.Success);
                    successResult.PerformedActions.Add(SynchronizeProjectsResult.PerformedAction.Export);
                    return successResult;
                });
            }
        }

        public override string GetCmdDescription() => StringParser.GetString(MessageKey.SynchronizeProjectsDesc);
    }

    /// <summary>
    /// Writes the model's startup file to a path the user chooses and reports whether that write
    /// took place.
    /// </summary>
    internal class ExportCheckCommand : CommandBase<bool>
    {
        IServiceInputParam m_InputParam;

        internal ExportCheckCommand(MainViewController mainViewController, IServiceInputParam inputParam) : base(mainViewController)
        {
            m_InputParam = inputParam;
        }

        internal override Task<bool> ExecuteAsync()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            // Unlike the export command above, this filter is built from the input parameters.
            saveFileDialog.Filter = ServiceHelper.GetExportFileFilter(m_InputParam);
            Nullable<bool> dialogResult = saveFileDialog.ShowDialog();

            // On cancel or close, the returned task completes with false and nothing is written.
            if (dialogResult != true)
                return Task.Factory.StartNew(() => false);

            return Task.Factory.StartNew(() =>
            {
                StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName);
                // Origin is cast to the concrete StructuralModel. If the cast or the write throws,
                // nothing here catches it, so the exception faults the returned task.
                ModelerExtensions.WriteStartupFile((GALVENO.StructModel.StructuralModel)m_InputParam.StructuralModel.Origin, streamWriter);
                streamWriter.Close();
                return true;
            });
        }

        public override string GetCmdDescription() => string.Empty;
    }
}
