using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using PrideZa.Diagnostics;

namespace PrideZa.SMember
{
    static partial class WindowDictionary
    {
        /// <summary>
        /// Creates the logger for this class, named by an entry in the string table.
        /// </summary>
        static IIdeaLogger log = DeviceCollection.TogglePlugin(XmlFileScope.TogglePlugin(3372), (LoggerCreationOptions)1);

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        static internal void TogglePlugin()
        {
            ImageSerializer helper = new ImageSerializer();
            helper.enc = new StubAttribute();

            string fileName = null;
            string certName = null;

            try
            {
                fileName = PathResolver.TogglePlugin(OptionsConverter.TogglePlugin(ConditionEditor.TogglePlugin(AddinSite.TogglePlugin())), helper.enc.TogglePlugin(ax.zm ?? (ax.zm = new Func<byte[]>(ax.zl.TogglePlugin)), (byte)157, '\0'));

                PluginHelper status;
                X509Certificate cert = TextFileTable.TogglePlugin(fileName);
                try
                {
                    if (cert == null)
                    {
                        // A missing certificate counts as a failed check.
                        throw FormSettings.TogglePlugin(helper.enc.TogglePlugin(ax.zn ?? (ax.zn = new Func<byte[]>(ax.zl.QuotePackage)), (byte)145, '\0'));
                    }
                    certName = AssemblyQueue.TogglePlugin(cert, true);
                    if (!PathTable.TogglePlugin(EmulatorOptions.TogglePlugin(cert), helper.enc.TogglePlugin(ax.zo ?? (ax.zo = new Func<byte[]>(ax.zl.OrderDirectory)), (byte)211, '\0'), StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw IconTable.TogglePlugin(helper.enc.TogglePlugin(ax.zp ?? (ax.zp = new Func<byte[]>(ax.zl.ToggleEmulator)), (byte)177, '\0'));
                    }
                }
                finally
                {
                    // The certificate is released on every path, including a failed name check.
                    if (cert != null)
                        CommandAttribute.TogglePlugin(cert);
                }
                status = ServerScope.TogglePlugin(fileName);

                // A chain status of UntrustedRoot is accepted. Any other non-default status
                // throws.
                if (status != default(PluginHelper)
                    && status != PluginHelper.UntrustedRoot)
                {
                    throw FormSettings.TogglePlugin(DeviceTree.TogglePlugin(helper.enc.TogglePlugin(ax.zq ?? (ax.zq = new Func<byte[]>(ax.zl.LoadPlugin)), (byte)213, '\0'), (int)status, status.ToString()));
                }
            }
            catch (Exception exc)
            {
                // Builds the value before logging so the log entry and the settings entry carry
                // the same number.
                int iMaxItem = TogglePlugin(fileName);
                SelectionSerializer.TogglePlugin(log, helper.enc.TogglePlugin(ax.zr ?? (ax.zr = new Func<byte[]>(ax.zl.ResolveTextFile)), (byte)213, '\0'),
                            new object[]{ActionToken.TogglePlugin(exc), iMaxItem, ContextCollection.TogglePlugin(certName) ? string.Empty : certName
                            });

                // Writing to the settings is best effort. Its failures are logged separately and
                // do not reach the caller.
                try
                {
	                var addinLocation = ConditionEditor.TogglePlugin(AddinSite.TogglePlugin());

                    UriBuilder cfgUri = Reference.TogglePlugin(addinLocation);

                    var readConfig = ((IEnumerable<Type>)BitmapSite.TogglePlugin(SymbolList.TogglePlugin(DatabaseLayout.TogglePlugin(OptionsConverter.TogglePlugin(AssistantInvoker.TogglePlugin(DatabaseEventArgs.TogglePlugin(DomainQueue.TogglePlugin(cfgUri),
                        AddinResolver.TogglePlugin(cfgUri)))), XmlFileScope.TogglePlugin(3369), helper.enc.TogglePlugin(ax.zs ?? (ax.zs = new Func<byte[]>(ax.zl.BuildSelection)), (byte)0, '\0')))))
                        .Where(new Func<Type, bool>(helper.TogglePlugin));
                    // Nothing is written when no type in the assembly matches the filter.
                    if (readConfig.Any())
                    {

                        object config = StubTree.TogglePlugin(SymbolStack.TogglePlugin(readConfig.First(), TogglePlugin(new Func<string>(helper.TogglePlugin))), null, null);
                        IDictionary<int, object> licenceSerial = DriveEditor.TogglePlugin(SymbolStack.TogglePlugin(ComponentResolver.TogglePlugin(config),  TogglePlugin(new Func<string>(helper.QuotePackage))), config) as IDictionary<int,object>;

                        // Stores the build value under key 876 in the licence serial dictionary.
                        ProjectManager.TogglePlugin(licenceSerial, TogglePlugin(ax.zw ?? (ax.zw = new Func<int>(ax.zl.bxi))), iMaxItem);
                    }
                }
                catch(Exception readConfigExc)
                {
                    ActionLayout.TogglePlugin(log, helper.enc.TogglePlugin(ax.zx ?? (ax.zx = new Func<byte[]>(ax.zl.SplitRegistry)), (byte)217, '\0'), readConfigExc, null);
                }
            }
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        static internal int TogglePlugin(string fileName)
        {
            StubAttribute helper = new StubAttribute();
            try
            {
                if (!ContextCollection.TogglePlugin(fileName))
                {
                    using (FileStream fs_i = ViewDictionary.TogglePlugin(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        return DeviceScope.TogglePlugin(CommandLayout.TogglePlugin(new AspectSerializer(), fs_i), 0);
                    }
                }
            }
            catch (Exception exc)
            {
                ActionLayout.TogglePlugin(log, helper.TogglePlugin(ax.zy ?? (ax.zy = new Func<byte[]>(ax.zl.UnregisterForm)), (byte)217, '\0'), exc, null);
            }
            return -1;
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static int TogglePlugin(Func<int> getter)
        {
            return DockingPaneAttribute.TogglePlugin(getter);
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static string TogglePlugin(Func<string> getter)
        {
            return ProjectResolver.TogglePlugin(getter);
        }
        private sealed class ImageSerializer
        {
            public StubAttribute enc;
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal bool TogglePlugin(Type type)
            {
                // The expected type name is made by three character replacements on the decoded
                // text. The order of the replacements matters if any character they add is also
                // one they replace.
                return AspectProviderWindowDictionary.TogglePlugin(ActionStackWindowDictionary.TogglePlugin(PcitureDictionaryWindowDictionary.TogglePlugin(type)), ActionStackWindowDictionary.TogglePlugin(ResourceInvokerWindowDictionary.TogglePlugin(ResourceInvokerWindowDictionary.TogglePlugin(ResourceInvokerWindowDictionary.TogglePlugin(enc.TogglePlugin(ax.zt ?? (ax.zt = new Func<byte[]>(ax.zl.LoadEmulator)), (byte)3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
            }
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string TogglePlugin() { return enc.TogglePlugin(ax.zu ?? (ax.zu = new Func<byte[]>(ax.zl.BatchBuildDatabase)), (byte)1, '\0'); }
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string QuotePackage() { return enc.TogglePlugin(ax.zv ?? (ax.zv = new Func<byte[]>(ax.zl.BatchBuildProject)), (byte)1, '\0'); }
        }
		[Serializable]
        internal sealed partial class ax
        {
            public static readonly ax zl = StubServiceWindowDictionary.TogglePlugin();

            public static Func<byte[]> zm;

            public static Func<byte[]> zn;

            public static Func<byte[]> zo;

            public static Func<byte[]> zp;

            public static Func<byte[]> zq;

            public static Func<byte[]> zr;

            public static Func<byte[]> zs;

            public static Func<byte[]> zt;

            public static Func<byte[]> zu;

            public static Func<byte[]> zv;

            public static Func<int> zw;

            public static Func<byte[]> zx;

            public static Func<byte[]> zy;

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal int bxi()
            {
                return 876;
            }
        }
    }
}
