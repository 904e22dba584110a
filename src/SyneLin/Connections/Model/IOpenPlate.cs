namespace SyneLin.Connections.Model
{
    /// <summary>A plate as the open model of a connection describes it.</summary>
    public interface IOpenPlate
    {
        /// <summary>The plate outline on the given side; index picks the outline (0 = outer).</summary>
        CI.Geometry3D.IPolyLine3D GetPath(PrideZa.BimApi.Path.FromSide side, int index);
    }
}
