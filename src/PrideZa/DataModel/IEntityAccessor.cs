using System;
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel
{
    /// <summary>
    /// Interface for accessing entities from the data model.
    /// </summary>
    public interface IEntityAccessor
    {
        /// <summary>
        /// Gets an entity by its ID and casts it to the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="id">The ID of the entity.</param>
        /// <returns>The entity of type <typeparamref name="T"/>, or null if not found.</returns>
        T? GetById<T>(Guid id) where T : Entity;

        /// <summary>
        /// Gets an entity by its ID.
        /// </summary>
        /// <param name="id">The ID of the entity.</param>
        /// <returns>The entity, or null if not found.</returns>
        Entity? GetById(Guid id);

        /// <summary>
        /// Gets a snapshot of the current entity state.
        /// </summary>
        /// <returns>A new <see cref="IEntityAccessor"/> instance representing the snapshot.</returns>
        IEntityAccessor GetSnapshot();
    }
}
