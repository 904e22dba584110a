using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.DataModel.Changes
{
    /// <summary>
    /// Represents a change where an entity is saved.
    /// </summary>
    public class EntitySaved : EntitySavedBase
    {
        private Entity _entity;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntitySaved"/> class.
        /// </summary>
        /// <param name="Entity">The entity to save.</param>
        public EntitySaved(Entity Entity)
        {
            _entity = Entity;
        }

        /// <inheritdoc />
        public override IEnumerable<Guid> Apply(Dictionary<Guid, Entity> data, Dictionary<Guid, List<Guid>> reverseIndex)
        {
            // The entity and every dirty child reachable from it are staged first, then written in
            // one step. Updated ids come before new ids in the result.
            var saveData = new SaveData(data, reverseIndex);

            saveData.AddOrUpdate(_entity);

            saveData.ApplyChanges();
            return saveData.UpdatedGuids.Concat(saveData.NewGuids);
        }
    }
}
