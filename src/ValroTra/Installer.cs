/*
 * Declares a flat set of internal sealed classes and two uint-backed enums, with no methods,
 * properties or instance fields anywhere. Each class holds one or two static readonly fields typed
 * as the class itself. None of those fields has an initializer, and no class has a static
 * constructor to set one, so every one of them reads as null. No data or control passes between
 * these types within the namespace; they relate only by shared name stems and suffixes such as
 * StreamSite. The only concrete values are the enum constants: 1 to 4 in DirectoryManager and 0 to
 * 1 in DockingPaneInvoker.
 */
namespace ValroTra
{
    /// <summary>
    /// Sealed and internal, so it is visible only inside this assembly and no type can derive from
    /// it. With no constructor declared, C# supplies a public parameterless one, so code in this
    /// assembly can write new DirectoryInfoStreamSite(). The class carries no instance state, so
    /// instances differ only by reference identity.
    /// </summary>
    internal sealed class DirectoryInfoStreamSite
    {
        /// <summary>
        /// A static readonly field can be assigned only by an initializer or by a static
        /// constructor of this same class, and neither exists, so it stays at the reference-type
        /// default, null. Any member access through it, such as
        /// DirectoryInfoStreamSite.reasonMap.ToString(), throws NullReferenceException.
        /// </summary>
        internal static readonly DirectoryInfoStreamSite reasonMap;
    }
    /// <summary>
    /// Same shape as the class above: a sealed holder whose single static field refers to its own
    /// type. Nothing in either declaration connects it to the DockingPaneInvoker enum further down;
    /// they share only the word Invoker.
    /// </summary>
    internal sealed class DirectoryInvoker
    {
        /// <summary>
        /// Because the class is sealed, no derived type can exist, so the protected half of
        /// protected internal grants nothing. The field is reachable exactly where an internal
        /// field would be, anywhere in this assembly, so switching between the two modifiers
        /// changes no caller.
        /// </summary>
        protected internal static readonly DirectoryInvoker reasonMap;
    }
    /// <summary>
    /// Pairs by name with DirectoryInvoker, but neither declaration refers to the other. The
    /// StreamSite suffix recurs across the file without adding members, so each such class is an
    /// independent type with its own null static field.
    /// </summary>
    internal sealed class DirectoryInvokerStreamSite
    {
        internal static readonly DirectoryInvokerStreamSite reasonMap;
    }
    /// <summary>
    /// Holds no layout data despite the name: its only member is the static self-typed field, so
    /// reading DirectoryLayout.reasonMap yields null and there is nothing else to read.
    /// </summary>
    internal sealed class DirectoryLayout
    {
        internal static readonly DirectoryLayout reasonMap;
    }
    internal sealed class DirectoryLayoutStreamSite
    {
        internal static readonly DirectoryLayoutStreamSite reasonMap;
    }
    /// <summary>
    /// One of a few classes here that declare two static fields of their own type rather than one.
    /// Both are readonly and uninitialized, so both are null; the second name adds storage but no
    /// distinct value.
    /// </summary>
    internal sealed class DirectoryList
    {
        /// <summary>
        /// DirectoryList.reasonMap == DirectoryList.childVariable evaluates to true, since two null
        /// references are equal, so the two names cannot be told apart by value.
        /// </summary>
        internal static readonly DirectoryList reasonMap;
        /// <summary>
        /// Protected internal here while reasonMap in the same class is internal. In a sealed class
        /// both modifiers give the same assembly-wide reach, so the difference has no effect on
        /// which code may read it.
        /// </summary>
        protected internal static readonly DirectoryList childVariable;
    }
    internal sealed class DirectoryListStreamSite
    {
        protected internal static readonly DirectoryListStreamSite reasonMap;
    }
    /// <summary>
    /// Mirrors DirectoryList with the access modifiers swapped: reasonMap is protected internal and
    /// childVariable internal. Both are equally reachable across the assembly, and both read as
    /// null.
    /// </summary>
    internal sealed class DirectoryLoader
    {
        protected internal static readonly DirectoryLoader reasonMap;
        internal static readonly DirectoryLoader childVariable;
    }
    internal sealed class DirectoryLoaderStreamSite
    {
        internal static readonly DirectoryLoaderStreamSite reasonMap;
    }
    /// <summary>
    /// Backed by uint, so its values are unsigned 32-bit, and a cast from a negative constant such
    /// as (DirectoryManager)(-1) does not compile outside an unchecked context. Its named members
    /// start at 1, leaving 0, the default of any field or array element of this type, without a
    /// name: default(DirectoryManager).ToString() returns "0".
    /// </summary>
    internal enum DirectoryManager : uint
    {
        All = 1u,
        /// <summary>
        /// None is 2, not 0, so a variable left at its default does not equal
        /// DirectoryManager.None. The test value == DirectoryManager.None is false for an
        /// unassigned field, whose value is 0.
        /// </summary>
        None = 2u,
        /// <summary>
        /// The enum has no Flags attribute, so each value is a single choice rather than a bit set.
        /// NoBad equals All | None numerically (1 | 2 = 3), and ToString on 3 gives "NoBad". A cast
        /// such as (DirectoryManager)5 is accepted without a check and prints as "5".
        /// </summary>
        NoBad = 3u,
        /// <summary>
        /// NoGood, at 4, is the highest named value, so Enum.IsDefined returns true for 1 through 4
        /// and false for 0 or anything above 4.
        /// </summary>
        NoGood = 4u
    }
    /// <summary>
    /// Has no member typed as the DirectoryManager enum above. Its one field is typed as the class
    /// itself.
    /// </summary>
    internal sealed class DirectoryManagerStreamSite
    {
        internal static readonly DirectoryManagerStreamSite reasonMap;
    }
    /// <summary>
    /// Carries no option values: with no instance fields or properties, an instance can hold
    /// nothing beyond its identity.
    /// </summary>
    internal sealed class DirectoryOptions
    {
        protected internal static readonly DirectoryOptions reasonMap;
    }
    internal sealed class DirectoryOptionsStreamSite
    {
        protected internal static readonly DirectoryOptionsStreamSite reasonMap;
    }
    internal sealed class DirectoryProvider
    {
        protected internal static readonly DirectoryProvider reasonMap;
    }
    internal sealed class DirectoryProviderStreamSite
    {
        protected internal static readonly DirectoryProviderStreamSite reasonMap;
    }
    /// <summary>
    /// DirectoryQueue stores no elements and exposes no enqueue or dequeue operations; its static
    /// field is its only member and is null.
    /// </summary>
    internal sealed class DirectoryQueue
    {
        protected internal static readonly DirectoryQueue reasonMap;
    }
    internal sealed class DirectoryQueueStreamSite
    {
        protected internal static readonly DirectoryQueueStreamSite reasonMap;
    }
    /// <summary>
    /// Resolves nothing: there are no methods here, so the class serves only as a named type
    /// holding a null static reference.
    /// </summary>
    internal sealed class DirectoryResolver
    {
        internal static readonly DirectoryResolver reasonMap;
    }
    internal sealed class DirectoryResolverStreamSite
    {
        internal static readonly DirectoryResolverStreamSite reasonMap;
    }
    internal sealed class DirectoryScope
    {
        protected internal static readonly DirectoryScope reasonMap;
    }
    internal sealed class DirectoryScopeStreamSite
    {
        protected internal static readonly DirectoryScopeStreamSite reasonMap;
    }
    /// <summary>
    /// Contains no serialization logic; its one member is the uninitialized static field.
    /// </summary>
    internal sealed class DirectorySerializer
    {
        internal static readonly DirectorySerializer reasonMap;
    }
    internal sealed class DirectorySerializerStreamSite
    {
        protected internal static readonly DirectorySerializerStreamSite reasonMap;
    }
    /// <summary>
    /// Nothing registers or starts this as a service; it is a plain class whose static field is
    /// null.
    /// </summary>
    internal sealed class DirectoryService
    {
        protected internal static readonly DirectoryService reasonMap;
    }
    internal sealed class DirectorySet
    {
        protected internal static readonly DirectorySet reasonMap;
    }
    internal sealed class DirectorySetStreamSite
    {
        protected internal static readonly DirectorySetStreamSite reasonMap;
    }
    internal sealed class DirectorySettings
    {
        internal static readonly DirectorySettings reasonMap;
    }
    internal sealed class DirectorySettingsStreamSite
    {
        protected internal static readonly DirectorySettingsStreamSite reasonMap;
    }
    /// <summary>
    /// The name joins Site and StreamSite, yet the class matches the others: one internal static
    /// self-typed field, null by default.
    /// </summary>
    internal sealed class DirectorySiteStreamSite
    {
        internal static readonly DirectorySiteStreamSite reasonMap;
    }
    internal sealed class DirectoryStack
    {
        internal static readonly DirectoryStack reasonMap;
    }
    internal sealed class DirectoryStackStreamSite
    {
        internal static readonly DirectoryStackStreamSite reasonMap;
    }
    /// <summary>
    /// Does not derive from System.IO.Stream; its base is object, so it cannot be passed where a
    /// Stream is expected and has no Read or Write members.
    /// </summary>
    internal sealed class DirectoryStream
    {
        protected internal static readonly DirectoryStream reasonMap;
    }
    internal sealed class DirectoryStreamSite
    {
        internal static readonly DirectoryStreamSite reasonMap;
    }
    internal sealed class DirectoryStreamStreamSite
    {
        internal static readonly DirectoryStreamStreamSite reasonMap;
    }
    internal sealed class DirectoryTable
    {
        protected internal static readonly DirectoryTable reasonMap;
    }
    internal sealed class DirectoryToken
    {
        internal static readonly DirectoryToken reasonMap;
    }
    internal sealed class DirectoryTokenStreamSite
    {
        internal static readonly DirectoryTokenStreamSite reasonMap;
    }
    /// <summary>
    /// Holds no nodes or child links. The static field is the only reference the type declares, and
    /// it points nowhere, so no chain of instances can be walked from it.
    /// </summary>
    internal sealed class DirectoryTree
    {
        protected internal static readonly DirectoryTree reasonMap;
    }
    internal sealed class DirectoryType
    {
        protected internal static readonly DirectoryType reasonMap;
    }
    internal sealed class DirectoryTypeStreamSite
    {
        internal static readonly DirectoryTypeStreamSite reasonMap;
    }

