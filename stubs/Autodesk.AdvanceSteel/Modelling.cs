// Stands in for the Advance Steel API's model object classes: beams, plates, welds, bolts, features
// (host program's API, not rebuilt). Each holds the values a test sets on it and answers from them.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Profiles;

namespace Autodesk.AdvanceSteel.Modelling
{
    public enum Orientation { kOnSide, kOtherSide }

    public class Beam : AtomicElement
    {
        public enum eEnd { kStart, kEnd, kEnd_2 }
        public enum eRefAxis { kMidMid }

        public Beam() { }
        public Beam(string profName, Point3d start, Point3d end, Vector3d vecOrientation)
        {
            ProfName = profName;
            StartPoint = start;
            EndPoint = end;
            Orientation = vecOrientation;
        }

        public string ProfName { get; set; }
        public Point3d StartPoint { get; set; } = new Point3d();
        public Point3d EndPoint { get; set; } = new Point3d();
        public Vector3d Orientation { get; set; } = new Vector3d();
        /// <summary>Start and end with the marginal lengths added (equal to the points when none is set).</summary>
        public Point3d StartPointWithMarginal { get => startMarginal ?? StartPoint; set => startMarginal = value; }
        public Point3d EndPointWithMarginal { get => endMarginal ?? EndPoint; set => endMarginal = value; }
        private Point3d startMarginal, endMarginal;
        public double Angle { get; set; }
        public bool IsCrossSectionMirrored { get; set; }
        public eRefAxis RefAxis { get; set; }
        public int JointPosition { get; set; }
        /// <summary>The beam's offsets from its system line, in the section's Y-Z plane.</summary>
        public Vector2d Offsets { get; set; } = new Vector2d();
        public string ProfileNameRT { get; set; }
        public string ConnectionStandardRT { get; set; }
        public string ProfileSectionName { get; set; }
        public int SequenceNumber { get; set; }
        public Profile ProfileType { get; set; }
        public Matrix3d PhysCSStart { get; set; } = new Matrix3d();
        public List<FeatureObject> Features { get; } = new List<FeatureObject>();

        public Point3d Origin() => CenterPoint;
        public Point3d CenterPoint => new Point3d((StartPoint.x + EndPoint.x) / 2, (StartPoint.y + EndPoint.y) / 2, (StartPoint.z + EndPoint.z) / 2);
        public Point3d StartUcsPtAt() => StartPoint;
        public Point3d EndUcsPtAt() => EndPoint;
        public Point3d GetPointAtStart() => StartPoint;
        public Point3d GetPointAtEnd() => EndPoint;
        public double GetLength() => StartPoint.DistanceTo(EndPoint);
        public bool IsAscending() => EndPoint.z > StartPoint.z;
        public int GetProfileType() => ProfileType?.Type ?? 0;
        public string GetStatement() => ProfName;
        public Matrix3d getMatrix() => CS;
        /// <summary>The beam's Y-Z offsets (see Offsets).</summary>
        public Vector2d getDirectionYZ() => new Vector2d(Offsets.x, Offsets.y);
        public FeatureObject[] GetFeatures(bool includeInner) => Features.ToArray();
        public ObjectId[] GetPartOfFeaturesIds(bool includeInner) => Features.Select(f => f.ObjectId).ToArray();
        public IEnumerable<ObjectId> EnumerateElementFeaturesIds(bool includeInner) => GetPartOfFeaturesIds(includeInner);
    }

    public class StraightBeam : Beam
    {
        public StraightBeam() { }
        public StraightBeam(string profName, Point3d start, Point3d end, Vector3d vecOrientation) : base(profName, start, end, vecOrientation) { }
    }

    public class PolyBeam : Beam { }
    public class CompoundStraightBeam : Beam { }
    public class BooleanPart : Beam { }

    public class Plate : AtomicElement
    {
        public Plate() { }
        /// <summary>A plate whose outline is the given polyline.</summary>
        public Plate(Polyline3d outline) { Outline = outline; }
        public static Plate Create(Polyline3d outline) => new Plate(outline);

