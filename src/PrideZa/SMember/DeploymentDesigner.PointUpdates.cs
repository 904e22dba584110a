/*
 * Applies point edits to an immutable container storage and carries them on to dependent supports
 * and member geometry, returning the updated storage together with a change logger. UpdatePoints
 * writes each point into the points-on-line or plain points container. It then scans every design
 * member, collects the supports of members matched by the point, repositions those supports per
 * member and passes the matched member ids to a follow-up call. UpdateRelatedMemberPoint writes
 * points taken from a parameter object and repositions two support sets of one design member.
 * UpdateRigidSupportMemberGeometry walks substructure members at a connection point and reworks,
 * per connection point, the first candidate member whose axes fail a tolerance test against a
 * reference member. Each pass over a sequence uses an explicit enumerator that is disposed in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using PrideZa.Diagnostics;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.SMember;

internal partial class DeploymentDesigner : ISubStructureService
{
    /// <summary>
    /// The returned storage is the one derived from currentStorage at the start, not currentStorage
    /// itself. All point writes finish before any support is repositioned, because supports are
    /// only gathered in the first loop and moved in the second.
    /// </summary>
    public (ContainerStorageImmutable, ChangeLogger) UpdatePoints(IEnumerable<IPoint3D> points, ContainerStorageImmutable currentStorage)
    {
        // The container holder is shared by every point scope, so delegates cached on it (such as
        // bow) are built once and reused for all points.
        var containers = new ConfigLayout();
        var storage = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
        var changeLogger = DockingPaneWindowDictionary.TogglePlugin();
        containers.pointsContainer = storage.GetContainer<IPoint3D>();
        containers.pointsOnLineContainer = storage.GetContainer<IPointOnLine>();
        containers.supportsContainer = storage.GetContainer<IStructurePointSupportNode>();
        var supportsByMember = DockingPaneTokenWindowDictionary.TogglePlugin();
        var designMembers = storage.GetContainer<IDesignMember>();
        var affectedMemberIds = ProcessListImageSerializer.TogglePlugin();
        var pointEnumerator = DriveOptions.TogglePlugin(points);
        try
        {
            while (ProcessDictionary.TogglePlugin(pointEnumerator))
            {
                // A new scope is made for each point, so the predicate cached in boy captures only
                // this point. It is built at the first member test and reused for the remaining
                // design members of the same point.
                var pointScope = new MethodEventArgs();
                pointScope.box = containers;
                pointScope.point = ResourceToken.TogglePlugin(pointEnumerator);
                var itemScope = new ProjectSet();
                itemScope.boz = pointScope;
                // The as cast leaves mi null when the point does not implement IModelItem; the
                // type test below does not depend on it.
                itemScope.mi = itemScope.boz.point as IModelItem;
                // Points on a line go to the points-on-line container and all other points go to
                // the plain points container. In both branches a method of the item scope is
                // handed to the change logger before the write.
                if (itemScope.boz.point is IPointOnLine pointOnLine)
                {
                    PaneWindowDictionary.TogglePlugin(changeLogger, itemScope.TogglePlugin);
                    RegistryList.TogglePlugin(itemScope.boz.box.pointsOnLineContainer, pointOnLine, ContextSerializer.TogglePlugin(itemScope.mi));
                }
                else
                {
                    PaneWindowDictionary.TogglePlugin(changeLogger, itemScope.QuotePackage);
                    EditorTree.TogglePlugin(itemScope.boz.box.pointsContainer, itemScope.boz.point, ContextSerializer.TogglePlugin(itemScope.mi));
                }

                // Supports are gathered from every affected member of the point, so each of those
                // members gets its supports repositioned and is recorded in affectedMemberIds.
                var memberEnumerator = DirectoryEventArgsWindowDictionary.TogglePlugin(designMembers);
                try
                {
                    while (ProcessDictionary.TogglePlugin(memberEnumerator))
                    {
                        var supportsCollected = false;
                        var designMember = ProjectTreeWindowDictionary.TogglePlugin(memberEnumerator);
                        var members = BitmapQueue.TogglePlugin(designMember).OfType<IMember1D>();
                        // The member test runs against only the IMember1D items of the design
                        // member, so other item types can never make a member match.
                        if (members.Any(itemScope.boz.boy ??= itemScope.boz.TogglePlugin))
                        {
                            if (!supportsCollected)
                            {
                                // The mapping delegate is cached on the shared container holder,
                                // and the filter is cached in a static slot (lo.bng), so neither
                                // delegate is rebuilt inside the loops. An empty result leaves
                                // supportsByMember untouched for this member.
                                var supports = DriveTree.TogglePlugin(members).Select(itemScope.boz.box.bow ??= itemScope.boz.box.TogglePlugin)
                                    .Where(lo.bng ??= lo.bnd.TogglePlugin).ToArray();
                                if (supports.Length != 0)
                                {
                                    // Works like a try-get: when the member has no entry yet, a
                                    // collection sized to the first batch is created and stored,
                                    // then the batch is appended. Later points that match the same
                                    // member add to that same collection, so one member gathers
                                    // supports from several points.
                                    if (!BitmapContextWindowDictionary.TogglePlugin(supportsByMember, designMember, out var memberSupports))
                                    {
                                        memberSupports = OutlineTableWindowDictionary.TogglePlugin(supports.Length);
                                        ConfigStreamWindowDictionary.TogglePlugin(supportsByMember, designMember, memberSupports);
                                    }

                                    AssistantAttributeWindowDictionary.TogglePlugin(memberSupports, supports);
                                    supportsCollected = true;
                                }
                            }

                            // The member id is recorded whenever the member matches, even when it
                            // has no supports.
                            IconSetImageSerializer.TogglePlugin(affectedMemberIds, ContextSerializer.TogglePlugin(designMember));
                        }
                    }
                }
                finally
                {
                    if (memberEnumerator != null)
                    {
                        CommandAttribute.TogglePlugin(memberEnumerator);
                    }
                }
            }
        }
        finally
        {
            if (pointEnumerator != null)
            {
                CommandAttribute.TogglePlugin(pointEnumerator);
            }
        }

        // The second pass is skipped when no member gathered supports. Affected ids are still
        // passed on below.
        if (PluginStreamWindowDictionary.TogglePlugin(supportsByMember) > 0)
        {
            var supportEnumerator = ActivatorTypeWindowDictionary.TogglePlugin(supportsByMember);
            try
            {
                // The enumerator is advanced through ref, which marks it as a value type. That is
                // why Dispose is called directly below without a null check.
                while (PluginStackWindowDictionary.TogglePlugin(ref supportEnumerator))
                {
                    var entry = BookmarkEditorWindowDictionary.TogglePlugin(ref supportEnumerator);
                    // Each entry pairs a design member with its gathered supports, and they are
                    // repositioned together against that member.
                    TogglePlugin(storage, changeLogger, ClientSerializerWindowDictionary.TogglePlugin(ref entry), PackageTokenWindowDictionary.TogglePlugin(ref entry));
                }
            }
            finally
            {
                supportEnumerator.Dispose();
            }
        }

        // Runs once, after every point and support update, with a list copy of the recorded ids
        // and the derived storage.
        XmlFileContextWindowDictionary.TogglePlugin(this, affectedMemberIds.ToList(), storage, true);
        return (storage, changeLogger);
    }

    /// <summary>
    /// Unlike UpdatePoints, no member scan happens here: the design member and both support sets
    /// come straight from param. The result is returned as a Tuple rather than a value tuple.
    /// </summary>
    public Tuple<ContainerStorageImmutable, ChangeLogger> UpdateRelatedMemberPoint(UpdateRelatedMemberPointParameters param, ContainerStorageImmutable currentStorage)
    {
        var containers = new ServerConverter();
        // The storage is derived through a different helper than in UpdatePoints, and all later
        // writes in this method go to that derived storage.
        var storage = BuilderServiceWindowDictionary.TogglePlugin(currentStorage);
        var changeLogger = DockingPaneWindowDictionary.TogglePlugin();
        containers.pointsContainer = storage.GetContainer<IPoint3D>();
        containers.pointsOnLineContainer = storage.GetContainer<IPointOnLine>();
        var pointEnumerator = DriveOptions.TogglePlugin(QueueConverterWindowDictionary.TogglePlugin(param));
        try
        {
            while (ProcessDictionary.TogglePlugin(pointEnumerator))
            {
                var pointScope = new ActionService();
                pointScope.bpa = containers;
                pointScope.point = ResourceToken.TogglePlugin(pointEnumerator);
                pointScope.mi = pointScope.point as IModelItem;
                if (pointScope.point is IPointOnLine pointOnLine)
                {
                    PaneWindowDictionary.TogglePlugin(changeLogger, pointScope.TogglePlugin);
                    RegistryList.TogglePlugin(pointScope.bpa.pointsOnLineContainer, pointOnLine, ContextSerializer.TogglePlugin(pointScope.mi));
                }
                else
                {
                    PaneWindowDictionary.TogglePlugin(changeLogger, pointScope.QuotePackage);
                    EditorTree.TogglePlugin(pointScope.bpa.pointsContainer, pointScope.point, ContextSerializer.TogglePlugin(pointScope.mi));
                }
            }
        }
        finally
        {
            if (pointEnumerator != null)
            {
                CommandAttribute.TogglePlugin(pointEnumerator);
            }
        }

        // The two calls reposition separate support sets from param against the same design
        // member. A null set makes that call return without changes.
        TogglePlugin(storage, changeLogger, SymbolConverter.TogglePlugin(SolutionServiceWindowDictionary.TogglePlugin(param)), AssistantResolverWindowDictionary.TogglePlugin(param));
        TogglePlugin(storage, changeLogger, SymbolConverter.TogglePlugin(SolutionServiceWindowDictionary.TogglePlugin(param)), PluginServiceWindowDictionary.TogglePlugin(param));
        // The follow-up gets the single design member's id and a null third argument, in place of
        // the id list used by UpdatePoints.
        BookmarkTypeWindowDictionary.TogglePlugin(this, ContextSerializer.TogglePlugin(SolutionServiceWindowDictionary.TogglePlugin(param)), null, storage, true, false);
        return Tuple.Create(storage, changeLogger);
    }

    /// <summary>
    /// The first element is false only when no substructure member passes the cached guard; in that
    /// case the caller's storage comes back unchanged with an empty logger. After the guard it is
    /// true, whatever the per-member passes report.
    /// </summary>
    public (bool, ContainerStorageImmutable, ChangeLogger) UpdateRigidSupportMemberGeometry(IConnectionPoint cp, ContainerStorageImmutable currentStorage)
    {
        var changeLogger = DockingPaneWindowDictionary.TogglePlugin();
        var subStructureMembers = currentStorage.GetContainer<IDesignMemberInSubStructure>();
        if (!subStructureMembers.Any(lo.bnh ??= lo.bnd.TogglePlugin))
        {
            return (false, currentStorage, changeLogger);
        }

        // The reason is recorded only after the guard passes, so the early return leaves
        // reasonCache untouched.
        MenuAttribute.TogglePlugin(reasonCache, XmlFileScope.TogglePlugin(61509), null);
        var connectedMembers = TogglePlugin(cp, subStructureMembers).Where(lo.bni ??= lo.bnd.QuotePackage);
        // The storage is derived only after the guard, so the early return hands back the caller's
        // own instance.
        var storage = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
        var memberEnumerator = ToolboxInfo.TogglePlugin(connectedMembers);
        try
        {
            while (ProcessDictionary.TogglePlugin(memberEnumerator))
            {
                var member = ToolbarEventArgs.TogglePlugin(memberEnumerator);
                // The bool each member pass returns is not used here; writes go through storage
                // and changeLogger.
                this.TogglePlugin(member, storage, changeLogger);
            }
        }
        finally
        {
            if (memberEnumerator != null)
            {
                CommandAttribute.TogglePlugin(memberEnumerator);
            }
        }

        return (true, storage, changeLogger);
    }

    /// <summary>
    /// Maps each item of the connection point through a lookup in the given container, then keeps
    /// the results that pass a cached filter. The sequence is lazy, so callers that enumerate it
    /// twice should materialize it first.
    /// </summary>
    private static IEnumerable<IDesignMemberInSubStructure> TogglePlugin(IConnectionPoint connectionPoint, IContainer<IDesignMemberInSubStructure> container)
    {
        var scope = new ConditionDictionary();
        scope.dmisContainer = container;
        var members = XmlFileInfo.TogglePlugin(connectionPoint).Select(scope.TogglePlugin);
        return members.Where(lo.bnj ??= lo.bnd.OrderDirectory);
    }

    /// <summary>
    /// The results are ORed over all of the member's connection points, with no early exit, so
    /// every connection point is processed even after one reports a change.
    /// </summary>
    private bool TogglePlugin(IDesignMemberInSubStructure member, ContainerStorageImmutable storage, ChangeLogger changeLogger)
    {
        var changed = false;
        var connectionPointEnumerator = ClientSerializer.TogglePlugin(AspectManager.TogglePlugin(member));
        try
        {
            while (ProcessDictionary.TogglePlugin(connectionPointEnumerator))
            {
                var connectionPoint = PackageToken.TogglePlugin(connectionPointEnumerator);
                // The cast to IContainerStorage selects the static per-connection-point overload
                // rather than this one.
                changed |= TogglePlugin((IContainerStorage)storage, connectionPoint, changeLogger);
            }
        }
        finally
        {
            if (connectionPointEnumerator != null)
            {
                CommandAttribute.TogglePlugin(connectionPointEnumerator);
            }
        }

        return changed;
    }

    /// <summary>
    /// Changes at most one candidate per call: the first candidate that fails the axis test gets
    /// its end points moved and its elements shifted, and then the method returns true. logScope is
    /// a struct assigned field by field and is passed by ref, so both point updates share one
    /// logger.
    /// </summary>
    private static bool TogglePlugin(IContainerStorage storage, IConnectionPoint connectionPoint, ChangeLogger changeLogger)
    {
        CommandEventArgs logScope;
        logScope.changelog = changeLogger;
        var container = storage.GetContainer<IDesignMemberInSubStructure>();
        // Materialized once, so the candidate filter and the reference search run over the same
        // snapshot of the lazy lookup.
        IList<IDesignMemberInSubStructure> connectedMembers = TogglePlugin(connectionPoint, container).ToArray();
        var candidates = connectedMembers.Where(lo.bnk ??= lo.bnd.ToggleEmulator);
        if (candidates.Any())
        {
            // When no connected member qualifies as a reference, the method returns false even
            // though candidates exist.
            var referenceMember = connectedMembers.FirstOrDefault(lo.bnl ??= lo.bnd.LoadPlugin);
            if (referenceMember != null)
            {
                // Passing true picks the atBegin branch, which still samples the member at
                // relative position 0.5.
                var referenceMatrix = TogglePlugin(SymbolConverter.TogglePlugin(referenceMember), true);
                var candidateEnumerator = ToolboxInfo.TogglePlugin(candidates);
                try
                {
                    while (ProcessDictionary.TogglePlugin(candidateEnumerator))
                    {
                        var candidate = ToolbarEventArgs.TogglePlugin(candidateEnumerator);
                        var matrix = TogglePlugin(SymbolConverter.TogglePlugin(candidate), true);
                        // Three products are formed from two axis accessors of the candidate and
                        // reference matrices. The candidate is reworked if the first product fails
                        // its 1e-9 check, or if either of the other two, reduced to a scalar, is
                        // not 1.0 within 1e-9.
                        var axisProduct = ComponentStream.TogglePlugin(SymbolConverterWindowDictionary.TogglePlugin(matrix), SymbolConverterWindowDictionary.TogglePlugin(referenceMatrix));
                        var firstCrossProduct = ComponentStream.TogglePlugin(SymbolConverterWindowDictionary.TogglePlugin(matrix), BuilderLoaderWindowDictionary.TogglePlugin(referenceMatrix));
                        var secondCrossProduct = ComponentStream.TogglePlugin(BuilderLoaderWindowDictionary.TogglePlugin(matrix), SymbolConverterWindowDictionary.TogglePlugin(referenceMatrix));
                        if (!BitmapSet.TogglePlugin(axisProduct, 1E-09) || (!ActionType.TogglePlugin(ServerResolver.TogglePlugin(firstCrossProduct), 1.0, 1E-09) || !ActionType.TogglePlugin(ServerResolver.TogglePlugin(secondCrossProduct), 1.0, 1E-09)))
                        {
                            SelectionSerializer.TogglePlugin(reasonCache, XmlFileScope.TogglePlugin(61574), BuilderEditor.TogglePlugin(candidate), BuilderEditor.TogglePlugin(referenceMember));
                            // The axis is built from two reference axes and then passed by ref to
                            // the next call, which can change it in place before it yields the
                            // direction.
                            Vector3D axis = MenuWindowDictionary.TogglePlugin(BuilderLoaderWindowDictionary.TogglePlugin(referenceMatrix), SymbolConverterWindowDictionary.TogglePlugin(referenceMatrix));
                            var direction = ActivityInvoker.TogglePlugin(ref axis);
                            var transform = ConfigProviderWindowDictionary.TogglePlugin(AspectManagerWindowDictionary.TogglePlugin(matrix), BuilderLoaderWindowDictionary.TogglePlugin(referenceMatrix), direction, SymbolConverterWindowDictionary.TogglePlugin(referenceMatrix));
                            var member = TogglePlugin(SymbolConverter.TogglePlugin(candidate));
                            // The begin point comes from the first segment (index 0) and the end
                            // point from the last segment, so any interior segment points are left
                            // where they are.
                            var beginPoint = NodeContext.TogglePlugin(DiskLayout.TogglePlugin(AssistantResolver.TogglePlugin(member), 0));
                            var endPoint = ServerList.TogglePlugin(XmlFile.TogglePlugin(AssistantResolver.TogglePlugin(member)).Last());
                            // Both end points are first expressed through the candidate's own
                            // matrix, then mapped through the transform built from the reference
                            // axes.
                            var localBegin = XmlFileWindowDictionary.TogglePlugin(matrix, beginPoint);
                            var localEnd = XmlFileWindowDictionary.TogglePlugin(matrix, endPoint);
                            var newBegin = NodeContextWindowDictionary.TogglePlugin(transform, localBegin);
                            var newEnd = NodeContextWindowDictionary.TogglePlugin(transform, localEnd);
                            var pointScope = new PaneOptions
                            {
                                pointContainer = storage.GetContainer<IPoint3D>()
                            };
                            // The shared scopes are passed by ref, so both point writes use the
                            // same points container and logger.
                            TogglePlugin(beginPoint, newBegin, ref logScope, ref pointScope);
                            TogglePlugin(endPoint, newEnd, ref logScope, ref pointScope);
                            // Passing false picks the other matrix helper, also at 0.5. The cross
                            // product is recomputed from it, and offset stays 0 when that product
                            // passes the 1.0 check.
                            var originalMatrix = TogglePlugin(SymbolConverter.TogglePlugin(candidate), false);
                            secondCrossProduct = ComponentStream.TogglePlugin(BuilderLoaderWindowDictionary.TogglePlugin(originalMatrix), SymbolConverterWindowDictionary.TogglePlugin(referenceMatrix));
                            double offset = 0;
                            if (!ActionType.TogglePlugin(ServerResolver.TogglePlugin(secondCrossProduct), 1.0, 1E-09))
                            {
                                offset = BitmapQueueWindowDictionary.TogglePlugin
                                    (SymbolConverterWindowDictionary.TogglePlugin(referenceMatrix), BuilderLoaderWindowDictionary.TogglePlugin(originalMatrix), SymbolConverterWindowDictionary.TogglePlugin(originalMatrix));
                            }

                            var elements = storage.GetContainer<IElement1D>();
                            var elementEnumerator = RegistryTreeImageSerializer.TogglePlugin(ConfigManager.TogglePlugin(member));
                            try
                            {
                                while (ProcessDictionary.TogglePlugin(elementEnumerator))
                                {
                                    // Each element is shallow-copied, shifted by the negated
                                    // offset, written back under its own id and logged with the
                                    // IElement1D type handle. With offset 0 the copy is written
                                    // with a zero shift.
                                    var element = ModelItemHelper.CreateShallowCopy2(DiskSettingsImageSerializer.TogglePlugin(elementEnumerator));
                                    OutlineInfoWindowDictionary.TogglePlugin(element, -offset);
                                    BuilderStackWindowDictionary.TogglePlugin(elements, element, ContextSerializer.TogglePlugin(element));
                                    PathTreeWindowDictionary.TogglePlugin(logScope.changelog,
                                        OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(element),
                                            MenuInfo.TogglePlugin(typeof(IElement1D).TypeHandle), XmlFileScope.TogglePlugin(26802)));
                                }
                            }
                            finally
                            {
                                if (elementEnumerator != null)
                                {
                                    CommandAttribute.TogglePlugin(elementEnumerator);
                                }
                            }

                            // Returns after the first reworked candidate, so later candidates are
                            // not visited; the finally block still disposes the enumerator.
                            return true;
                        }
                    }
                }
                finally
                {
                    if (candidateEnumerator != null)
                    {
                        CommandAttribute.TogglePlugin(candidateEnumerator);
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// First throws InvalidOperationException when the design member holds no IMember1D item.
    /// </summary>
    private static IMember1D TogglePlugin(IDesignMember designMember)
    {
        return BitmapQueue.TogglePlugin(designMember).OfType<IMember1D>().First();
    }

    /// <summary>
    /// Both branches sample the member at relative position 0.5 and differ only in the helper used.
    /// </summary>
    private static IMatrix44 TogglePlugin(IDesignMember designMember, bool atBegin)
    {
        var member = TogglePlugin(designMember);
        if (!atBegin)
        {
            return TemplateWindowDictionary.TogglePlugin(member, 0.5);
        }

        return StoreHelperWindowDictionary.TogglePlugin(member, 0.5);
    }

    /// <summary>
    /// Builds a coordinate system from three accessors of the matrix, the same accessors used in
    /// the axis test above.
    /// </summary>
    internal static ICoordSystemByVector TogglePlugin(IMatrix44 matrix)
    {
        return PaneInvoker.TogglePlugin
            (SymbolConverterWindowDictionary.TogglePlugin(matrix), ClientTokenWindowDictionary.TogglePlugin(matrix), BuilderLoaderWindowDictionary.TogglePlugin(matrix));
    }

    /// <summary>
    /// Sets three translation directions to Rigid and three rotation directions to Free.
    /// </summary>
    private static void TogglePlugin(ISupportGeneral support)
    {
        var translation = SupportTypeInDirrection.Rigid;
        OptionsService.TogglePlugin(support, translation);
        RegistryService.TogglePlugin(support, translation);
        ToolbarDictionary.TogglePlugin(support, translation);
        var rotation = SupportTypeInDirrection.Free;
        ViewHelper.TogglePlugin(support, rotation);
        StreamInfo.TogglePlugin(support, rotation);
        NetworkDictionary.TogglePlugin(support, rotation);
    }

    /// <summary>
    /// Null supports return at once. For each support, a position is derived from the member
    /// wrapper and matched back to a member with tolerance 1e-10. Supports with no match are
    /// skipped, so they are neither logged nor written.
    /// </summary>
    private static void TogglePlugin(ContainerStorageImmutable storage, ChangeLogger changeLogger, IDesignMember designMember, IEnumerable<IStructurePointSupportNode> supports)
    {
        if (supports == null)
            return;
        var supportsContainer = storage.GetContainer<IStructurePointSupportNode>();
        var memberWrapper = OutlineOptions.TogglePlugin(designMember);
        var supportEnumerator = ToolbarLayout.TogglePlugin(supports);
        try
        {
            while (ProcessDictionary.TogglePlugin(supportEnumerator))
            {
                var support = DomainDesigner.TogglePlugin(supportEnumerator);
                var position = PluginQueue.TogglePlugin(memberWrapper, PartitionLoader.TogglePlugin(support), false);
                var member = ClientServiceImageSerializer.TogglePlugin(memberWrapper, position, false, true, out double relativePosition, out double distance, 1e-10);
                if (member != null)
                {
                    // The stored support is left untouched. Only its shallow copy is changed,
                    // logged and written back under the same id.
                    var supportCopy = ModelItemHelper.CreateShallowCopy2(support);
                    if (ViewManager.TogglePlugin(support) != null)
                    {
                        // The coordinate system is replaced only when the original support has
                        // one, and it is taken from the matched member's matrix at the returned
                        // relative position.
                        EmulatorToken.TogglePlugin(supportCopy, TogglePlugin(StoreHelperWindowDictionary.TogglePlugin(member, relativePosition)));
                    }

                    PathTreeWindowDictionary.TogglePlugin(changeLogger, OutlineDictionaryWindowDictionary.TogglePlugin
                        (ContextSerializer.TogglePlugin(supportCopy), ComponentResolver.TogglePlugin(supportCopy), XmlFileScope.TogglePlugin(61736)));
                    ToolbarEventArgsWindowDictionary.TogglePlugin(supportsContainer, supportCopy, ContextSerializer.TogglePlugin(supportCopy));
                }
            }
        }
        finally
        {
            if (supportEnumerator != null)
            {
                CommandAttribute.TogglePlugin(supportEnumerator);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any segment point of any element satisfies the scope's predicate,
    /// which is cached in boo on first use. A member with no elements gives false.
    /// </summary>
    private static bool TogglePlugin(IMember1D member, IPoint3D updatedPoint)
    {
        var scope = new ContextHelper();
        scope.updatedPoint = updatedPoint;
        var elementEnumerator = RegistryTreeImageSerializer.TogglePlugin(ConfigManager.TogglePlugin(member));
        try
        {
            while (ProcessDictionary.TogglePlugin(elementEnumerator))
            {
                var segmentPoints = TogglePlugin(ActivityAttribute.TogglePlugin(DiskSettingsImageSerializer.TogglePlugin(elementEnumerator)));
                if (segmentPoints.Any(scope.boo ??= scope.TogglePlugin))
                {
                    return true;
                }
            }
        }
        finally
        {
            if (elementEnumerator != null)
            {
                CommandAttribute.TogglePlugin(elementEnumerator);
            }
        }

        return false;
    }

    /// <summary>
    /// An arc yields three points: its start, one point from the arc itself and its end. Every
    /// other segment yields only its start and end.
    /// </summary>
    private static IEnumerable<IPoint3D> TogglePlugin(ISegment3D segment)
    {
        if (segment is IArcSegment3D arc)
        {
            return
            [
                NodeContext.TogglePlugin(segment),
                BookmarkInfoImageSerializer.TogglePlugin(arc),
                ServerList.TogglePlugin(segment)
            ];
        }

        return
        [
            NodeContext.TogglePlugin(segment), ServerList.TogglePlugin(segment)
        ];
    }
}