    /// <summary>
    /// Start of the Disk group, which repeats the Directory group's pattern name for name with a
    /// different stem. Disk itself is an empty sealed holder whose one static field is protected
    /// internal and null.
    /// </summary>
    internal sealed class Disk
    {
        protected internal static readonly Disk reasonMap;
    }

    /// <summary>
    /// Despite the Attribute suffix, this class derives from object, not System.Attribute, so it
    /// cannot be applied with attribute syntax such as [DiskAttribute].
    /// </summary>
    internal sealed class DiskAttribute
    {
        internal static readonly DiskAttribute reasonMap;
    }

    internal sealed class DiskAttributeStreamSite
    {
        protected internal static readonly DiskAttributeStreamSite reasonMap;
    }

    internal sealed class DiskCollection
    {
        internal static readonly DiskCollection reasonMap;
    }

    internal sealed class DiskCollectionStreamSite
    {
        protected internal static readonly DiskCollectionStreamSite reasonMap;
    }

    internal sealed class DiskContext
    {
        protected internal static readonly DiskContext reasonMap;
    }

    internal sealed class DiskContextStreamSite
    {
        protected internal static readonly DiskContextStreamSite reasonMap;
    }

    /// <summary>
    /// Not a TypeConverter: its base is object, and it has no ConvertFrom or ConvertTo members.
    /// </summary>
    internal sealed class DiskConverter
    {
        protected internal static readonly DiskConverter reasonMap;
    }

