using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A member part made by sweeping a plane region along its normal by a constant thickness,
    /// placed by an origin and a local coordinate system.
    /// </summary>
    public class SweptSolid3DConstant : MemberPart
    {
        public IRegion2D Region { get; set; }

        public IPoint3D OriginPoint3D { get; set; } = new Point3D();

        public IMatrix44 LocalCoordinateSystem { get; set; } = new Matrix44();

        /// <summary>Depth of the solid: the constant thickness it is swept by.</summary>
        public double Depth { get => Thickness; set => Thickness = value; }

        /// <summary>Offset of the solid along the model's z axis [m]; a bearing plate's faces are placed from it.</summary>
        public double GeometricOffsetZ { get; set; }

        /// <summary>The member the part belongs to.</summary>
        public ModelBase Member { get; set; }

        /// <summary>The solid is an opening (void) cut from the others.</summary>
        public bool IsVoid { get; set; }
    }
}
