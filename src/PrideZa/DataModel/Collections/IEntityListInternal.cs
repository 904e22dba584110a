namespace PrideZa.DataModel.Collections
{
    /// <summary>
    /// Internal interface for entity lists.
    /// </summary>
    internal interface IEntityListInternal
    {
        /// <summary>
        /// Casts the list to a typed list.
        /// </summary>
        /// <typeparam name="T">The type of the list items.</typeparam>
        /// <returns>An <see cref="EntityList{T}"/> instance.</returns>
        EntityList<T> Cast<T>() where T : Entity;

        /// <summary>
        /// Attaches an entity accessor to the list.
        /// </summary>
        /// <param name="entityAccessor">The entity accessor.</param>
        /// <returns>The list with the attached entity accessor.</returns>
        IEntityListInternal Attach(IEntityAccessor entityAccessor);
    }
}