    internal sealed class DiskDesigner
    {
        protected internal static readonly DiskDesigner reasonMap;
    }

    internal sealed class DiskDesignerStreamSite
    {
        internal static readonly DiskDesignerStreamSite reasonMap;
    }

    /// <summary>
    /// Provides no key lookup: DiskDictionary has no indexer, Add or TryGetValue, only the null
    /// static field.
    /// </summary>
    internal sealed class DiskDictionary
    {
        internal static readonly DiskDictionary reasonMap;
    }

    internal sealed class DiskDictionaryStreamSite
    {
        internal static readonly DiskDictionaryStreamSite reasonMap;
    }

    internal sealed class DiskEditor
    {
        protected internal static readonly DiskEditor reasonMap;
    }

    internal sealed class DiskEditorStreamSite
    {
        protected internal static readonly DiskEditorStreamSite reasonMap;
    }

    /// <summary>
    /// Has no inheritance tie to System.EventArgs; like every class here, it derives directly from
    /// object.
    /// </summary>
    internal sealed class DiskEventArgsStreamSite
    {
        protected internal static readonly DiskEventArgsStreamSite reasonMap;
    }

    internal sealed class DiskFactory
    {
        internal static readonly DiskFactory reasonMap;
    }

    internal sealed class DiskFactoryStreamSite
    {
        protected internal static readonly DiskFactoryStreamSite reasonMap;
    }

    internal sealed class DiskHelper
    {
        protected internal static readonly DiskHelper reasonMap;
    }

    internal sealed class DiskInfoStreamSite
    {
        protected internal static readonly DiskInfoStreamSite reasonMap;
    }

    internal sealed class DiskInvoker
    {
        protected internal static readonly DiskInvoker reasonMap;
    }

    internal sealed class DiskInvokerStreamSite
    {
        internal static readonly DiskInvokerStreamSite reasonMap;
    }

    internal sealed class DiskLayout
    {
        internal static readonly DiskLayout reasonMap;
    }

    internal sealed class DiskLayoutStreamSite
    {
        internal static readonly DiskLayoutStreamSite reasonMap;
    }

    internal sealed class DiskList
    {
        internal static readonly DiskList reasonMap;
    }

    internal sealed class DiskListStreamSite
    {
        protected internal static readonly DiskListStreamSite reasonMap;
    }

    internal sealed class DiskLoader
    {
        protected internal static readonly DiskLoader reasonMap;
    }

    internal sealed class DiskLoaderStreamSite
    {
        protected internal static readonly DiskLoaderStreamSite reasonMap;
    }

    /// <summary>
    /// DiskManager is a class, whereas DirectoryManager is an enum, so the same suffix does not
    /// mean the same kind of type across groups.
    /// </summary>
    internal sealed class DiskManager
    {
        protected internal static readonly DiskManager reasonMap;
    }

    internal sealed class DiskManagerStreamSite
    {
        protected internal static readonly DiskManagerStreamSite reasonMap;
    }

    internal sealed class DiskOptions
    {
        internal static readonly DiskOptions reasonMap;
    }

    internal sealed class DiskOptionsStreamSite
    {
        protected internal static readonly DiskOptionsStreamSite reasonMap;
    }

    internal sealed class DiskProvider
    {
        internal static readonly DiskProvider reasonMap;
    }

    internal sealed class DiskProviderStreamSite
    {
        internal static readonly DiskProviderStreamSite reasonMap;
    }

    internal sealed class DiskQueue
    {
        internal static readonly DiskQueue reasonMap;
    }

    internal sealed class DiskQueueStreamSite
    {
        internal static readonly DiskQueueStreamSite reasonMap;
    }

    internal sealed class DiskResolver
    {
        internal static readonly DiskResolver reasonMap;
    }

    internal sealed class DiskResolverStreamSite
    {
        internal static readonly DiskResolverStreamSite reasonMap;
    }

    internal sealed class DiskScope
    {
        internal static readonly DiskScope reasonMap;
    }

    internal sealed class DiskScopeStreamSite
    {
        internal static readonly DiskScopeStreamSite reasonMap;
    }

    internal sealed class DiskSerializer
    {
        protected internal static readonly DiskSerializer reasonMap;
    }

    internal sealed class DiskSerializerStreamSite
    {
        protected internal static readonly DiskSerializerStreamSite reasonMap;
    }

    internal sealed class DiskService
    {
        internal static readonly DiskService reasonMap;
    }

    internal sealed class DiskServiceStreamSite
    {
        protected internal static readonly DiskServiceStreamSite reasonMap;
    }

    internal sealed class DiskSet
    {
        internal static readonly DiskSet reasonMap;
    }

    internal sealed class DiskSetStreamSite
    {
        internal static readonly DiskSetStreamSite reasonMap;
    }

    /// <summary>
    /// Declared before DiskSettings rather than after it. Declaration order inside a namespace has
    /// no effect on compilation or name lookup, so the pair behaves the same either way.
    /// </summary>
    internal sealed class DiskSettingsStreamSite
    {
        internal static readonly DiskSettingsStreamSite reasonMap;
    }

    internal sealed class DiskSettings
    {
        internal static readonly DiskSettings reasonMap;
    }

    /// <summary>
    /// The Disk group's only two-field class. Both fields are null, so DiskSite.reasonMap and
    /// DiskSite.childVariable compare equal by reference.
    /// </summary>
    internal sealed class DiskSite
    {
        internal static readonly DiskSite reasonMap;
        /// <summary>
        /// Its protected internal modifier, against internal on reasonMap, grants the same reach
        /// because the class is sealed.
        /// </summary>
        protected internal static readonly DiskSite childVariable;
    }

