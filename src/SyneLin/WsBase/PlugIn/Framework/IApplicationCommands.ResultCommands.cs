using Prism.Commands;

namespace SyneLin.WsBase.PlugIn.Framework;

public partial interface IApplicationCommands
{
    /// <summary>
    /// Gets the command for showing the backstage page.
    /// </summary>
    CompositeCommand BackstageCommand { get; }

    /// <summary>
    /// Gets the command for opening the results viewer.
    /// </summary>
    CompositeCommand OpenResultsCommand { get; }
}
