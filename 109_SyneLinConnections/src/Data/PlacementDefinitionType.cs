namespace SyneLin.Connections.Data
{
    /// <summary>
    /// None is 0; ISolidParam carries this value alongside its direction and LCS components.
    /// </summary>
    public enum PlacementDefinitionType
    {
        None = 0,

        DirectionVector = 1,

        RotationsOfX = 2,

        Lcs = 3
    }
}