    internal sealed class DiskStack
    {
        internal static readonly DiskStack reasonMap;
    }

    internal sealed class DiskStackStreamSite
    {
        internal static readonly DiskStackStreamSite reasonMap;
    }

    internal sealed class DiskStream
    {
        internal static readonly DiskStream reasonMap;
    }

    internal sealed class DiskStreamSite
    {
        internal static readonly DiskStreamSite reasonMap;
    }

    internal sealed class DiskStreamStreamSite
    {
        internal static readonly DiskStreamStreamSite reasonMap;
    }

    internal sealed class DiskTable
    {
        internal static readonly DiskTable reasonMap;
    }

    internal sealed class DiskTableStreamSite
    {
        internal static readonly DiskTableStreamSite reasonMap;
    }

    internal sealed class DiskToken
    {
        internal static readonly DiskToken reasonMap;
    }

    internal sealed class DiskTokenStreamSite
    {
        protected internal static readonly DiskTokenStreamSite reasonMap;
    }

    internal sealed class DiskTree
    {
        protected internal static readonly DiskTree reasonMap;
    }

    internal sealed class DiskTreeStreamSite
    {
        protected internal static readonly DiskTreeStreamSite reasonMap;
    }

    internal sealed class DiskType
    {
        internal static readonly DiskType reasonMap;
    }

    internal sealed class DiskTypeStreamSite
    {
        protected internal static readonly DiskTypeStreamSite reasonMap;
    }

    /// <summary>
    /// Start of the DockingPane group. Its classes follow the same pattern, but this group also
    /// holds the DockingPaneInvoker enum, one of the two declarations in the file with values to
    /// read.
    /// </summary>
    internal sealed class DockingPane
    {
        internal static readonly DockingPane reasonMap;
    }

    internal sealed class DockingPaneAttribute
    {
        protected internal static readonly DockingPaneAttribute reasonMap;
    }

    internal sealed class DockingPaneCollection
    {
        internal static readonly DockingPaneCollection reasonMap;
    }

    internal sealed class DockingPaneCollectionStreamSite
    {
        protected internal static readonly DockingPaneCollectionStreamSite reasonMap;
    }

    internal sealed class DockingPaneContext
    {
        protected internal static readonly DockingPaneContext reasonMap;
    }

    internal sealed class DockingPaneConverter
    {
        protected internal static readonly DockingPaneConverter reasonMap;
    }

    internal sealed class DockingPaneConverterStreamSite
    {
        internal static readonly DockingPaneConverterStreamSite reasonMap;
    }

    internal sealed class DockingPaneDesignerStreamSite
    {
        protected internal static readonly DockingPaneDesignerStreamSite reasonMap;
    }

    internal sealed class DockingPaneDictionary
    {
        internal static readonly DockingPaneDictionary reasonMap;
    }

    internal sealed class DockingPaneDictionaryStreamSite
    {
        internal static readonly DockingPaneDictionaryStreamSite reasonMap;
    }

    internal sealed class DockingPaneEditor
    {
        protected internal static readonly DockingPaneEditor reasonMap;
    }

    internal sealed class DockingPaneEditorStreamSite
    {
        internal static readonly DockingPaneEditorStreamSite reasonMap;
    }

    /// <summary>
    /// Its base is object, not System.EventArgs, and it has no instance members, so an instance
    /// carries no event data.
    /// </summary>
    internal sealed class DockingPaneEventArgs
    {
        protected internal static readonly DockingPaneEventArgs reasonMap;
    }

    internal sealed class DockingPaneEventArgsStreamSite
    {
        protected internal static readonly DockingPaneEventArgsStreamSite reasonMap;
    }

    internal sealed class DockingPaneFactory
    {
        internal static readonly DockingPaneFactory reasonMap;
    }

    internal sealed class DockingPaneFactoryStreamSite
    {
        protected internal static readonly DockingPaneFactoryStreamSite reasonMap;
    }

    /// <summary>
    /// Declared before DockingPaneHelper rather than after it, as with several StreamSite classes
    /// in this group; the order has no effect.
    /// </summary>
    internal sealed class DockingPaneHelperStreamSite
    {
        protected internal static readonly DockingPaneHelperStreamSite reasonMap;
    }

    internal sealed class DockingPaneHelper
    {
        internal static readonly DockingPaneHelper reasonMap;
    }

    internal sealed class DockingPaneInfo
    {
        internal static readonly DockingPaneInfo reasonMap;
    }

    internal sealed class DockingPaneInfoStreamSite
    {
        internal static readonly DockingPaneInfoStreamSite reasonMap;
    }

    /// <summary>
    /// uint-backed enum whose first member is written as default(uint), which is 0. Execute is
    /// therefore the value that every unassigned field, array slot or default(DockingPaneInvoker)
    /// takes. A switch with a case for each member covers the defined values, but a cast such as
    /// (DockingPaneInvoker)2 is still accepted and matches neither case.
    /// </summary>
    internal enum DockingPaneInvoker : uint
    {
        /// <summary>
        /// default(uint) is a constant expression equal to 0u, the same value C# would give the
        /// first member if no initializer were written.
        /// </summary>
        Execute = default(uint),
        /// <summary>
        /// Install is 1, so the members are 0 and 1 and Enum.IsDefined rejects anything higher;
        /// (DockingPaneInvoker)1 prints "Install".
        /// </summary>
        Install = 1u
    }

    internal sealed class DockingPaneInvokerStreamSite
    {
        internal static readonly DockingPaneInvokerStreamSite reasonMap;
    }

    internal sealed class DockingPaneLayoutStreamSite
    {
        protected internal static readonly DockingPaneLayoutStreamSite reasonMap;
    }

