namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Type (welded or bolted).
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Welded.
        /// </summary>
        Welded,

        /// <summary>
        /// Bolted.
        /// </summary>
        Bolted,
        Flush, Extended, IShape, UShape,
    }
}
