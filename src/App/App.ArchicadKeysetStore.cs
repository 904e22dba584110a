/*
 * Loads a model for a named application on a task started through SharedMode.Invoke().StartNew and
 * wraps the outcome in a HostedModelerResult. LoadModel builds an input parameter from appName,
 * modelPath and the controller, then configures it. It may show a message box and returns the
 * parameter with status Succeeded. A null parameter yields status Completed with no data. A caught
 * IdeaException yields Completed plus text derived from the exception.
 */
using System.Threading.Tasks;
using CI.Common;
using GALVENO.Services.Common;
using GALVENO.StartupApp;

namespace App;

internal class LoadModelCommand :
    CommandBase<HostedModelerResult>
{
    /// <summary>
    /// Both fields are set once by the constructor and read later inside LoadModel on the started
    /// task.
    /// </summary>
    private string appName;

    private string modelPath;

    internal LoadModelCommand(MainViewController controller,
        string appName, string modelPath) : base(
        controller)
    {
        this.appName = appName;
        this.modelPath = modelPath;
    }

    internal override Task<HostedModelerResult> ExecuteAsync()
    {
        // The task's result is whatever LoadModel returns; only IdeaException is caught inside it.
        return SharedMode.Invoke().StartNew(LoadModel);
    }

    public override string GetCmdDescription()
    {
        return CommandDescriptions.Invoke();
    }

    private HostedModelerResult LoadModel()
    {
        try
        {
            IServiceInputParam inputParam = PresetLabel.Invoke(appName,
                modelPath, JasperHolder.InvokeOn(MainController), false);
            if (inputParam != null)
            {
                ServiceInputConfigurer.InvokeOn(inputParam,
                    InstanceHolder87.Invoke(
                        appName));
                // The same three-step chain from inputParam is evaluated again at the next two
                // calls rather than being stored.
                if (JigsawHolder.InvokeOn(
                        SelfHolder107.InvokeOn(
                            SelfHolder035.InvokeOn(inputParam))))
                {
                    // The box is shown only when ActionStateEvaluator returns false; the chained
                    // value is passed as DormerHolder's first argument, with an OK button and
                    // Asterisk icon.
                    bool hasMessage = !ActionStateEvaluator.Invoke(
                        InstanceHolder111.InvokeOn(
                            SelfHolder107.InvokeOn(
                                SelfHolder035.InvokeOn(inputParam))));
                    if (hasMessage)
                    {
                        System.Windows.MessageBoxResult answer = DormerHolder.Invoke(
                            InstanceHolder111.InvokeOn(
                                SelfHolder107.InvokeOn(
                                    SelfHolder035.InvokeOn(
                                        inputParam))),
                            ResourceStringLookup.Get(15845), System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Asterisk);
                    }
                }

                // Success path: the result carries inputParam as data and status Succeeded.
                HostedModelerResult result = new HostedModelerResult();
                ResultDataSetter.InvokeOn(
                        result, inputParam);
                ResultStatusSetter.InvokeOn(
                        result,
                        HostedModelerResult.LoadOutcome.Succeeded);
                return result;
            }

            // Reached when PresetLabel returns null: status Completed and no data is set.
            HostedModelerResult failedResult = new HostedModelerResult();
            ResultStatusSetter.InvokeOn(failedResult,
                HostedModelerResult.LoadOutcome.Completed);
            return failedResult;
        }
        catch (CI.Common.IdeaException ac)
        {
            // Same Completed status as the null case, but the exception-derived text is also
            // passed to SelfHolder130.
            HostedModelerResult errorResult = new HostedModelerResult();
            ResultStatusSetter.InvokeOn(errorResult,
                HostedModelerResult.LoadOutcome.Completed);
            SelfHolder130.InvokeOn(errorResult,
                StrongNameKeyReader.InvokeOn(ac));
            return errorResult;
        }
    }
}
