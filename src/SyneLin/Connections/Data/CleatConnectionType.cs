namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Obsolete entries keep the numbers 2, 3 and 5, so new values must not reuse those numbers.
    /// </summary>
    public enum CleatConnectionType
    {
        Welded = 0,
        Bolted = 1,

        // obsolete
        // Cleat and it is welded to Connectedmember
        WeldedToConnectedMember = 2,

        // obsolete
        // Cleat and it is bolted to Connectedmember
        BoltedToConnectedMember = 3,

        // Cleat and is not in contact
        BoltedNotConnected = 4,

        // obsolete
        // Cleat and weldes are not connected to connected member
        WeldedNotConnected = 5,

        // Cleat is maintained but without any fasteners
        NotConnected = 6,
    }
}
