namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point load on a line of a 2D design model, given in the line's local axes turned by Angle
    /// (degrees) from the global X axis.
    /// </summary>
    public class PointLoadImpulseToLine2D : PointLoadImpulse2D
    {
        public double Angle { get; set; }

        public Line2D Element { get; set; }
    }
}
