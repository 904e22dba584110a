using CI.DataModel;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Text;

namespace GALVENO.TendonDesignerProject
{
   /// <summary>
   /// Win32 imports are renamed in C#, and the EntryPoint attribute picks the real function.
   /// Callers must go by EntryPoint, not by the method name.
   /// </summary>
   internal class BuilderSerializer
   {
      /// <summary>
      /// Passed to OpenProcess as the access mask (PROCESS_QUERY_INFORMATION), which
      /// CheckRemoteDebuggerPresent needs.
      /// </summary>
      internal const uint userDataID = 0x00000400;
      internal const uint logList = (uint)0x00000040;
      internal const int queryCollection = 0;

      [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
      internal static extern void FormatAssembly(uint userDataID);

      [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
      internal extern static int AddGroup(IntPtr userDataID);

      [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
      internal static extern IntPtr LoadClient(uint userDataID, int logList, uint queryCollection);

      [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
      internal static extern uint TestFile();

      [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
      internal static extern IntPtr InsertComponent(string userDataID);

      /// <summary>
      /// GetProcAddress is imported several times with different delegate return types, so one
      /// lookup yields a typed callable. Each returns null when the export is missing.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
      internal static extern DeviceList ListDockingPane(IntPtr userDataID, string logList);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
      internal static extern WindowFactory ClearPlugin(IntPtr userDataID, string logList);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
      internal static extern ImageDesigner FormatDialog(IntPtr userDataID, string logList);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
      internal static extern PaneDesigner ResolveCommand(IntPtr userDataID, string logList);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
      internal static extern SymbolInvoker InsertResource(IntPtr userDataID, string logList);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
      internal static extern FormSerializer EditClient(IntPtr userDataID, string logList);

      [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
      internal static extern Int32 CleanPane(IntPtr userDataID, StringBuilder logList, Int32 queryCollection);

      /// <summary>
      /// Sequential layout of six pointer-sized fields. Field order and count must not change.
      /// </summary>
      [StructLayout(LayoutKind.Sequential)]
      internal class SolutionStack
      {
         internal IntPtr userDataID;
         internal IntPtr logList;
         internal IntPtr queryCollection;
         internal IntPtr activeUri;
         internal IntPtr versionEnabled;
         internal IntPtr messageEnabled;
      }

      internal delegate int DeviceList(IntPtr ProcessHandle, int ProcessInformationClass, SolutionStack ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

      [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Ansi)]
      internal delegate void SymbolInvoker([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

      internal delegate int WindowFactory(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);
      internal delegate int FormSerializer(TemplateType lpEnumFunc, IntPtr lParam);
      internal delegate int TemplateType(IntPtr wnd, IntPtr lParam);

      internal delegate int ImageDesigner(IntPtr hProcess, ref int pbDebuggerPresent);
      internal delegate int PaneDesigner();

      /// <summary>
      /// Set by the window callback during enumeration. It is reset before each EnumWindows call so
      /// an earlier match does not carry over.
      /// </summary>
      static bool activeUri = false;

      /// <summary>
      /// EnumWindows callback. Returning 0 stops enumeration at the first matching class name, and
      /// 1 continues.
      /// </summary>
      static int IncreaseCondition(IntPtr userDataID, IntPtr logList)
      {
         string[] debuggerClassNames = { "OLLYDBG" };
         var className = ConnectAspect(userDataID);
         foreach (var debuggerClassName in debuggerClassNames)
         {
            // Compares case-insensitively.
            if (String.Compare(className, debuggerClassName, true) == 0)
            {
               activeUri = true;
               return 0;
            }
         }
         return 1;
      }

      internal static string ConnectAspect(IntPtr userDataID)
      {
         // Class names longer than the 260-character buffer are truncated and then cannot match.
         var sb = new StringBuilder(260);
         CleanPane(userDataID, sb, sb.Capacity);
         return sb.ToString();
      }

      /// <summary>
      /// Throws when any check reports a debugger. Otherwise it returns normally.
      /// </summary>
      internal static void DeployAspect()
      {
         if (SplitResource())
         {
            // Debugger was found, throw exception
            var dbgName = "Debugger";
            throw new Exception(String.Format("{0} was found - this software cannot be executed under the {0}.", dbgName));
         }
      }

      /// <summary>
      /// Checks run in order and return on the first hit. Any exception ends with false, so a
      /// failing check never blocks start-up, but it also skips the checks after it.
      /// </summary>
      internal static bool SplitResource()
      {
         try
         {
            if (System.Diagnostics.Debugger.IsAttached)
               return true;

            // This handle is reused for the CheckRemoteDebuggerPresent lookup below.
            var kernel32Handle = BuilderSerializer.InsertComponent("kernel32.dll");
            var isDebuggerPresent = BuilderSerializer.ResolveCommand(kernel32Handle, "IsDebuggerPresent");
            if (isDebuggerPresent != null)
            {
               if (isDebuggerPresent() != 0)
                  return true;
            }
            {
               uint pid = BuilderSerializer.TestFile();
               // Opens the current process. The finally closes the handle even on an early return.
               var hProcess = BuilderSerializer.LoadClient(BuilderSerializer.userDataID, 0, pid);
               if (hProcess != IntPtr.Zero)
               {
                  try
                  {
                     var checkRemoteDebugger = BuilderSerializer.FormatDialog(kernel32Handle, "CheckRemoteDebuggerPresent");
                     if (checkRemoteDebugger != null)
                     {
                        int isDebugged = 0;
                        // A debugger is reported only when the call succeeds and the flag is set.
                        // A failed call counts as not debugged.
                        if (checkRemoteDebugger(hProcess, ref isDebugged) != 0 && isDebugged != 0)
                           return true;
                     }
                  }
                  finally
                  {
                     BuilderSerializer.AddGroup(hProcess);
                  }
               }
            }
            {
               bool debug = false;
               try
               {
                  // Uses a made-up handle. Only an exception counts as a sign; a plain failure
                  // return is ignored.
                  BuilderSerializer.AddGroup(new IntPtr(0x12345678));
               }
               catch
               {
                  debug = true;
               }
               if (debug)
                  return true;
            }
            try
            {
               var user32Handle = BuilderSerializer.InsertComponent("user32.dll");
               var enumWindows = BuilderSerializer.EditClient(user32Handle, "EnumWindows");
               if (enumWindows != null)
               {
                  // Reset here because the flag is static and shared across calls.
                  activeUri = false;
                  enumWindows(BuilderSerializer.IncreaseCondition, IntPtr.Zero);
                  if (activeUri)
                     return true;
               }
            }
            catch
            {
            }
         }
         catch
         {
         }
         return false;
      }
   }
}
