/*
 * Links the Advance Steel host to the BIM link base class in two directions: it imports model data
 * for a requested scope, and it highlights host entities that match BIM items. To select, it first
 * clears existing highlights. It then expands connection points into their parts, maps each object
 * to a handle string and highlights the entity behind each handle. Both highlight passes run on
 * the injected task scheduler and block the caller until they finish. Each pass locks the document
 * and commits its AutoCAD transaction in a finally block.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.DocumentManagement;

using SyneLin.OpenModel;
using PrideZa.BimApi;
using PrideZa.BimApiLink;
using PrideZa.BimApiLink.Hooks;
using PrideZa.BimApiLink.Identifiers;
using PrideZa.BimApiLink.Importers;
using PrideZa.BimApiLink.Persistence;
using PrideZa.BimApiLink.Plugin;
using PrideZa.BimApiLink.Scoping;
using PrideZa.BimImporter;
using PrideZa.Plugin;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin
{
    public partial class AdvanceSteelApplication : CadApplication
    {
        /// <summary>
        /// Used only by SelectBimItem to resolve BIM item ids into model objects.
        /// </summary>
        IProject _project;

        protected readonly IBimImporter _bimImporter;

        /// <summary>
        /// Both highlight passes start their work on this scheduler and wait for it with GetResult,
        /// so the caller does not continue before the highlight state has changed.
        /// </summary>
        private TaskScheduler _taskScheduler;

        private IPluginLogger _logger;

        /// <summary>
        /// Besides passing every dependency to the base class, it keeps the logger, BIM importer,
        /// project and scheduler in its own fields for the members below.
        /// </summary>
        public AdvanceSteelApplication(
            string applicationName,
            IPluginLogger logger,
            IProject project,
            IProjectStorage projectStorage,
            IBimImporter bimImporter,
            IBimApiImporter bimApiImporter,
            IPluginHook pluginHook,
            IScopeHook scopeHook,
            IBimUserDataSource userDataSource,
            TaskScheduler taskScheduler)
            : base(
                applicationName,
                logger,
                project,
                projectStorage,
                bimImporter,
                bimApiImporter,
                pluginHook,
                scopeHook,
                userDataSource,
                taskScheduler
                )
        {
            this._logger = logger;
            _bimImporter = bimImporter;
            this._project = project;
            this._taskScheduler = taskScheduler;
        }

        /// <summary>
        /// Removes highlight from the current selection and from every object the host reports as
        /// highlighted, so a later highlight pass starts from a clear display.
        /// </summary>
        private void DocumentLockerChecker()
        {
            Task.Factory.StartNew(() =>
            {
                DocumentManager.LockCurrentDocument();
                // The transaction is opened after the document lock is taken. GetEntity opens
                // entities for write inside it, so it must stay open until both loops are done.
                Autodesk.AutoCAD.DatabaseServices.Transaction tr = AcadApp.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction();
                ObjectId[] highlightedIds = null;
                try
                {
                    UserInteraction.GetCurrentSelection()
                        .ForEach(id => GetEntity(id, tr)?.Unhighlight());

                    UserInteraction.GetHighlightedObjects(ref highlightedIds);
                    // No ids are returned when nothing is highlighted; that case is skipped.
                    foreach (ObjectId id in highlightedIds ?? Array.Empty<ObjectId>())
                    {
                        GetEntity(id, tr)?.Unhighlight();
                    }
                }
                catch (Exception)
                {
                    // Any exception in either loop is not rethrown. It is reported with this
                    // resource alert, and the finally block still commits, disposes, redraws the
                    // screen and unlocks.
                    AcadApp.ShowAlertDialog(Properties.Resources.OtherUserIsBlockingMe);
                }
                finally
                {
                    // The commit comes before the unlock, so every entity opened for write is
                    // released while the document is still locked.
                    tr?.Commit();
                    tr?.Dispose();
                    AcadApp.UpdateScreen();
                    DocumentManager.UnlockCurrentDocument();
                }
            }, CancellationToken.None, TaskCreationOptions.None, _taskScheduler).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Maps an Advance Steel object id to an AutoCAD entity opened for write in the caller's
        /// transaction. It returns null at the first step that fails: the object cannot be opened,
        /// its id is null, the converted AutoCAD id is null, or the object is not an Entity.
        /// </summary>
        private Entity? GetEntity(ObjectId id, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            var tmpFo = DatabaseManager.Open(id);
            if (tmpFo == null)
            {
                return null;
            }
            var objectID = tmpFo.ObjectId;

            if (objectID == null)
            {
                return null;
            }
            var id2 = new Autodesk.AutoCAD.DatabaseServices.ObjectId();
            // The AutoCAD id is rebuilt from the numeric old id of the Advance Steel id; this is
            // how the two id types are bridged here.
            id2 = new Autodesk.AutoCAD.DatabaseServices.ObjectId(objectID.AsOldId());

            if (id2.IsNull)
            {
                return null;
            }

            // Open the object in write mode.
            if (tr.GetObject(id2, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, false, false) is not Entity ent)
            {
                return null;
            }
            return ent;
        }

        /// <summary>
        /// Highlights the entities behind the given handle strings. Handles that resolve to no
        /// filer object are dropped before any entity is opened.
        /// </summary>
        private void ChangeApplicationContext(IEnumerable<string> handles)
        {
            Task.Factory.StartNew(() =>
            {
                DocumentManager.LockCurrentDocument();
                Autodesk.AutoCAD.DatabaseServices.Transaction tr = AcadApp.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction();
                try
                {
                    var filerObjects = handles.Select(handle => FilerObject.GetFilerObjectByHandle(handle))
                            .Where(obj => obj is not null)
                            .Select(fo => fo.ObjectId)
                            .ToList();

                    filerObjects
                        .ForEach(id => GetEntity(id, tr)?.Highlight());

                }
                catch (Exception)
                {
                    AcadApp.ShowAlertDialog(Properties.Resources.OtherUserIsBlockingMe);
                }
                finally
                {
                    tr?.Commit();
                    tr?.Dispose();
                    AcadApp.UpdateScreen();
                    DocumentManager.UnlockCurrentDocument();
                }
            }, CancellationToken.None, TaskCreationOptions.None, _taskScheduler).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Complete and Selected both run a full Import, and Interactive asks the user to pick.
        /// Visible returns at once, so its model never gets the connection search option. Any other
        /// value throws.
        /// </summary>
        protected override ModelBIM ImportSelection(CountryCode countryCode, RequestedItemsType requestedType)
        {
            ModelBIM model = null;
            switch (requestedType)
            {
                case RequestedItemsType.Complete:
                case RequestedItemsType.Selected:
                    model = _bimImporter.Import(countryCode);
                    break;

                case RequestedItemsType.Interactive:
                    model = _bimImporter.ImportUserSelection(countryCode);
                    break;

                case RequestedItemsType.Visible:
                    return _bimImporter.ImportVisible(countryCode);

                default:
                    throw new ArgumentOutOfRangeException(nameof(requestedType));
            }

            // For example, an Interactive import that yields a model gets the current connection
            // search option. A null model is returned unchanged.
            if (model is not null)
                model.Model.ProcessingOptions.ConnectionSearchOption = GetConnectionSearchOption();

            return model;
        }

        // selects the elements via objectId
        protected override void ActivateMethod(List<BIMItemId> items)
        {
            // The unlock is in a finally block, so an exception thrown while selecting does not
            // leave the document locked.
            DocumentManager.LockCurrentDocument();
            try
            {
            // Select is called inside both usings because the objects query is lazy. SelectBimItem
            // runs only when Select enumerates it, which is while the transaction and the scope
            // are still open.
            using (Autodesk.AdvanceSteel.CADAccess.Transaction tr = TransactionManager.StartTransaction())
            {
                using (var scope = CreateScope(CountryCode.None))
                {
                    // Ids that fail to resolve become null in SelectBimItem and are filtered out
                    // here.
                    IEnumerable<IIdeaObject> objects = items
                        .Select(SelectBimItem)
                        .Where(o => o != null);

                    Select(objects);
                }
            }
            }
            finally
            {
                DocumentManager.UnlockCurrentDocument();
            }
        }

        protected override void Select(IEnumerable<IIdeaObject> objects)
        {
            // Highlights are cleared before the empty check, so an empty or null selection still
            // removes the previous highlight.
            this.DocumentLockerChecker();

            if (objects is null || objects.Length() == 0)
                return;

            var objectsToSelect = new List<IIdeaObject>();
            foreach (var obj in objects)
            {
                // A connection point is not added itself. Its plates, folded plates, welds, bolt
                // grids, anchor grids, cuts and the Member1D of each connected member are added
                // instead.
                if (obj is IIdeaConnectionPoint cp)
                {
                    cp.Plates.ForEach(plate => objectsToSelect.Add(plate));
                    cp.FoldedPlates.ForEach(plate => objectsToSelect.Add(plate));
                    cp.Welds.ForEach(weld => objectsToSelect.Add(weld));
                    cp.BoltGrids.ForEach(boltGrid => objectsToSelect.Add(boltGrid));
                    cp.AnchorGrids.ForEach(boltGrid => objectsToSelect.Add(boltGrid));
                    cp.ConnectedMembers.ForEach(member => objectsToSelect.Add(member.Member1D));
                    cp.Cuts.ForEach(cut => objectsToSelect.Add(cut));
                }
                else
                {
                    objectsToSelect.Add(obj);
                }
            }

            // Each object becomes the string form of its identifier. An object that is not
            // persistent, or whose token is not an IIdentifier, yields null.
            ChangeApplicationContext(objectsToSelect.Select(o =>
            {
                IIdeaPersistenceToken token = o is IIdeaPersistentObject persistentObject ? persistentObject.Token : null;
                return token is IIdentifier identifier ? identifier.GetId().ToString() : null;
            }));
        }

        /// <summary>
        /// Any exception from the project lookup becomes null, which ActivateMethod then filters
        /// out.
        /// </summary>
        private IIdeaObject SelectBimItem(BIMItemId id)
        {
            try
            {
                return _project.GetBimObject(id.Id);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Joins the host's major and minor version numbers with the version separator and compares
        /// the result with the five known version names, returning the matching app name. For
        /// example, major 24 and minor 3 give "24", the separator and "3".
        /// </summary>
        private string GetApplicationName()
        {
            string major = AcadApp.Version.Major.ToString();
            string appName = major + ApplicationsDefinitions.VersionSeparator + AcadApp.Version.Minor.ToString();

            if (appName == ApplicationsDefinitions.AdvanceSteel2022Name)
            {
                return ApplicationsDefinitions.AdvanceSteel2022AppName;
            }
            if (appName == ApplicationsDefinitions.AdvanceSteel2023Name)
            {
                return ApplicationsDefinitions.AdvanceSteel2023AppName;
            }
            if (appName == ApplicationsDefinitions.AdvanceSteel2024Name)
            {
                return ApplicationsDefinitions.AdvanceSteel2024AppName;
            }
            if (appName == ApplicationsDefinitions.AdvanceSteel2025Name)
            {
                return ApplicationsDefinitions.AdvanceSteel2025AppName;
            }
            if (appName == ApplicationsDefinitions.AdvanceSteel2026Name)
            {
                return ApplicationsDefinitions.AdvanceSteel2026AppName;
            }
            // No match gives an empty string. ApplicationName then ends right after
            // "PrideZa.BimApiLink-".
            return "";
        }

        // get application name for registering and removing commands
        protected override string ApplicationName => $"PrideZa.BimApiLink-{GetApplicationName()}";
    }
}
