/*
 * Named bits in a uint that combine with bitwise OR; for example, Flag01 | Flag04 gives 17.
 */
namespace Markers
{
    using System;
    
    
    [Flags]
    internal enum FeatureFlags : uint
    {
        Flag01 = 1u,
        Flag02 = 2u,
        Flag03 = 4u,
        /// <summary>
        /// No member uses the value 8; this flag takes 16.
        /// </summary>
        Flag04 = 16u,
        Flag05 = 32u,
        Flag06 = 64u,
        Flag07 = 128u,
        Flag08 = 256u,
        Flag09 = 512u,
        Flag10 = 1024u,
        Flag11 = 2048u,
        Flag12 = 4096u,
        Flag13 = 8192u,
    }
}
