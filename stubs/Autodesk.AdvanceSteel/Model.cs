// Stands in for the Advance Steel API's database of model objects and its session services
// (host program's API, not rebuilt). The open drawing is a plain in-memory store: a test adds objects
// (FilerObject.AddToDatabase), sets what the user picks (UserInteraction.PickSet, PickPoint) and reads
// back what the code did (UserInteraction.Messages, Highlighted).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;

namespace Autodesk.AdvanceSteel.CADAccess
{
    public class FilerObject
    {
        internal static readonly Dictionary<long, FilerObject> Objects = new Dictionary<long, FilerObject>();
        private static long lastId = 0x100;

        public enum eObjectType
        {
            kUnknown,
            kAnchor,
            kAnchorGrid,
            kAnchorPattern,
            kAstBeamMultiContourNotchObject,
            kAstFixedAccessibleRegionObject,
            kAstPlateObject,
            kAutoWeldObject,
            kBeam,
            kBeamMergeEx,
            kBeamMultiContourNotch,
            kBeamNotch2Ortho,
            kBeamNotchEx,
            kBeamShortening,
            kBentPlateObject,
            kBoltGrid,
            kBoltPattern,
            kBracingConnBoltGrid,
            kCircScrewBoltPattern,
            kCircleBoltPattern,
            kCircleScrewBoltPattern,
            kCompoundStraightBeam,
            kConstructionBeam,
            kConstructionPlate,
            kCoupledBoltGrid,
            kFinitRectBoltPattern,
            kFinitRectScrewBoltPattern,
            kFoldedPlate,
            kFootingIsolated,
            kInfinitMidBoltPattern,
            kInfinitMidScrewBoltPattern,
            kInfinitRectBoltPattern,
            kInfinitRectScrewBoltPattern,
            kKitBeam,
            kKitBoltGrid,
            kKitFoldedPlate,
            kKitPlate,
            kKitWeld,
            kOnBeamBoltGrid,
            kOnPlateBoltGrid,
            kPassiveConstructionObject,
            kPassiveMemberEx,
            kPatternedBoltGrid,
            kPlate,
            kPlateObject,
            kPolyBeam,
            kScrewBolt,
            kScrewBoltPattern,
            kScrewBoltPatternSingle,
            kSlab,
            kStraightBeam,
            kUserAutoConstruction,
            kUserAutoConstructionObject,
            kWeld,
            kWeldPattern,
            kWeldPoint,
            kWeldPolyline,
            kWeldStraight,
        }

        /// <summary>Which classes each object type names (IsKindOf).</summary>
        private static readonly Dictionary<eObjectType, Type> kinds = new Dictionary<eObjectType, Type>
        {
            [eObjectType.kBeam] = typeof(Beam), [eObjectType.kStraightBeam] = typeof(StraightBeam), [eObjectType.kPolyBeam] = typeof(PolyBeam),
            [eObjectType.kCompoundStraightBeam] = typeof(CompoundStraightBeam), [eObjectType.kPlate] = typeof(Plate), [eObjectType.kPlateObject] = typeof(Plate),
            [eObjectType.kAstPlateObject] = typeof(Plate), [eObjectType.kFoldedPlate] = typeof(FoldedPlate), [eObjectType.kBentPlateObject] = typeof(FoldedPlate),
            [eObjectType.kFootingIsolated] = typeof(FootingIsolated), [eObjectType.kWeldPattern] = typeof(WeldPattern), [eObjectType.kWeld] = typeof(WeldPattern),
            [eObjectType.kWeldPoint] = typeof(WeldPoint), [eObjectType.kScrewBoltPattern] = typeof(ScrewBoltPattern), [eObjectType.kBoltPattern] = typeof(ScrewBoltPattern),
            [eObjectType.kFinitRectScrewBoltPattern] = typeof(FinitRectScrewBoltPattern), [eObjectType.kInfinitRectScrewBoltPattern] = typeof(InfinitRectScrewBoltPattern),
            [eObjectType.kInfinitMidScrewBoltPattern] = typeof(InfinitMidScrewBoltPattern), [eObjectType.kCircleScrewBoltPattern] = typeof(CircleScrewBoltPattern),
            [eObjectType.kAnchorPattern] = typeof(AnchorPattern), [eObjectType.kBeamNotchEx] = typeof(BeamNotchEx), [eObjectType.kBeamShortening] = typeof(BeamShortening),
            [eObjectType.kBeamMultiContourNotch] = typeof(BeamMultiContourNotch), [eObjectType.kAstBeamMultiContourNotchObject] = typeof(BeamMultiContourNotch),
            [eObjectType.kUserAutoConstruction] = typeof(UserAutoConstructionObject), [eObjectType.kUserAutoConstructionObject] = typeof(UserAutoConstructionObject),
            [eObjectType.kPassiveConstructionObject] = typeof(PassiveConstructionObject),
        };

