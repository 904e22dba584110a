namespace SyneLin.Connections.Model
{
    public partial interface IAnchorGrid
    {
        /// <summary>Length of the hook of the grid's anchors.</summary>
        double AnchorHookLength { get; set; }
    }
}