    internal sealed class DockingPaneLayout
    {
        internal static readonly DockingPaneLayout reasonMap;
    }

    internal sealed class DockingPaneListStreamSite
    {
        protected internal static readonly DockingPaneListStreamSite reasonMap;
    }

    internal sealed class DockingPaneList
    {
        internal static readonly DockingPaneList reasonMap;
    }

    internal sealed class DockingPaneLoaderStreamSite
    {
        internal static readonly DockingPaneLoaderStreamSite reasonMap;
    }

    internal sealed class DockingPaneLoader
    {
        internal static readonly DockingPaneLoader reasonMap;
    }

    internal sealed class DockingPaneManager
    {
        internal static readonly DockingPaneManager reasonMap;
    }
    internal sealed class DockingPaneManagerStreamSite
    {
        internal static readonly DockingPaneManagerStreamSite reasonMap;
    }

    internal sealed class DockingPaneOptions
    {
        protected internal static readonly DockingPaneOptions reasonMap;
    }

    internal sealed class DockingPaneOptionsStreamSite
    {
        internal static readonly DockingPaneOptionsStreamSite reasonMap;
    }

    internal sealed class DockingPaneProvider
    {
        protected internal static readonly DockingPaneProvider reasonMap;
    }

    internal sealed class DockingPaneProviderStreamSite
    {
        protected internal static readonly DockingPaneProviderStreamSite reasonMap;
    }

    internal sealed class DockingPaneQueue
    {
        internal static readonly DockingPaneQueue reasonMap;
    }

    internal sealed class DockingPaneQueueStreamSite
    {
        internal static readonly DockingPaneQueueStreamSite reasonMap;
    }

    internal sealed class DockingPaneResolverStreamSite
    {
        protected internal static readonly DockingPaneResolverStreamSite reasonMap;
    }

    internal sealed class DockingPaneResolver
    {
        internal static readonly DockingPaneResolver reasonMap;
    }

    /// <summary>
    /// The DockingPane group's only two-field class. Here reasonMap is protected internal and
    /// childVariable internal; in a sealed class both mean assembly-wide access, and both fields
    /// stay null.
    /// </summary>
    internal sealed class DockingPaneScope
    {
        protected internal static readonly DockingPaneScope reasonMap;
        internal static readonly DockingPaneScope childVariable;
    }

    internal sealed class DockingPaneSerializer
    {
        internal static readonly DockingPaneSerializer reasonMap;
    }

    internal sealed class DockingPaneServiceStreamSite
    {
        protected internal static readonly DockingPaneServiceStreamSite reasonMap;
    }

    internal sealed class DockingPaneService
    {
        internal static readonly DockingPaneService reasonMap;
    }

    internal sealed class DockingPaneSetStreamSite
    {
        protected internal static readonly DockingPaneSetStreamSite reasonMap;
    }

    internal sealed class DockingPaneSet
    {
        internal static readonly DockingPaneSet reasonMap;
    }

    /// <summary>
    /// No declaration in this file refers to this class, and its field refers only to its own type.
    /// </summary>
    internal sealed class DockingPaneSettingsStreamSite
    {
        protected internal static readonly DockingPaneSettingsStreamSite reasonMap;
    }

    internal sealed class DockingPaneSiteStreamSite
    {
        protected internal static readonly DockingPaneSiteStreamSite reasonMap;
    }

    internal sealed class DockingPaneSite
    {
        protected internal static readonly DockingPaneSite reasonMap;
    }

    internal sealed class DockingPaneStackStreamSite
    {
        internal static readonly DockingPaneStackStreamSite reasonMap;
    }

    internal sealed class DockingPaneStack
    {
        protected internal static readonly DockingPaneStack reasonMap;
    }

    internal sealed class DockingPaneStreamStreamSite
    {
        internal static readonly DockingPaneStreamStreamSite reasonMap;
    }

    internal sealed class DockingPaneStreamSite
    {
        internal static readonly DockingPaneStreamSite reasonMap;
    }

    internal sealed class DockingPaneStream
    {
        protected internal static readonly DockingPaneStream reasonMap;
    }

    internal sealed class DockingPaneTable
    {
        internal static readonly DockingPaneTable reasonMap;
    }

    internal sealed class DockingPaneTokenStreamSite
    {
        internal static readonly DockingPaneTokenStreamSite reasonMap;
    }

    internal sealed class DockingPaneToken
    {
        internal static readonly DockingPaneToken reasonMap;
    }

    internal sealed class DockingPaneTreeStreamSite
    {
        internal static readonly DockingPaneTreeStreamSite reasonMap;
    }

    internal sealed class DockingPaneTree
    {
        internal static readonly DockingPaneTree reasonMap;
    }
    internal sealed class DockingPaneTypeStreamSite
    {
        internal static readonly DockingPaneTypeStreamSite reasonMap;
    }

    internal sealed class DockingPaneType
    {
        internal static readonly DockingPaneType reasonMap;
    }

    /// <summary>
    /// Start of the Domain group, which holds more two-field classes than any other group in the
    /// file: DomainServiceStreamSite, DomainStream, DomainTree and DomainType.
    /// </summary>
    internal sealed class Domain
    {
        protected internal static readonly Domain reasonMap;
    }
    internal sealed class DomainAttribute
    {
        protected internal static readonly DomainAttribute reasonMap;
    }


    /// <summary>
    /// Stores no domains. DomainCollection has no indexer, Count, Add or enumerator, so it cannot
    /// be used with foreach or a collection initializer.
    /// </summary>
    internal sealed class DomainCollection
    {
        protected internal static readonly DomainCollection reasonMap;
    }
    internal sealed class DomainCollectionStreamSite
    {
        protected internal static readonly DomainCollectionStreamSite reasonMap;
    }

