/*
 * ConfigStream runs a fixed start-up sequence against an external API object that Path loads by
 * reflection from one of two library files. The constructor passes the app name, the executing
 * assembly's version and a folder path under local application data to Path.DoInitialize, and
 * keeps the int it returns. Enable goes on only when that result is not 1. It then reads a data
 * object through reflection, turns it into texts, and hands them to the Path wrappers before the
 * final start calls. All Path wrappers share one lazily created API object and look up their
 * target method by name on every call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace FrameModeler
{
    /// <summary>
    /// Holds one init result and the data read in LoadLicenseData. The intended order is:
    /// construct, call Enable, then Dispose.
    /// </summary>
    internal sealed class ConfigStream : IDisposable
    {
        public ConfigStream(string appName)
        {
            // productCode is kept because LoadLicenseData later uses part of it to build a type
            // name.
            productCode = Decode(() => MenuContext.EditBookmark(6));
            string folderName = Decode(() => MenuContext.EditBookmark(17));
            string storage = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Decode(() => MenuContext.EditBookmark(32)) + folderName + Decode(() => MenuContext.EditBookmark(45));
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // This result replaces the field initializer's 1, and Enable does nothing while it
            // equals 1.
            initResult = Path.DoInitialize(appName, version, storage);
        }

        public void Enable()
        {
            // Once a call has succeeded, later calls return here, so the Path sequence runs at
            // most once per instance.
            if (enabled)
            {
                return;
            }
            // initResult is never reassigned after the constructor, so if it is 1, every call is a
            // no-op and enabled stays false.
            if (initResult != 1)
            {
                // This must run first, because GetFeatureText and GetLicenseNote read licenseData,
                // which stays null until here.
                LoadLicenseData();
                Path.DoPhdl_RAIW(GetActivationMessage(), true);
                Path.DoPhdl_RVLIW(GetFeatureText(), true);
                Path.DoPhdl_RPLIW(GetProductMessage(), GetLicenseNote(), true);
                Path.DoPhdl_SDOTFA();
                Path.DoPhdl_SAC(1);
                Path.DoPhdl_StaCS();
                // This is set only after every call above has returned. An exception from any of
                // them leaves enabled false, so a later Enable repeats the whole sequence,
                // LoadLicenseData included.
                enabled = true;
            }
        }

        private void LoadLicenseData()
        {
            string typeSuffix = Decode(() => MenuContext.EditBookmark(52));
            string separator = Decode(() => MenuContext.EditBookmark(65));
            // A type name is built by PcitureFactory from six parts: separator, typeSuffix, a
            // piece of productCode from PartitionResolver with 0 and 2,
            // MenuContext.EditBookmark(1), separator again, and one more Decode text. A public
            // static member of that type is then read with a null target.
            object instance = PaneTree.EditBookmark(PathTable.EditBookmark(MenuScope.EditBookmark(PcitureFactory.EditBookmark(new string[] { separator, typeSuffix, PartitionResolver.EditBookmark(productCode, 0, 2), MenuContext.EditBookmark(1), separator, Decode(() => MenuContext.EditBookmark(74)) })), Decode(() => MenuContext.EditBookmark(85)), BindingFlags.Static | BindingFlags.Public), null);
            // A public instance property is found on the runtime type of the object read above,
            // and its value becomes licenseData.
            PropertyInfo dataProperty = PathTable.EditBookmark(ViewEventArgs.EditBookmark(instance), Decode(() => MenuContext.EditBookmark(102)), BindingFlags.Instance | BindingFlags.Public);
            licenseData = PaneTree.EditBookmark(dataProperty, instance);
        }

        private string GetActivationMessage()
        {
            return string.Empty;
        }

        private string GetFeatureText()
        {
            StringBuilder text = StreamLoader.EditBookmark();
            // licenseData is treated as a collection of int-keyed pairs; the as cast gives null if
            // it is any other type.
            IEnumerator<KeyValuePair<int, object>> entries = ControlType.EditBookmark(licenseData as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (ToolboxSet.EditBookmark(entries))
                {
                    KeyValuePair<int, object> entry = ConditionSet.EditBookmark(entries);
                    int key = SolutionInfo.EditBookmark(ref entry);
                    // Only entries whose key lies strictly between the values DecodeNumber returns
                    // for 859 and 3000 are written; all others are skipped.
                    if (key > DecodeNumber(() => 859))
                    {
                        if (SolutionInfo.EditBookmark(ref entry) < DecodeNumber(() => 3000))
                        {
                            // Each kept entry appends one piece of text, formatted from the
                            // Decode(111) text with the entry's key and value.
                            PackageToken.EditBookmark(text, OutlineOptions.EditBookmark(Decode(() => MenuContext.EditBookmark(111)), (object)SolutionInfo.EditBookmark(ref entry), Command.EditBookmark(ref entry)));
                        }
                    }
                }
            }
            finally
            {
                // The enumerator is released even if formatting or appending throws.
                if (entries != null)
                {
                    MethodInvoker.EditBookmark(entries);
                }
            }
            return DeploymentSet.EditBookmark(text);
        }

        private string GetProductMessage()
        {
            return string.Empty;
        }

        private string GetLicenseNote()
        {
            object firstValue = null;
            // Values are unboxed with (int), so a stored value read here must be a boxed int or
            // the cast throws. A nonzero value under this first key takes priority over the later
            // checks.
            if (ProcessDesigner.EditBookmark(licenseData as IDictionary<int, object>, DecodeNumber(() => 1040), ref firstValue) && firstValue != null && (int)firstValue != 0)
            {
                return Decode(() => MenuContext.EditBookmark(130));
            }
            object secondValue = null;
            ProcessDesigner.EditBookmark(licenseData as IDictionary<int, object>, DecodeNumber(() => 868), ref secondValue);
            object thirdValue = null;
            ProcessDesigner.EditBookmark(licenseData as IDictionary<int, object>, DecodeNumber(() => 860), ref thirdValue);
            // The second text is returned only when the key from 860 holds 1 and the key from 868
            // has no entry or a null value; otherwise the result is the empty string.
            if (thirdValue != null && (int)thirdValue == 1 && secondValue == null)
            {
                return Decode(() => MenuContext.EditBookmark(135));
            }
            return string.Empty;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeat Dispose calls do nothing, so QueueLayout.EditBookmark
            // runs at most once.
            if (!disposed)
            {
                if (disposing)
                {
                    QueueLayout.EditBookmark();
                }
                disposed = true;
            }
        }

        private string Decode(Func<string> getText)
        {
            // The delegate is passed unchanged to XmlFileQueue.EditBookmark and is not invoked in
            // this method.
            return XmlFileQueue.EditBookmark(getText);
        }

        private static int DecodeNumber(Func<int> getNumber)
        {
            return ActivatorInfo.EditBookmark(getNumber);
        }

        private bool disposed;
        private string productCode;
        private object licenseData;
        private bool enabled;
        private readonly int initResult = 1;
    }

    /// <summary>
    /// Static wrappers: each Do method sends a method name and boxed arguments to InvokeApi, then
    /// unboxes the result as an int.
    /// </summary>
    internal static class Path
    {
        /// <summary>
        /// Created on the first InvokeApi call and then shared by every wrapper and every
        /// ConfigStream instance.
        /// </summary>
        private static object licenseApi;
        private static readonly object SyncRoot = ToolboxTree.EditBookmark();

        private static object InvokeApi(string methodName, object[] args)
        {
            // Double-checked creation: the outer test skips the lock once the object exists, and
            // the inner test stops a thread that waited on the lock from loading it a second time.
            if (Path.licenseApi == null)
            {
                lock (SyncRoot)
                {
                    if (Path.licenseApi == null)
                    {
                        UriBuilder location = BitmapInfo.EditBookmark(PackageCollection.EditBookmark(ActionTree.EditBookmark()));
                        string directory = PcitureOptions.EditBookmark(PluginSet.EditBookmark(QueueDictionary.EditBookmark(Plugin.EditBookmark(location), DeploymentFactory.EditBookmark(location))));
                        string library32 = Decode(() => MenuContext.EditBookmark(142));
                        string subFolder = Decode(() => MenuContext.EditBookmark(157));
                        string library64 = Decode(() => MenuContext.EditBookmark(164));
                        Assembly apiAssembly;
                        // A true result picks library64, otherwise library32. Both are combined
                        // with the same directory, Decode(187) text and subFolder.
                        if (MenuLayout.EditBookmark())
                        {
                            apiAssembly = CommandType.EditBookmark(BuilderSite.EditBookmark(directory, Decode(() => MenuContext.EditBookmark(187)), subFolder, library64));
                        }
                        else
                        {
                            apiAssembly = CommandType.EditBookmark(BuilderSite.EditBookmark(directory, Decode(() => MenuContext.EditBookmark(187)), subFolder, library32));
                        }
                        // The API object is obtained from the loaded assembly, using a name built
                        // from two texts placed around subFolder.
                        Path.licenseApi = StubSerializer.EditBookmark(apiAssembly, PageManager.EditBookmark(Decode(() => MenuContext.EditBookmark(202)), subFolder, Decode(() => MenuContext.EditBookmark(215))));
                    }
                }
            }
            // Each call looks the method up again by name as public static on licenseApi's type,
            // then invokes it with licenseApi as the target.
            return NodeSerializer.EditBookmark(ProjectAttribute.EditBookmark(ViewEventArgs.EditBookmark(Path.licenseApi), methodName, BindingFlags.Static | BindingFlags.Public), Path.licenseApi, args);
        }
        public static int DoInitialize(string product, string ver, string storage)
        {
            // Every wrapper casts the result to int, so each invoked method must return a boxed
            // int.
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(222)), new object[]{product, ver, storage});
        }
        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(247)), new object[]{arg});
        }
        public static int DoPhdl_StaCS()
        {
            // A null argument array means the invoked method is expected to take no parameters.
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(268)), (object[])null);
        }
        public static int DoPhdl_StoCS()
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(293)), (object[])null);
        }
        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(318)), (object[])null);
        }
        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(343)), (object[])null);
        }
        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(370)), new object[]{msg, overwrite});
        }
        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(393)), new object[]{msg, overwrite});
        }
        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeApi(Decode(() => MenuContext.EditBookmark(418)), new object[]{msg, name, overwrite});
        }
        private static string Decode(Func<string> getText)
        {
            return XmlFileQueue.EditBookmark(getText);
        }
    }
}
