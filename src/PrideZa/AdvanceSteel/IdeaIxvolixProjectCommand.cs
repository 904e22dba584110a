/*
 * Exports the connection currently selected in Advance Steel to a model.xml file in the plugin's
 * working directory. The two commands differ only in country code, EU by default and US for the
 * AISC variant. RunIxvolixExport prepares the environment, creates a BIM application with silent
 * progress reporting, bundles everything into a state object and runs the export on a background
 * task.
 */
namespace PrideZa.AdvanceSteel
{
  using Autodesk.AdvanceSteel.Runtime;
  using SyneLin.OpenModel;
  using PrideZa.AdvanceSteelBIMApiLinkPlugin;
  using PrideZa.Diagnostics;
  using PrideZa.Plugin;
  using System;
  using System.IO;
  using System.Threading;
  using System.Threading.Tasks;

  /// <summary>
  /// Command for exporting connections from the model.
  /// </summary>
  public class IdeaIxvolixProjectCommand : IdeaConCheckCmdBase
  {
    /// <summary>
    /// Logger variable.
    /// </summary>
    private IIdeaLogger logger = LoggerFactory.GetLogger("IdeaIxvolixProject", LoggerCreationOptions.Default);

    [CommandMethod("TEST_GROUP", "ConIxvolixToProject", "ConIxvolixToProject", CommandFlags.Modal)]
    public void Create()
    {
      this.RunIxvolixExport();        
    }

    [CommandMethod("TEST_GROUP", "ConIxvolixToProjectAISC", "ConIxvolixToProjectAISC", CommandFlags.Modal)]
    public void CreateAISC()
    {
      this.RunIxvolixExport(countryCode: CountryCode.US);
    }

    /// <summary>
    /// Returns as soon as the task has started, so "Command finished" is logged before the file is
    /// written, and export errors reach only the task continuation, never this try/catch.
    /// </summary>
    internal void RunIxvolixExport(CountryCode countryCode = CountryCode.EU)
    {
      IxvolixExportState state = new IxvolixExportState();
      state.CountryCode = countryCode;
      try
      {
        logger.LogDebug(nameof(IdeaIxvolixProjectCommand));
        this.PrepareEnvironment();

        state.Client = AdvanceSteelBIMApiLinkPluginInstance.Instance;

        logger.LogDebug("Create RalleNixApp...");
        state.Application = state.Client.CreateBimApplication(new SilentProgressMessaging());
        // The continuation runs only if the task faults and logs the aggregated exception instead
        // of rethrowing it.
        Task.Factory.StartNew(state.ProcessRequestedItems, CancellationToken.None)
          .ContinueWith(t => logger.LogError("Export failed.", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
      }
      catch (Exception e)
      {
        logger.LogError("Command failed.", e);
        System.Diagnostics.Trace.WriteLine(e.ToStringReport());
        throw;
      }

      logger.LogDebug("Command finished.");
    }

    /// <summary>
    /// No-op progress sink for unattended export: it never reports cancellation, returns empty
    /// localized text and answers every interactive prompt with 0.
    /// </summary>
    internal class SilentProgressMessaging : IProgressMessaging
    {
      public void CancelMessage()
      {
        
      }

      public bool GetCancellationFlag()
      {
        return false;
      }

      public System.Globalization.CultureInfo GetCurrentCulture()
      {
        return System.Globalization.CultureInfo.CurrentCulture;
      }

      public string GetLocalizedText(LocalisedMessage msg)
      {
        return string.Empty;
      }

      public void InitProgressDialog()
      {
        
      }

      public void SendMessage(MessageSeverity severity, string text)
      {
        
      }

      public int SendMessageInteractive(MessageSeverity severity, string text, string[] buttons)
      {
        return 0;
      }

      public void SendMessageLocalised(MessageSeverity severity, LocalisedMessage msg, string suffix = "")
      {
        
      }

      public void SetStage(int stage, int stageMax, string name)
      {
        
      }

      public void SetStageLocalised(int stage, int stageMax, LocalisedMessage msg, params object[] args)
      {
        
      }

      public void SetStageProgress(double percentage)
      {
        
      }
    }

    /// <summary>
    /// Carries the country code, application and client into the background task, so no locals are
    /// captured by the lambda.
    /// </summary>
    private sealed class IxvolixExportState
    {
      public CountryCode CountryCode;
      public IApplicationBIM Application;
      public RalleNix Client;

      internal void ProcessRequestedItems()
      {
        // Requests the model XML for the active selection, treated as a single connection.
        string modelXml = this.Application.GetActiveSelectionModelXML(this.CountryCode, RequestedItemsType.SingleConnection);
        // Overwrites any existing model.xml in the working directory.
        File.WriteAllText(Path.Combine(this.Client.WorkingDirectory, "model.xml"), modelXml);
      }
    }
  }
}
