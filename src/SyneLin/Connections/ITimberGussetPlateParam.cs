/*
 * Read-only inputs for timber gusset plates: counts of members and gusset plates, the gusset plate
 * type, a surface offset, a single plate extension, a list of per-member ITimberGussetMemberParam
 * entries, and bolt settings for the shear plane thread and BoltShearType.
 */
using SyneLin.OpenModel.Parameters;
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;

    public interface ITimberGussetPlateParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        int CountOfMembers { get; }

        int CountOfGussetPlates { get; }

        TimberGussetPlateType TimberGussetPlateType { get; }

        double GussetPlateSurfaceOffset { get; }

        double SinglePlateExtension { get; }

        /// <summary>
        /// A List rather than an IEnumerable, so entries can be added or removed through it;
        /// nothing here ties its length to CountOfMembers.
        /// </summary>
        List<ITimberGussetMemberParam> TimberGussetMembers { get; }

        // 3. Fasteners
        bool ShearPlaneThread { get; }

        BoltShearType BoltShearType { get; }
    }
}
