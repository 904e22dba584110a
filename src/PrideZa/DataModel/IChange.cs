using System;
using System.Collections.Generic;

namespace PrideZa.DataModel
{
    /// <summary>
    /// Represents a change that can be applied to the data model.
    /// </summary>
    public interface IChange
    {
        /// <summary>
        /// Applies the change to the data model.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="reverseIndex">The reverse index dictionary.</param>
        /// <returns>The GUIDs of entities affected by the change.</returns>
        IEnumerable<Guid> Apply(Dictionary<Guid, Entity> data, Dictionary<Guid, List<Guid>> reverseIndex);
    }
}
