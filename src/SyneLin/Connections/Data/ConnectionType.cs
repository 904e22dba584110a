namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Bolted is 0, so an unset value reads as a bolted connection.
    /// </summary>
    public enum ConnectionType
    {
        Bolted = 0,
        Welded = 1,

        /// <summary>
        /// the connected part only cut the plate/backing plate but 
        /// no fasteners/welds/contact will be assigned.
        /// </summary>
        NotConnected = 2,
        Factory = 3, Site = 4, WeldedSplice = 5, IShape = 6, UShape = 7
    }
}
