using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    public class MemberPart2D : ModelBase
    {
        public double Thickness { get; set; }

        public IRegion2D Region { get; set; }

        public bool IsChecked { get; set; }

        public DRMember2D Member { get; set; }
    }
}