        public Polyline3d Outline { get; set; } = new Polyline3d();
        public double Thickness { get; set; }
        public double Portioning { get; set; }
        public bool IsUpsideDown { get; set; }
        public bool LCSDirection { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public string SinglePartNumber { get; set; }
        public string Material { get; set; }
        public Orientation BeamOrientation { get; set; }
        public Vector3d Normal { get { CS.GetCoordSystem(out _, out _, out _, out Vector3d z); return z; } }

        public bool IsReversed() => IsUpsideDown;
        public double GetThickness() => Thickness;
        public double GetThicknessValue() => Thickness;
        public string GetMaterial() => Material;
        public Orientation GetBeamOrientation() => BeamOrientation;
        public Matrix3d GetModelingTransformation() => CS;

        /// <summary>The outline in the given system: the stored outline (in world coordinates) mapped into it.
        /// The calls without a system give it in world coordinates.</summary>
        public Polyline3d GetProfilePolyline(Matrix3d cs, bool a, bool b, BodyContext.eBodyContext context) => Map(new Matrix3d(cs).Invert());
        public Polyline3d GetBasePolygon3d(Matrix3d cs, bool a, bool b, BodyContext.eBodyContext context) => Map(new Matrix3d(cs).Invert());
        public Polyline3d GetFacePolyline3d(Matrix3d cs, bool a, bool b, BodyContext.eBodyContext context) => Map(new Matrix3d(cs).Invert());
        public Polyline3d GetOutlinePolyline(PlateFoldId id, bool a, bool b, BodyContext.eBodyContext context) => Map(new Matrix3d());
        public Polyline3d GetBaseContourPolygon(Matrix3d cs, bool a, bool b, BodyContext.eBodyContext context) => Map(new Matrix3d(cs).Invert());
        public void GetBaseContourPolygon(int side, ref Polyline3d polyline) => polyline = Map(new Matrix3d());

        private Polyline3d Map(Matrix3d m)
        {
            var info = Outline.GetVertices();
            var mapped = info.Select(v => new VertexInfo(new Point3d(v.Point).TransformBy(m)) { Type = v.Type, Center = v.Center == null ? null : new Point3d(v.Center).TransformBy(m), Radius = v.Radius }).ToArray();
            return new Polyline3d(mapped.Select(v => v.Point).ToArray(), mapped, Outline.Closed, true);
        }
    }

    public class PlateFold : Plate
    {
        public new PlateFoldId Id => new PlateFoldId(this);
    }

    /// <summary>A fold's id: its number, and the way to the fold's coordinate system.</summary>
    public class PlateFoldId
    {
        private readonly PlateFold fold;
        internal PlateFoldId(PlateFold fold) { this.fold = fold; }
        public static implicit operator long(PlateFoldId id) => id.fold.Handle.Value;
        public void GetDescriptors(ref Point3d origin, ref Vector3d x, ref Vector3d y, ref Vector3d z) => fold.CS.GetCoordSystem(out origin, out x, out y, out z);
        public override string ToString() => ((long)this).ToString();
    }

    public class FoldedPlate : AtomicElement
    {
        public List<PlateFold> Folds { get; } = new List<PlateFold>();
        public PlateFold[] GetFolds() => Folds.ToArray();
        public PlateFold[] GetModel() => Folds.ToArray();
    }

    public class FootingIsolated : AtomicElement
    {
        public double LengthX { get; set; }
        public double LengthY { get; set; }
        public double Thickness { get; set; }
        public string Material { get; set; }
        public double GetLength() => LengthX;
        public double GetWidth() => LengthY;
        public double GetHeight() => Thickness;
        public string GetMaterialTitle() => Material;
    }

    public class WeldPattern : ConstructionElement
    {
        public enum eWeldType
        {
            kButtWeld, kButtWeldDoubleBevel, kButtWeldDoubleBevelPartialPenetration, kButtWeldDoubleBevelUSeam,
            kButtWeldDoubleBevelUSeamPartialPenetration, kButtWeldDoubleV, kButtWeldDoubleVPartialPenetration,
            kButtWeldDoubleVThirdWPPartialPenetration, kButtWeldDoubleVUSeam, kButtWeldDoubleVUSeamPartialPenetration,
            kCornerWeldDoubleBevel, kCornerWeldDoubleBevelUSeam, kCornerWeldDoubleV, kCornerWeldDoubleVPartialPenetration,
            kCornerWeldDoubleVUSeam, kCornerWeldDoubleVUSeamPartialPenetration, kWeldTypeButtBevel, kWeldTypeButtFlare,
            kWeldTypeButtJ, kWeldTypeButtSquare, kWeldTypeButtU, kWeldTypeButtVee, kWeldTypeCornerBevel, kWeldTypeCornerSquare,
            kWeldTypeCornerVee, kWeldTypeFilletWeld, kWeldTypeFlangeBevel, kWeldTypeFlangeFlare, kWeldTypeFlangeJ,
            kWeldTypeFlangeSquare, kWeldTypeFlangeU, kWeldTypeFlangeVee
        }
        public enum eSeamPosition { kUpperSeam, kLowerSeam, kPartStart }

