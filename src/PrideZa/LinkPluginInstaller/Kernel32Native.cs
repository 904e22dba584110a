using System;
using System.Runtime.InteropServices;

namespace PrideZa.LinkPluginInstaller
{
	/// <summary>
	/// Calls into kernel32 used by the link plugin installers.
	/// </summary>
	public static class Kernel32Native
	{
		/// <summary>
		/// Attaches the process to the console of <paramref name="processId"/> (-1: the parent process).
		/// Returns false when it could not attach, also where kernel32 is not there (not Windows).
		/// </summary>
		public static bool AttachConsole(int processId)
		{
			try
			{
				return NativeAttachConsole(processId);
			}
			catch (DllNotFoundException)
			{
				return false;
			}
			catch (EntryPointNotFoundException)
			{
				return false;
			}
		}

		[DllImport("kernel32.dll", EntryPoint = "AttachConsole", SetLastError = true)]
		private static extern bool NativeAttachConsole(int processId);
	}
}
