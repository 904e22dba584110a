using System.Windows;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>A point where a ray meets the boundary of a region.</summary>
    public class IntersectionData
    {
        public IntersectionData(Point point)
        {
            Point = point;
        }

        public Point Point { get; }
    }
}