        public Dictionary<eSeamPosition, eWeldType> WeldTypes { get; } = new Dictionary<eSeamPosition, eWeldType>();
        public double ThroatThickness { get; set; }
        public bool EndMarker { get; set; }
        public CoordSystem CS { get; set; } = new CoordSystem();
        /// <summary>The objects the weld joins.</summary>
        public List<FilerObject> WeldedObjects { get; } = new List<FilerObject>();
        public FilerObject DatabaseObject => this;

        public eWeldType GetWeldType(eSeamPosition position) => WeldTypes.TryGetValue(position, out var t) ? t : default(eWeldType);
        public void GetLocalAxes(out Point3d origin, out Vector3d x, out Vector3d y, out Vector3d z) => CS.Matrix.GetCoordSystem(out origin, out x, out y, out z);
        public void GetWeldedEntities(out IEnumerable<ObjectId> ids, AtomicElement.eAssemblyLocation location) => ids = WeldedObjects.Select(o => o.ObjectId).ToArray();
        public void GetAtomicElements(out IEnumerable<ObjectId> ids, AtomicElement.eAssemblyLocation location) => ids = WeldedObjects.OfType<AtomicElement>().Select(o => o.ObjectId).ToArray();
        public void GetAssemblyMembersID(out IEnumerable<ObjectId> ids, AtomicElement.eAssemblyLocation location) => GetAtomicElements(out ids, location);
    }

    public class WeldPoint : WeldPattern { }

    public class ScrewBoltPattern : AtomicElement
    {
        public double ScrewDiameter { get; set; }
        public double HeadDiameter { get; set; }
        public double DiagonalHeadDiameter { get; set; }
        public double HeadHeight { get; set; }
        public double NutHeight { get; set; }
        public double BoltHeadThickness { get; set; }
        public double BoltNutThickness { get; set; }
        public double ScrewLength { get; set; }
        public double HoleTolerance { get; set; }
        public string Standard { get; set; }
        public string Grade { get; set; }
        public string Size { get; set; }
        public string BoltAssembly { get; set; }
        public string Material { get; set; }
        public bool HasAdjacentPart { get; set; }
        /// <summary>Bolt positions in world coordinates.</summary>
        public List<Point3d> BoltPoints { get; } = new List<Point3d>();
        /// <summary>The parts the bolts pass through.</summary>
        public List<FilerObject> Parts { get; } = new List<FilerObject>();

        public Point3d CenterPoint => CS.Origin;
        public Point3d Origin() => CS.Origin;
        public Matrix3d GetCS() => CS;
        /// <summary>The object the pattern was made from (its joint's main object).</summary>
        public ConstructionElement Source { get; set; }
        public ConstructionElement GetMainObject() => Source;
        public ConstructionElement GetSource() => Source;
        public void GetScrewBoltLocationPoints(out Point3d[] points) => points = BoltPoints.Select(p => new Point3d(p)).ToArray();
        public void GetBoltPoints(out Point3d[] points) => GetScrewBoltLocationPoints(out points);
        public void GetControlPoints(out Point3d[] points) => GetScrewBoltLocationPoints(out points);
        public void GetKnotPointsRT(out Point3d[] points) => GetScrewBoltLocationPoints(out points);
        public void GetPartIds(out IEnumerable<ObjectId> ids, bool adjacent) => ids = Parts.Select(o => o.ObjectId).ToArray();
    }

