namespace DRDModeler.DRDPlugIn
{
    /// <summary>What the topology optimisation result shows: the density or the stress.</summary>
    public enum TopologyPresentationType
    {
        Density,
        Stress,
    }
}
