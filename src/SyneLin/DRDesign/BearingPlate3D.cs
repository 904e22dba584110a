using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A bearing plate of a 3D design model: a thin part under a support.
    /// </summary>
    public class BearingPlate3D : MemberPart3D
    {
        /// <summary>Number of the support line the plate belongs to.</summary>
        public int LineNumber { get; set; }

        /// <summary>Outline of the plate.</summary>
        public IRegion2D Region { get; set; }
    }
}
