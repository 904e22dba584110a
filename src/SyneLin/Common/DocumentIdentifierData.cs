namespace SyneLin.Common
{
    /// <summary>Identifies a created report document.</summary>
    public class DocumentIdentifierData
    {
        /// <summary>Address of the document; null when there is none.</summary>
        public string Url { get; set; }
    }
}
