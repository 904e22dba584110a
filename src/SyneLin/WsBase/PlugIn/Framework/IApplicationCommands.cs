using Prism.Commands;

namespace SyneLin.WsBase.PlugIn.Framework;

/// <summary>
/// Composite commands that plug-ins register into so that one shell action reaches all of them.
/// </summary>
public partial interface IApplicationCommands
{
    /// <summary>
    /// Gets the command for displaying the user guide.
    /// </summary>
    CompositeCommand HelpCommand { get; }

    /// <summary>
    /// Gets the command for starting the open project dialog.
    /// </summary>
    CompositeCommand OpenCommand { get; }

    /// <summary>
    /// Gets the command for starting the save project dialog.
    /// </summary>
    CompositeCommand SaveCommand { get; }

    /// <summary>
    /// Gets the command for starting the close project dialog.
    /// </summary>
    CompositeCommand CloseProjectCommand { get; }
}
