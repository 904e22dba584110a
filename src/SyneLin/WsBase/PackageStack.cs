/*
 * Checks a file's signature through WinVerifyTrust and returns the native result unchanged. It
 * builds file info from the path, wraps it in OptionsManager trust data, fills an action GUID,
 * makes the call, and releases both objects in a finally block even when a step throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using SyneLin.WsBase;

namespace SyneLin.WsBase
{
    internal sealed class PackageStack
    {
        private const string GenericVerifyV2Action = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
        /// <summary>
        /// A value of -1 as the window handle tells WinVerifyTrust that no interactive window is
        /// available.
        /// </summary>
        private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);
        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern ViewInvoker WinVerifyTrust([In] IntPtr windowHandle, [In][MarshalAs(UnmanagedType.LPStruct)] Guid actionId, [In] OptionsManager trustData);       
        private PackageStack()
        {
        }
        internal static ViewInvoker VerifyFile(string filePath)
        {
            NetworkSerializer fileInfo = null;
            OptionsManager trustData = null;
            Guid actionId = default(Guid);
            ViewInvoker result;
            try
            {
                fileInfo = new NetworkSerializer(filePath);
                trustData = new OptionsManager(fileInfo);
                FormAttribute.NavigateBookmark(ref actionId, DomainResolver.NavigateBookmark(15));
                // If any earlier step throws, the exception leaves the method after cleanup and
                // result is never returned.
                result = PackageStack.WinVerifyTrust(PackageStack.InvalidHandleValue, actionId, trustData);
            }
            finally
            {
                // The null checks cover a throw in either constructor, so only objects that were
                // created get released.
                if (fileInfo != null)
                {
                    AddinTree.NavigateBookmark(fileInfo);
                    fileInfo = null;
                }
                if (trustData != null)
                {
                    GroupDictionary.NavigateBookmark(trustData);
                    trustData = null;
                }
            }
            return result;
        }
    }
}
