/*
 * Two-state switch held as unsigned integer; zero means disabled.
 */
namespace App
{
    internal enum Toggle : uint
    {
        Disabled = 0u,
        Enabled = 1u
    }
}
