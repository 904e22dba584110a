using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A support of a 2D design model along a line.
    /// </summary>
    public class LineSupport2D : Support
    {
        /// <summary>The line the support lies on.</summary>
        public Line2D Line { get; set; }

        /// <summary>The direction the support restrains.</summary>
        public LoadDirection Direction { get; set; }
    }
}
