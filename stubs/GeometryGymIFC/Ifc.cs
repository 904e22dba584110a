// Stands in for the GeometryGym IFC library: the IFC database, the element assembly and the STEP
// entity the export interfaces name. IFC writing itself is not rebuilt.
namespace GeometryGym.STEP
{
    public interface ISTEPEntity
    {
    }
}

namespace GeometryGym.Ifc
{
    public class DatabaseIfc
    {
    }

    public class IfcElementAssembly : GeometryGym.STEP.ISTEPEntity
    {
    }
}

// Namespaces the suite imports without naming a type of them.
namespace GeometryGymIFCcore.Ifc4 { internal static class NamespaceMarker { } }
namespace GeometryGymIFC.BimFiles.PRO3DExportHBFtypes { internal static class NamespaceMarker { } }
