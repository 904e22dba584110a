using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    public class MemberPart2D : MemberPart
    {
        public IRegion2D Region { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>Number of the part in its model.</summary>
        public int Nr { get; set; }

        public DRMember2D Member { get; set; }

        /// <summary>The analysis sub-element the part is calculated as; the part's ULS concrete diagram refers to the same instance.</summary>
        public object SubElement { get; set; }

        /// <summary>The part is a bearing plate.</summary>
        public bool IsBearing => this is BearingPlate2D;

        /// <summary>Length of the top side of the part: the width of its outline's bounding box (0 without an outline).</summary>
        public double GetTopLenght() => Region?.Outline == null ? 0 : Region.Outline.GetBound().Width;
    }
}
