namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 2D design model.
    /// </summary>
    public class PointSupport2D : Support
    {
        /// <summary>The point the support is placed at.</summary>
        public Point2D Point { get; set; }

        /// <summary>The link end point a dowel support is anchored at.</summary>
        public Point2D AnchorPoint { get; set; }

        public string SupportMarkAssignment { get; set; }

        /// <summary>Bar diameter of the dowel pattern [m].</summary>
        public double DiameterPattern { get; set; }
    }
}
