namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 3D design model spread over a bearing area.
    /// </summary>
    public class DistributedPointSupport3D : PointSupport3D
    {
        /// <summary>The solid the support spreads into its member through (faces and their areas).</summary>
        public SyneLin.DRDesign.Commands.DistributedSupportGeometry Shape { get; set; }
    }
}
