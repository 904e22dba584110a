using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.DataModel.Changes
{
    /// <summary>
    /// Represents a change where multiple entities are saved at once.
    /// </summary>
    public class EntitiesSaved : EntitySavedBase
    {
        private IEnumerable<Entity> _entities;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntitiesSaved"/> class.
        /// </summary>
        /// <param name="Entities">The entities to save.</param>
        public EntitiesSaved(IEnumerable<Entity> Entities)
        {
            _entities = Entities;
        }

        /// <inheritdoc />
        public override IEnumerable<Guid> Apply(Dictionary<Guid, Entity> data, Dictionary<Guid, List<Guid>> reverseIndex)
        {
            // Every entity is staged into one shared SaveData before anything is written. The data
            // dictionary is written only by the single ApplyChanges call, so it stays unchanged if
            // any AddOrUpdate throws.
            var saveData = new SaveData(data, reverseIndex);

            foreach (var entity in _entities)
            {
                saveData.AddOrUpdate(entity);
            }

            saveData.ApplyChanges();
            // Updated ids come before new ids in the returned sequence.
            return saveData.UpdatedGuids.Concat(saveData.NewGuids);
        }
    }
}
