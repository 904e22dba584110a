/*
 * Numbers four check stages from one, so default value zero names none.
 */
namespace Licensing
{
    internal enum CheckStage : uint
    {
        First = 1u,
        Second = 2u,
        Third = 3u,
        Fourth = 4u,
    }
}
