/*
 * Handles proxy authentication. CheckProxy gives the default proxy the process's default network
 * credentials. If a probe address goes through a proxy and those credentials are empty, it asks
 * the user through ShowCredentialWindow, which wraps the Windows credential prompt and unpacks its
 * result into a NetworkCredential.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using SyneLin.WsBasicTypes.Security;
using System.Windows;
using SyneLin.LTools;
using System.Security.Principal;
using System.Security.Claims;
using System.Net;
namespace SyneLin.LManager.Tools
{
	internal static class Credentials
	{
		[DllImport("ole32.dll", CharSet = CharSet.Auto)]
		internal static extern void CoTaskMemFree(IntPtr ptr);

		[DllImport("credui.dll", CharSet = CharSet.Unicode)]
		private static extern uint CredUIPromptForWindowsCredentials(
			ref CREDUI_INFO notUsedHere, 
			int authError, 
			ref uint authPackage, 
			IntPtr InAuthBuffer, 
			uint InAuthBufferSize, 
			out IntPtr refOutAuthBuffer, 
			out uint refOutAuthBufferSize, 
			ref bool fSave, 
			PromptForWindowsCredentialsFlags flags);

		[DllImport("credui.dll", CharSet = CharSet.Auto)]
		private static extern bool CredUnPackAuthenticationBuffer(
			int dwFlags, 
			IntPtr pAuthBuffer, 
			uint cbAuthBuffer, 
			StringBuilder pszUserName, 
			ref int pcchMaxUserName, 
			StringBuilder pszDomainName, 
			ref int pcchMaxDomainame, 
			StringBuilder pszPassword, 
			ref int pcchMaxPassword);

		internal static NetworkCredential ShowCredentialWindow()
		{
			bool flag = false;
			int num = 0;
			uint authPackage = 0;
			IntPtr inAuthBuffer;
			uint inAuthBufferSize;
			CREDUI_INFO uI;
			// cbSize must hold the structure's marshalled size for the prompt to accept it.
			uI = new CREDUI_INFO
			{
				cbSize = Marshal.SizeOf<CREDUI_INFO>(new CREDUI_INFO())
			};

            StringBuilder username;
            StringBuilder password;
            StringBuilder domainName;
            int usernameSize;
            int domainNameSize;
            int passwordSize;
            // Prompts until the returned buffer unpacks; a nonzero result from the prompt, such as
            // the user cancelling, ends the method with null.
            do
            {
                if (CredUIPromptForWindowsCredentials(ref uI, num, ref authPackage, IntPtr.Zero, 0, out inAuthBuffer, out inAuthBufferSize, ref flag, PromptForWindowsCredentialsFlags.CREDUIWIN_GENERIC) != 0u)
                {
                    return null;
                }
                username = new StringBuilder(100);
                password = new StringBuilder(100);
                domainName = new StringBuilder(100);
                // The sizes are passed by ref and overwritten by the unpack call, so they are
                // reset to the 100-character capacity before each try.
                usernameSize = 100;
                domainNameSize = 100;
                passwordSize = 100;
            }
            while (!CredUnPackAuthenticationBuffer(0, inAuthBuffer, inAuthBufferSize, username, ref usernameSize, domainName, ref domainNameSize, password, ref passwordSize));

			// The prompt allocates the output buffer, so it is released here once its contents are
			// copied into the string builders.
			CoTaskMemFree(inAuthBuffer);
			return new NetworkCredential
			{
				UserName = username.ToString(),
				Password = password.ToString(),
				Domain = domainName.ToString()
			};
		}

		internal static void CheckProxy()
		{
			IWebProxy defaultWebProxy = WebRequest.DefaultWebProxy;

            defaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            StringEncoder stringEncoder = new StringEncoder();

            Uri defaultUri = new Uri(stringEncoder.Decrypt(() => new byte[] { 0x68, 0x01, 0x76, 0x03, 0x70, 0x05, 0x76, 0x07, 0x32, 0x09, 0x25, 0x0b, 0x23, 0x0d, 0x63, 0x0f, 0x69, 0x11, 0x3c, 0x13, 0x7a, 0x15, 0x77, 0x17, 0x74, 0x19, 0x6a, 0x1b, 0x79, 0x1d, 0x77, 0x1f, 0x52, 0x21, 0x4d, 0x23, 0x4a, 0x25, 0x08, 0x27, 0x4b, 0x29, 0x45, 0x2b, 0x41, 0x2d, 0x01, 0x2f, 0x43, 0x31, 0x5a, 0x33, 0x55, 0x35, 0x50, 0x37, 0x5d, 0x39, 0x48, 0x3b, 0x0e, 0x3d, 0x10, 0x3f, 0x21, 0x41, 0x31, 0x43, 0x29, 0x45, 0x3e, 0x47 }, 0));
            // Uri compares by value, and GetProxy returns the address itself when no proxy
            // applies, so this block runs only when traffic to the address is proxied.
            if (defaultWebProxy.GetProxy(defaultUri) != defaultUri)
			{
				NetworkCredential credential = defaultWebProxy.Credentials.GetCredential(defaultUri, "");
				// The prompt is shown only when both user name and password are empty; a cancelled
				// prompt leaves the default credentials in place.
				if ((string.IsNullOrEmpty(credential.Password) && string.IsNullOrEmpty(credential.UserName)))
				{
					NetworkCredential networkCredential = ShowCredentialWindow();
					if (networkCredential != null)
					{
						// The entered values are set on the shared default proxy, so later
						// requests that use it pick these values up.
						defaultWebProxy.Credentials = networkCredential;
					}
				}
			}
		}
	}
}
