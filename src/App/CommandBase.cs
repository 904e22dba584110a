using System.Threading.Tasks;
using GALVENO.StartupApp;
using GALVENO.UI.Common;

namespace App
{
    /// <summary>
    /// Base of the main view's commands: each runs its work as a task for the main view controller and
    /// describes itself to listeners of the command execution event.
    /// </summary>
    internal abstract class CommandBase<T> : ICommandHandler
    {
        internal CommandBase(MainViewController mainController)
        {
            MainController = mainController;
        }

        internal MainViewController MainController { get; }

        internal abstract Task<T> ExecuteAsync();

        public abstract string GetCmdDescription();
    }
}
