/*
 * Read-only inputs for a plate given by width, height and offset relative to a reference point and
 * a reference plane, plus a set of cutting planes that share one CuttingPlaneOffset. The first
 * seven members (thickness, material name, shape data, operation id, imported flag, name and
 * active flag) recur in IRibParam, ISpliceParam, IStiffenerParam and the tongue and timber
 * parameter interfaces.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using CI.Geometry3D;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;

    public interface IRectPlateByReferencePointParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        double Width { get; }
        
        double Height { get; }

        double Offset { get; }

        ReferencePointByPlanes ReferencePoint { get; }
        
        Plane3D ReferencePlane { get; }

        PlatePlaneType PlaneOnPlate { get; }

        IEnumerable<Plane3D> CuttingPlanes { get; }

        double CuttingPlaneOffset { get; }
        
        ConnectionPartType PartType { get; }
    }
}
