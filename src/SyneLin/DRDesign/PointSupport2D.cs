namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 2D design model.
    /// </summary>
    public class PointSupport2D : Support
    {
        /// <summary>The point the support is placed at.</summary>
        public Point2D Point { get; set; }

        /// <summary>The point the support is placed at; the callers name it three ways.</summary>
        public Point2D Position { get => Point; set => Point = value; }

        public Point2D Owner { get => Point; set => Point = value; }

        /// <summary>The link end point a dowel support is anchored at.</summary>
        public Point2D AnchorPoint { get; set; }

        public string SupportMarkAssignment { get; set; }

        /// <summary>Bar diameter of the dowel pattern [m].</summary>
        public double DiameterPattern { get; set; }
    }
}
