using System;
using System.Runtime.InteropServices;

namespace SyneLin.WsBase
{
    /// <summary>
    /// File to verify, in the layout of the native trust file-info structure (size, path, handle,
    /// known subject); Dispose frees the path.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class NetworkSerializer : IDisposable
    {
        private uint structSize = (uint)Marshal.SizeOf(typeof(NetworkSerializer));
        private IntPtr filePath;
        private IntPtr fileHandle = IntPtr.Zero;
        private IntPtr knownSubject = IntPtr.Zero;

        public NetworkSerializer(string filePath)
        {
            this.filePath = Marshal.StringToCoTaskMemUni(filePath);
        }

        public void Dispose()
        {
            if (filePath != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(filePath);
                filePath = IntPtr.Zero;
            }
        }
    }
}
