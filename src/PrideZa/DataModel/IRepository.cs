using System;
using System.Collections.Generic;

namespace PrideZa.DataModel
{
    /// <summary>
    /// Represents a repository for accessing and managing entities in the data model.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Updates an existing entity in the data model.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="entity">The entity to update.</param>
        void Update<T>(T entity) where T : Entity;

        /// <summary>
        /// Updates a collection of entities in the data model.
        /// </summary>
        /// <typeparam name="T">The type of the entities.</typeparam>
        /// <param name="entities">The entities to update.</param>
        void UpdateRange<T>(IReadOnlyCollection<T> entities) where T : Entity;

        /// <summary>
        /// Removes an entity from the data model by its ID.
        /// </summary>
        /// <param name="id">The ID of the entity to remove.</param>
        /// <returns>True if the entity was removed; otherwise, false.</returns>
        bool Remove(Guid id);

        /// <summary>
        /// Gets an entity by its ID and casts it to the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="id">The ID of the entity.</param>
        /// <returns>The entity of type <typeparamref name="T"/>.</returns>
        T GetById<T>(Guid id) where T : Entity;

        /// <summary>
        /// Gets an entity by its ID.
        /// </summary>
        /// <param name="id">The ID of the entity.</param>
        /// <returns>The entity.</returns>
        Entity GetById(Guid id);

        /// <summary>
        /// Gets all entities of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the entities.</typeparam>
        /// <returns>An enumerable collection of entities.</returns>
        IEnumerable<T> GetAll<T>() where T : Entity;

        /// <summary>
        /// Gets all entities in the data model.
        /// </summary>
        /// <returns>An enumerable collection of entities.</returns>
        IEnumerable<Entity> GetAll();
    }
}
