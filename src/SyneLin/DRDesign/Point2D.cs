using System.Windows;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point of a 2D design model.
    /// </summary>
    public class Point2D : SolverData
    {
        public Point Location { get; set; }

        public Point Position { get => Location; set => Location = value; }

        public void SetCoordinates(Point point)
        {
            Location = point;
        }

        public void Copy(Point point)
        {
            Location = point;
        }

        public Point ToPoint()
        {
            return Location;
        }
    }
}
