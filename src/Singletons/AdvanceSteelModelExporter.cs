/*
 * Exports a user's selection from the steel model into a `ConDataContract`. The constructor makes
 * sure a WPF `Application` exists with a hidden main window, records the executing assembly's
 * folder, and hooks assembly resolution to that folder. `GetSelection` checks the licence, asks
 * for an attachment point and gathers the selected beams. `ConvertSelection` runs the conversion
 * pipeline and `ModelConverter`; if the missing-items report records errors, it shows the report
 * and, on acceptance, converts again without a report. The static `IdeaInstallDir` and the shared
 * `IdeaConCheckCmdBase.ResourcesInitialized` flag are state shared across calls, and `Dispose`
 * unhooks the resolve handler.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using ConModeler.Data;
using CI;
using ConModeler.DataProviderService;
using SyneLin.AdvanceSteel;
using SyneLin.WsLibCssService;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Sentry;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using ASD = Autodesk.AdvanceSteel.DotNetRoots.Licensing;
using SyneLin.ConversionService;
using SyneLin.ConversionSupportUI;
using PrideZa.Diagnostics;

namespace Singletons
{
    internal class AdvanceSteelModelExporter : IDisposable
    {
        /// <summary>
        /// Makes `Dispose` idempotent, so the resolve handler is removed at most once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Its `ToString()` name is parsed as a `CountryCode` member in `ConvertSelection`, so a
        /// value with no matching name makes `Enum.Parse` throw there.
        /// </summary>
        internal CodeType DesignCode { get; set; }

        /// <summary>
        /// Static because the static resolve handler reads it; each constructor overwrites it, so
        /// the last instance built sets the value.
        /// </summary>
        public static string IdeaInstallDir { get; set; }

        IIdeaLogger _logger = IdeaDiagnostics.GetLogger(typeof(AdvanceSteelModelExporter).ToString(), default(LoggerCreationOptions));

        internal AdvanceSteelModelExporter(CodeType codeType)
        {
            DesignCode = codeType;

            // Constructing a second `Application` in one AppDomain throws
            // `InvalidOperationException`, so one is created only when none exists; otherwise the
            // host's current `MainWindow` is used as is.
            if (System.Windows.Application.Current == null)
            {
                new System.Windows.Application();
                System.Windows.Application app = System.Windows.Application.Current;
                // A zero-size, borderless window kept off the taskbar, used as owner for the
                // report dialogs, which show and hide it around each dialog.
                Window standardWindow = new Window();
                standardWindow.Width = 0;
                standardWindow.Height = 0;
                standardWindow.ShowInTaskbar = false;
                standardWindow.WindowStyle = WindowStyle.None;
                standardWindow.AllowsTransparency = false;
                standardWindow.Topmost = true;
                app.MainWindow = standardWindow;
            }

            IdeaInstallDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // Each constructed instance adds one handler; `Dispose` removes it.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AppDomain_AssemblyResolve);
        }

        internal static string GetLocalizedText()
        {
            return "";
        }

        /// <summary>
        /// Returns null when the licence check fails or `DisableContinuousFillet` throws; otherwise
        /// returns the same descriptor it built, with dimensions saved unless `selectSector` is
        /// true.
        /// </summary>
        internal SelectionDescriptor GetSelection(bool selectSector = false, bool disableContinuousFillet = false)
        {
            object errorCode = default;
            try
            {
                LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
                // `errorCode` is null unless the call sets it, and null or zero means no licence.
                // The thrown exception, and an `InvalidCastException` if the boxed value is not a
                // `uint`, both fall into the catch below and show the same message.
                ASD.ASChekNewAuth(ASD.ASGetAuth(), 1034, ref errorCode);
                if (errorCode == null || (uint)errorCode == 0)
                    throw new Exception(SharedLocalizedMessages.AdvSteelConnectionsAreOnlyAvalibleInCadAndConLicensed);
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show(SharedLocalizedMessages.ThereIsNoCCLicenseForTheApplicationInTheCADystem);
                return null;
            }

            _logger.LogInformation("Entering IdeaConnection with the intention to export a database of an advanced steel structure (or part thereof) to SyneLin");

            SelectionDescriptor selectionDescriptor = new SelectionDescriptor();
            selectionDescriptor.UserSelectedCYSs = new List<Beam>();
            selectionDescriptor.AttachmentPoint = AttachmentPoint.AskUser();

            // `retVal` and `selectionDescriptor` refer to the same object, so changes through
            // either are returned.
            SelectionDescriptor retVal = selectionDescriptor;

            selectionDescriptor.IsThereSelection(true);
            // With `disableContinuousFillet` true, import and beam collection are skipped and
            // `UserSelectedCYSs` stays empty.
            if (!disableContinuousFillet)
            {
                try
                {
                    selectionDescriptor.DisableContinuousFillet(selectSector);
                }
                catch (Exception ex)
                {
                    // The error is logged and the whole selection is abandoned, so callers must
                    // handle null.
                    var sentryId = _logger.SendError(SharedLocalizedMessages.UnhandledException174, ex);
                    return null;
                }

                System.Windows.MessageBox.Show(SharedLocalizedMessages.ExclamationExclamationCutoutsPerformedCategoryProfilesAreOnlySupportedAftert269);
                retVal.ImportAdvancedSteelModel();
                // Runs after the import so that the resolved objects are available to be sorted
                // into beams.
                AddBeamsToSelection(retVal);
            }

            if (!selectSector)
            {
                System.Windows.MessageBox.Show("");
                retVal.SaveDimensionsFromAS();
            }

            return retVal;
        }

        #region Advance Steel elements to custom objects and IDL resource model conversions

        /// <summary>
        /// Resolves each selected `ObjectId`, skips nulls, and keeps only plain, compound straight
        /// and poly beams; other types are ignored. It appends without clearing, so calling it
        /// twice on one descriptor duplicates entries.
        /// </summary>
        public static void AddBeamsToSelection(SelectionDescriptor selectionDescriptor)
        {
            foreach (ObjectId objectId in selectionDescriptor.UserSelectedItems)
            {
                FilerObject filerObject = objectId.GetFilerObject();
                if (filerObject != null)
                {
                    switch (filerObject.ObjectType)
                    {
                        case FilerObject.eObjectType.kBeam:
                            Beam beam = filerObject as Beam;
                            selectionDescriptor.UserSelectedCYSs.Add(beam);
                            break;
                        case FilerObject.eObjectType.kCompoundStraightBeam:
                            // Adding these to a `List<Beam>` compiles only because both types
                            // convert to `Beam`.
                            CompoundStraightBeam compoundStraightBeam = filerObject as CompoundStraightBeam;
                            selectionDescriptor.UserSelectedCYSs.Add(compoundStraightBeam);
                            break;
                        case FilerObject.eObjectType.kPolyBeam:
                            PolyBeam polyBeam = filerObject as PolyBeam;
                            selectionDescriptor.UserSelectedCYSs.Add(polyBeam);
                            break;
                    }
                }
            }
        }

        internal ConDataContract ExportSelection(SelectionDescriptor selectionDescriptor)
        {
            // Clears any earlier list so that `AddBeamsToSelection` does not add beams twice.
            selectionDescriptor.UserSelectedCYSs = new List<Beam>();
            AddBeamsToSelection(selectionDescriptor);

            return ConvertSelection(selectionDescriptor);
        }

        internal ConDataContract ExportCurrentSelection(bool selectSector = false)
        {
            // Always passes false, so the fillet, import and beam-collection path runs.
            var selectionDescriptor = GetSelection(selectSector, false);
            if (selectionDescriptor != null)
                return ConvertSelection(selectionDescriptor);
            else
                return null;
        }

        /// <summary>
        /// Converts in up to two passes: first with a `MissingItemsReport` that collects problems,
        /// then, if errors occurred and the user accepts the report, a fresh pipeline run converted
        /// with a null report.
        /// </summary>
        internal ConDataContract ConvertSelection(SelectionDescriptor selectionDescriptor)
        {
            ConDataContract retVal = null;

            ConversionPipeline conversionPipeline = new ConversionPipeline();
            var conversionOut = conversionPipeline.Convert(
                selectionDescriptor.UserDIDsSelectedItems,
                selectionDescriptor.UserSelectedCYSs,
                selectionDescriptor.UserSectionDIDsSelectedItems);

            var report = new MissingItemsReport(MissingItemsReport.AdvanceSteelID,
                           (CountryCode)CountryCode.Parse(typeof(CountryCode), DesignCode.ToString()));
            // The converter is disposed only after both passes, because the second pass reuses it.
            using (var ideaDataConversions = new ModelConverter(DesignCode))
            {
                retVal = ideaDataConversions.ModelDataConversionNew(conversionOut, report);

                // Resources are merged lazily, only when a report window is about to be shown.
                if (report.IsErrorOccured)
                {
                    // Before showing the report, make sure that resources are initialized
                    if (!IdeaConCheckCmdBase.ResourcesInitialized)
                    {
                        LoadResources();

                        IdeaConCheckCmdBase.ResourcesInitialized = true;
                    }

                    // show report window
                    System.Windows.Application.Current.MainWindow.Show();
                    // If the report dialog returns false, conversion is abandoned and null is
                    // returned; the window is hidden on both paths.
                    if (!ExceptionReport.ShowReport(report, System.Windows.Application.Current.MainWindow))
                    {
                        System.Windows.Application.Current.MainWindow.Hide();
                        return null;
                    }
                    System.Windows.Application.Current.MainWindow.Hide();

                    // The pipeline output is rebuilt rather than reused before the second
                    // conversion.
                    conversionOut = conversionPipeline.Convert(
                                        selectionDescriptor.UserDIDsSelectedItems,
                                        selectionDescriptor.UserSelectedCYSs,
                                        selectionDescriptor.UserSectionDIDsSelectedItems);
                    retVal = ideaDataConversions.ModelDataConversionNew(conversionOut, null);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses the same lazy resource setup as the error path, then shows the supported-items list
        /// owned by the hidden main window.
        /// </summary>
        internal void ShowMissingItemsReport()
        {
            if (!IdeaConCheckCmdBase.ResourcesInitialized)
            {
                LoadResources();

                IdeaConCheckCmdBase.ResourcesInitialized = true;
            }

            System.Windows.Application.Current.MainWindow.Show();
            ExceptionReport.ShowSupportedItems(MissingItemsReport.AdvanceSteelID, System.Windows.Application.Current.MainWindow);
            System.Windows.Application.Current.MainWindow.Hide();
        }

        /// <summary>
        /// Merges two skin dictionaries into the application resources. The shared flag is what
        /// prevents repeated calls from adding duplicate dictionaries.
        /// </summary>
        private static void LoadResources()
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            Assembly appRes = System.Reflection.Assembly.GetAssembly(typeof(IndependentResources.IndependentResourceManager));
            Assembly conSup = System.Reflection.Assembly.GetAssembly(typeof(ModelConverter));
            Assembly conSupUi = System.Reflection.Assembly.GetAssembly(typeof(SyneLin.ConversionSupportUI.ExceptionReport));

            ResourceDictionary resourceDict = System.Windows.Application.Current.Resources;

            string dllIDEAconversionSupportUISkin = @"SyneLin.ConversionSupportUI;component/Resources/Skins/MainSkin.xaml";
            System.Windows.ResourceDictionary idularesources = new System.Windows.ResourceDictionary();
            idularesources.Source = new Uri(dllIDEAconversionSupportUISkin, UriKind.RelativeOrAbsolute);
            resourceDict.MergedDictionaries.Add(idularesources);

            // Pack-style component path, resolved against this assembly rather than the host's
            // application assembly.
            string dllConSupSkin = thisExe.GetName().Name + @";component/ConversionSupportUI/Resources/Skins/MainSkin.xaml";
            System.Windows.ResourceDictionary conSupUIresources = new System.Windows.ResourceDictionary();
            conSupUIresources.Source = new Uri(dllConSupSkin, UriKind.RelativeOrAbsolute);
            resourceDict.MergedDictionaries.Add(conSupUIresources);
        }

        private static System.Reflection.Assembly AppDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                var assemblyName = new System.Reflection.AssemblyName(args.Name);
                var libraryPath = System.IO.Path.Combine(
                    IdeaInstallDir,
                    String.Format("{0}.dll", assemblyName.Name));
                if (System.IO.File.Exists(libraryPath))
                {
                    return System.Reflection.Assembly.LoadFrom(libraryPath);
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        #endregion

        /// <summary>
        /// No finalizer exists, so suppressing finalization only follows the standard dispose
        /// pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // A fresh delegate still removes the handler, because delegate equality
                    // compares the target and method, and this method is static.
                    AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(AppDomain_AssemblyResolve);
                }
                _isDisposed = true;
            }
        }
    }
}