    internal sealed class DomainContext
    {
        protected internal static readonly DomainContext reasonMap;
    }

    internal sealed class DomainContextStreamSite
    {
        protected internal static readonly DomainContextStreamSite reasonMap;
    }

    internal sealed class DomainConverter
    {
        protected internal static readonly DomainConverter reasonMap;
    }

    internal sealed class DomainConverterStreamSite
    {
        protected internal static readonly DomainConverterStreamSite reasonMap;
    }

    internal sealed class DomainDesigner
    {
        protected internal static readonly DomainDesigner reasonMap;
    }

    internal sealed class DomainDesignerStreamSite
    {
        protected internal static readonly DomainDesignerStreamSite reasonMap;
    }

    internal sealed class DomainDictionary
    {
        internal static readonly DomainDictionary reasonMap;
    }

    internal sealed class DomainEditor
    {
        internal static readonly DomainEditor reasonMap;
    }

    internal sealed class DomainEditorStreamSite
    {
        internal static readonly DomainEditorStreamSite reasonMap;
    }

    internal sealed class DomainEventArgs
    {
        protected internal static readonly DomainEventArgs reasonMap;
    }

    internal sealed class DomainEventArgsStreamSite
    {
        protected internal static readonly DomainEventArgsStreamSite reasonMap;
    }

    internal sealed class DomainFactory
    {
        internal static readonly DomainFactory reasonMap;
    }

    internal sealed class DomainFactoryStreamSite
    {
        protected internal static readonly DomainFactoryStreamSite reasonMap;
    }

    internal sealed class DomainHelper
    {
        internal static readonly DomainHelper reasonMap;
    }

    internal sealed class DomainHelperStreamSite
    {
        protected internal static readonly DomainHelperStreamSite reasonMap;
    }

    internal sealed class DomainInfo
    {
        internal static readonly DomainInfo reasonMap;
    }

    internal sealed class DomainInfoStreamSite
    {
        protected internal static readonly DomainInfoStreamSite reasonMap;
    }

    internal sealed class DomainInvoker
    {
        protected internal static readonly DomainInvoker reasonMap;
    }

    internal sealed class DomainLayout
    {
        protected internal static readonly DomainLayout reasonMap;
    }

    internal sealed class DomainLayoutStreamSite
    {
        internal static readonly DomainLayoutStreamSite reasonMap;
    }

    internal sealed class DomainList
    {
        protected internal static readonly DomainList reasonMap;
    }

    internal sealed class DomainListStreamSite
    {
        protected internal static readonly DomainListStreamSite reasonMap;
    }

    internal sealed class DomainLoader
    {
        internal static readonly DomainLoader reasonMap;
    }

    /// <summary>
    /// Another Manager that is a class rather than an enum. Its single field is internal here,
    /// whereas DiskManager's is protected internal, with no practical difference in a sealed class.
    /// </summary>
    internal sealed class DomainManager
    {
        internal static readonly DomainManager reasonMap;
    }

    internal sealed class DomainManagerStreamSite
    {
        protected internal static readonly DomainManagerStreamSite reasonMap;
    }

    internal sealed class DomainOptionsStreamSite
    {
        protected internal static readonly DomainOptionsStreamSite reasonMap;
    }

    internal sealed class DomainProviderStreamSite
    {
        protected internal static readonly DomainProviderStreamSite reasonMap;
    }

    internal sealed class DomainQueue
    {
        internal static readonly DomainQueue reasonMap;
    }

    internal sealed class DomainQueueStreamSite
    {
        internal static readonly DomainQueueStreamSite reasonMap;
    }

    internal sealed class DomainResolver
    {
        protected internal static readonly DomainResolver reasonMap;
    }

    internal sealed class DomainResolverStreamSite
    {
        internal static readonly DomainResolverStreamSite reasonMap;
    }

    internal sealed class DomainScope
    {
        protected internal static readonly DomainScope reasonMap;
    }

    internal sealed class DomainSerializer
    {
        internal static readonly DomainSerializer reasonMap;
    }

    internal sealed class DomainSerializerStreamSite
    {
        internal static readonly DomainSerializerStreamSite reasonMap;
    }

    internal sealed class DomainService
    {
        internal static readonly DomainService reasonMap;
    }

    /// <summary>
    /// The first of the Domain group's two-field classes. Its reasonMap is protected internal and
    /// childVariable internal, and sealing the class makes those equivalent.
    /// </summary>
    internal sealed class DomainServiceStreamSite
    {
        protected internal static readonly DomainServiceStreamSite reasonMap;
        internal static readonly DomainServiceStreamSite childVariable;
    }

    internal sealed class DomainSet
    {
        internal static readonly DomainSet reasonMap;
    }

    internal sealed class DomainSetStreamSite
    {
        protected internal static readonly DomainSetStreamSite reasonMap;
    }

    internal sealed class DomainSettingsStreamSite
    {
        protected internal static readonly DomainSettingsStreamSite reasonMap;
    }

    internal sealed class DomainSite
    {
        protected internal static readonly DomainSite reasonMap;
    }

    internal sealed class DomainSiteStreamSite
    {
        internal static readonly DomainSiteStreamSite reasonMap;
    }

    internal sealed class DomainStack
    {
        protected internal static readonly DomainStack reasonMap;
    }

    /// <summary>
    /// Not a System.IO.Stream subclass despite the name. Its two static fields, reasonMap internal
    /// and childVariable protected internal, are both null.
    /// </summary>
    internal sealed class DomainStream
    {
        internal static readonly DomainStream reasonMap;
        protected internal static readonly DomainStream childVariable;
    }

    internal sealed class DomainStreamSite
    {
        internal static readonly DomainStreamSite reasonMap;
    }

    internal sealed class DomainStreamStreamSite
    {
        protected internal static readonly DomainStreamStreamSite reasonMap;
    }

