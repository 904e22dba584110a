namespace DRDModeler.DRDPlugIn
{
    /// <summary>Alignment of a member's haunch (TopologyDRDesignMember1D.HaunchAlignment).</summary>
    public enum HaunchAlignment
    {
    }
}
