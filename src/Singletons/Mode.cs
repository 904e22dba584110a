/*
 * Defines an internal enumeration with five uint-backed values, numbered zero through four.
 */
namespace Singletons {
    internal enum Mode : uint {
        Zero = 0u,
        One = 1u,
        Two = 2u,
        Three = 3u,
        Four = 4u,
    }
}
