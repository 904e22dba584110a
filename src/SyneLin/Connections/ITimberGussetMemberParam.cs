/*
 * Read-only inputs for one member of a timber gusset arrangement: the shared plate fields, the
 * member and its fastening. ITimberGussetPlateParam holds a list of these.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;
    using SyneLin.OpenModel;

    public interface ITimberGussetMemberParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        IConnectedBeam Member { get; }

        IFastening Fastening { get; }
    }
}
