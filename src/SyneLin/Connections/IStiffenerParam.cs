/*
 * Read-only inputs for stiffeners on a member: the position along it (PosOnMember, Location, a
 * reference member and its bounding-box side), rotation, width, optional chamfered corners with a
 * size, a count with spacing Delta, a gap, and top and bottom offsets. Tube settings give a shape
 * code with a circular diameter or a rectangular width, height and rotation. Cap plates have their
 * own flag and a NumberGroups offset.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Parameters;

    public interface IStiffenerParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        IConnectedBeam Member { get; }

        AddedMemberPartCode RemainingPart { get; }

        IConnectedBeam ReferenceMember { get; }

        PlateSideCode ReferenceBoundingBoxSide { get; }

        /// <summary>
        /// Location is a flags PositionCode, so combined positions such as BothSides are possible.
        /// </summary>
        PositionCode Location { get; }

        double PosOnMember { get; }

        double Rotation { get; }

        double StiffenerWidth { get; }

        bool ChamferCorners { get; }

        double ChamferSize { get; }

        int NumberOfStiffeners { get; }

        double Delta { get; }

        double Gap { get; }

        double OffsetTop { get; }

        double OffsetBottom { get; }

        IWeldDataParam Weld { get; }

        /// <summary>
        /// TubeStiffShape is a flags PlateShapeCode and may carry combined bits.
        /// </summary>
        PlateShapeCode TubeStiffShape { get; }

        double TubeCircStiffDiam { get; }

        double TubeRectStiffWidth { get; }

        double TubeRectStiffHeight { get; }
        
        double TubeRectStiffRotation { get; }

        bool IsCapPlate { get; }

        NumberGroups CapPlateOffset { get; }

        IConnectionPart ReferenceEntity { get; }
    }
}
