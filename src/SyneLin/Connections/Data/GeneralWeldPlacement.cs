/*
 * Serializable int codes for where a general weld sits, such as EdgeToSurface or EdgeToEdge.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Serializable]
    public enum GeneralWeldPlacement : int
    {
        EdgeToSurface = 0,
        EdgeToEdge = 1,
        ToConnectionPlt = 2,
        Edge = 3, Interior = 4, Bottom = 5, Secondary = 6,
    }
}
