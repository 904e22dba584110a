namespace SyneLin.Connections.Data
{
    // Implementing interface party warrants that the object can be used in connection model.
    // All parties created by user implements this interface.
    public interface IConnectionPartData
    {
        /// <summary>
        /// The contract holds only Name and OperationId, and both are settable.
        /// </summary>
        string Name { get; set; }

        int OperationId { get; set; }
    }
}
