/*
 * Builds the trust-data block handed to WinVerifyTrust, with fields in the order of the native
 * WINTRUST_DATA structure. The constructor sets fixed choices, adds a provider flag depending on
 * the OS version, and copies the given file-info structure into COM task memory. Dispose must be
 * called after the native call to free that memory.
 */
using System;
using System.Runtime.InteropServices;
using CI.BasicTypes;

namespace SyneLin.WsBase {
    /// <summary>
    /// Sequential layout makes the marshaller write fields in declaration order, so fields must not
    /// be reordered or inserted.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class OptionsManager
    {
        private uint structSize;
        private IntPtr policyCallbackData;
        private IntPtr sipClientData;
        private PartitionTable uiChoice;
        private ControlSite revocationChecks;
        private ToolbarProvider unionChoice;
        private IntPtr fileInfoPointer;
        private ProjectSet stateAction;
        private IntPtr stateData;
        private string urlReference;
        private ClientTree providerFlags;
        private SolutionService uiContext;
        public OptionsManager(NetworkSerializer _fileInfo)
        {
            // The native side reads this size to know which layout it was given.
            this.structSize = (uint)Marshal.SizeOf(typeof(OptionsManager));
            this.policyCallbackData = IntPtr.Zero;
            this.sipClientData = IntPtr.Zero;
            this.uiChoice = PartitionTable.None;
            this.unionChoice = ToolbarProvider.File;
            this.providerFlags = ClientTree.RevocationCheckChainExcludeRoot;
            // Adds the flag on version 7 and later, on 6.2 and later, or on 6.1 only when a
            // service pack string is present; 6.0 and plain 6.1 skip it.
            if (Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1 || Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1 && !string.IsNullOrEmpty(Environment.OSVersion.ServicePack)))
            {
                this.providerFlags |= ClientTree.DisableMD2andMD4;
            }
            this.stateData = IntPtr.Zero;         
            NetworkSerializer fileInfo = _fileInfo;
            // StructureToPtr copies the structure, so later changes to fileInfo are not seen
            // through this pointer.
            this.fileInfoPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(NetworkSerializer)));
            Marshal.StructureToPtr<NetworkSerializer>(fileInfo, this.fileInfoPointer, false);
        }
        public void Dispose()
        {
            // Clearing the pointer after freeing makes a second Dispose call do nothing.
            if (this.fileInfoPointer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(this.fileInfoPointer);
                this.fileInfoPointer = IntPtr.Zero;
            }
        }
    }
}
