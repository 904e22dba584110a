using System.Windows.Media.Media3D;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of a dapped end of a member: the member part it is cut in, where its sketch is
    /// placed and its depth [m].
    /// </summary>
    public interface IDappedEndParam
    {
        int Id { get; }

        string Name { get; }

        int TypeNo { get; }

        /// <summary>The member part the dapped end is cut in.</summary>
        MemberPart Parameter { get; }

        Point3D GetPosSketch3DPlc { get; }

        double Depth { get; }

        int Side { get; }

        /// <summary>Outline of the dapped end in the model.</summary>
        IPolyLine2D GetPolyline(IDRModel model);

        IPolyLine2D GetRegion2D(IDRModel model);
    }
}