    public class FinitRectScrewBoltPattern : ScrewBoltPattern { }
    public class InfinitRectScrewBoltPattern : ScrewBoltPattern { }
    public class InfinitMidScrewBoltPattern : ScrewBoltPattern { }
    public class CircleScrewBoltPattern : ScrewBoltPattern { }

    public class AnchorPattern : ScrewBoltPattern
    {
        public double BindingLength { get; set; }
        public double NominalBoltDiameter { get; set; }
        public double HoleDiameter { get; set; }
        public double HoleWidth { get; set; }
        public double ProjectionLength { get; set; }
        public double BoltShankDiameter { get; set; }
        public double WasherNutDiameter { get; set; }
        public double WasherNutThickness { get; set; }
        public double CuttingLength { get; set; }
        public string AnchorType { get; set; }
        public string Designation { get; set; }
        public bool CalcPlatesOnly { get; set; }
        public FilerObject RefMember { get; set; }

        public double BoltDiameter() => ScrewDiameter;
        public double GetBoltDiameter() => ScrewDiameter;
        public double GetBoltShankDiameter() => BoltShankDiameter;
        public double GetHolesDiameter() => HoleDiameter;
        public double GetHolesWidth() => HoleWidth;
        public double GetWasherNutDiameter() => WasherNutDiameter;
        public double GetWasherNutThickness() => WasherNutThickness;
        public double GetCuttingLength() => CuttingLength;
        public string GetAnchorType() => AnchorType;
        public string GetDesignation() => Designation;
        public string GetMaterialTitle() => Material;
        public FilerObject GetRefMember() => RefMember;
        public bool IsMemberInserted() => RefMember != null;
        public void GetObjectsIds(out IEnumerable<ObjectId> ids, bool platesOnly) => ids = Parts.Where(o => !platesOnly || o is Plate).Select(o => o.ObjectId).ToArray();
        public void GetPostionOfPoints(out Point3d[] points) => GetScrewBoltLocationPoints(out points);
        public void GetConnectionNodes(out Point3d[] nodes) => GetScrewBoltLocationPoints(out nodes);
        /// <summary>The bolt groups: the anchor objects that make up the pattern.</summary>
        public List<FilerObject> BoltGroups { get; } = new List<FilerObject>();
        public void GetBoltGroups(out FilerObject[] objects) => objects = BoltGroups.ToArray();
    }

    public class BeamShortening : FeatureObject
    {
        public Beam.eEnd End { get; set; }
        public Beam.eEnd MbEnd => End;
    }

    /// <summary>A notch's pad: its outline surfaces and the system of its bounding volume.</summary>
    public class NotchPadProfile
    {
        public Polyline3d[] Surfaces { get; set; } = new Polyline3d[0];
        public Matrix3d ReferenceVolume { get; set; } = new Matrix3d();
    }

    /// <summary>A notch's cut body: its outline polylines in the notch's own system.</summary>
    public class NotchContour
    {
        public Polyline3d[] Polylines { get; set; } = new Polyline3d[0];
        public Matrix3d CS { get; set; } = new Matrix3d();
    }

    public class BeamNotchEx : FeatureObject
    {
        public double Depth { get; set; }
        public double RotationAngle { get; set; }
        public NotchContour Contour { get; set; } = new NotchContour();
        public NotchPadProfile PadProfile { get; set; } = new NotchPadProfile();
        public NotchContour GetContour() => Contour;
        public double GetThickness() => Math.Abs(Depth);
        public Point3d GetPosition() => CS.Origin;
    }

    public class BeamMultiContourNotch : FeatureObject
    {
        public Polyline3d Polyline { get; set; } = new Polyline3d();
        public double Depth { get; set; }
        public double PlateThickness { get; set; }
        public double StartCutElevation { get; set; }
        public double EndCutElevation { get; set; }
        public bool CuttingBeams { get; set; }
        public FilerObject CuttingObject { get; set; }
        public Polyline3d GetPolylineWorld() => Polyline;
        public Polyline3d GetPhysicalContours3D() => Polyline;
        public double GetThickness() => Math.Abs(Depth);
        public FilerObject GetCuttingObject() => CuttingObject;
    }

    public class MainAlias : FilerObject
    {
        public FilerObject MainObject { get; set; }
        public bool IsValid() => MainObject != null;
        public FilerObject GetMainObject() => MainObject;
    }
}
