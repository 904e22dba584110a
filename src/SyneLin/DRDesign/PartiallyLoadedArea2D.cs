using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A partially loaded area of a 2D design model: the load is spread over the area's contour.
    /// </summary>
    public class PartiallyLoadedArea2D : LoadImpulse2D
    {
        /// <summary>Outline of the loaded area.</summary>
        public IPolygon2D Contour { get; set; }

        public IPolygon2D GetContour()
        {
            return Contour;
        }

        /// <summary>The convex hull of the contour, anticlockwise; null without a contour.</summary>
        public IPolygon2D ConvexOuterBound => Contour == null ? null : ConvexHull2D.Of(Contour);
    }
}
