using System;
using System.Runtime.InteropServices;

namespace SyneLin.OpenModel
{
    /// <summary>Helpers for the host application window.</summary>
    public static class CountryCodeConverter
    {
        private const int SW_MINIMIZE = 6;

        /// <summary>Minimizes the window of the given handle.</summary>
        public static void MinimizeApp(IntPtr windowHandle)
        {
            ShowWindow(windowHandle, SW_MINIMIZE);
        }

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
