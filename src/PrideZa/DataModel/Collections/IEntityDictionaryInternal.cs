namespace PrideZa.DataModel.Collections
{
    /// <summary>
    /// Internal interface for entity dictionaries.
    /// </summary>
    internal interface IEntityDictionaryInternal
    {
        /// <summary>
        /// Casts the dictionary to a typed dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys.</typeparam>
        /// <typeparam name="TValue">The type of the values.</typeparam>
        /// <returns>An <see cref="EntityDictionary{TKey,TValue}"/> instance.</returns>
        EntityDictionary<TKey, TValue> Cast<TKey, TValue>() where TValue : Entity;

        /// <summary>
        /// Attaches an entity accessor to the dictionary.
        /// </summary>
        /// <param name="entityAccessor">The entity accessor.</param>
        /// <returns>The dictionary with the attached entity accessor.</returns>
        IEntityDictionaryInternal Attach(IEntityAccessor entityAccessor);
    }
}
