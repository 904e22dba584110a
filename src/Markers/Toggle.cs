/*
 * A two-state switch whose default zero value is Off.
 */
namespace Markers
{
    internal enum Toggle : uint
    {
        Off = 0u,
        On = 1u,
    }
}
