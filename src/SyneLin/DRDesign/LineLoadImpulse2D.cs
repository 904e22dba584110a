using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load along a line of a 2D design model.
    /// </summary>
    public class LineLoadImpulse2D : LoadImpulse2D
    {
        public Line2D Line { get; set; }

        /// <summary>The load at the start and end of the line, and where on it they act (0 start, 1 end).</summary>
        public LoadImpulse StartImpulse { get; set; }

        public LoadImpulse EndImpulse { get; set; }

        public double StartPosition { get; set; }

        public double EndPosition { get; set; }
    }
}
