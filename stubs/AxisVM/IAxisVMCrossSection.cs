// Stands in for the AxisVM COM API's cross-section interface (host program's API, not rebuilt).
// The callers here only pass it along, so it names no member.
namespace AxisVM
{
    public interface IAxisVMCrossSection
    {
    }
}
