using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The part of a connection line that lies on one edge segment of a member part: the edge
    /// (<see cref="Segment"/>, starting at <see cref="StartPoint"/>) and where on it the part
    /// begins and ends.
    /// </summary>
    public class ConnectionLineSegment
    {
        /// <summary>The edge segment the part lies on.</summary>
        public ISegment2D Segment { get; set; }

        /// <summary>Start point of <see cref="Segment"/> (a segment holds only its end point).</summary>
        public Point StartPoint { get; set; }

        /// <summary>Where the part begins on the edge.</summary>
        public Point Begin { get; set; }

        /// <summary>Where the part ends on the edge.</summary>
        public Point End { get; set; }

        public IdaComPoint2D StartPt => Begin;

        public IdaComPoint2D EndPt => End;

        public void SetParentElement(ISegment2D segment)
        {
            Segment = segment;
        }

        public void SetParentStartPoint(Point startPoint)
        {
            StartPoint = startPoint;
        }

        public void SetStartPoint2D(Point begin)
        {
            Begin = begin;
        }

        public void SetEndPoint2D(Point end)
        {
            End = end;
        }
    }
}