    internal sealed class DomainTable
    {
        internal static readonly DomainTable reasonMap;
    }

    internal sealed class DomainTableStreamSite
    {
        protected internal static readonly DomainTableStreamSite reasonMap;
    }

    internal sealed class DomainToken
    {
        internal static readonly DomainToken reasonMap;
    }

    internal sealed class DomainTokenStreamSite
    {
        internal static readonly DomainTokenStreamSite reasonMap;
    }

    /// <summary>
    /// DomainTree has no parent or child links. Its two self-typed static fields could hold
    /// instances, but with no initializer or static constructor both remain null.
    /// </summary>
    internal sealed class DomainTree
    {
        internal static readonly DomainTree reasonMap;
        protected internal static readonly DomainTree childVariable;
    }

    internal sealed class DomainTreeStreamSite
    {
        protected internal static readonly DomainTreeStreamSite reasonMap;
    }

    /// <summary>
    /// Last two-field class in the Domain group. Neither field can be written after type
    /// initialization, because a static readonly field accepts writes only during the static
    /// initialization of its own class.
    /// </summary>
    internal sealed class DomainType
    {
        protected internal static readonly DomainType reasonMap;
        internal static readonly DomainType childVariable;
    }

    internal sealed class DomainTypeStreamSite
    {
        internal static readonly DomainTypeStreamSite reasonMap;
    }

    /// <summary>
    /// Start of the Drive group. Some names here, such as DriveInfo and DriveType, match System.IO
    /// types; the comments on those classes explain how name lookup resolves them.
    /// </summary>
    internal sealed class Drive
    {
        protected internal static readonly Drive reasonMap;
    }

    internal sealed class DriveAttribute
    {
        protected internal static readonly DriveAttribute reasonMap;
    }

    internal sealed class DriveAttributeStreamSite
    {
        protected internal static readonly DriveAttributeStreamSite reasonMap;
    }

    internal sealed class DriveCollection
    {
        protected internal static readonly DriveCollection reasonMap;
    }

    internal sealed class DriveCollectionStreamSite
    {
        protected internal static readonly DriveCollectionStreamSite reasonMap;
    }

    internal sealed class DriveContext
    {
        internal static readonly DriveContext reasonMap;
    }

    internal sealed class DriveContextStreamSite
    {
        internal static readonly DriveContextStreamSite reasonMap;
    }

    internal sealed class DriveConverter
    {
        protected internal static readonly DriveConverter reasonMap;
    }

    internal sealed class DriveConverterStreamSite
    {
        protected internal static readonly DriveConverterStreamSite reasonMap;
    }

    internal sealed class DriveDesigner
    {
        protected internal static readonly DriveDesigner reasonMap;
    }

    internal sealed class DriveDesignerStreamSite
    {
        protected internal static readonly DriveDesignerStreamSite reasonMap;
    }

    internal sealed class DriveDictionary
    {
        protected internal static readonly DriveDictionary reasonMap;
    }

    internal sealed class DriveDictionaryStreamSite
    {
        internal static readonly DriveDictionaryStreamSite reasonMap;
    }

    internal sealed class DriveEditor
    {
        protected internal static readonly DriveEditor reasonMap;
    }

    internal sealed class DriveEditorStreamSite
    {
        protected internal static readonly DriveEditorStreamSite reasonMap;
    }

    internal sealed class DriveEventArgs
    {
        internal static readonly DriveEventArgs reasonMap;
    }

    internal sealed class DriveEventArgsStreamSite
    {
        internal static readonly DriveEventArgsStreamSite reasonMap;
    }

    internal sealed class DriveFactory
    {
        internal static readonly DriveFactory reasonMap;
    }

    internal sealed class DriveFactoryStreamSite
    {
        protected internal static readonly DriveFactoryStreamSite reasonMap;
    }

    internal sealed class DriveHelper
    {
        internal static readonly DriveHelper reasonMap;
    }

    internal sealed class DriveHelperStreamSite
    {
        protected internal static readonly DriveHelperStreamSite reasonMap;
    }

    /// <summary>
    /// Shares its simple name with System.IO.DriveInfo. Inside namespace ValroTra, types of the
    /// enclosing namespace are found before types imported by a using namespace directive, so an
    /// unqualified DriveInfo binds to this empty class. Drive queries need the full name
    /// System.IO.DriveInfo.
    /// </summary>
    internal sealed class DriveInfo
    {
        internal static readonly DriveInfo reasonMap;
    }

    internal sealed class DriveInfoStreamSite
    {
        internal static readonly DriveInfoStreamSite reasonMap;
    }

    internal sealed class DriveInvoker
    {
        protected internal static readonly DriveInvoker reasonMap;
    }

    internal sealed class DriveInvokerStreamSite
    {
        internal static readonly DriveInvokerStreamSite reasonMap;
    }

    internal sealed class DriveLayout
    {
        internal static readonly DriveLayout reasonMap;
    }

    internal sealed class DriveLayoutStreamSite
    {
        protected internal static readonly DriveLayoutStreamSite reasonMap;
    }

    internal sealed class DriveList
    {
        internal static readonly DriveList reasonMap;
    }

    internal sealed class DriveListStreamSite
    {
        protected internal static readonly DriveListStreamSite reasonMap;
    }

    /// <summary>
    /// DriveLoader has two self-typed static fields, reasonMap protected internal and childVariable
    /// internal; both are null and compare equal.
    /// </summary>
    internal sealed class DriveLoader
    {
        protected internal static readonly DriveLoader reasonMap;
        internal static readonly DriveLoader childVariable;
    }

    internal sealed class DriveLoaderStreamSite
    {
        protected internal static readonly DriveLoaderStreamSite reasonMap;
    }

