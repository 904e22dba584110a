// Stands in for the Advance Steel API's profile (cross-section) tables (host program's API, not rebuilt).
using System.Collections.Generic;
using Autodesk.AdvanceSteel.Geometry;

namespace Autodesk.AdvanceSteel.Profiles
{
    public class ProfileType
    {
        public enum eCommonData { kWidth = 1, kHeight = 2 }
        public enum eProfType { eSHSType }

        public string ProfileName { get; set; }
        public string SectionName { get; set; }
        public Dictionary<eCommonData, double> ProfileData { get; } = new Dictionary<eCommonData, double>();
        public double GetGeneralParameter(eCommonData data) => ProfileData.TryGetValue(data, out double v) ? v : 0;
        public string ShapeCode { get; set; }
        public string ShapeName { get; set; }
        public void GetShapeInfo(ref string shapeCode, ref string shapeName) { shapeCode = ShapeCode; shapeName = ShapeName; }
        /// <summary>The section outline (in the Y-Z plane) and its bounding corners.</summary>
        public Polyline3d Outline { get; set; } = new Polyline3d();
        public bool GetExtrusionOutlineAtPos(bool a, double position, bool b, out Polyline3d outline) { outline = Outline; return Outline.Vertices.Length > 0; }
        public Point3d Min { get; set; } = new Point3d();
        public Point3d Max { get; set; } = new Point3d();
        public void GetReferencePoints(out Point3d min, out Point3d max) { min = Min; max = Max; }
        public void GetBBox(out Point3d min, out Point3d max) => GetReferencePoints(out min, out max);
        /// <summary>Offsets of the section's reference axes from its centre.</summary>
        public Dictionary<Modelling.Beam.eRefAxis, Vector3d> RefAxisOffsets { get; } = new Dictionary<Modelling.Beam.eRefAxis, Vector3d>();
        public void GetRefAxisOffset(Modelling.Beam.eRefAxis axis, ref Vector3d offset) => offset = RefAxisOffsets.TryGetValue(axis, out var v) ? new Vector3d(v) : new Vector3d();
        /// <summary>Offsets of the section for a joint position.</summary>
        public Dictionary<int, Vector3d> JointOffsets { get; } = new Dictionary<int, Vector3d>();
        public void GetOrientToCADLengths(int jointPosition, out Vector3d offset) => offset = JointOffsets.TryGetValue(jointPosition, out var v) ? new Vector3d(v) : new Vector3d();
    }

    /// <summary>A profile's name in the profile tables (the code passes it along without reading it).</summary>
    public class ProfileName
    {
    }

    /// <summary>A beam's profile: its type number in the profile table.</summary>
    public class Profile
    {
        private static readonly Dictionary<int, ProfileType> table = new Dictionary<int, ProfileType>();
        public int Type { get; set; }
        public ProfileType GetProfileType() { lock (table) return table.TryGetValue(Type, out var t) ? t : null; }
        public static Profile GetProfile(int type) => new Profile { Type = type };
        public ProfileType GetProfile() => GetProfileType();
        /// <summary>Puts a profile type into the table under a number (what a test fills).</summary>
        public static void SetProfileType(int type, ProfileType profileType) { lock (table) table[type] = profileType; }
    }
}
