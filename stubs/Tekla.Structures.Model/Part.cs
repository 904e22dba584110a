// Stands in for the Tekla Structures API's parts: beams, poly beams, contour and bent plates with
// their profile, material, position and contour (host program's API, not rebuilt). A part holds
// what a test (or the code) gives it; geometry the program would compute (its coordinate system,
// centre line and solid) comes from the points it holds or from what a test set.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Part : ModelObject
    {
        public Profile Profile { get; set; } = new Profile();

        public Material Material { get; set; } = new Material();

        public Position Position { get; set; } = new Position();

        public string Name { get; set; } = string.Empty;

        public string Class { get; set; } = string.Empty;

        public string Finish { get; set; } = string.Empty;

        public virtual ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList();

        public ModelObjectEnumerator GetBolts() => new ModelObjectEnumerator(Children.OfType<BoltGroup>());

        public ModelObjectEnumerator GetWelds() => new ModelObjectEnumerator(Children.OfType<BaseWeld>());

        public ModelObjectEnumerator GetBooleans() => new ModelObjectEnumerator(Children.OfType<Boolean>());

        public ModelObjectEnumerator GetReinforcements() => new ModelObjectEnumerator(Children.OfType<Reinforcement>());

        public ModelObjectEnumerator GetAllReinforcing() => GetReinforcements();

        /// <summary>The component (connection, detail ...) this part was made by, if any.</summary>
        public BaseComponent FatherComponent { get; set; }

        public BaseComponent GetFatherComponent() => FatherComponent;
    }

    public class Beam : Part
    {
        internal override ModelObjectEnum Kind => ModelObjectEnum.BEAM;

        public enum BeamTypeEnum
        {
            BEAM,
            PANEL,
            STRIP_FOOTING,
            PAD_FOOTING,
            COLUMN,
        }

        public Beam()
        {
        }

        public Beam(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point StartPoint { get; set; } = new Point();

        public Point EndPoint { get; set; } = new Point();

        public Offset StartPointOffset { get; set; } = new Offset();

        public Offset EndPointOffset { get; set; } = new Offset();

        public BeamTypeEnum Type { get; set; }

        public ArrayList GetReferenceLine(bool withCutsFittings) => GetCenterLine(withCutsFittings);

        /// <summary>Origin at the start point, x axis towards the end point, y axis upwards
        /// (global y for a vertical beam).</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            var axisX = new Vector(EndPoint - StartPoint);
            Vector up = Parallel.VectorToVector(axisX, new Vector(0, 0, 1)) ? new Vector(0, 1, 0) : new Vector(0, 0, 1);
            Vector axisY = Vector.Cross(Vector.Cross(axisX, up), axisX);
            axisX.Normalize();
            axisY.Normalize();
            return new CoordinateSystem(new Point(StartPoint), axisX, axisY);
        }

        public override ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList { new Point(StartPoint), new Point(EndPoint) };
    }

    public class PolyBeam : Part
    {
        internal override ModelObjectEnum Kind => ModelObjectEnum.POLYBEAM;

        public Contour Contour { get; set; } = new Contour();

        public override ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList(Contour.ContourPoints.Cast<Point>().Select(p => new Point(p)).ToList());
    }

    public class ContourPlate : Part
    {
        internal override ModelObjectEnum Kind => ModelObjectEnum.CONTOURPLATE;

        public Contour Contour { get; set; } = new Contour();

        public bool AddContourPoint(ContourPoint point)
        {
            Contour.AddContourPoint(point);
            return true;
        }
    }

    public class BentPlate : Part
    {
        internal override ModelObjectEnum Kind => ModelObjectEnum.BENT_PLATE;

        public double Thickness { get; set; }

        /// <summary>The plate's flat (PolygonNode) and bent (CylindricalSurfaceNode) sections, in order.</summary>
        public ConnectiveGeometry Geometry { get; set; } = new ConnectiveGeometry();

        public ConnectiveGeometry GetGeometry() => Geometry;
    }

    public class ConnectiveGeometry
    {
        public List<GeometrySection> Sections { get; } = new List<GeometrySection>();

        public GeometrySectionEnumerator GetGeometryEnumerator() => new GeometrySectionEnumerator(Sections);

        public GeometrySectionEnumerator GetGeometrySectionEnumerator() => GetGeometryEnumerator();

        public GeometrySectionEnumerator GetEnumerator() => GetGeometryEnumerator();

        public List<GeometrySection> GetGeometrySections() => Sections.ToList();
    }

    public class GeometrySection
    {
        public GeometrySection(GeometryNode node)
        {
            GeometryNode = node;
        }

        public GeometryNode GeometryNode { get; }
    }

    public class GeometrySectionEnumerator : Tekla.Structures.Solid.ListEnumerator<GeometrySection>
    {
        public GeometrySectionEnumerator(IEnumerable<GeometrySection> sections)
            : base(sections)
        {
        }
    }

    public abstract class GeometryNode
    {
    }

    /// <summary>A flat section: its outline.</summary>
    public class PolygonNode : GeometryNode
    {
        public Contour Contour { get; set; } = new Contour();
    }

    /// <summary>A bend: a cylindrical surface between two straight side boundaries.</summary>
    public class CylindricalSurfaceNode : GeometryNode
    {
        public CylindricalSurface Surface { get; set; } = new CylindricalSurface();

        public CylindricalSurface SurfaceDefinition => Surface;
    }

    public class CylindricalSurface
    {
        public double Radius { get; set; }

        /// <summary>Direction of the bend line.</summary>
        public Vector BendingDirection { get; set; } = new Vector();

        /// <summary>Normal of the flat face where the bend starts.</summary>
        public Vector StartFaceNormal { get; set; } = new Vector();

        public LineSegment SideBoundary1 { get; set; } = new LineSegment();

        public LineSegment SideBoundary2 { get; set; } = new LineSegment();
    }

    /// <summary>Profile of a part by its name, e.g. "HEA300" or "PL20*200".</summary>
    public class Profile
    {
        public string ProfileString { get; set; } = string.Empty;
    }

    /// <summary>Material of a part by its name, e.g. "S355".</summary>
    public class Material
    {
        public string MaterialString { get; set; } = string.Empty;
    }

    /// <summary>Offset of a beam end in its local axes.</summary>
    public class Offset
    {
        public double Dx { get; set; }

        public double Dy { get; set; }

        public double Dz { get; set; }
    }

    /// <summary>Placement of a part's profile about its reference line.</summary>
    public class Position
    {
        public enum PlaneEnum
        {
            MIDDLE,
            LEFT,
            RIGHT,
        }

        public enum RotationEnum
        {
            FRONT,
            TOP,
            BACK,
            BELOW,
        }

        public enum DepthEnum
        {
            MIDDLE,
            FRONT,
            BEHIND,
        }

        public PlaneEnum Plane { get; set; }

        public double PlaneOffset { get; set; }

        public RotationEnum Rotation { get; set; }

        public double RotationOffset { get; set; }

        public DepthEnum Depth { get; set; }

        public double DepthOffset { get; set; }
    }

    public class Contour
    {
        public ArrayList ContourPoints { get; set; } = new ArrayList();

        public void AddContourPoint(ContourPoint point) => ContourPoints.Add(point);
    }

    public class ContourPoint : Point
    {
        public void SetPoint(Point point)
        {
            X = point.X;
            Y = point.Y;
            Z = point.Z;
        }

        public ContourPoint()
        {
        }

        public ContourPoint(Point point, Chamfer chamfer)
            : base(point)
        {
            Chamfer = chamfer;
        }

        public Chamfer Chamfer { get; set; } = new Chamfer();
    }

    public class Chamfer
    {
        public enum ChamferTypeEnum
        {
            CHAMFER_NONE,
            CHAMFER_LINE,
            CHAMFER_ROUNDING,
            CHAMFER_ARC,
            CHAMFER_ARC_POINT,
        }

        public ChamferTypeEnum Type { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
