namespace SyneLin.Connections.NonConformity
{
  /// <summary>
  /// Nonconformity raised for one connection, identified by its operation id.
  /// </summary>
  public interface IConnectionModelNonconformity
  {
    /// <summary>
    /// Add or get from cache the NonConformity description
    /// </summary>
    string NonConformityDescription { get; set; }
    /// <summary>
    /// Description corresponding to NonConformity.Severity.Description
    /// </summary>
    string Description { get; }
    /// <summary>
    /// Detailed info about exception
    /// </summary>
    string Details { get; }
    /// <summary>
    /// Connection Id
    /// </summary>
    int OperationId { get; }
    /// <summary>
    /// Get value of Severity enum
    /// </summary>
    int SeverityValue { get; }

  }
}
