using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A segment line of a 2D design model: its polyline and the point it ends at, with the ratios
    /// of an opening hanger to the wall it is in.
    /// </summary>
    public class SegmentLine2D : Line2D
    {
        public IPolyLine2D PolyLine { get => Geometry; set => Geometry = value; }

        public Point2D EndPoint { get; set; }

        /// <summary>Length of the polyline.</summary>
        public double Length => Geometry?.Length ?? 0.0;

        public IPolyLine2D GetPolyLine()
        {
            return Geometry;
        }

        /// <summary>Opening hanger width over wall thickness, and hanger height over wall height.</summary>
        public double RatioOfOpenningHangerWidthToWallThickness { get; set; }

        public double RatioOfOpenningHangerWallHeightToWallHeight { get; set; }
    }
}
