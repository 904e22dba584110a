/*
 * Two-state switch as an unsigned integer: zero is off, one on.
 */
namespace Licensing
{
    internal enum ToggleState : uint
    {
        Disabled = 0u,
        Enabled = 1u,
    }
}
