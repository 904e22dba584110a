namespace SyneLin.Connections
{
    /// <summary>Where on a plate a point (an inclination) lies.</summary>
    public enum PointRelatedToPlate
    {
        None = 0,
        Top,
        Bottom,
    }
}
