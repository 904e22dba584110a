/*
 * Declares two opaque sixteen-byte native blocks; in each, the long covers eight bytes and
 * StructLayout pads the rest.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ValueBlock
{
    private long storage;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct RefBlock
{
    private long storage;
}
