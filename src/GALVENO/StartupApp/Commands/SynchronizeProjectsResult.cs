using System;
using System.Collections.Generic;

namespace GALVENO.StartupApp.Commands
{
    /// <summary>
    /// Outcome of a command that synchronises the project with its source model: its state, the
    /// actions it performed and, on failure, the message or exception.
    /// </summary>
    public class SynchronizeProjectsResult
    {
        public SynchronizeProjectsResult(ActionState state)
        {
            State = state;
        }

        public ActionState State { get; }

        public IList<PerformedAction> PerformedActions { get; } = new List<PerformedAction>();

        public string Message { get; set; }

        public Exception Exception { get; set; }

        public enum ActionState
        {
            Success,
            Failed,
            Canceled,
        }

        public enum PerformedAction
        {
            Export,
            UpdateSourceProject,
            UpdateIdeaProject,
            Recalculation,
            EditSpecialModelerData,
        }
    }
}
