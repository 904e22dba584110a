using System;
using System.Collections.Generic;
using System.Reflection;
using ConModeler.DataProviderService;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.AppErrorHandler;
using SyneLin.LTools;

namespace ConModeler
{
    /// <summary>
    /// Class that manages the service.
    /// </summary>
    internal static partial class DatabaseService
    {
		/// <summary>Logger of the service.</summary>
		private static IIdeaLogger logger = WindowSettings.SelectStream(ConditionStream.SelectStream(1), default(LoggerCreationOptions));

        /// <summary>
        /// Checks that all required values are set in the service proxy.
        /// </summary>
        /// <returns>
        ///   True if every required value is set.
        /// </returns>
        internal static bool IsAvailable()
        {
            // Each call builds a fresh proxy, so the value read here can change between calls; a
            // null proxy makes every feature unavailable.
            object proxy = CreateProxy();
            if (proxy != null)
            {
                // The "as" cast yields null if the proxy is not an int-keyed dictionary; the
                // per-key check must then report the key as unset.
                IDictionary<int, object> values = proxy as IDictionary<int, object>;

                // Every listed key must be set and nonzero. The && chain stops at the first
                // missing key, so the order only affects how many lookups run.
                return IsAvailable(values, Evaluate(() => 8))
                    && IsAvailable(values, Evaluate(() => 16))
                    && IsAvailable(values, Evaluate(() => 19))
                    && IsAvailable(values, Evaluate(() => 33))
                    && IsAvailable(values, Evaluate(() => 37))
                    && IsAvailable(values, Evaluate(() => 41))
                    && IsAvailable(values, Evaluate(() => 46))
                    && IsAvailable(values, Evaluate(() => 48))
                    && IsAvailable(values, Evaluate(() => 51))
                    && IsAvailable(values, Evaluate(() => 53))
                    && IsAvailable(values, Evaluate(() => 55));
            }

            return false;
        }

        /// <summary>
        /// Checks that the specified value is set in the service proxy.
        /// </summary>
        /// <param name="key">The key of the value.</param>
        /// <returns>
        ///   True if the value is set.
        /// </returns>
        internal static bool IsAvailable(int key)
        {
            object proxy = CreateProxy();
            if (proxy != null)
            {
                // Single-key variant: it applies the same nonzero rule as the bulk check, to one
                // caller-chosen key.
                return IsAvailable(proxy as IDictionary<int, object>, key);
            }

            return false;
        }

        /// <summary>
        /// Replaces the specified value in the service proxy.
        /// </summary>
        /// <param name="key">The key of the value.</param>
        /// <param name="value">The new value.</param>
        internal static void SetValue(int key, object value)
        {
            // The proxy is not null-checked here, so a failed load reaches the two calls below
            // with a null dictionary.
            IDictionary<int, object> values = CreateProxy() as IDictionary<int, object>;
            // Stored keys are offset by 1000 from the public key; for example key 8 is stored
            // under 1008. Both calls must use the same offset, or the update lands on a different
            // entry.
            DialogFactory.SelectStream(values, Evaluate(() => 1000) + key);
            ActionManager.SelectStream(values, Evaluate(() => 1000) + key, value);
        }

        /// <summary>
        /// Checks that the specified value is set in the given values.
        /// </summary>
        /// <param name="values">The values of the service proxy.</param>
        /// <param name="key">The key of the value.</param>
        /// <returns>True if the value is present and not zero.</returns>
        private static bool IsAvailable(IDictionary<int, object> values, int key)
        {
            object result = null;
            // A missing key leaves result null, which counts as unset. The value is cast to int,
            // so a stored value of another type throws instead of returning false.
            DomainLoader.SelectStream(values, Evaluate(() => 1000) + key, ref result);
            return result != null && ((int)result) != 0;
        }

        /// <summary>
        /// Creates a valid proxy for data provider service.
        /// </summary>
        /// <returns>An object, representing the proxy.</returns>
        internal static object CreateProxy()
		{
            // One encoder decodes all three names below. The number passed with each name differs
            // (8, 12 and 31), so the calls cannot be swapped.
            StringEncoder enc = ContextToken.SelectStream();
            // The proxy library is found relative to the location of the running program, not the
            // current directory.
            UriBuilder location = BitmapStack.SelectStream(MemoryInvoker.SelectStream(BookmarkHelper.SelectStream()));
            Assembly proxyAssembly = StreamConverter.SelectStream(
                ClientType.SelectStream(
                    DeviceDictionary.SelectStream(
                        BookmarkList.SelectStream(
                            ClientType.SelectStream(Selection.SelectStream(location), MenuCollection.SelectStream(location)))),
                    Evaluate(() => DirectorySite.SelectStream(enc, () => ProxyAssemblyData(), 8, '\0'))));

            // The proxy type is loaded from the assembly found above. The member named by the
            // third decoded string is then invoked with no target and no arguments, so it must be
            // static and parameterless.
            object proxy = RegistryList.SelectStream(
                ResourceFactory.SelectStream(
                    ConditionManager.SelectStream(
                        proxyAssembly,
                        DirectorySite.SelectStream(enc, () => ProxyTypeData(), 12, '\0'),
                        true,
                        true),
                    DirectorySite.SelectStream(enc, () => ProxyInstanceData(), 31, '\0')),
                null,
                null);

            // The value returned is read from the proxy instance, not the proxy itself; callers
            // treat it as the int-keyed value dictionary.
            return ConnectionProvider.SelectStream(
                ResourceFactory.SelectStream(
                    DomainSite.SelectStream(proxy),
                    DirectorySite.SelectStream(enc, () => ProxyValuesData(), 31, '\0')),
                proxy);
        }

        /// <summary>
        /// Evaluates the specified function.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <returns>The text returned by the function.</returns>
        private static string Evaluate(Func<string> function)
        {
            return CommandEventArgs.SelectStream(function);
        }

        /// <summary>
        /// Evaluates the specified function.
        /// </summary>
        /// <param name="function">The function.</param>
        private static int Evaluate(Func<int> function)
        {
            return PluginInvoker.SelectStream(function);
        }
    }
}
