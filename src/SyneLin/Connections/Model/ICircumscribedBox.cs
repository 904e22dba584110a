/*
 * A box with six face surfaces, width, height and length, minimum and maximum corners, and its own
 * LCS. GetIntersectedSurfaces returns the faces hit from a point and direction or from a
 * StraightLine, and Translate moves the box. Point3D and Vector3D are aliased to the WPF Media3D
 * types, which are distinct from CI.Geometry3D's IPoint3D.
 */
namespace SyneLin.Connections.Model
{
    using CI.Geometry3D;
    using Point3D = System.Windows.Media.Media3D.Point3D;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;

    public interface ICircumscribedBox
    {
        IVirtualSurface TopSurface { get; }

        IVirtualSurface BottomSurface { get; }

        IVirtualSurface LeftSurface { get; }

        IVirtualSurface RightSurface { get; }

        IVirtualSurface FrontSurface { get; }

        IVirtualSurface BackSurface { get; }

        double Width { get; }

        double Height { get; }

        double Length { get; }

        IPoint3D MinimumValue { get; }

        IPoint3D MaximumValue { get; }

        IMatrix44 LCS { get; }

        IVirtualSurface[] GetIntersectedSurfaces(Point3D point, Vector3D direction);

        IVirtualSurface[] GetIntersectedSurfaces(StraightLine ray);

        void Translate(Vector3D vect);
    }
}
