/*
 * Read-only weld settings: type, material, size, begin and end offsets, and intermittent length
 * and gap. WeldType has no setter, so SetWeldType is the only way this interface offers to change
 * it.
 */
namespace SyneLin.Connections
{
    using SyneLin.Connections.Data;

    public interface IWeldDataParam
    {
        WeldTypeCode WeldType { get; }

        string WeldMaterialName { get; }

        double Size { get; }

        double BeginOffset { get; }

        double EndOffset { get; }

        double IntermittentLength { get; }

        double IntermittentGap { get; }

        void SetWeldType(WeldTypeCode weldTypeCode);
    }
}
