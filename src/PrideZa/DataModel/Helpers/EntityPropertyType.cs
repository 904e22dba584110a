namespace PrideZa.DataModel.Helpers
{
    /// <summary>
    /// Enum for entity property types.
    /// </summary>
    internal enum EntityPropertyType
    {
        /// <summary>
        /// A single entity.
        /// </summary>
        Entity,

        /// <summary>
        /// A list of entities.
        /// </summary>
        EntityList,

        /// <summary>
        /// A dictionary of entities.
        /// </summary>
        EntityDictionary,

        /// <summary>
        /// Other property type.
        /// </summary>
        Other
    }
}
