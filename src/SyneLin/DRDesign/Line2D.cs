using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A line of a 2D design model given by its polyline geometry.
    /// </summary>
    public class Line2D : SolverData
    {
        public IPolyLine2D Geometry { get; set; }

        public object GetGeometric()
        {
            return Geometry;
        }
    }
}
