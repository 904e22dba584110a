using System;
using System.Runtime.InteropServices;

namespace Singletons
{
	/// <summary>Win32 calls the CAD links make on the host's windows.</summary>
	internal static class NativeMethods
	{
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool SetForegroundWindow(IntPtr hWnd);
	}
}
