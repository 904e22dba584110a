using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A wall: a member part with a plane outline and a thickness.
    /// </summary>
    public class Wall2D : MemberPart2D
    {
        public bool SnapToGrid { get; set; }

        public int OrderNumber { get => Kind; set => Kind = value; }

        /// <summary>Outline of the wall region; setting it makes a new region with that outline.</summary>
        public IPolyLine2D Geometry2D
        {
            get => Region?.Outline;
            set => Region = value == null ? null : new Region2D(value);
        }

        public bool HasModeling { get; set; }
    }
}
