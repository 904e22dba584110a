namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load along a line of a 2D design model.
    /// </summary>
    public class LineLoadImpulse2D : LoadImpulse2D
    {
        public Line2D Line { get; set; }
    }
}
