/*
 * Exposes a fixed set of int-returning operations that are looked up by name at run time. Each
 * public wrapper gets a name string through the Func overload and passes it, with its arguments in
 * an array, to the private dispatcher. The first dispatch runs under a shared lock, loads an
 * assembly and caches a value built from it. Later calls reuse that cached value.
 */
using System;

namespace GALVENO.TendonDesignerProject
{
    static class DialogEditor
    {
        /// <summary>
        /// Cache set once under the lock; it stays null until the first setup succeeds.
        /// </summary>
        private static object userDataID;
        /// <summary>
        /// Lock object for setup. Inside the dispatcher its logList parameter hides this name, so
        /// the code uses the class prefix.
        /// </summary>
        private static readonly object logList = PageToken.SearchXmlFile();
        /// <summary>
        /// Here userDataID is the member name and logList is the argument array. Both hide the
        /// static fields, so those are reached as DialogEditor.userDataID and DialogEditor.logList.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static object FreeDeployment(string userDataID, object[] logList)
        {
            if (DialogEditor.userDataID == null)
            {
                object syncRoot = DialogEditor.logList;
                // Set only when the lock is taken, so the finally block releases only a lock this
                // call holds.
                bool lockTaken = false;
                try
                {
                    DockingPaneInfo.SearchXmlFile(syncRoot, ref lockTaken);
                    // Rechecked under the lock so that a caller which waited does not rebuild the
                    // cache.
                    if (DialogEditor.userDataID == null)
                    {
                        UriBuilder uriBuilder = FunctionLayout.SearchXmlFile(SelectionFactory.SearchXmlFile(ActivityEventArgs.SearchXmlFile()));
                        string directory = ConnectionLoader.SearchXmlFile(LineAttribute.SearchXmlFile(TextFileContext.SearchXmlFile(PackageDictionary.SearchXmlFile(uriBuilder), NetworkQueue.SearchXmlFile(uriBuilder))));
                        string fallbackPart = FreeDeployment(() => NetworkEventArgs.SearchXmlFile(142));
                        string middlePart = FreeDeployment(() => NetworkEventArgs.SearchXmlFile(157));
                        string preferredPart = FreeDeployment(() => NetworkEventArgs.SearchXmlFile(164));
                        System.Reflection.Assembly assembly;
                        // True ends the path with preferredPart and false with fallbackPart; the
                        // other parts are the same.
                        if (VectorSerializer.SearchXmlFile())
                        {
                            assembly = QueueLoader.SearchXmlFile(ConditionList.SearchXmlFile(directory, FreeDeployment(() => NetworkEventArgs.SearchXmlFile(187)), middlePart, preferredPart));
                        }
                        else
                        {
                            assembly = QueueLoader.SearchXmlFile(ConditionList.SearchXmlFile(directory, FreeDeployment(() => NetworkEventArgs.SearchXmlFile(187)), middlePart, fallbackPart));
                        }
                        // Assigned last, so a failure above leaves the cache null and the next
                        // call retries setup.
                        DialogEditor.userDataID = BuilderConverter.SearchXmlFile(assembly, LineDictionary.SearchXmlFile(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(202)), middlePart, FreeDeployment(() => NetworkEventArgs.SearchXmlFile(215))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        ComponentScope.SearchXmlFile(syncRoot);
                    }
                }
            }
            // Runs on every call: the cache, the name with public static binding flags, and the
            // arguments go to the final helpers.
            return AspectSerializer.SearchXmlFile(StoreStack.SearchXmlFile(DeploymentScope.SearchXmlFile(DialogEditor.userDataID), userDataID, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), DialogEditor.userDataID, logList);
        }
        /// <summary>
        /// Unboxing throws InvalidCastException if the result is not an int, and
        /// NullReferenceException if it is null.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(222)), new object[]
            {
                product,
                ver,
                storage
            });
        }
        public static int DoPhdl_SAC(int arg)
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(247)), new object[]
            {
                arg
            });
        }
        public static int DoPhdl_StaCS()
        {
            // Null is passed as the argument array.
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(268)), null);
        }
        public static int DoPhdl_StoCS()
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(293)), null);
        }
        public static int DoPhdl_SDOTF()
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(318)), null);
        }
        public static int DoPhdl_SDOTFA()
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(343)), null);
        }
        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(370)), new object[]
            {
                msg,
                overwrite
            });
        }
        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(393)), new object[]
            {
                msg,
                overwrite
            });
        }
        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)DialogEditor.FreeDeployment(FreeDeployment(() => NetworkEventArgs.SearchXmlFile(418)), new object[]
            {
                msg,
                name,
                overwrite
            });
        }
        /// <summary>
        /// Every name string in this class comes from this overload.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private static string FreeDeployment(Func<string> userDataID)
        {
            return FormLayout.SearchXmlFile(userDataID);
        }
    }
}