    internal sealed class DriveManager
    {
        protected internal static readonly DriveManager reasonMap;
    }

    internal sealed class DriveManagerStreamSite
    {
        internal static readonly DriveManagerStreamSite reasonMap;
    }

    internal sealed class DriveOptions
    {
        internal static readonly DriveOptions reasonMap;
    }

    internal sealed class DriveOptionsStreamSite
    {
        protected internal static readonly DriveOptionsStreamSite reasonMap;
    }

    /// <summary>
    /// DriveProvider repeats that arrangement exactly: two null static fields with equivalent reach
    /// across the assembly.
    /// </summary>
    internal sealed class DriveProvider
    {
        protected internal static readonly DriveProvider reasonMap;
        internal static readonly DriveProvider childVariable;
    }

    internal sealed class DriveProviderStreamSite
    {
        internal static readonly DriveProviderStreamSite reasonMap;
    }

    internal sealed class DriveQueue
    {
        protected internal static readonly DriveQueue reasonMap;
    }

    internal sealed class DriveQueueStreamSite
    {
        protected internal static readonly DriveQueueStreamSite reasonMap;
    }

    internal sealed class DriveResolver
    {
        protected internal static readonly DriveResolver reasonMap;
    }

    internal sealed class DriveResolverStreamSite
    {
        protected internal static readonly DriveResolverStreamSite reasonMap;
    }

    internal sealed class DriveScope
    {
        protected internal static readonly DriveScope reasonMap;
    }

    internal sealed class DriveScopeStreamSite
    {
        protected internal static readonly DriveScopeStreamSite reasonMap;
    }

    internal sealed class DriveSerializer
    {
        protected internal static readonly DriveSerializer reasonMap;
    }

    internal sealed class DriveSerializerStreamSite
    {
        internal static readonly DriveSerializerStreamSite reasonMap;
    }

    internal sealed class DriveService
    {
        protected internal static readonly DriveService reasonMap;
    }

    internal sealed class DriveServiceStreamSite
    {
        protected internal static readonly DriveServiceStreamSite reasonMap;
    }

    internal sealed class DriveSet
    {
        internal static readonly DriveSet reasonMap;
    }

    internal sealed class DriveSetStreamSite
    {
        protected internal static readonly DriveSetStreamSite reasonMap;
    }

    internal sealed class DriveSettings
    {
        protected internal static readonly DriveSettings reasonMap;
    }

    internal sealed class DriveSettingsStreamSite
    {
        internal static readonly DriveSettingsStreamSite reasonMap;
    }

    internal sealed class DriveSite
    {
        protected internal static readonly DriveSite reasonMap;
    }

    internal sealed class DriveSiteStreamSite
    {
        protected internal static readonly DriveSiteStreamSite reasonMap;
    }

    internal sealed class DriveStack
    {
        protected internal static readonly DriveStack reasonMap;
    }

    internal sealed class DriveStackStreamSite
    {
        protected internal static readonly DriveStackStreamSite reasonMap;
    }

    internal sealed class DriveStream
    {
        internal static readonly DriveStream reasonMap;
    }

    internal sealed class DriveStreamSite
    {
        protected internal static readonly DriveStreamSite reasonMap;
    }

    internal sealed class DriveStreamStreamSite
    {
        protected internal static readonly DriveStreamStreamSite reasonMap;
    }

    internal sealed class DriveTable
    {
        protected internal static readonly DriveTable reasonMap;
    }

    internal sealed class DriveTableStreamSite
    {
        protected internal static readonly DriveTableStreamSite reasonMap;
    }

    internal sealed class DriveToken
    {
        internal static readonly DriveToken reasonMap;
    }

    internal sealed class DriveTokenStreamSite
    {
        internal static readonly DriveTokenStreamSite reasonMap;
    }

    internal sealed class DriveTree
    {
        protected internal static readonly DriveTree reasonMap;
    }

    internal sealed class DriveTreeStreamSite
    {
        internal static readonly DriveTreeStreamSite reasonMap;
    }

    /// <summary>
    /// Shares its name with the System.IO.DriveType enum but is a class. Inside ValroTra, an
    /// unqualified DriveType names this type, so an expression such as DriveType.Fixed does not
    /// compile here unless it is qualified with System.IO.
    /// </summary>
    internal sealed class DriveType
    {
        protected internal static readonly DriveType reasonMap;
    }

    internal sealed class DriveTypeStreamSite
    {
        internal static readonly DriveTypeStreamSite reasonMap;
    }

    /// <summary>
    /// Start of the Editor group, the last in the file. It holds Editor, EditorAttribute,
    /// EditorCollection and the StreamSite classes for the latter two, all following the same
    /// single-field pattern.
    /// </summary>
    internal sealed class Editor
    {
        internal static readonly Editor reasonMap;
    }

    /// <summary>
    /// Shares its name with System.ComponentModel.EditorAttribute, so an unqualified
    /// EditorAttribute inside ValroTra refers to this class. It derives from object rather than
    /// System.Attribute, so applying it as an attribute is rejected; the framework attribute must
    /// be written with its namespace.
    /// </summary>
    internal sealed class EditorAttribute
    {
        protected internal static readonly EditorAttribute reasonMap;
    }

    internal sealed class EditorAttributeStreamSite
    {
        protected internal static readonly EditorAttributeStreamSite reasonMap;
    }

    /// <summary>
    /// EditorCollection has no Add method or enumerator, so it holds nothing.
    /// </summary>
    internal sealed class EditorCollection
    {
        internal static readonly EditorCollection reasonMap;
    }

    internal sealed class EditorCollectionStreamSite
    {
        /// <summary>
        /// As everywhere in the file, the field has no initializer and the class has no static
        /// constructor, so the value stays null.
        /// </summary>
        internal static readonly EditorCollectionStreamSite reasonMap;
    }
}
