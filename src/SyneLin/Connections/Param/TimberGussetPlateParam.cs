using SyneLin.OpenModel.Parameters;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using System.Collections.Generic;

namespace SyneLin.Connections.Param;

/// <summary>
/// Plate settings shared by a whole timber gusset joint, with one entry per joined member in
/// TimberGussetMembers.
/// </summary>
public class TimberGussetPlateParam : ConnectionParamBase, ITimberGussetPlateParam, IConnectionPartData
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TimberGussetPlateParam"/> class.
    /// </summary>
    public TimberGussetPlateParam()
    {
        // Defaults come from the shared initializer, so values set here before this call would be
        // overwritten by it.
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
    public int CountOfMembers { get; set; }

    /// <inheritdoc />
    public int CountOfGussetPlates { get; set; }

    /// <inheritdoc />
    public TimberGussetPlateType TimberGussetPlateType { get; set; }

    /// <summary>
    /// Offset of the gusset plate from the member surface, in the same length units as Thickness.
    /// </summary>
    public double GussetPlateSurfaceOffset { get; set; }

    /// <summary>
    /// Extra plate length used when the joint has a single plate.
    /// </summary>
    public double SinglePlateExtension { get; set; }

    /// <summary>
    /// Holds the per-member plate data and fastening; it is not created here, so it stays null
    /// unless the initializer or a caller sets it.
    /// </summary>
    public List<ITimberGussetMemberParam> TimberGussetMembers { get; set; }

    /// <inheritdoc />
    public bool ShearPlaneThread { get; set; }

    /// <summary>
    /// Gets or sets type of bolt timber connection
    /// </summary>
    public BoltShearType BoltShearType { get; set; }
}
