/*
 * Five numbered choices from 1 to 5, with no member for zero.
 */
namespace Markers
{
    internal enum OptionKind : uint
    {
        First = 1u,
        Second = 2u,
        Third = 3u,
        Fourth = 4u,
        Fifth = 5u,
    }
}
