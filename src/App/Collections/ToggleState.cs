/*
 * Names a two-state unsigned flag, where zero is disabled and one is enabled.
 */
namespace App.Collections
{
    internal enum ToggleState : uint
    {
        Disabled = 0u,
        Enabled = 1u,
    }
}
