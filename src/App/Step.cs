/*
 * Five ordered steps backed by unsigned values one through five.
 */
namespace App
{
    internal enum Step : uint
    {
        First = 1u,
        Second = 2u,
        Third = 3u,
        Fourth = 4u,
        Fifth = 5u
    }
}
