/*
 * Routes a set of integer-returning static calls to a type that is resolved once at run time and
 * called through reflection, and separately posts usage hits over HTTP. DeploymentToken builds an
 * assembly path from strings produced by its helper calls, loads that assembly, and stores the
 * resolved type in a shared static field under a lock. Each later call looks up a public static
 * method by name on that type. The public Do... wrappers only supply a method name and an argument
 * array, then unbox the result as int. GoogleAnalytics implements ITrack by sending form-encoded
 * event or screenview hits, each tagged with an OS version string read from WMI, with a fallback.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Generic;
using System.Management;
using SyneLin.WsBasicTypes.Data;

namespace SyneLin.WsBase
{
    /// <summary>
    /// loadedType is written once inside the lock and then read without it by every later call, so
    /// the first call carries the loading cost and may throw if the assembly or type cannot be
    /// resolved. A failed first call leaves loadedType null, so the next call tries the load again.
    /// </summary>
    internal static class DeploymentToken
    {
        #region members

        /// <summary>
        /// Lock object for the one-time load; it is produced by DeviceInfo.NavigateBookmark when
        /// the class is first used.
        /// </summary>
        private static readonly object syncRoot = DeviceInfo.NavigateBookmark();

        /// <summary>
        /// Null until the first successful load inside InvokeMethod; after that, every call reuses
        /// the type held here.
        /// </summary>
        private static object loadedType = null;

        #endregion

        #region Methods

        [System.Diagnostics.DebuggerStepThrough, System.Diagnostics.DebuggerNonUserCode]
        private static object InvokeMethod(string methodName, object[] args)
        {
            // This first check runs without the lock, so once the type is loaded no call pays for
            // locking.
            if (DeploymentToken.loadedType == null)
            {
                object syncObject = DeploymentToken.syncRoot;
                // Set through ref by the acquiring call, so the finally block releases the lock
                // only when it was actually taken, even if acquiring throws part way.
                bool lockTaken = false;
                try
                {
                    ConnectionCollection.NavigateBookmark(syncObject, ref lockTaken);
                    // Second check inside the lock: two threads can both pass the outer check, and
                    // only the first to get the lock should load; the other then finds loadedType
                    // set and skips the load.
                    if (DeploymentToken.loadedType == null)
                    {
                        string assemblyLocation = XmlFileLoader.NavigateBookmark(FunctionInfo.NavigateBookmark());

                        UriBuilder uriBuilder = OptionsResolver.NavigateBookmark(assemblyLocation);
                        // The directory comes from a location string turned into a UriBuilder,
                        // whose parts are passed on through several calls; the three name parts
                        // below are resolved before the branch so that both branches share them.
                        string directory = ActivatorStream.NavigateBookmark(QueueProvider.NavigateBookmark(IconStream.NavigateBookmark(FormResolver.NavigateBookmark(uriBuilder), SymbolQueue.NavigateBookmark(uriBuilder))));
                        string otherPart = ResolveString(() => DomainResolver.NavigateBookmark(236));
                        string commonPart = ResolveString(() => DomainResolver.NavigateBookmark(251));
                        string primaryPart = ResolveString(() => DomainResolver.NavigateBookmark(258));
                        System.Reflection.Assembly assembly;
                        // The condition picks only the last piece of the path, primaryPart when
                        // true and otherPart when false; directory, the string from 281 and
                        // commonPart are the same in both branches.
                        if (ProcessAttribute.NavigateBookmark())
                        {
                            assembly = DeviceScope.NavigateBookmark(DomainService.NavigateBookmark(directory, ResolveString(() => DomainResolver.NavigateBookmark(281)), commonPart, primaryPart));
                        }
                        else
                        {
                            assembly = DeviceScope.NavigateBookmark(DomainService.NavigateBookmark(directory, ResolveString(() => DomainResolver.NavigateBookmark(281)), commonPart, otherPart));
                        }

                        // The type name is built from commonPart placed between two further
                        // resolved strings and is looked up in the assembly just loaded; this is
                        // the only write to loadedType.
                        DeploymentToken.loadedType = TreeNodeSerializer.NavigateBookmark(assembly, TreeNodeSite.NavigateBookmark(ResolveString(() => DomainResolver.NavigateBookmark(296)), commonPart, ResolveString(() => DomainResolver.NavigateBookmark(309))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        EditorEditor.NavigateBookmark(syncObject);
                    }
                }
            }
            // The method lookup asks for public static members only, so an instance or non-public
            // method of that name is not found. The lookup is repeated on every call and is not
            // cached.
            return DeploymentCollection.NavigateBookmark(GroupList.NavigateBookmark(ActionList.NavigateBookmark(DeploymentToken.loadedType), methodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), DeploymentToken.loadedType, args);
        }

        /// <summary>
        /// The three strings are passed by position, so their order must match the target's
        /// parameters. The result is unboxed as int, which throws if the target returns null or a
        /// value of another type.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(316)), new object[]
			{
				product,
				ver,
				storage
			});
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(341)), new object[]
			{
				arg
			});
        }

        /// <summary>
        /// This wrapper and the other parameterless ones pass null as the argument array.
        /// </summary>
        public static int DoPhdl_StaCS()
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(362)), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(387)), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(412)), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(437)), null);
        }

        /// <summary>
        /// msg and overwrite are forwarded in this order. The RVLIW and RPLIW wrappers use the same
        /// shape, and RPLIW adds name between the two.
        /// </summary>
        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(464)), new object[]
			{
				msg,
				overwrite
			});
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(487)), new object[]
			{
				msg,
				overwrite
			});
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeMethod(ResolveString(() => DomainResolver.NavigateBookmark(512)), new object[]
			{
				msg,
				name,
				overwrite
			});
        }
        #endregion

        /// <summary>
        /// Takes a delegate instead of a string, so the call inside each lambda is not made here;
        /// it is handed to TextFileSet.NavigateBookmark, which produces the returned string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerStepThrough]
        private static string ResolveString(System.Func<string> valueProvider)
        {
            return TextFileSet.NavigateBookmark(valueProvider);
        }
    }

    /// <summary>
    /// Holds the tracking and client ids given at construction and sends one HTTP POST per tracking
    /// call. Both ITrack methods are explicit implementations, so callers reach them only through
    /// an ITrack reference.
    /// </summary>
    internal class GoogleAnalytics : ITrack
    {
        #region --- Construction -------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleAnalytics"/> class.
        /// </summary>
        public GoogleAnalytics(string trackingId, string clientId)
        {
            this.googleTrackingId = trackingId;
            this.googleClientId = clientId;
        }

        #endregion --- Construction -------------------------

        #region --- Public methods ---------------------------

        /// <summary>
        /// Track an event with Google Analytics
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        /// <param name="label"></param>
        /// <returns></returns>
        async Task<HttpResponseMessage> ITrack.TrackEvent(string category, string action, string label)
        {
            // Both null and empty category or action are rejected with ArgumentNullException,
            // before any network work starts.
            if (string.IsNullOrEmpty(category))
            {
                throw new ArgumentNullException(nameof(category));
            }

            if (string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException(nameof(action));
            }

            // A new HttpClient is created and disposed for each hit, so no connection is shared
            // between calls.
            using (var httpClient = new HttpClient())
            {
                var request = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", this.googleVersion),
                new KeyValuePair<string, string>("tid", this.googleTrackingId),
                new KeyValuePair<string, string>("cid", this.googleClientId),
                new KeyValuePair<string, string>("t", "event"),
                new KeyValuePair<string, string>("ec", category),
                new KeyValuePair<string, string>("ea", action),
                new KeyValuePair<string, string>("ua", GetOsVer())
            };

                // el is optional and is left out only when label is null, so a label of zero
                // length is still sent.
                if (label != null)
                {
                    request.Add(new KeyValuePair<string, string>("el", label));
                }

                // ConfigureAwait(false) lets the rest of the method run without returning to the
                // caller's synchronization context. A non-success status does not throw here; the
                // caller receives the response and must check and dispose it.
                var response = await httpClient
                    .PostAsync(endpoint, new FormUrlEncodedContent(request))
                    .ConfigureAwait(false);
                return response;
            }
        }

        async Task<HttpResponseMessage> ITrack.TrackApplication(string appName, string screenView, string appVer)
        {
            // All three values are required, and each is rejected when null or empty before any
            // request is built.
            if (string.IsNullOrEmpty(appName))
            {
                throw new ArgumentNullException(nameof(appName));
            }

            if (string.IsNullOrEmpty(screenView))
            {
                throw new ArgumentNullException(nameof(screenView));
            }

            if (string.IsNullOrEmpty(appVer))
            {
                throw new ArgumentNullException(nameof(appVer));
            }

            using (var httpClient = new HttpClient())
            {
                // Sent with t=screenview; the screen name travels as cd, next to an and av.
                var request = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", this.googleVersion),
                new KeyValuePair<string, string>("tid", this.googleTrackingId),
                new KeyValuePair<string, string>("cid", this.googleClientId),
                new KeyValuePair<string, string>("t", "screenview"),
                new KeyValuePair<string, string>("an", appName),
                new KeyValuePair<string, string>("av", appVer),
                new KeyValuePair<string, string>("cd", screenView),
                new KeyValuePair<string, string>("ua", GetOsVer())
            };

                var response = await httpClient
                    .PostAsync(endpoint, new FormUrlEncodedContent(request))
                    .ConfigureAwait(false);
                return response;
            }
        }


        #endregion --- Public methods ---------------------------


        #region --- Private methods ---------------------------

        /// <summary>
        /// Returns the first non-null instance of the given WMI class, or null when the class has
        /// no instances.
        /// </summary>
        private static ManagementObject GetMngObj(string className)
        {
            using (ManagementClass searcher = new ManagementClass(className))
            {
                foreach (var o in searcher.GetInstances())
                {
                    using (ManagementObject managementObject = (ManagementObject)o)
                    {
                        if (managementObject != null)
                        {
                            return managementObject;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the string sent as ua, for example "Windows/10.0.19045" from the WMI Version
        /// property. A null result or any exception, including a failed WMI query, falls back to
        /// Environment.OSVersion.Version in the same format.
        /// </summary>
        public static string GetOsVer()
        {
            try
            {
                using (var mo = GetMngObj("Win32_OperatingSystem"))
                {
                    if (mo == null)
                    {
                        return $"Windows/{Environment.OSVersion.Version}";
                    }

                    return $"Windows/{mo["Version"]}";
                }
            }
            catch
            {
                return $"Windows/{Environment.OSVersion.Version}";
            }
        }

        #endregion --- Private methods ---------------------------

        #region --- Private members ---------------------------

        /// <summary>
        /// Sent as tid and cid on every hit.
        /// </summary>
        private readonly string googleTrackingId;
        private readonly string googleClientId;
        /// <summary>
        /// Target of every POST from both tracking methods.
        /// </summary>
        private readonly string endpoint = "https://collector.example/collect";
        /// <summary>
        /// Sent as v on every hit.
        /// </summary>
        private readonly string googleVersion = "1";

        #endregion --- Private members ---------------------------
    }
}
