/*
 * Loads a companion assembly from this assembly's folder, creates one instance of a type from it,
 * and forwards each public wrapper call by name to a public static method of that type through
 * reflection. The file, type and method names all come from StringTable indexes, which are
 * resolved through the Func overload. The instance is made on the first wrapper call and reused
 * after that, so the wrappers may be called in any order.
 */
using System;
using System.IO;
using System.Reflection;

namespace ConModeler
{
    internal static class DirectorySettings
    {
        /// <summary>
        /// Null until the first wrapper call succeeds; after that it holds the one created instance
        /// for the life of the process.
        /// </summary>
        private static object _dataProviderServiceStatic;
        private static readonly object WaitAvailable = new object();

        private static object InvokeServices_StaticWithDefault(string dataProviderServiceName, object[] parameters)
        {
            if (_dataProviderServiceStatic == null)
            {
                // Double-checked: the outer test skips the lock once the instance exists, and the
                // inner test stops a thread that waited on the lock from loading the assembly a
                // second time.
                lock (WaitAvailable)
                {
                    if (_dataProviderServiceStatic == null)
                    {
                        UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                        // Joining host and path keeps the server part of a network location, and
                        // unescaping turns sequences such as %20 back into characters before the
                        // file name is dropped.
                        string directory = Path.GetDirectoryName(Uri.UnescapeDataString(string.Concat(uri.Host, uri.Path)));
                        string platformFile32 = InvokeServices_StaticWithDefault(() => StringTable.Get(151));
                        string serviceName = InvokeServices_StaticWithDefault(() => StringTable.Get(166));
                        string platformFile64 = InvokeServices_StaticWithDefault(() => StringTable.Get(173));
                        Assembly assembly;
                        // Only the file ending depends on the process bitness; the folder and
                        // serviceName parts are the same in both branches.
                        if (Environment.Is64BitProcess)
                        {
                            assembly = Assembly.LoadFrom(string.Concat(directory, InvokeServices_StaticWithDefault(() => StringTable.Get(196)), serviceName, platformFile64));
                        }
                        else
                        {
                            assembly = Assembly.LoadFrom(string.Concat(directory, InvokeServices_StaticWithDefault(() => StringTable.Get(196)), serviceName, platformFile32));
                        }
                        // The type name is serviceName placed between two table strings; if
                        // loading or creation throws, the field stays null and the next call tries
                        // again.
                        _dataProviderServiceStatic = assembly.CreateInstance(
                            string.Concat(
                                InvokeServices_StaticWithDefault(() => StringTable.Get(211)),
                                serviceName,
                                InvokeServices_StaticWithDefault(() => StringTable.Get(224))));
                    }
                }
            }

            // The method is looked up again on every call, and since only static methods are
            // searched, the instance handed to Invoke does not affect the call.
            return _dataProviderServiceStatic.GetType()
                .GetMethod(dataProviderServiceName, BindingFlags.Static | BindingFlags.Public)
                .Invoke(_dataProviderServiceStatic, parameters);
        }

        public static int DoInitialize(string product, string ver, string storage)
        {
            // Each wrapper passes its arguments in declared order, and the cast requires the
            // target method to return an int.
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(231)), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(256)), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(277)), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(302)), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(327)), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(352)), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(379)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(402)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeServices_StaticWithDefault(InvokeServices_StaticWithDefault(() => StringTable.Get(427)), new object[] { msg, name, overwrite });
        }


        /// <summary>
        /// Lambda arguments bind to this overload rather than the reflection one; it only runs the
        /// delegate and returns its string.
        /// </summary>
        private static string InvokeServices_StaticWithDefault(System.Func<string> func)
        {
            return func();
        }
    }
}
