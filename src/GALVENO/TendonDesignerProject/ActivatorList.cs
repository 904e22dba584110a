/*
 * Exposes static entry points that return an int and do their work in a type loaded at run time.
 * Each public method gets a method name through a cached Func<string> on q and passes it, with its
 * arguments, to the private ToggleEditor(string, object[]). On first use that method builds an
 * assembly from several strings and a run-time condition and keeps the result in uriCollection.
 * Later calls only look up the named public static method and pass uriCollection and the arguments
 * on, so only the first call of any entry point pays for loading.
 */
namespace GALVENO.TendonDesignerProject
{
    using CI;
    using CI.ServiceTypes;
    using CI.ServicesCommon;
    using SyneLin.WsBasicTypes.Data;
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Windows;

    internal static class ActivatorList
    {
        /// <summary>
        /// Null until the first successful load inside ToggleEditor(string, object[]). Nothing here
        /// resets it, so loading happens once per process unless a load attempt throws.
        /// </summary>
        private static object uriCollection;
        /// <summary>
        /// Serves as the lock object for the one-time load. It is set during type initialization,
        /// before any entry point can run.
        /// </summary>
        private static readonly object reasonInitialized = ProcessDesigner.ShowServer();

        [DebuggerNonUserCode, DebuggerStepThrough]
        private static object ToggleEditor(string methodName, object[] arguments)
        {
            // Double-checked loading: the outer test skips the lock once loaded. The inner test
            // stops a thread that waited on the lock from loading again after another thread
            // finished.
            if (uriCollection == null)
            {
                object syncRoot = reasonInitialized;
                // lockTaken starts false and is set by the acquiring call, so the finally block
                // releases only a lock that was really taken.
                bool lockTaken = false;
                try
                {
                    StreamToken.ShowServer(syncRoot, ref lockTaken);
                    if (uriCollection == null)
                    {
                        UriBuilder builder = ViewSerializer.ShowServer(ResourceLoader.ShowServer(ProcessTree.ShowServer()));
                        string str = AssistantResolver.ShowServer(DomainSite.ShowServer(ToolboxType.ShowServer(DiskResolver.ShowServer(builder), PartitionService.ShowServer(builder))));
                        // Each name getter is created on first need and stored in its static field
                        // on q through the null-coalescing assignment, so later calls reuse the
                        // same delegate.
                        string method = ToggleEditor(q.toggleEditorGetter ?? (q.toggleEditorGetter = new Func<string>(q.Instance.ToggleEditor)));
                        string str3 = ToggleEditor(q.showServerGetter ?? (q.showServerGetter = new Func<string>(q.Instance.ShowServer)));
                        string str4 = ToggleEditor(q.openXmlFileGetter ?? (q.openXmlFileGetter = new Func<string>(q.Instance.OpenXmlFile)));
                        Assembly assembly;
                        // The condition picks the second and fourth strings given to
                        // XmlFileConverter: CloseReference with the OpenXmlFile string, or
                        // DetachForm with the ToggleEditor string. CloseReference and DetachForm
                        // pass the same key, so only the fourth argument differs between the
                        // branches.
                        if (DeploymentOptions.ShowServer())
                        {
                            assembly = MethodResolver.ShowServer(XmlFileConverter.ShowServer(str, ToggleEditor(q.closeReferenceGetter ?? (q.closeReferenceGetter = new Func<string>(q.Instance.CloseReference))), str3, str4));
                        }
                        else
                        {
                            assembly = MethodResolver.ShowServer(XmlFileConverter.ShowServer(str, ToggleEditor(q.detachFormGetter ?? (q.detachFormGetter = new Func<string>(q.Instance.DetachForm))), str3, method));
                        }
                        // The assembly and three more strings go to LineProvider, and its result
                        // is the object every later call runs against. If any step above throws,
                        // uriCollection stays null and the next call tries again.
                        uriCollection = LineProvider.ShowServer(assembly, VectorLayout.ShowServer(ToggleEditor(q.buildComponentGetter ?? (q.buildComponentGetter = new Func<string>(q.Instance.BuildComponent))), str3, ToggleEditor(q.formatToolbarGetter ?? (q.formatToolbarGetter = new Func<string>(q.Instance.FormatToolbar)))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        SymbolSerializer.ShowServer(syncRoot);
                    }
                }
            }
            // Looks up methodName with Static | Public binding flags on a value derived from
            // uriCollection, then passes that lookup, uriCollection and the arguments on. Callers
            // cast the returned object to int, so a method returning anything else makes their
            // cast throw.
            return DeploymentType.ShowServer(ViewTree.ShowServer(ServerOptions.ShowServer(uriCollection), methodName, BindingFlags.Static | BindingFlags.Public), uriCollection, arguments);
        }

        public static int DoInitialize(string product, string ver, string storage)
        {
            // The three strings are passed in the order product, ver, storage, and the called
            // method must take them in that order.
            return (int)ToggleEditor(ToggleEditor(q.clearDialogGetter ?? (q.clearDialogGetter = new Func<string>(q.Instance.ClearDialog))), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            // The single int is boxed into a one-element argument array.
            return (int)ToggleEditor(ToggleEditor(q.batchBuildPackageGetter ?? (q.batchBuildPackageGetter = new Func<string>(q.Instance.BatchBuildPackage))), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            // Passes a null argument array, as do the other entry points that take no parameters.
            return (int)ToggleEditor(ToggleEditor(q.joinDiskGetter ?? (q.joinDiskGetter = new Func<string>(q.Instance.JoinDisk))), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)ToggleEditor(ToggleEditor(q.navigateMenuItemGetter ?? (q.navigateMenuItemGetter = new Func<string>(q.Instance.NavigateMenuItem))), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)ToggleEditor(ToggleEditor(q.publishToolbarGetter ?? (q.publishToolbarGetter = new Func<string>(q.Instance.PublishToolbar))), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)ToggleEditor(ToggleEditor(q.loadDatabaseGetter ?? (q.loadDatabaseGetter = new Func<string>(q.Instance.LoadDatabase))), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            // msg and overwrite go as a two-element array with the bool boxed. DoPhdl_RVLIW below
            // uses the same shape with a different method name.
            return (int)ToggleEditor(ToggleEditor(q.enableDeviceGetter ?? (q.enableDeviceGetter = new Func<string>(q.Instance.EnableDevice))), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)ToggleEditor(ToggleEditor(q.showDiskGetter ?? (q.showDiskGetter = new Func<string>(q.Instance.ShowDisk))), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            // Three arguments are passed, in the order msg, name, overwrite.
            return (int)ToggleEditor(ToggleEditor(q.removeTreeNodeGetter ?? (q.removeTreeNodeGetter = new Func<string>(q.Instance.RemoveTreeNode))), new object[] { msg, name, overwrite });
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        private static string ToggleEditor(Func<string> getter)
        {
            return ProcessFactory.ShowServer(getter);
        }

        [Serializable]
        internal sealed class q
        {
            public static Func<string> toggleEditorGetter;
            public static Func<string> showServerGetter;
            public static Func<string> openXmlFileGetter;
            public static Func<string> closeReferenceGetter;
            public static Func<string> detachFormGetter;
            public static Func<string> buildComponentGetter;
            public static Func<string> formatToolbarGetter;
            public static Func<string> clearDialogGetter;
            public static Func<string> batchBuildPackageGetter;
            public static Func<string> joinDiskGetter;
            public static Func<string> navigateMenuItemGetter;
            public static Func<string> publishToolbarGetter;
            public static Func<string> loadDatabaseGetter;
            public static Func<string> enableDeviceGetter;
            public static Func<string> showDiskGetter;
            public static Func<string> removeTreeNodeGetter;
            /// <summary>
            /// Created once by GroupTree during type initialization, and every getter delegate is
            /// bound to this instance.
            /// </summary>
            public static readonly q Instance = GroupTree.ShowServer();

            public q()
            {
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string ToggleEditor()
            {
                // Each of these methods returns what DriveDictionary gives for a fixed integer
                // key. CloseReference and DetachForm pass the same key.
                return DriveDictionary.ShowServer(0x97);
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal string ShowServer()
            {
                return DriveDictionary.ShowServer(0xa6);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string OpenXmlFile()
            {
                return DriveDictionary.ShowServer(0xad);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string CloseReference()
            {
                return DriveDictionary.ShowServer(0xc4);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string DetachForm()
            {
                return DriveDictionary.ShowServer(0xc4);
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal string BuildComponent()
            {
                return DriveDictionary.ShowServer(0xd3);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string FormatToolbar()
            {
                return DriveDictionary.ShowServer(0xe0);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string ClearDialog()
            {
                return DriveDictionary.ShowServer(0xe7);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string BatchBuildPackage()
            {
                return DriveDictionary.ShowServer(0x100);
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal string JoinDisk()
            {
                return DriveDictionary.ShowServer(0x115);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string NavigateMenuItem()
            {
                return DriveDictionary.ShowServer(0x12e);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string PublishToolbar()
            {
                return DriveDictionary.ShowServer(0x147);
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal string LoadDatabase()
            {
                return DriveDictionary.ShowServer(0x160);
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal string EnableDevice()
            {
                return DriveDictionary.ShowServer(0x17b);
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal string ShowDisk()
            {
                return DriveDictionary.ShowServer(0x192);
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal string RemoveTreeNode()
            {
                return DriveDictionary.ShowServer(0x1ab);
            }
        }
    }
}
