using System.Collections.Generic;

namespace PrideZa.DataModel.Collections
{
    /// <summary>
    /// Internal interface for entity collections.
    /// </summary>
    internal interface IEntityCollectionInternal
    {
        /// <summary>
        /// Gets the local entities in the collection.
        /// </summary>
        /// <returns>An enumerable collection of entities.</returns>
        IEnumerable<Entity> GetLocalEntities();
    }
}
