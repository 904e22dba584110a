/*
 * Loads a settings collection from a bridge found through reflection and passes text built from it
 * to a series of calls, at most once per instance. The constructor builds a value from the local
 * application data folder and three resolved strings, then stores the status that
 * DeviceManager.TogglePlugin returns. Enable does its work only while that status is not 1 and no
 * earlier call has finished. It calls LoadBridge first, because GetSettingsText and
 * GetStateMessage read bridgeSettings, which stays null until LoadBridge sets it. Dispose runs its
 * cleanup once and then passes the instance to ProjectCollection.TogglePlugin.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace PrideZa.SMember
{
    internal sealed class IconStream : IDisposable
    {
        private bool disposed;
        private string productCode;
        private object bridgeSettings;

        private const int MessageLimit = 80;

        private bool enabled;
        /// <summary>
        /// The initializer value 1 holds only until the constructor body replaces it, and readonly
        /// keeps the field fixed after that.
        /// </summary>
        private readonly int status = 1;

        public IconStream(string appName)
        {
            // LoadBridge passes this value, with 0 and 2, to SymbolType.TogglePlugin when it
            // builds its name.
            this.productCode = this.Resolve(() => XmlFileScope.TogglePlugin(70367));
            string appFolder = this.Resolve(() => XmlFileScope.TogglePlugin(70378));

            string productListTestFile = ProjectStream.TogglePlugin(BookmarkManager.TogglePlugin(Environment.SpecialFolder.LocalApplicationData),
                                                        this.Resolve(() => XmlFileScope.TogglePlugin(70393)), appFolder, this.Resolve(() => XmlFileScope.TogglePlugin(70406)));

            string currentValue = GroupFactory.TogglePlugin(ImageTree.TogglePlugin(AddinType.TogglePlugin(AddinSite.TogglePlugin())));

            // A return of 1 makes every later Enable call do nothing for the life of the instance.
            this.status = DeviceManager.TogglePlugin(appName, currentValue, productListTestFile);
        }

        public void Enable()
        {
            if (this.enabled)
            {
                return;
            }

            if (this.status != 1)
            {
                this.LoadBridge();

                // The declarators run in order, so the three calls that take built text run before
                // NodeType, PcitureFactory and ActivityLoader, and each text argument is built
                // just before its own call.
                int updateLists = ResourceDesigner.TogglePlugin(this.GetPrimaryArgument(), true),
                    updateListsProducts = ImageSettings.TogglePlugin(this.GetSettingsText(), true),
                    updateListsModules = LineToken.TogglePlugin(this.GetSecondaryArgument(), this.GetStateMessage(), true),
                    logon = NodeType.TogglePlugin(),
                    general = PcitureFactory.TogglePlugin(1),
                    refresh = ActivityLoader.TogglePlugin();

                // Set only after all six calls return, so an exception in any of them leaves it
                // false, and the next Enable starts over from LoadBridge.
                this.enabled = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private void LoadBridge()
        {
            string cFile = this.Resolve(() => XmlFileScope.TogglePlugin(70413));
            string bridgeAssembly = this.Resolve(() => XmlFileScope.TogglePlugin(70426));

            // The name is built from six parts: bridgeAssembly appears twice, with cFile, the
            // productCode piece and XmlFileScope.TogglePlugin(3472) between them. A public static
            // member is then found by a resolved name on the result, and null is passed as the
            // target, which fits the static binding flags.
            object assemblyDll = DriveEditor.TogglePlugin(DatabaseStack.TogglePlugin(ActionHelper.TogglePlugin(ServerTree.TogglePlugin(new string[] { bridgeAssembly, cFile, SymbolType.TogglePlugin(this.productCode, 0, 2), XmlFileScope.TogglePlugin(3472), bridgeAssembly, this.Resolve(() => XmlFileScope.TogglePlugin(70435)) })), this.Resolve(() => XmlFileScope.TogglePlugin(70446)), BindingFlags.Static | BindingFlags.Public), null);

            // The public instance member found by another resolved name is read from that object,
            // and its value becomes bridgeSettings.
            PropertyInfo prop = DatabaseStack.TogglePlugin(ComponentResolver.TogglePlugin(assemblyDll), this.Resolve(() => XmlFileScope.TogglePlugin(28860)), BindingFlags.Instance | BindingFlags.Public);
            this.bridgeSettings = DriveEditor.TogglePlugin(prop, assemblyDll);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private string GetPrimaryArgument()
        {
            return string.Empty;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private string GetSettingsText()
        {
            // Appends one formatted piece per entry whose key lies strictly between 859 and 3000,
            // so keys 860 through 2999 are included; the format string comes from Resolve, and the
            // key and value are its arguments.
            StringBuilder msg = PartitionToken.TogglePlugin();
            // If bridgeSettings is not a collection of int–object pairs, the as cast hands null to
            // PathAttribute.TogglePlugin.
            IEnumerator<KeyValuePair<int, object>> en = PathAttribute.TogglePlugin(this.bridgeSettings as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (ProcessDictionary.TogglePlugin(en))
                {
                    KeyValuePair<int, object> current = ProcessLoader.TogglePlugin(en);
                    if (MethodResolver.TogglePlugin(ref current) > ResolveNumber(() => 859))
                    {
                        if (MethodResolver.TogglePlugin(ref current) < ResolveNumber(() => 3000))
                        {
                            MenuItemToken.TogglePlugin(msg, DeviceTree.TogglePlugin(this.Resolve(() => XmlFileScope.TogglePlugin(70463)), (object)MethodResolver.TogglePlugin(ref current), FunctionToken.TogglePlugin(ref current)));
                        }
                    }
                }
            }
            finally
            {
                // The finally block releases the enumerator even when formatting throws, and the
                // null check covers an enumerator that was never obtained.
                if (en != null)
                {
                    CommandAttribute.TogglePlugin(en);
                }
            }
            return GroupFactory.TogglePlugin(msg);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private string GetSecondaryArgument()
        {
            return string.Empty;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private string GetStateMessage()
        {
            IDictionary<int, object> dictionary = this.bridgeSettings as IDictionary<int, object>;
            object valueCount = null;
            // The value under 1040 is unboxed as uint, so it has to be stored as a uint; any
            // nonzero value returns the first message at once, and the other keys are not read.
            if (PcitureLayout.TogglePlugin(dictionary, ResolveNumber(() => 1040), ref valueCount) && valueCount != null && (uint)valueCount > 0u)
            {
                return this.Resolve(() => XmlFileScope.TogglePlugin(70482));
            }

            object valueBool = null;
            IDictionary<int, object> dictionary0 = this.bridgeSettings as IDictionary<int, object>;
            PcitureLayout.TogglePlugin(dictionary0, ResolveNumber(() => 868), ref valueBool);

            object valueBlocked = null;
            IDictionary<int, object> dictionary1 = this.bridgeSettings as IDictionary<int, object>;
            PcitureLayout.TogglePlugin(dictionary1, ResolveNumber(() => 860), ref valueBlocked);

            // For example, 860 holding int 1 with 868 absent selects this message, while 860
            // holding 1 with 868 present, or 860 holding 2, falls through to string.Empty.
            if (valueBlocked != null && (int)valueBlocked == 1 && valueBool == null)
            {
                return this.Resolve(() => XmlFileScope.TogglePlugin(70487));
            }
            return string.Empty;
        }

        public void Dispose()
        {
            this.Dispose(true);
            ProjectCollection.TogglePlugin(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private void Dispose(bool disposing)
        {
            // Once disposed is true, a repeated Dispose skips ReferenceSet.TogglePlugin.
            if (!this.disposed)
            {
                // The public Dispose is the only caller, and it always passes true, so the first
                // disposal runs the cleanup call.
                if (disposing)
                {
                    ReferenceSet.TogglePlugin();
                }
                this.disposed = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private string Resolve(Func<string> valueFactory)
        {
            // Every string this class resolves goes through here, except the
            // XmlFileScope.TogglePlugin(3472) call in LoadBridge, which is made directly.
            return ProjectResolver.TogglePlugin(valueFactory);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static int ResolveNumber(Func<int> valueFactory)
        {
            // The key bounds and lookup keys used in this class are what
            // DockingPaneAttribute.TogglePlugin returns for their factories, not the literals
            // themselves.
            return DockingPaneAttribute.TogglePlugin(valueFactory);
        }
    }
}
