/*
 * Two-state flag backed by uint; its default value, zero, is Disabled.
 */
namespace Holders
{
    internal enum ToggleState : uint
    {
        Disabled = 0u,
        Enabled = 1u,
    }
}
