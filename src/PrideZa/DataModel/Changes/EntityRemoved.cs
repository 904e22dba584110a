using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Changes
{
    /// <summary>
    /// Represents a change where an entity is removed from the data model.
    /// </summary>
    public class EntityRemoved : IChange
    {
        private Guid _id;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRemoved"/> class.
        /// </summary>
        /// <param name="Id">The ID of the entity to remove.</param>
        public EntityRemoved(Guid Id)
        {
            _id = Id;
        }

        /// <inheritdoc />
        public IEnumerable<Guid> Apply(Dictionary<Guid, Entity> data, Dictionary<Guid, List<Guid>> reverseIndex)
        {
            // An id that is not stored is a no-op and reports no affected ids.
            if (!data.TryGetValue(_id, out var entity))
            {
                return Array.Empty<Guid>();
            }

            // If there are still entities referencing this entity, we cannot remove it
            if (reverseIndex.TryGetValue(_id, out var referencingEntities) && referencingEntities.Count > 0)
            {
                throw new InvalidOperationException($"Entity {_id} cannot be removed because it is referenced by other entities.");
            }

            // Remove the entity
            data.Remove(_id);

            // Clean up the reverse index: the id leaves every list that names it, which covers what
            // it held through references, lists and dictionaries. Emptied lists stay in the index,
            // and the Count check above treats them as having no referrers.
            foreach (var referencedList in reverseIndex.Values)
            {
                referencedList.RemoveAll(x => x == _id);
            }
            
            // Only the removed id is reported, not the ids it referenced.
            return [_id];
        }
    }
}
