/*
 * Registers an Advance Steel command that prepares the add-in environment and then runs the shared
 * plugin instance. Any failure is logged and traced as a report, then rethrown to the host, so
 * "Command finished" is logged only on success.
 */
namespace PrideZa.AdvanceSteel
{
  using System;

  using Autodesk.AdvanceSteel.Runtime;

  using PrideZa.AdvanceSteelBIMApiLinkPlugin;
  using PrideZa.Diagnostics;

  /// <summary>
  /// Command for opening the connection user interface.
  /// </summary>
  public class IdeaConUICommand : IdeaConCheckCmdBase
  {
    /// <summary>
    /// Logger variable.
    /// </summary>
    private IIdeaLogger logger = LoggerFactory.GetLogger("IdeaConUi", LoggerCreationOptions.Default);

    [CommandMethod("TEST_GROUP", "ConUI", "ConUI", CommandFlags.UsePickSet | CommandFlags.Redraw | CommandFlags.NoInternalLock)]
    public void Create()
    {
      try
      {
        this.logger.LogDebug(nameof(Create));
        // Must run before the plugin instance is touched, so that its assemblies can be resolved.
        this.PrepareEnvironment();

        {
          logger.LogInformation("Create plugin...");
          // The same singleton plugin object is used by the other commands.
          RalleNix pluginInstance = AdvanceSteelBIMApiLinkPluginInstance.Instance;

          this.logger.LogDebug("Create RalleNixApp...");
          pluginInstance.Run();
        }
      }
      catch (Exception e)
      {
        this.logger.LogError("Command failed.", e);
        System.Diagnostics.Trace.WriteLine(e.ToStringReport());
        throw;
      }

      this.logger.LogDebug("Command finished.");
    }
  }
}
