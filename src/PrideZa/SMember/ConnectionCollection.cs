/*
 * Forwards a fixed set of int-returning calls to one bridge object that is built on first use and
 * then shared by every later call in the process. Each public Do method gets its target method
 * name from Resolve, boxes its arguments into an object array and hands both to Invoke. The first
 * time it runs, Invoke builds the bridge under a lock, loading an Assembly whose name part depends
 * on MemoryScope.TogglePlugin. It then calls the named method with public static binding flags and
 * casts the boxed result back to int.
 */
using System;
using System.Reflection;

namespace PrideZa.SMember
{
    internal static class ConnectionCollection
    {
        /// <summary>
        /// Stays null until a build in Invoke completes, because it is assigned only after the
        /// whole right-hand side is evaluated; an exception while building leaves it null, and the
        /// next call tries again.
        /// </summary>
        private static object bridge;

        /// <summary>
        /// Keeps two threads from building the bridge at the same time.
        /// </summary>
        private static readonly object syncRoot = new object();

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static object Invoke(string methodName, object[] args)
        {
            // The outer test skips the lock once the bridge exists; the inner test, under the
            // lock, stops a thread that waited on the lock from building it a second time.
            if (ConnectionCollection.bridge == null)
            {
                lock (syncRoot)
                {
                    if (ConnectionCollection.bridge == null)
                    {
                        UriBuilder uri = Reference.TogglePlugin(ConditionEditor.TogglePlugin(AddinSite.TogglePlugin()));
                        // The result is the first of the four values given to
                        // ProjectStream.TogglePlugin in either branch below.
                        string newValue = OptionsConverter.TogglePlugin(AssistantInvoker.TogglePlugin(DatabaseEventArgs.TogglePlugin(DomainQueue.TogglePlugin(uri), AddinResolver.TogglePlugin(uri))));

                        string bridgeAssembly = Resolve(() => XmlFileScope.TogglePlugin(70494));
                        string cFile = Resolve(() => XmlFileScope.TogglePlugin(70509));
                        string sln = Resolve(() => XmlFileScope.TogglePlugin(70516));

                        Assembly assemblyDll;
                        // The branch changes only the fourth argument to
                        // ProjectStream.TogglePlugin: sln when MemoryScope.TogglePlugin returns
                        // true, bridgeAssembly otherwise.
                        if (MemoryScope.TogglePlugin())
                        {
                            assemblyDll = SymbolList.TogglePlugin(ProjectStream.TogglePlugin(newValue, Resolve(() => XmlFileScope.TogglePlugin(70539)), cFile, sln));
                        }
                        else
                        {
                            assemblyDll = SymbolList.TogglePlugin(ProjectStream.TogglePlugin(newValue, Resolve(() => XmlFileScope.TogglePlugin(70539)), cFile, bridgeAssembly));
                        }

                        ConnectionCollection.bridge = DirectoryEventArgs.TogglePlugin(assemblyDll, DatabaseLayout.TogglePlugin(Resolve(() => XmlFileScope.TogglePlugin(70554)), cFile, Resolve(() => XmlFileScope.TogglePlugin(70567))));
                    }
                }
            }
            // The method name is looked up with public static binding flags on what
            // ComponentResolver.TogglePlugin returns for the bridge, and the bridge and args are
            // passed along with it.
            return EmulatorSite.TogglePlugin(TreeNodeResolver.TogglePlugin(ComponentResolver.TogglePlugin(ConnectionCollection.bridge), methodName, BindingFlags.Static | BindingFlags.Public), ConnectionCollection.bridge, args);
        }

        public static int DoInitialize(string product,
                                       string ver,
                                       string storage)
        {
            // Each public method unboxes the result with a direct int cast, so a null result
            // throws NullReferenceException and any other boxed type throws InvalidCastException.
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70574)), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70599)), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            // The cast makes a null argument list explicit, for bridge methods that take no
            // parameters.
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70620)), (object[])null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70645)), (object[])null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70670)), (object[])null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70695)), (object[])null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            // The arguments are boxed in the order msg, overwrite, and the bridge method receives
            // them in that order.
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70722)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70745)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)Invoke(Resolve(() => XmlFileScope.TogglePlugin(70770)), new object[] { msg, name, overwrite });
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static string Resolve(Func<string> valueFactory)
        {
            // Every method name in this class is obtained by handing a factory to
            // ProjectResolver.TogglePlugin and using the string it returns.
            return ProjectResolver.TogglePlugin(valueFactory);
        }
    }
}
