using System;
using System.Collections.Generic;

namespace PrideZa.DataModel
{
    /// <summary>
    /// Interface for a target that can execute changes.
    /// </summary>
    internal interface IExecutorTarget
    {
        /// <summary>
        /// Applies a change to the target.
        /// </summary>
        /// <param name="change">The change to apply.</param>
        /// <returns>The GUIDs of affected entities.</returns>
        IEnumerable<Guid> ApplyChange(IChange change);
    }
}
