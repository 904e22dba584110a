/*
 * Adapts the base BIM application to Tekla Structures. The constructor stores the logger,
 * persistence host and importer, then attaches handlers to two base-class events. The country-code
 * handler resets the importer and minimizes the parent process's main window, which it finds
 * through WMI. The member-import handler resets the importer and commits the persistence host.
 * Select replaces the current Tekla selection with the Tekla objects found by each persistent
 * object's token, and Deselect clears it; both log failures rather than throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SyneLin.OpenModel;
using PrideZa.Plugin;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using Process = System.Diagnostics.Process;
namespace App.Holders {
internal class TeklaBimApplication : PrideZa.TeklaStructuresPlugin.BimApiApplication {
    private readonly PrideZa.Plugin.IPluginLogger _logger;
    private readonly IPersistenceHost _persistenceHost;
    private readonly Importer _ideaImporter;
    public TeklaBimApplication(PrideZa.Plugin.IPluginLogger logger, IPersistenceHost persistenceHost, PrideZa.TeklaStructuresPlugin.Importers.Importer ideaImporter, PrideZa.BimApi.IIdeaModel ideaModel, PrideZa.BimImporter.IGeometryProvider geometryProvider, string ideaFilePath)
        : base(logger, ideaModel, ideaImporter, geometryProvider, ideaFilePath) {
        logger.LogDebug("BimApiApplication constructor called");
        _logger = logger;
        _persistenceHost = persistenceHost;
        _ideaImporter = ideaImporter;
        // The name comes from the ApplicationName override, so log lines identify this
        // application.
        logger?.LogDebug(ApplicationName + " Subscribing to Importer_CountryCodeRequested event");
        // The fields are assigned above before the handlers are attached, because both handlers
        // read them when the events fire.
        this.Importer_CountryCodeRequested += BimApiApplication_Importer_CountryCodeRequested;
        this.MemberImportRequested += BimApiApplication_MemberImportRequested;
    }
    protected override string ApplicationName {
        get {
            return "TeklaCBFEM2021";
        }
    }
    /// <inheritdoc />
    public override bool IsCAD() {
        return true;
    }
    /// <summary>
    /// Finds the parent of the current process through WMI; any failure, including an
    /// empty result, yields null instead of an exception.
    /// </summary>
    public static Process GetParentProcess() {
        try {
            int currentProcessId = Process.GetCurrentProcess().Id;
            string query = String.Format("select ParentProcessId from win32_process where processid = {0}", currentProcessId);
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2", query);
            var e = searcher.Get().GetEnumerator();
            searcher.Dispose();
            e.MoveNext();
            // WMI reports the parent id as an unsigned value, so it is unboxed as uint before the
            // cast to int.
            return Process.GetProcessById((int)(uint)e.Current["ParentProcessId"]);
        } catch {
            return null;
        }
    }
    private void BimApiApplication_Importer_CountryCodeRequested(CountryCode countryCode, RequestedItemsType itemsType) {
        _logger?.LogDebug("Importer_CountryCodeRequested called");
        // The importer is reset before the parent window is minimized, so the next import starts
        // from a fresh state.
        _ideaImporter.Reset();
        Process process = GetParentProcess();
        // A null result covers every WMI failure, and in that case nothing is minimized.
        if (process != null) {
            SyneLin.OpenModel.CountryCodeConverter.MinimizeApp(process.MainWindowHandle);
        }
        _logger?.LogDebug("Importer_CountryCodeRequested completed");
    }
    private void BimApiApplication_MemberImportRequested(System.Collections.Generic.IEnumerable<PrideZa.BimApi.IIdeaObject> ideaObjects) {
        // The importer is reset first, and then the persistence host's pending state is committed.
        _ideaImporter.Reset();
        _persistenceHost.Commit();
        _logger?.LogDebug("MemberImportRequested");
    }
    protected override void Select(IEnumerable<PrideZa.BimApi.IIdeaObject> objects) {
        try {
            // Selecting an empty list clears the current selection, so a null or empty input
            // leaves nothing selected.
            var array = new ArrayList();
            var newSelection = new Tekla.Structures.Model.UI.ModelObjectSelector().Select(array);
            if (objects == null || objects.Count() == 0) {
                return;
            }
            // Each object maps to zero or more Tekla objects. A connection point expands to one
            // lookup per token in its No list, another persistent object looks up its own token,
            // and a non-persistent object yields nothing. An exception for one object yields an
            // empty result, so the other objects are still processed.
            var ideaObjectsGuid = new ArrayList(objects.SelectMany<PrideZa.BimApi.IIdeaObject, object>((PrideZa.BimApi.IIdeaObject o) => {
                try {
                    if (o is PrideZa.BimApi.IIdeaPersistentObject ip) {
                        if (!(ip is ConnectionPoint cp)) {
                            var identifier = new Tekla.Structures.Identifier(ip.Token.ToString());
                            var model = new Tekla.Structures.Model.Model();
                            return new List<object>() { model.SelectModelObject(identifier) };
                        } else {
                            return (cp.No as List<PersistenceToken>).Select((PersistenceToken a) => new Tekla.Structures.Model.Model().SelectModelObject(new Tekla.Structures.Identifier(a.ToString())));
                        }
                    } else {
                        return Enumerable.Empty<object>();
                    }
                } catch {
                    return Enumerable.Empty<object>();
                }
            }).Where((object x) => x != null).ToArray());
            var selectionResult = new Tekla.Structures.Model.UI.ModelObjectSelector().Select(ideaObjectsGuid);
        } catch (Exception e) {
            // Exceptions are logged and not rethrown, so a failed selection does not stop the
            // caller.
            _logger.LogError("Failed to select object in TeklaCBFEM", e);
        }
    }
    protected override void Deselect() {
        try {
            var array = new ArrayList();
            // As in Select, selecting an empty list clears whatever is currently selected in
            // Tekla.
            var newSelection = new Tekla.Structures.Model.UI.ModelObjectSelector().Select(array);
        } catch (Exception e) {
            _logger.LogError("Failed to select object in TeklaCBFEM", e);
        }
    }
}
}
