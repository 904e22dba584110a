// Stands in for the Advance Steel API's connection helpers (host program's API, not rebuilt).
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Modelling;

namespace Autodesk.AdvanceSteel.Connection
{
    public static class ConnectionUtils
    {
        public static class SeamBasicInfo
        {
            public static void GetPlatesAndTeamlsForSeam(WeldPattern seam, out IEnumerable<ObjectId> ids, AtomicElement.eAssemblyLocation location) => seam.GetWeldedEntities(out ids, location);
        }
    }
}
