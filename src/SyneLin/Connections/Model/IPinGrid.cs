namespace SyneLin.Connections.Model
{
    /// <summary>A grid of pins: a fastener grid like the bolt and anchor grids.</summary>
    public interface IPinGrid : IFastenerGrid, IContact, IConnectionPart
    {
    }
}
