/*
 * Read-only inputs for a splice: one or two members or a connected plate, what it connects to,
 * widths B1 and B2 with two offsets, a height and a top-of-steel offset. A NewSplicePosition side
 * code and an ExistingSplice part sit side by side. It also carries ConnectionType with weld,
 * transversal weld, anchoring and fastening inputs, backing plate flag, thickness and offset,
 * PositionRelatedTo and a gap.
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

    public interface ISpliceParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }
        
        IConnectedBeam Member { get; }

        IConnectedBeam Member2 { get; }

        IConnectionPart ConnectedPlate { get; }

        ConnectedToType ConnectedTo { get; }

        /// <summary>
        /// B1 and B2 pair with Offset1 and Offset2 by number; the interface sets no range for any
        /// of them.
        /// </summary>
        double B1 { get; }

        double B2 { get; }

        double Offset1 { get; }

        double Offset2 { get; }

        double TopOfSteelOffset { get; }

        double Height { get; }

        PlateSideCode NewSplicePosition { get; }

        IConnectionPart ExistingSplice { get; }

        bool IsSymmetrical { get; }

        ConnectionType ConnectionType { get; }

        IWeldDataParam Weld { get; }

        IWeldDataParam TransversalWeld { get; }

        IAnchoring Anchoring { get; }

        IFastening Fastening { get; }

        bool IsBackingPlate { get; }
        
        double BackingPlateThickness { get; }
        
        double BackingPlateOffset { get; }

        PositionRelatedTo PositionRelatedTo { get; }

        double Gap { get; }
    }
}
