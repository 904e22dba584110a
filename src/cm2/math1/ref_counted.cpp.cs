/*
 * Reserves a sixteen-byte opaque native block; StructLayout pads past the eight-byte long.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace cm2.math1
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct ref_counted
    {
        private long storage;
    }
} // namespace cm2.math1
