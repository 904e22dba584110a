/*
 * Reserves an eight-byte opaque native block, which the single long fills exactly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace d
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
        private long storage;
    }
} // namespace d
