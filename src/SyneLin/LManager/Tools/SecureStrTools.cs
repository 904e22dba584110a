/*
 * Interop types for the Windows credential prompt: the CREDUI_INFO structure and the CREDUIWIN
 * option flags, which combine by bitwise OR.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace SyneLin.LManager.Tools
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct CREDUI_INFO
	{
		/// <summary>
		/// Must hold the structure's marshaled size, for example Marshal.SizeOf of this type.
		/// </summary>
		public int cbSize;
		public IntPtr hwndParent;
		public string pszMessageText;
		public string pszCaptionText;
		public IntPtr hbmBanner;
	}

	[Flags]
	enum PromptForWindowsCredentialsFlags
	{
		CREDUIWIN_GENERIC = 0x1,
		CREDUIWIN_CHECKBOX = 0x2,
		CREDUIWIN_AUTHPACKAGE_ONLY = 0x00000010,
		CREDUIWIN_IN_CRED_ONLY = 0x00000020,
		CREDUIWIN_ENUMERATE_ADMINS = 0x00000100,
		CREDUIWIN_ENUMERATE_CURRENT_USER = 0x00000200,
		CREDUIWIN_SECURE_PROMPT = 0x00001000,
		CREDUIWIN_PACK_32_WOW = 0x10000000,
	}
}
