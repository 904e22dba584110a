using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    public class MemberPart2D : MemberPart
    {
        public IRegion2D Region { get; set; }

        public bool IsChecked { get; set; }

        public DRMember2D Member { get; set; }
    }
}
