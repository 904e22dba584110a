namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Geometric nature of connection.
    /// </summary>
    public enum GeometricType
    {
        /// <summary>
        /// The connection needs full dimensions because extension method sets the connection bolts
        /// to the middle of connection and the connection must be full there.
        /// </summary>
        Continuous,
        /// <summary>
        /// T-stub do not have to be full.
        /// </summary>
        Ended,
        Line, Polyline, Datum
    }
}
