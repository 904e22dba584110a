using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Base class for the commands that edit a detail/reinforcement design model.
    /// </summary>
    public abstract class DRDesignCommandBase
    {
        /// <summary>
        /// Runs the command on the model; a command that has no script entry of its own refuses.
        /// </summary>
        public virtual object ExecuteCommand(IScriptExecutionContext context, object param, IDRModel model)
        {
            throw new NotSupportedException(GetType().Name + " cannot be run from a script.");
        }

        /// <summary>
        /// The point nodes among the model's solver items, where members and loads meet; a new
        /// load reuses one of these instead of adding a point at the same place.
        /// </summary>
        public static IEnumerable<SolverData> GetIntersections(IEnumerable<SolverData> items)
        {
            return items.OfType<Point2D>();
        }
    }
}
