namespace SyneLin.DRDesign
{
    /// <summary>
    /// A support of a 2D design model along a line.
    /// </summary>
    public class LineSupport2D : Support
    {
        /// <summary>The line the support lies on.</summary>
        public Line2D Line { get; set; }
    }
}
