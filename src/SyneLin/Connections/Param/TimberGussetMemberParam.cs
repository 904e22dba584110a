using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using System.Collections.Generic;

namespace SyneLin.Connections.Param;

/// <summary>
/// Plate data and fastening for one member of a timber gusset joint; it keeps its own thickness,
/// grade and shapes apart from the joint-level values.
/// </summary>
public class TimberGussetMemberParam : ConnectionParamBase, ITimberGussetMemberParam
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TimberGussetMemberParam"/> class.
    /// </summary>
    public TimberGussetMemberParam()
    {
        // Fastening is created before the shared initializer runs, so the initializer can fill it
        // in rather than find it null.
        Fastening = new FasteningParam();
        Singletons.DualInstanceHolder094.InitializeData(this);
    }

    /// <summary>
    /// Gets or sets the plate thickness.
    /// </summary>
    public double Thickness { get; set; }

    /// <summary>
    /// Gets or sets the plate grade.
    /// </summary>
    public string PlateMaterialName { get; set; }

    /// <summary>
    /// Gets or sets the list of plate shapes and a list of its holes sets.
    /// </summary>
    public IList<PlateEditorData> ShapeData { get; set; }

    /// <summary>
    /// Gets or sets the CBFEM ID of operation.
    /// </summary>
    public int OperationId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the element was imported from CBFEM.
    /// </summary>
    public bool Imported { get; set; }

    /// <summary>
    /// Gets or sets the name of the element.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the element is active within the connection.
    /// </summary>
    public bool IsActive { get; set; }

    /// <inheritdoc />
    public IConnectedBeam Member { get; set; }

    /// <inheritdoc />
    public IFastening Fastening { get;set; }
}
