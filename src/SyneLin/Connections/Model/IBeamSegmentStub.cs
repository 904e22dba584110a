namespace SyneLin.Connections.Model
{
    public interface IBeamSegmentStub : ICompoundConnectionPart, IConnectionPart
    {
        /// <summary>
        /// It is set to true in the situation
        /// CONNECTED MEMBER === PLATE
        /// the added members are created as plates
        /// </summary>
        bool IsExplodedToPlates { get; }

        /// <summary>
        /// This is read-only, so the parent beam cannot be reassigned through this interface.
        /// </summary>
        IConnectedBeam ParentBeam { get; }
    }
}