        public ObjectId ObjectId { get; private set; }
        public Handle Handle => ObjectId?.Handle ?? default(Handle);

        /// <summary>The most specific object type of the object's class.</summary>
        public eObjectType ObjectType
        {
            get
            {
                for (Type t = GetType(); t != null; t = t.BaseType)
                    foreach (var k in kinds)
                        if (k.Value == t) return k.Key;
                return eObjectType.kUnknown;
            }
        }

        public eObjectType Type() => ObjectType;
        public eObjectType GetFilerObjectType() => ObjectType;
        public bool Is(eObjectType type) => ObjectType == type;
        public bool IsKindOf(eObjectType type) => kinds.TryGetValue(type, out Type t) && t.IsInstanceOfType(this);
        public long GetUniqueId() => Handle.Value;
        public long asLong() => Handle.Value;
        public Handle GetHandle() => Handle;

        /// <summary>Puts the object into the drawing and gives it an id.</summary>
        public void AddToDatabase()
        {
            lock (Objects)
            {
                ObjectId = new ObjectId(++lastId);
                Objects[lastId] = this;
            }
        }

        /// <summary>Empties the drawing (a test starts from a fresh one).</summary>
        public static void ClearDatabase()
        {
            lock (Objects) Objects.Clear();
            UserInteraction.Reset();
        }

        public static FilerObject GetFilerObject(long oldId)
        {
            lock (Objects) return Objects.TryGetValue(oldId, out var o) ? o : null;
        }

        public static FilerObject GetFilerObject(ObjectId id) => id == null ? null : GetFilerObject(id.AsOldId());
        public static FilerObject GetInstance(ObjectId id) => GetFilerObject(id);
        public static FilerObject GetFilerObjectByHandle(string handle) => GetFilerObject(CADLink.Database.Handle.Parse(handle));
        internal static FilerObject[] All() { lock (Objects) return Objects.Values.ToArray(); }
    }

    public static class DatabaseManager
    {
        public static FilerObject Open(ObjectId id) => FilerObject.GetFilerObject(id);
        public static FilerObject Open(string handle) => FilerObject.GetFilerObjectByHandle(handle);
    }

    /// <summary>A transaction on the drawing: the in-memory drawing needs no undo, so it only tracks being open.</summary>
    public class Transaction : IDisposable
    {
        public static Transaction TopTransaction { get; private set; }
        public bool IsOpen { get; private set; } = true;
        public static Transaction StartTopTransaction() => TopTransaction = new Transaction();
        public void Commit() => IsOpen = false;
        public void Dispose()
        {
            IsOpen = false;
            if (TopTransaction == this) TopTransaction = null;
        }
    }

    public static class TransactionManager
    {
        public static Transaction StartTransaction() => Transaction.StartTopTransaction();
    }

    /// <summary>What the user sees and picks: messages and alerts are kept, picks come from what a test set.</summary>
    public static class UserInteraction
    {
        public static List<ObjectId> PickSet { get; } = new List<ObjectId>();
        public static Point3d PickPoint { get; set; }
        public static List<string> Messages { get; } = new List<string>();
        public static List<ObjectId> Highlighted { get; } = new List<ObjectId>();

        internal static void Reset()
        {
            PickSet.Clear();
            Messages.Clear();
            Highlighted.Clear();
            PickPoint = null;
        }

        public static ObjectId[] GetCurrentSelection() => PickSet.ToArray();
        public static void GetHighlightedObjects(ref ObjectId[] ids) => ids = Highlighted.ToArray();
    }

    public static class AcApplication
    {
        public static void ShowAlertDialog(string message) => UserInteraction.Messages.Add(message);
    }

    public static class WindowsManager
    {
        public static void WriteMessage(string message) => UserInteraction.Messages.Add(message);
        /// <summary>The picked point; throws as a cancelled prompt does when the user picks none.</summary>
        public static Point3d GetPoint(string prompt, int flags) => UserInteraction.PickPoint ?? throw new ApplicationException("no point picked");
        public static List<ObjectId> FilterSelectedObjFromViewCmd() => UserInteraction.PickSet.ToList();
        public static void MarkSelectedObjInView(IEnumerable<ObjectId> ids) => UserInteraction.Highlighted.AddRange(ids ?? Enumerable.Empty<ObjectId>());
        public static void UnmarkFilterSelectedObjs() => UserInteraction.Highlighted.Clear();
    }
}
