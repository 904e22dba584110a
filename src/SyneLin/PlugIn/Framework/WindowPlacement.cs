/*
 * Saves and restores a WPF window's Win32 placement as a string, and supplies a WM_GETMINMAXINFO
 * handler that fits a maximized window to the work area of its monitor. The public Window
 * extensions take the HWND from WindowInteropHelper and pass it to private handle-based overloads,
 * which round-trip a WINDOWPLACEMENT through NativeStructTools. WmGetMinMaxInfo reads the
 * MINMAXINFO behind lParam, changes it and writes it back. On the window's own monitor it calls
 * AdjustWorkingAreaForAutoHide, which uses GetEdge to find the taskbar's side. The class keeps no
 * state of its own.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using GALVENO.UI.Common;

namespace SyneLin.PlugIn.Framework
{
    /// <summary>
    /// See article: http://www.codeproject.com/Articles/41185/Restoring-window-placement-on-startup-in-WPF
    /// </summary>
    public static class WindowPlacement
    {
        /// <summary>
        /// With this flag MonitorFromWindow returns a null handle when the window intersects no
        /// monitor, which sends WmGetMinMaxInfo into its fallback branch.
        /// </summary>
        const int MONITOR_DEFAULTTONULL = 0;
        /// <summary>
        /// With this flag MonitorFromWindow returns the monitor nearest the window instead of a
        /// null handle.
        /// </summary>
        const int MONITOR_DEFAULTTONEAREST = 0x00000002;

        // Win32: Show Window Commands
        // @see : http://msdn.microsoft.com/en-us/library/windows/desktop/ms633548.aspx 
        private const int SW_SHOWMINIMIZED = 2;
        /// <summary>
        /// Replaces a saved minimized state, so restoring a saved placement does not reopen the
        /// window minimized.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero until the window's HWND exists, so the result
        /// is meaningful only once it does.
        /// </summary>
        public static string GetPlacement(this Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            return GetPlacement(hwnd);
        }

        /// <summary>
        /// Applies a string produced by GetPlacement; a null or empty string leaves the window
        /// unchanged.
        /// </summary>
        public static void SetPlacement(this Window window, string placementString)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            SetPlacement(hwnd, placementString);
        }

        #region Hook WM_GETMINMAXINFO to assure that the menu of a maximized window will show
        /// <summary>
        /// Called when the message WM_GETMINMAXINFO will be sent, e.g.when the window will be maximized.
        /// See http://blogs.msdn.com/b/llobo/archive/2006/08/01/maximizing-window-_2800_with-windowstyle_3d001d005f00_none_2900_-and-window-resizemode_3d00_canminimize_2f00_maximizebox-and-minimizebox-visible_2900_-on-a-multi-screen-environment.aspx 
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lParam"></param>
        /// <param name="window">The WPF window for which gets the message.</param>
        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam, Window window)
        {
            // Copies the native MINMAXINFO out of lParam; the changes below take effect only when
            // it is written back at the end.
            NativeMethods.MINMAXINFO mmi =
                    (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(
                            lParam, typeof(NativeMethods.MINMAXINFO));

            //Get handle for the monitor containing this window
            IntPtr monitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONULL);

            if (monitor != IntPtr.Zero)
            {
                // Get monitor info
                NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
                NativeMethods.GetMonitorInfo(monitor, monitorInfo);

                NativeMethods.RECT rcWorkArea = monitorInfo.rcWork;
                NativeMethods.RECT rcMonitorArea = monitorInfo.rcMonitor;
                // ptMaxPosition is relative to the monitor's origin, so it is the work area's
                // offset from the monitor edge. Example: a 40-pixel taskbar on the left of a
                // 1920-wide monitor gives rcWork.left 40 and rcMonitor.left 0, so x is 40 and the
                // maximized width is 1920 - 40 = 1880.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);

                // Runs after the work-area values are set, so the auto-hide adjustment subtracts
                // from them.
                mmi = AdjustWorkingAreaForAutoHide(monitor, mmi);

                // Sets min width and height
                mmi.ptMinTrackSize.x = Math.Max((int)window.MinWidth, mmi.ptMinTrackSize.x);
                // WPF's MinWidth and MinHeight are truncated to int and can only raise the system
                // minimum; with the default of 0 the system value stays.
                mmi.ptMinTrackSize.y = Math.Max((int)window.MinHeight, mmi.ptMinTrackSize.y);
            }
            else
            {
                // Asks for the monitor nearest a null window handle; if one is returned, the
                // window is moved and its size clamped to that monitor's work area.
                IntPtr hMonitorNerarest = NativeMethods.MonitorFromWindow(IntPtr.Zero, MONITOR_DEFAULTTONEAREST);
                if (hMonitorNerarest != IntPtr.Zero)
                {
                    // we do not have any monitor: possibly told by Windows that the app becomes visible although it obviously is not
                    window.Top = window.Left = 3;

                    // Get monitor info
                    NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
                    NativeMethods.GetMonitorInfo(hMonitorNerarest, monitorInfo);

                    if (window.Width > monitorInfo.rcWork.Width)
                    {
                        // Example: a 1600-wide window on a 1280-wide work area becomes 1270 wide,
                        // leaving a 10-pixel margin.
                        window.Width = (monitorInfo.rcWork.Width - 10);
                    }
                    if (window.Height > monitorInfo.rcWork.Height)
                    {
                        window.Height = (monitorInfo.rcWork.Height - 10);
                    }
                }
            }
            // In the fallback branch mmi is unchanged, so the structure is written back exactly as
            // it was read.
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        /// <summary>
        /// Adjust the maximized size and position to fit the work area of the correct monitor
        /// </summary>
        private static NativeMethods.MINMAXINFO AdjustWorkingAreaForAutoHide(IntPtr monitorContainingApplication, NativeMethods.MINMAXINFO mmi)
        {
            // Finds the taskbar window by its class name and then its monitor; the adjustment
            // applies only when that is the application window's monitor.
            IntPtr hwnd = NativeMethods.FindWindow("Shell_TrayWnd", null);
            IntPtr hMonitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (!monitorContainingApplication.Equals(hMonitor))
            {
                return mmi;
            }

            NativeMethods.APPBARDATA appBarData = new NativeMethods.APPBARDATA();
            appBarData.cbSize = Marshal.SizeOf(appBarData);
            appBarData.hWnd = hwnd;

            // ABM_GETTASKBARPOS fills appBarData.rc with the taskbar bounds that GetEdge reads.
            // The ABM_GETSTATE result is converted so that any nonzero state counts as auto-hide.
            NativeMethods.SHAppBarMessage((int)NativeMethods.ABMsg.ABM_GETTASKBARPOS, ref appBarData);
            bool autoHide = Convert.ToBoolean(NativeMethods.SHAppBarMessage((int)NativeMethods.ABMsg.ABM_GETSTATE, ref appBarData));

            // if hidden then close the gap that it would leave, otherwise the window is maximised to
            // just above the taskbar

            if (!autoHide)
            {
                return mmi;
            }
            // Each case takes 2 pixels off the maximized size on the taskbar's side, leaving that
            // strip of the monitor uncovered. For left and top the position also moves in by 2 so
            // the opposite edge stays put.
            switch (GetEdge(appBarData.rc))
            {
                case NativeMethods.ABEdge.ABE_LEFT:
                    mmi.ptMaxPosition.x += 2;
                    mmi.ptMaxTrackSize.x -= 2;
                    mmi.ptMaxSize.x -= 2;
                    break;

                case NativeMethods.ABEdge.ABE_RIGHT:
                    mmi.ptMaxSize.x -= 2;
                    mmi.ptMaxTrackSize.x -= 2;
                    break;

                case NativeMethods.ABEdge.ABE_TOP:
                    mmi.ptMaxPosition.y += 2;
                    mmi.ptMaxTrackSize.y -= 2;
                    mmi.ptMaxSize.y -= 2;
                    break;

                case NativeMethods.ABEdge.ABE_BOTTOM:
                    mmi.ptMaxSize.y -= 2;
                    mmi.ptMaxTrackSize.y -= 2;
                    break;

                default:
                    return mmi;
            }

            return mmi;
        }

        /// <summary>
        /// Classifies the taskbar rectangle by shape and position. Examples: (0,0,40,1080) has top
        /// equal to left and bottom greater than right, so left; (0,0,1920,40) gives top;
        /// (0,1040,1920,1080) has top greater than left, so bottom; anything else is right.
        /// </summary>
        private static int GetEdge(NativeMethods.RECT rc)
        {
            int result;
            if (rc.top == rc.left && rc.bottom > rc.right)
                result = (int)NativeMethods.ABEdge.ABE_LEFT;
            else
                if (rc.top == rc.left && rc.bottom < rc.right)
                result = (int)NativeMethods.ABEdge.ABE_TOP;
            else
                if (rc.top > rc.left)
                result = (int)NativeMethods.ABEdge.ABE_BOTTOM;
            else
                result = (int)NativeMethods.ABEdge.ABE_RIGHT;
            return result;

        }

        #endregion
        private static string GetPlacement(IntPtr windowHandle)
        {
            var placement = new NativeMethods.WINDOWPLACEMENT();
            NativeMethods.GetWindowPlacement(windowHandle, ref placement);
            // Serializes the current placement into the string format that SetPlacement parses
            // back.
            return NativeStructTools.WindowsPlacementToString(placement);
        }

        private static void SetPlacement(IntPtr windowHandle, string placementString)
        {
            if (string.IsNullOrEmpty(placementString))
                return;

            // Only InvalidOperationException is swallowed, leaving the window where it is; any
            // other exception propagates to the caller.
            try
            {
                var placement = NativeStructTools.WindowPlacementFromString(placementString);
                // SetWindowPlacement expects length to hold the structure's size, so it is set
                // here rather than taken from the string, and flags are cleared.
                placement.length = Marshal.SizeOf(typeof(NativeMethods.WINDOWPLACEMENT));
                placement.flags = 0;
                placement.showCmd = (placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd);
                NativeMethods.SetWindowPlacement(windowHandle, ref placement);
            }
            catch (InvalidOperationException)
            {
                // Parsing placement XML failed. Fail silently.
            }
        }
    }
}
