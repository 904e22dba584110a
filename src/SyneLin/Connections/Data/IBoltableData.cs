namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Informs interested objects that class can contain fastening data.
    /// </summary>
    public interface IBoltableData
    {
        /// <summary>
        /// Only a getter is exposed; the instance is supplied by the implementer.
        /// </summary>
        FasteningData Fastening { get; }
    }
}
