namespace SyneLin.Connections.Data
{
    /// <summary>How the positions of a fastener grid are given. <see cref="Orthogonal"/> shares the value of <see cref="Cartesian"/>.</summary>
    public enum CoordinateSystemMethod
    {
        Cartesian = 0,
        Orthogonal = Cartesian,
        Polar,
    }
}
