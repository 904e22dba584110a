/*
 * Bridges an Advance Steel model and a connection-check data contract. The constructor makes sure
 * a WPF application object exists and registers ResolveAssembly for assembly lookups, which
 * Dispose later unregisters. SelectModelObjects checks a license seat, builds a
 * SelectionDescriptor, optionally prompts for objects and gathers the beams; CreateContract and
 * BuildDataContract then pass the selection to ConvertToContract. ConvertToContract exports the
 * selection and builds the contract; when the missing-items report has entries, it shows a dialog
 * and, if that succeeds, exports again. The resource-loaded flag lives on IdeaConCheckCmdBase and
 * is shared with other code.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using CI;
using SyneLin.AdvanceSteel;
using SyneLin.ConversionSupportUI;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using Sentry;
using System;
using System.Reflection;
using System.Windows;

namespace Singletons
{
    internal partial class AdvanceSteelCheckBridge : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool) so that later Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        private SyneLin.WsLibCssService.CodeType designCode;

        /// <summary>
        /// Static, so every bridge instance and any other caller of IdeaInstallDir share this one
        /// value.
        /// </summary>
        private static string ideaInstallDir;

        /// <summary>
        /// Created per instance when the field initializer runs, before the constructor body.
        /// </summary>
        private IIdeaLogger logger = SingletonHolder07.Invoke(StringTable.Get(1804), default(LoggerCreationOptions));

        internal AdvanceSteelCheckBridge(SyneLin.WsLibCssService.CodeType designCode)
        {
            SingletonHolder1353.Invoke(this, designCode);
            // WPF allows only one Application per AppDomain, and constructing a second throws, so
            // a new one is created only when none is current.
            if (Sentinel94.Invoke() == null)
            {
                new Application();
                Application application = Sentinel94.Invoke();
                // The window is configured with zero sizes, WindowStyle.None and boolean flags
                // before being handed to the new application alongside it.
                Window hiddenWindow = new Window();
                SingletonHolder1382.Call(hiddenWindow, 0.0);
                Holder130.Call(hiddenWindow, 0.0);
                SingletonHolder029.Call(hiddenWindow, false);
                Holder013.Call(hiddenWindow, WindowStyle.None);
                InstanceHolder66.Call(hiddenWindow, false);
                SingletonHolder0702.Call(hiddenWindow, true);
                InstanceHolder107.Call(application, hiddenWindow);
            }
            InternalDefaultHolder105.Invoke(Holder134.Invoke(SingletonHolder003.Call(EntryHolder.Invoke())));
            // A new delegate to the same static method compares equal to this one, which is why
            // Dispose can remove the handler by building a fresh delegate.
            Sentinel007.Call(InstanceHolder063.Invoke(), new ResolveEventHandler(ResolveAssembly));
        }

        internal SyneLin.WsLibCssService.CodeType DesignCode
        {
            get
            {
                return designCode;
            }
            set
            {
                designCode = value;
            }
        }

        internal static string GetResourceString()
        {
            return StringTable.Get(681);
        }

        public string GetDesignCodeText()
        {
            return ProtectedSharedHolder006.Call(SingletonHolder117.Call(CodeSettingsHolder.Invoke()));
        }

        internal SelectionDescriptor SelectModelObjects(bool skipFinalStep = false, bool skipSelection = false)
        {
            // Stays null when the lookup for key 1034 fills nothing, and that counts as no seat.
            object seatState = null;
            ProtectedStringDecoder decoder = new ProtectedStringDecoder();
            try
            {
                InstanceHolder83.Invoke(PrideZa.License.Tools.LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);
                Holder031.Call(ProtectedSingletonHolder005.Call(Sentinel119.Invoke()), 1034, ref seatState);
                // The unboxing cast throws if the stored value is not a boxed uint, and that
                // exception also lands in the catch below.
                if (seatState == null || (uint)seatState == 0u)
                {
                    // This exception is caught by the handler just below, so a missing or zero
                    // seat ends in a message and a null return, not a thrown error.
                    throw InstanceHolder1052.Invoke(decoder.Decode(DelegateHolder.PrimaryBytesProvider ?? (DelegateHolder.PrimaryBytesProvider = new Func<byte[]>(DelegateHolder.Instance.GetPrimaryBytes)), 0, '\0'));
                }
            }
            catch (Exception)
            {
                InternalDefaultHolder078.Invoke(decoder.Decode(DelegateHolder.SecondaryBytesProvider ?? (DelegateHolder.SecondaryBytesProvider = new Func<byte[]>(DelegateHolder.Instance.GetSecondaryBytes)), 0, '\0'));
                // Callers such as CreateContract treat null as a cancelled selection.
                return null;
            }
            Sentinel1262.Call(logger, InstanceHolder21.Invoke(StringTable.Get(694), null, 0), null, null);
            SelectionDescriptor descriptor = Sentinel054.Invoke();
            Sentinel012.Call(descriptor, InternalDefaultHolder023.Invoke());
            Sentinel058.Call(descriptor, Sentinel08.Invoke());
            SelectionDescriptor selection = descriptor;
            ModelSelection.Prepare();
            // With skipSelection true, there is no prompt and CollectBeams is not run, so the
            // descriptor keeps only what was set above.
            if (!skipSelection)
            {
                try
                {
                    SingletonHolder114.Call(selection, SingletonHolder1362.Invoke(StringTable.Get(713), 0));
                }
                catch (Exception ex)
                {
                    // A failed prompt is logged with its exception and ends the method with null;
                    // the later steps do not run.
                    SentryId item = SharedHolder31.Call(logger, StringTable.Get(754), ex, null);
                    return null;
                }
                InternalDefaultHolder078.Invoke(StringTable.Get(849));
                SingletonHolder0162.Call(selection, InternalDefaultHolder057.Invoke());
                CollectBeams(selection);
            }
            // With skipFinalStep false, the descriptor's value is overwritten again after any
            // selection step.
            if (!skipFinalStep)
            {
                InternalDefaultHolder078.Invoke(StringTable.Get(868));
                Sentinel058.Call(selection, InternalDefaultHolder057.Invoke());
            }
            return selection;
        }

        public static void CollectBeams(SelectionDescriptor selection)
        {
            // Each id is resolved to its model object; the check below skips objects that fail it.
            foreach (ObjectId objectId in SharedAndDefaultHolder093.Call(selection))
            {
                FilerObject filerObject = FilerObjectHolder.Invoke(objectId);
                if (!SingletonHolder051.Invoke(filerObject, null))
                {
                    // Only straight, compound straight and poly beams are added; every other type
                    // hits default and is skipped. For example, a straight beam, a plate and a
                    // poly beam give two... no, three ids and two added beams: the straight beam
                    // and the poly beam.
                    switch (InstanceHolder047.Call(filerObject))
                    {
                        default:
                            continue;
                        case FilerObject.eObjectType.kStraightBeam:
                            Beam beam = filerObject as Beam;
                            InstanceHolder15.Call(BeamsHolder.Call(selection), beam);
                            continue;
                        case FilerObject.eObjectType.kCompoundStraightBeam:
                            CompoundStraightBeam compoundBeam = filerObject as CompoundStraightBeam;
                            InstanceHolder15.Call(BeamsHolder.Call(selection), compoundBeam);
                            continue;
                        case FilerObject.eObjectType.kPolyBeam:
                            // Breaks out of the switch to the poly beam code that follows it,
                            // while the other beam cases continue the loop directly.
                            break;
                    }
                    PolyBeam polyBeam = filerObject as PolyBeam;
                    InstanceHolder15.Call(BeamsHolder.Call(selection), polyBeam);
                }
            }
        }

        internal ConModeler.Data.ConDataContract BuildDataContract(SelectionDescriptor selection)
        {
            // Resets the descriptor with the same value SelectModelObjects uses, then repeats the
            // CollectBeams loop inline, so a change to which beam types count must be made in both
            // places.
            Sentinel012.Call(selection, InternalDefaultHolder023.Invoke());
            foreach (ObjectId objectId in SharedAndDefaultHolder093.Call(selection))
            {
                FilerObject filerObject = FilerObjectHolder.Invoke(objectId);
                if (!SingletonHolder051.Invoke(filerObject, null))
                {
                    switch (InstanceHolder047.Call(filerObject))
                    {
                        default:
                            continue;
                        case FilerObject.eObjectType.kStraightBeam:
                            Beam beam = filerObject as Beam;
                            InstanceHolder15.Call(BeamsHolder.Call(selection), beam);
                            continue;
                        case FilerObject.eObjectType.kCompoundStraightBeam:
                            CompoundStraightBeam compoundBeam = filerObject as CompoundStraightBeam;
                            InstanceHolder15.Call(BeamsHolder.Call(selection), compoundBeam);
                            continue;
                        case FilerObject.eObjectType.kPolyBeam:
                            break;
                    }
                    PolyBeam polyBeam = filerObject as PolyBeam;
                    InstanceHolder15.Call(BeamsHolder.Call(selection), polyBeam);
                }
            }
            return ConvertToContract(selection);
        }

        internal ConModeler.Data.ConDataContract CreateContract(bool skipFinalStep = false)
        {
            // skipSelection keeps its default of false, so the user is always prompted here; a
            // null selection is passed straight through.
            SelectionDescriptor sd = SelectModelObjects(skipFinalStep);
            if (sd == null)
            {
                return null;
            }
            return ConvertToContract(sd);
        }

        internal ConModeler.Data.ConDataContract ConvertToContract(SelectionDescriptor selection)
        {
            ConModeler.Data.ConDataContract result = null;
            ModelExporter exporter = new ModelExporter();
            ExportedModel _base = exporter.Create(InstanceHolder019.Call(selection), BeamsHolder.Call(selection), SingletonHolder0852.Call(selection));
            // The CountryCode is parsed from the text of a value read from this instance.
            MissingItemsReport types = InstanceHolder1092.Invoke(MissingItemsReport.AdvanceSteelID, (CountryCode)Sentinel67.Invoke(Sentinel80.Invoke(typeof(CountryCode).TypeHandle), InstanceHolder87.Invoke(this).ToString()));
            // The using block disposes the builder on every path, including the early null return.
            using (ContractBuilder consoleUpdater = new ContractBuilder(InstanceHolder87.Invoke(this)))
            {
                result = consoleUpdater.Create(_base, types);
                // A report with entries means the first contract was built with gaps, so the user
                // is asked to supply the missing items.
                if (InstanceHolder039.Call(types))
                {
                    // Resources are loaded at most once per process, because the flag is static on
                    // IdeaConCheckCmdBase.
                    if (!IdeaConCheckCmdBase.ResourcesInitialized)
                    {
                        InitializeResources();
                        IdeaConCheckCmdBase.ResourcesInitialized = true;
                    }
                    ProtectedSingletonHolder117.Call(Sentinel031.Call(Sentinel94.Invoke()));
                    // If the dialog call returns false, the call paired with the one above is
                    // still made and null is returned instead of a partial contract.
                    if (!Sentinel096.Invoke(types, Sentinel031.Call(Sentinel94.Invoke())))
                    {
                        Sentinel58.Call(Sentinel031.Call(Sentinel94.Invoke()));
                        return null;
                    }
                    Sentinel58.Call(Sentinel031.Call(Sentinel94.Invoke()));
                    // The selection is exported again after the dialog, and the contract is
                    // rebuilt with a null report.
                    _base = exporter.Create(InstanceHolder019.Call(selection), BeamsHolder.Call(selection), SingletonHolder0852.Call(selection));
                    result = consoleUpdater.Create(_base, null);
                }
            }
            return result;
        }

        public static string IdeaInstallDir
        {
            get
            {
                return ideaInstallDir;
            }
            set
            {
                ideaInstallDir = value;
            }
        }

        internal void ReportMissingItems()
        {
            if (!IdeaConCheckCmdBase.ResourcesInitialized)
            {
                InitializeResources();
                IdeaConCheckCmdBase.ResourcesInitialized = true;
            }
            // Uses the same pairing as ConvertToContract: one call before the report dialog and
            // its counterpart after it.
            ProtectedSingletonHolder117.Call(Sentinel031.Call(Sentinel94.Invoke()));
            SingletonHolder1213.Invoke(MissingItemsReport.AdvanceSteelID, Sentinel031.Call(Sentinel94.Invoke()));
            Sentinel58.Call(Sentinel031.Call(Sentinel94.Invoke()));
        }

        private static void InitializeResources()
        {
            // Ten assemblies are loaded by name before either resource dictionary is created or
            // merged.
            Assembly assembly = Sentinel42.Invoke(StringTable.Get(913));
            Sentinel42.Invoke(StringTable.Get(974));
            Assembly assembly2 = Sentinel42.Invoke(StringTable.Get(1023));
            Sentinel42.Invoke(StringTable.Get(1090));
            Sentinel42.Invoke(StringTable.Get(1161));
            Assembly assembly3 = Sentinel42.Invoke(StringTable.Get(1232));
            Sentinel42.Invoke(StringTable.Get(1291));
            Assembly assembly4 = Sentinel42.Invoke(StringTable.Get(1356));
            Assembly assembly5 = Sentinel42.Invoke(StringTable.Get(1417));
            Assembly assembly6 = Sentinel42.Invoke(StringTable.Get(1458));
            ResourceDictionary mainDictionary = SingletonHolder067.Invoke();
            Holder115.Call(mainDictionary, InstanceHolder51.Invoke(StringTable.Get(1497), UriKind.RelativeOrAbsolute));
            // The main dictionary is merged into the application's resources before the theme
            // dictionary.
            Sentinel1282.Call(MergedDictionariesHolder.Call(ProtectedSingletonHolder043.Call(Sentinel94.Invoke())), mainDictionary);
            ResourceDictionary themeDictionary = SingletonHolder067.Invoke();
            Holder115.Call(themeDictionary, InstanceHolder51.Invoke(StringTable.Get(1649), UriKind.RelativeOrAbsolute));
            Sentinel1282.Call(MergedDictionariesHolder.Call(ProtectedSingletonHolder043.Call(Sentinel94.Invoke())), themeDictionary);
        }

        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            try
            {
                AssemblyName assemblyName = SingletonHolder094.Invoke(ProtectedSharedHolder030.Call(args));
                // The file path is built from a base directory plus the requested assembly's
                // simple name and a fixed suffix.
                string text = SingletonHolder008.Invoke(Holder033.Invoke(), Sentinel021.Invoke(Sentinel023.Call(assemblyName), StringTable.Get(1795)));
                if (InstanceHolder071.Invoke(text))
                {
                    // The assembly is loaded only when that file exists; otherwise control falls
                    // through to return null.
                    return Sentinel1342.Invoke(text);
                }
            }
            catch (Exception)
            {
            }
            // Any exception, and any file that is not present, ends in null, which tells the
            // runtime this handler could not resolve the assembly.
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            // Called after Dispose(true), with this instance.
            InstanceHolder137.Invoke(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Unregistered only on explicit disposal, with the same handler the
                    // constructor registered.
                    SingletonHolder0952.Call(InstanceHolder063.Invoke(), new ResolveEventHandler(ResolveAssembly));
                }
                disposed = true;
            }
        }

        [Serializable]
        internal sealed partial class DelegateHolder
        {
            /// <summary>
            /// Each provider is created on first use by the ??= pattern in SelectModelObjects and
            /// reused afterwards.
            /// </summary>
            public static Func<byte[]> PrimaryBytesProvider;

            public static Func<byte[]> SecondaryBytesProvider;

            public static readonly DelegateHolder Instance = InstanceHolder144.Invoke();
        }
    }
}
