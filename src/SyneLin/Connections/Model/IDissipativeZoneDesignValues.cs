namespace SyneLin.Connections.Model
{
    /// <summary>Design values of a dissipative zone.</summary>
    public interface IDissipativeZoneDesignValues
    {
    }
}
