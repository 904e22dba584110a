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

        /// <summary>The part is a bearing plate.</summary>
        public bool IsBearing => this is BearingPlate2D;
    }
}
