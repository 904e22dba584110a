using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 2D design model spread over a bearing polygon.
    /// </summary>
    public class DistributedPointSupport2D : Support
    {
        /// <summary>The point the support is placed at.</summary>
        public Point2D Point { get; set; }

        /// <summary>Number of the support line the support belongs to.</summary>
        public int LineNumber { get; set; }

        /// <summary>The polygon the support force is spread over.</summary>
        public IPolygon2D SupportPolygon { get; set; }

        public IPolygon2D GetContour()
        {
            return SupportPolygon;
        }

        /// <summary>The convex hull of the support polygon, anticlockwise; null without one.</summary>
        public IPolygon2D ConvexOuterBound => SupportPolygon == null ? null : ConvexHull2D.Of(SupportPolygon);

        /// <summary>The check of the connection solution has been done.</summary>
        public bool SolutionConnectionCheckCompleted { get; set; }
    }
}
