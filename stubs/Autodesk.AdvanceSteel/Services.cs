// Stands in for the Advance Steel API's drawing services: object look-up and filters, the workspace's
// selection, document locking, table look-ups (host program's API, not rebuilt). They work on the
// in-memory drawing of FilerObject; what the user picks comes from CADAccess.UserInteraction.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Profiles;

namespace Autodesk.AdvanceSteel.CADAccess
{
    /// <summary>Which object types a search accepts.</summary>
    public class ClassTypeFilter
    {
        private readonly HashSet<FilerObject.eObjectType> accepted = new HashSet<FilerObject.eObjectType>();
        private bool rejectAll;
        public void RejectAllFirst() { rejectAll = true; accepted.Clear(); }
        public void AppendAcceptedClass(FilerObject.eObjectType type) => accepted.Add(type);
        public bool Accepts(FilerObject o) => !rejectAll || accepted.Any(t => o.IsKindOf(t) || o.ObjectType == t);
    }

    public static class ModelObject
    {
        public static FilerObject Open(ObjectId id) => FilerObject.GetFilerObject(id);
    }

    public static class Modeler
    {
        public static FilerObject GetDbObjectById(ObjectId id) => FilerObject.GetFilerObject(id);
        public static FilerObject GetDbObjectById(long oldId) => FilerObject.GetFilerObject(oldId);
    }

    public static class Solid3dExport
    {
        /// <summary>The application's current coordinate system (world unless a test sets another).</summary>
        public static Matrix3d AppCosinusImConMatrix { get; set; } = new Matrix3d();
        public static Matrix3d GetAppCosinusImConMatrix() => new Matrix3d(AppCosinusImConMatrix);
    }

    /// <summary>The drawing's workspace: selecting objects and points through the user.</summary>
    public class Workspace
    {
        private static readonly Workspace current = new Workspace();
        private List<ObjectId> selected = new List<ObjectId>();
        public static Workspace GetCurrent() => current;

        /// <summary>Selects what the user picks, of the given classes when any are given; none clears the selection.</summary>
        public void SelectObjects(Type[] types = null, ObjectId[] preselected = null)
        {
            if (types == null && preselected == null && UserInteraction.PickSet.Count == 0) { selected = new List<ObjectId>(); return; }
            var picked = preselected ?? UserInteraction.PickSet.ToArray();
            selected = picked.Where(id => types == null || types.Any(t => t.IsInstanceOfType(FilerObject.GetFilerObject(id)))).ToList();
        }

        public void SelectObjects() => SelectObjects(null, UserInteraction.PickSet.ToArray());
        public List<ObjectId> GetSelectedObjects() => selected.ToList();
        /// <summary>The point the user picks; the given point when none was picked.</summary>
        public Point3d SelectPoint(Point3d defaultPoint) => UserInteraction.PickPoint ?? defaultPoint;
    }
}

namespace Autodesk.AdvanceSteel.Modelling.AisDB
{
    public static class DbHelper
    {
        public static FilerObject GetObject(ObjectId id) => FilerObject.GetFilerObject(id);
        public static FilerObject GetObject(string handle) => FilerObject.GetFilerObjectByHandle(handle);

        /// <summary>The ids of the drawing's objects that the filter accepts (all without one).</summary>
        public static void GetObjectIds(out ObjectId[] ids, ClassTypeFilter filter = null)
            => ids = FilerObject.All().Where(o => filter == null || filter.Accepts(o)).Select(o => o.ObjectId).ToArray();
    }
}

namespace Autodesk.AdvanceSteel.ProfileDatabase
{
    /// <summary>The profile tables: section names and their profile types, which a test fills.</summary>
    public static class Tables
    {
        private static readonly List<ProfileType> records = new List<ProfileType>();
        public static SectionTable ProfileSectionStandardTable { get; } = new SectionTable();
        public static ProfileType GetTableRecord(int recordId) { lock (records) return recordId >= 0 && recordId < records.Count ? records[recordId] : null; }

        public class SectionTable
        {
            /// <summary>The record id of the profile type with that section name, or -1.</summary>
            public int GetRecordId(string name) { lock (records) return records.FindIndex(r => r.SectionName == name || r.ProfileName == name); }
            public void Add(ProfileType profileType) { lock (records) records.Add(profileType); }
        }
    }
}

namespace Autodesk.AdvanceSteel.DocumentManagement
{
    public static class DocumentManager
    {
        /// <summary>How many locks on the current document are held.</summary>
        public static int LockCount { get; private set; }
        public static void LockCurrentDocument() => LockCount++;
        public static void UnlockCurrentDocument() => LockCount--;
    }
}

namespace Autodesk.AdvanceSteel.Topology
{
    public static class GeomLib
    {
        public static bool IsZero(double value) => Math.Abs(value) <= Tolerance.Global.EqualPoint;
        public static bool IsEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;
    }
}
