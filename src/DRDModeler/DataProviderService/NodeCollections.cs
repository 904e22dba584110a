/*
 * Declares a long run of internal sealed classes, each holding nothing but one static readonly
 * field named nodeCollection, typed as the class itself. None of these fields has an initializer
 * and no class has a static constructor, so every field keeps its default value of null for the
 * life of the process. The classes share no state, call nothing and need no call order. The names
 * suggest services, editors, streams and collections, but no such behavior exists in these types,
 * and any code that reads nodeCollection must expect null.
 */
namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Sealed, so no subclass can add behavior. With no constructor declared, the language supplies
    /// a public parameterless one, reachable only inside the assembly because the class is
    /// internal.
    /// </summary>
    internal sealed class ActionFactory
    {
        /// <summary>
        /// Readonly with no initializer and no static constructor to set it, so this can never be
        /// assigned and always reads as null. For example, ActionFactory.nodeCollection == null is
        /// true, and calling anything through it throws NullReferenceException.
        /// </summary>
        internal static readonly ActionFactory nodeCollection;
    }

    internal sealed class ActionLoader
    {
        internal static readonly ActionLoader nodeCollection;
    }

    /// <summary>
    /// Although named like a stream, the class has no base but object, so it cannot be passed where
    /// a System.IO.Stream is expected; the same holds for ControlStream and PathStream.
    /// </summary>
    internal sealed class ActivatorStream
    {
        /// <summary>
        /// In a sealed class, protected internal grants nothing beyond internal, because protected
        /// only adds derived classes and none can exist. This holds for every field marked this way
        /// in the file.
        /// </summary>
        protected internal static readonly ActivatorStream nodeCollection;
    }

    /// <summary>
    /// Not derived from System.Attribute, so it cannot be applied as an attribute; writing
    /// [Activity] fails to compile. The same holds for every class here whose name ends in
    /// Attribute.
    /// </summary>
    internal sealed class ActivityAttribute
    {
        protected internal static readonly ActivityAttribute nodeCollection;
    }

    internal sealed class ActivitySet
    {
        /// <summary>
        /// Though named like a collection, it implements no interface and has no GetEnumerator, so
        /// it cannot be used in foreach or with LINQ. The same applies to every Set, List, Queue,
        /// Stack, Tree, Dictionary and Collection class in this file.
        /// </summary>
        protected internal static readonly ActivitySet nodeCollection;
    }

    internal sealed class ActivityStack
    {
        protected internal static readonly ActivityStack nodeCollection;
    }

    internal sealed class AddinInfo
    {
        internal static readonly AddinInfo nodeCollection;
    }

    internal sealed class AddinToken
    {
        internal static readonly AddinToken nodeCollection;
    }

    internal sealed class Aspect
    {
        internal static readonly Aspect nodeCollection;
    }

    internal sealed class BitmapAttribute
    {
        protected internal static readonly BitmapAttribute nodeCollection;
    }

    internal sealed class BookmarkHelper
    {
        internal static readonly BookmarkHelper nodeCollection;
    }

    internal sealed class BookmarkService
    {
        protected internal static readonly BookmarkService nodeCollection;
    }

    internal sealed class BuilderSerializer
    {
        protected internal static readonly BuilderSerializer nodeCollection;
    }

    internal sealed class BuilderSet
    {
        protected internal static readonly BuilderSet nodeCollection;
    }

    /// <summary>
    /// Has no base but object rather than EventArgs, so it cannot serve as the argument type of an
    /// EventHandler&lt;T&gt;. CommandEventArgs and ToolbarEventArgs are the same.
    /// </summary>
    internal sealed class ClientEventArgs
    {
        protected internal static readonly ClientEventArgs nodeCollection;
    }

    internal sealed class CommandEventArgs
    {
        internal static readonly CommandEventArgs nodeCollection;
    }

    internal sealed class ComponentOptions
    {
        protected internal static readonly ComponentOptions nodeCollection;
    }

    internal sealed class ComponentTable
    {
        internal static readonly ComponentTable nodeCollection;
    }

    internal sealed class ComponentToken
    {
        internal static readonly ComponentToken nodeCollection;
    }

    /// <summary>
    /// Holds no delegate and no method, so there is nothing to invoke. Each class here named
    /// Invoker is alike.
    /// </summary>
    internal sealed class ConditionInvoker
    {
        internal static readonly ConditionInvoker nodeCollection;
    }

    internal sealed class ConditionLoader
    {
        internal static readonly ConditionLoader nodeCollection;
    }

    internal sealed class ConfigScope
    {
        protected internal static readonly ConfigScope nodeCollection;
    }

    internal sealed class ConfigTable
    {
        internal static readonly ConfigTable nodeCollection;
    }

    internal sealed class ConnectionScope
    {
        protected internal static readonly ConnectionScope nodeCollection;
    }

    internal sealed class ContextInvoker
    {
        internal static readonly ContextInvoker nodeCollection;
    }

    internal sealed class ContextService
    {
        internal static readonly ContextService nodeCollection;
    }

    internal sealed class ContextSettings
    {
        protected internal static readonly ContextSettings nodeCollection;
    }

    internal sealed class ContextSite
    {
        internal static readonly ContextSite nodeCollection;
    }

    internal sealed class ContextStack
    {
        protected internal static readonly ContextStack nodeCollection;
    }

    internal sealed class ContextToken
    {
        internal static readonly ContextToken nodeCollection;
    }

    internal sealed class ControlProvider
    {
        internal static readonly ControlProvider nodeCollection;
    }

    internal sealed class ControlStream
    {
        protected internal static readonly ControlStream nodeCollection;
    }

    internal sealed class DatabaseEditor
    {
        protected internal static readonly DatabaseEditor nodeCollection;
    }

    internal sealed class DeploymentContext
    {
        internal static readonly DeploymentContext nodeCollection;
    }

    internal sealed class DeviceInfo
    {
        protected internal static readonly DeviceInfo nodeCollection;
    }

    internal sealed class DeviceTree
    {
        protected internal static readonly DeviceTree nodeCollection;
    }

    internal sealed class DialogProvider
    {
        protected internal static readonly DialogProvider nodeCollection;
    }

    internal sealed class DialogSerializer
    {
        protected internal static readonly DialogSerializer nodeCollection;
    }

    internal sealed class DialogService
    {
        internal static readonly DialogService nodeCollection;
    }

    internal sealed class DirectoryDesigner
    {
        internal static readonly DirectoryDesigner nodeCollection;
    }

    internal sealed class DiskDictionary
    {
        protected internal static readonly DiskDictionary nodeCollection;
    }

    internal sealed class DiskTree
    {
        protected internal static readonly DiskTree nodeCollection;
    }

    internal sealed class DockingPaneAttribute
    {
        internal static readonly DockingPaneAttribute nodeCollection;
    }

    internal sealed class Domain
    {
        protected internal static readonly Domain nodeCollection;
    }

    internal sealed class DomainDictionary
    {
        internal static readonly DomainDictionary nodeCollection;
    }

    internal sealed class DriveCollection
    {
        internal static readonly DriveCollection nodeCollection;
    }

    internal sealed class DriveQueue
    {
        internal static readonly DriveQueue nodeCollection;
    }

    internal sealed class DriveResolver
    {
        protected internal static readonly DriveResolver nodeCollection;
    }

    internal sealed class DriveSet
    {
        protected internal static readonly DriveSet nodeCollection;
    }

    internal sealed class DriveSite
    {
        internal static readonly DriveSite nodeCollection;
    }

    internal sealed class EditorQueue
    {
        protected internal static readonly EditorQueue nodeCollection;
    }

    internal sealed class Emulator
    {
        internal static readonly Emulator nodeCollection;
    }

    internal sealed class FileAttribute
    {
        protected internal static readonly FileAttribute nodeCollection;
    }

    internal sealed class FileCollection
    {
        protected internal static readonly FileCollection nodeCollection;
    }

    internal sealed class FileEditor
    {
        protected internal static readonly FileEditor nodeCollection;
    }

    /// <summary>
    /// Inside this namespace an unqualified Form resolves to this class before any Form imported by
    /// a using directive, so code here must qualify other Form types by full name.
    /// </summary>
    internal sealed class Form
    {
        internal static readonly Form nodeCollection;
    }

    /// <summary>
    /// Icon shadows imported Icon types in the same way as Form above.
    /// </summary>
    internal sealed class Icon
    {
        internal static readonly Icon nodeCollection;
    }

    internal sealed class IconResolver
    {
        protected internal static readonly IconResolver nodeCollection;
    }

    internal sealed class ImageSerializer
    {
        internal static readonly ImageSerializer nodeCollection;
    }

    internal sealed class LineFactory
    {
        protected internal static readonly LineFactory nodeCollection;
    }

    internal sealed class LineInvoker
    {
        protected internal static readonly LineInvoker nodeCollection;
    }

    internal sealed class LineResolver
    {
        internal static readonly LineResolver nodeCollection;
    }

    internal sealed class MemoryCollection
    {
        protected internal static readonly MemoryCollection nodeCollection;
    }

    internal sealed class MemoryManager
    {
        protected internal static readonly MemoryManager nodeCollection;
    }

    internal sealed class MemoryScope
    {
        internal static readonly MemoryScope nodeCollection;
    }

    internal sealed class MenuAttribute
    {
        internal static readonly MenuAttribute nodeCollection;
    }

    internal sealed class MenuHelper
    {
        protected internal static readonly MenuHelper nodeCollection;
    }

    internal sealed class MenuInvoker
    {
        protected internal static readonly MenuInvoker nodeCollection;
    }

    internal sealed class MenuItemAttribute
    {
        internal static readonly MenuItemAttribute nodeCollection;
    }

    internal sealed class MenuItemContext
    {
        internal static readonly MenuItemContext nodeCollection;
    }

    internal sealed class MethodDesigner
    {
        internal static readonly MethodDesigner nodeCollection;
    }

    internal sealed class MethodQueue
    {
        protected internal static readonly MethodQueue nodeCollection;
    }

    internal sealed class MethodSet
    {
        internal static readonly MethodSet nodeCollection;
    }

    internal sealed class MethodSite
    {
        protected internal static readonly MethodSite nodeCollection;
    }

    internal sealed class MethodType
    {
        internal static readonly MethodType nodeCollection;
    }

    internal sealed class OptionsSettings
    {
        internal static readonly OptionsSettings nodeCollection;
    }

    internal sealed class OutlineEditor
    {
        protected internal static readonly OutlineEditor nodeCollection;
    }

    internal sealed class OutlineTable
    {
        protected internal static readonly OutlineTable nodeCollection;
    }

    internal sealed class PackageScope
    {
        protected internal static readonly PackageScope nodeCollection;
    }

    internal sealed class PackageSet
    {
        protected internal static readonly PackageSet nodeCollection;
    }

    internal sealed class PaneResolver
    {
        internal static readonly PaneResolver nodeCollection;
    }

    internal sealed class PathStream
    {
        protected internal static readonly PathStream nodeCollection;
    }

    /// <summary>
    /// The name is used as it stands; it has the same single null field as its neighbours.
    /// </summary>
    internal sealed class PcitureInvoker
    {
        internal static readonly PcitureInvoker nodeCollection;
    }

    internal sealed class PcitureQueue
    {
        internal static readonly PcitureQueue nodeCollection;
    }

    internal sealed class PcitureSettings
    {
        protected internal static readonly PcitureSettings nodeCollection;
    }

    internal sealed class PluginInvoker
    {
        internal static readonly PluginInvoker nodeCollection;
    }

    internal sealed class PluginOptions
    {
        protected internal static readonly PluginOptions nodeCollection;
    }

    internal sealed class ProcessList
    {
        protected internal static readonly ProcessList nodeCollection;
    }

    internal sealed class ProcessSite
    {
        internal static readonly ProcessSite nodeCollection;
    }

    internal sealed class ProjectSettings
    {
        internal static readonly ProjectSettings nodeCollection;
    }

    internal sealed class QueueCollection
    {
        internal static readonly QueueCollection nodeCollection;
    }

    internal sealed class QueueSerializer
    {
        protected internal static readonly QueueSerializer nodeCollection;
    }

    internal sealed class ReferenceLayout
    {
        internal static readonly ReferenceLayout nodeCollection;
    }

    internal sealed class RegistryToken
    {
        internal static readonly RegistryToken nodeCollection;
    }

    internal sealed class ServerAttribute
    {
        internal static readonly ServerAttribute nodeCollection;
    }

    internal sealed class ServerInvoker
    {
        internal static readonly ServerInvoker nodeCollection;
    }

    internal sealed class ServerScope
    {
        internal static readonly ServerScope nodeCollection;
    }

    internal sealed class ServerSerializer
    {
        protected internal static readonly ServerSerializer nodeCollection;
    }

    internal sealed class ServerSettings
    {
        internal static readonly ServerSettings nodeCollection;
    }

    internal sealed class SolutionDictionary
    {
        protected internal static readonly SolutionDictionary nodeCollection;
    }

    internal sealed class StubProvider
    {
        internal static readonly StubProvider nodeCollection;
    }

    internal sealed class SymbolCollection
    {
        protected internal static readonly SymbolCollection nodeCollection;
    }

    internal sealed class SymbolDesigner
    {
        internal static readonly SymbolDesigner nodeCollection;
    }

    internal sealed class TemplateContext
    {
        protected internal static readonly TemplateContext nodeCollection;
    }

    internal sealed class TemplateSite
    {
        protected internal static readonly TemplateSite nodeCollection;
    }

    internal sealed class Toolbar
    {
        internal static readonly Toolbar nodeCollection;
    }

    internal sealed class ToolbarDictionary
    {
        protected internal static readonly ToolbarDictionary nodeCollection;
    }

    internal sealed class ToolbarEventArgs
    {
        protected internal static readonly ToolbarEventArgs nodeCollection;
    }

    internal sealed class ToolbarList
    {
        protected internal static readonly ToolbarList nodeCollection;
    }

    internal sealed class VectorHelper
    {
        protected internal static readonly VectorHelper nodeCollection;
    }

    internal sealed class VectorList
    {
        protected internal static readonly VectorList nodeCollection;
    }

    /// <summary>
    /// Has no members that track or create views; the null static field is its only content.
    /// </summary>
    internal sealed class ViewManager
    {
        protected internal static readonly ViewManager nodeCollection;
    }

    internal sealed class ViewProvider
    {
        internal static readonly ViewProvider nodeCollection;
    }

    /// <summary>
    /// Last of the classes. Like the rest it offers no methods, so no XML or file work happens in
    /// this file.
    /// </summary>
    internal sealed class XmlFileHelper
    {
        protected internal static readonly XmlFileHelper nodeCollection;
    }
}
