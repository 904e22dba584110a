namespace SyneLin.DxfSelector
{
    /// <summary>Kinds of DXF drawing entities the selector offers.</summary>
    public enum DxfEntity
    {
        LINE,
        LWPOLYLINE,
        POLYLINE,
        ARC,
        CIRCLE,
        TEXT,
        SPLINE,
    }
}
