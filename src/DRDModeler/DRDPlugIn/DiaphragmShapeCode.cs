namespace DRDModeler.DRDPlugIn
{
    /// <summary>Shape of a diaphragm (TopologyDRDesignDiaphragm.ShapeCode).</summary>
    public enum DiaphragmShapeCode
    {
    }
}
