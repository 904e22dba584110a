// Stands in for the Advance Steel API's construction object classes (host program's API, not rebuilt).
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;

namespace Autodesk.AdvanceSteel.ConstructionTypes
{
    public class ConstructionElement : FilerObject
    {
        public FilerObject ParentConstructionObject { get; set; }
        public bool HasParentConstructionObject() => ParentConstructionObject != null;
        public ObjectId[] GetConstructionObjects() => ParentConstructionObject == null ? new ObjectId[0] : new[] { ParentConstructionObject.ObjectId };
        public string Role { get; set; }
        public ObjectId Id => ObjectId;
    }

    public class ActiveConstructionElement : ConstructionElement
    {
        public Matrix3d CS { get; set; } = new Matrix3d();
    }

    public class AtomicElement : ActiveConstructionElement
    {
        public enum eAssemblyLocation { kInShop, kOnSite, kModel, ALL }

        /// <summary>The objects this one is used by (bolted or welded to), which a test fills.</summary>
        public List<FilerObject> UsedBy { get; } = new List<FilerObject>();
        public void GetUsedByObjects(out IEnumerable<ObjectId> ids, eAssemblyLocation location) => ids = UsedBy.Select(o => o.ObjectId).ToArray();
    }

    public class FeatureObject : ActiveConstructionElement
    {
    }

    public class PassiveConstructionObject : ConstructionElement
    {
    }

    public class UserAutoConstructionObject : ConstructionElement
    {
        public List<FilerObject> DependentItems { get; } = new List<FilerObject>();
        public IEnumerable<ObjectId> DependentObjectIds => DependentItems.Select(o => o.ObjectId).ToArray();
        public IEnumerable<ObjectId> ConstructionObjects => DependentObjectIds;
        public IEnumerable<FilerObject> GetInnerObjects() => DependentItems.ToArray();
        /// <summary>The objects picked in the plates when the joint was made.</summary>
        public List<FilerObject> SelectedObjectsInPlates { get; } = new List<FilerObject>();
        public IEnumerable<ObjectId> GetSelectedObjectsInPlates() => SelectedObjectsInPlates.Select(o => o.ObjectId).ToArray();
        /// <summary>Further objects the joint rests on (a footing, for instance).</summary>
        public List<FilerObject> OtherSupportedObjects { get; } = new List<FilerObject>();
        public IEnumerable<ObjectId> GetOtherSupportedObjects() => OtherSupportedObjects.Select(o => o.ObjectId).ToArray();
    }
}
