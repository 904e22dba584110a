namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 3D design model spread over a bearing area.
    /// </summary>
    public class DistributedPointSupport3D : PointSupport3D
    {
    }
}
