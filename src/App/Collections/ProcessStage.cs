/*
 * Names five stages numbered one to five; no member has the value zero.
 */
namespace App.Collections
{
    internal enum ProcessStage : uint
    {
        Primary = 1u,
        Secondary = 2u,
        Tertiary = 3u,
        Quaternary = 4u,
        Quinary = 5u,
    }
}
