using System.Windows;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// An edge of a member part: its start and end point in the part's plane. The callers name
    /// the ends in more than one way; those names read and write the same points.
    /// </summary>
    public class MemberPartEdgeData
    {
        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public Point Start { get => StartPoint; set => StartPoint = value; }

        public Point End { get => EndPoint; set => EndPoint = value; }

        public Point CurveStart { get => StartPoint; set => StartPoint = value; }

        /// <summary>Flags of the anchor's side relative to the part's rotation; bit 8 or 16 mirrors the side the edge faces.</summary>
        public int AnchorRelativeToPartRotationDirection { get; set; }

        public int PlacementLine { get => AnchorRelativeToPartRotationDirection; set => AnchorRelativeToPartRotationDirection = value; }

        public Point CurveEnd { get => EndPoint; set => EndPoint = value; }
    }
}
