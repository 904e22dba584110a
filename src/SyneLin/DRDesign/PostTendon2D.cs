namespace SyneLin.DRDesign
{
    /// <summary>
    /// A post-tensioned tendon of a design model.
    /// </summary>
    public class PostTendon2D : Tendon2D
    {
        /// <summary>The tendon's first end (stressing side).</summary>
        public TendonEnd2D First { get; } = new TendonEnd2D();

        /// <summary>The tendon's last end.</summary>
        public TendonEnd2D Last { get; } = new TendonEnd2D();
    }
}
