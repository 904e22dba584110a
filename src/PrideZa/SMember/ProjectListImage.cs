/*
 * Declares a set of internal sealed classes in PrideZa.SMember, each holding a static readonly
 * field named reasonCache whose type is the declaring class itself. No class gives these fields an
 * initializer or a static constructor, so every field reads as null for the life of the program.
 * Nothing in the file links one type to another, shares state between them or requires any call
 * order. ProjectLoader, QueueEditor and QueueInvoker also declare captionCache of their own type,
 * which is likewise null. The fields alternate between internal and protected internal, which give
 * the same assembly-wide reach here because every class is both internal and sealed.
 */
using System.Collections.Generic;

namespace PrideZa.SMember;

/// <summary>
/// Being sealed, no type can derive from this class, and being internal, only this assembly can
/// name it. With no declared constructor it gets a public parameterless one, and creating an
/// instance leaves the static field untouched.
/// </summary>
internal sealed class ProjectListImageSerializer
{
    /// <summary>
    /// There is no initializer and no static constructor, so this stays null. Because it is
    /// readonly, only an initializer on this line or a static constructor of this class could ever
    /// assign it; code elsewhere cannot.
    /// </summary>
    internal static readonly ProjectListImageSerializer reasonCache;
}

/// <summary>
/// The only base type is object and no dictionary interface is implemented, so instances cannot be
/// indexed, enumerated or given key/value pairs.
/// </summary>
internal sealed class ProjectListWindowDictionary
{
    /// <summary>
    /// This reads as null, so ProjectListWindowDictionary.reasonCache.ToString() throws
    /// NullReferenceException. Callers must test for null before dereferencing it.
    /// </summary>
    internal static readonly ProjectListWindowDictionary reasonCache;
}

/// <summary>
/// Unlike most classes here, it has two static fields of its own type. Both start as null and stay
/// null.
/// </summary>
internal sealed class ProjectLoader
{
    /// <summary>
    /// protected internal adds nothing beyond internal in a sealed class, since no derived class
    /// can exist. The field is reachable from the whole assembly, just like captionCache below.
    /// </summary>
    protected internal static readonly ProjectLoader reasonCache;
    /// <summary>
    /// Neither field is ever assigned, so ReferenceEquals(ProjectLoader.reasonCache,
    /// ProjectLoader.captionCache) is true only because both are null, not because they hold one
    /// shared instance.
    /// </summary>
    internal static readonly ProjectLoader captionCache;
}

/// <summary>
/// The class declares no method that reads or writes data; its only member is the static field.
/// </summary>
internal sealed class ProjectLoaderImageSerializer
{
    /// <summary>
    /// Plain internal gives the same assembly-wide reach as the protected internal fields used
    /// elsewhere in this file.
    /// </summary>
    internal static readonly ProjectLoaderImageSerializer reasonCache;
}

internal sealed class ProjectLoaderWindowDictionary
{
    protected internal static readonly ProjectLoaderWindowDictionary reasonCache;
}

/// <summary>
/// ProjectManager has no instance members, so any instance made with new carries no state of its
/// own.
/// </summary>
internal sealed class ProjectManager
{
    /// <summary>
    /// Static storage means one slot per class, not per instance. That slot holds null and, being
    /// readonly, cannot be swapped for an instance at run time.
    /// </summary>
    protected internal static readonly ProjectManager reasonCache;
}

/// <summary>
/// No serialization member is declared; the class holds only its static field.
/// </summary>
internal sealed class ProjectManagerAspectSerializer
{
    /// <summary>
    /// Dereferencing this field throws NullReferenceException, because it holds no
    /// ProjectManagerAspectSerializer instance.
    /// </summary>
    protected internal static readonly ProjectManagerAspectSerializer reasonCache;
}

internal sealed class ProjectManagerImageSerializer
{
    protected internal static readonly ProjectManagerImageSerializer reasonCache;
}

internal sealed class ProjectManagerWindowDictionary
{
    internal static readonly ProjectManagerWindowDictionary reasonCache;
}

/// <summary>
/// ProjectOptions declares no option values and no properties; only the static self-typed field is
/// present.
/// </summary>
internal sealed class ProjectOptions
{
    /// <summary>
    /// Code that reads ProjectOptions.reasonCache to get settings receives null, so it must handle
    /// that case itself.
    /// </summary>
    internal static readonly ProjectOptions reasonCache;
}

internal sealed class ProjectOptionsAspectSerializer
{
    protected internal static readonly ProjectOptionsAspectSerializer reasonCache;
}

internal sealed class ProjectOptionsImageSerializer
{
    protected internal static readonly ProjectOptionsImageSerializer reasonCache;
}

internal sealed class ProjectOptionsWindowDictionary
{
    internal static readonly ProjectOptionsWindowDictionary reasonCache;
}

/// <summary>
/// There is no factory or lookup method, so new ProjectProvider() is the only way to get an
/// instance.
/// </summary>
internal sealed class ProjectProvider
{
    /// <summary>
    /// This field is null, so it cannot stand in for a shared ProjectProvider; pattern matching
    /// such as reasonCache is ProjectProvider p evaluates to false.
    /// </summary>
    protected internal static readonly ProjectProvider reasonCache;
}

internal sealed class ProjectProviderImageSerializer
{
    internal static readonly ProjectProviderImageSerializer reasonCache;
}

internal sealed class ProjectProviderWindowDictionary
{
    protected internal static readonly ProjectProviderWindowDictionary reasonCache;
}

internal sealed class ProjectQueueAspectSerializer
{
    internal static readonly ProjectQueueAspectSerializer reasonCache;
}

internal sealed class ProjectQueueImageSerializer
{
    internal static readonly ProjectQueueImageSerializer reasonCache;
}

internal sealed class ProjectQueueWindowDictionary
{
    internal static readonly ProjectQueueWindowDictionary reasonCache;
}

/// <summary>
/// ProjectResolver declares no resolve method; its only member is the static field.
/// </summary>
internal sealed class ProjectResolver
{
    /// <summary>
    /// Accessibility resolves to the assembly, as with internal. The sealed modifier means the
    /// protected part never grants extra access.
    /// </summary>
    protected internal static readonly ProjectResolver reasonCache;
}

internal sealed class ProjectResolverAspectSerializer
{
    protected internal static readonly ProjectResolverAspectSerializer reasonCache;
}

internal sealed class ProjectResolverImageSerializer
{
    protected internal static readonly ProjectResolverImageSerializer reasonCache;
}

internal sealed class ProjectResolverWindowDictionary
{
    protected internal static readonly ProjectResolverWindowDictionary reasonCache;
}

internal sealed class ProjectScope
{
    internal static readonly ProjectScope reasonCache;
}

internal sealed class ProjectScopeImageSerializer
{
    protected internal static readonly ProjectScopeImageSerializer reasonCache;
}

internal sealed class ProjectScopeWindowDictionary
{
    internal static readonly ProjectScopeWindowDictionary reasonCache;
}

/// <summary>
/// No method converts anything to or from another form; only the static field is declared.
/// </summary>
internal sealed class ProjectSerializer
{
    /// <summary>
    /// ProjectSerializer.reasonCache == null is always true, since neither an initializer nor a
    /// static constructor assigns it.
    /// </summary>
    protected internal static readonly ProjectSerializer reasonCache;
}

internal sealed class ProjectSerializerImageSerializer
{
    protected internal static readonly ProjectSerializerImageSerializer reasonCache;
}

internal sealed class ProjectSerializerWindowDictionary
{
    protected internal static readonly ProjectSerializerWindowDictionary reasonCache;
}

internal sealed class ProjectServiceImageSerializer
{
    internal static readonly ProjectServiceImageSerializer reasonCache;
}

internal sealed class ProjectServiceWindowDictionary
{
    protected internal static readonly ProjectServiceWindowDictionary reasonCache;
}

internal sealed class ProjectSetAspectSerializer
{
    internal static readonly ProjectSetAspectSerializer reasonCache;
}

internal sealed class ProjectSetImageSerializer
{
    internal static readonly ProjectSetImageSerializer reasonCache;
}

internal sealed class ProjectSetWindowDictionary
{
    internal static readonly ProjectSetWindowDictionary reasonCache;
}

internal sealed class ProjectSettingsImageSerializer
{
    protected internal static readonly ProjectSettingsImageSerializer reasonCache;
}

internal sealed class ProjectSettingsWindowDictionary
{
    internal static readonly ProjectSettingsWindowDictionary reasonCache;
}

/// <summary>
/// ProjectSite has no base type other than object, so it has none of the members that a base class
/// would supply.
/// </summary>
internal sealed class ProjectSite
{
    /// <summary>
    /// This null field is shared by every piece of code in the assembly that names
    /// ProjectSite.reasonCache.
    /// </summary>
    protected internal static readonly ProjectSite reasonCache;
}

internal sealed class ProjectSiteImageSerializer
{
    protected internal static readonly ProjectSiteImageSerializer reasonCache;
}

internal sealed class ProjectSiteWindowDictionary
{
    protected internal static readonly ProjectSiteWindowDictionary reasonCache;
}

/// <summary>
/// ProjectStack holds no elements and declares no push or pop members.
/// </summary>
internal sealed class ProjectStack
{
    internal static readonly ProjectStack reasonCache;
}

internal sealed class ProjectStackImageSerializer
{
    internal static readonly ProjectStackImageSerializer reasonCache;
}

internal sealed class ProjectStackWindowDictionary
{
    protected internal static readonly ProjectStackWindowDictionary reasonCache;
}

/// <summary>
/// ProjectStream derives from object, not System.IO.Stream, so it cannot be passed to any API that
/// takes a Stream.
/// </summary>
internal sealed class ProjectStream
{
    internal static readonly ProjectStream reasonCache;
}

internal sealed class ProjectStreamAspectSerializer
{
    internal static readonly ProjectStreamAspectSerializer reasonCache;
}

internal sealed class ProjectStreamImageSerializer
{
    protected internal static readonly ProjectStreamImageSerializer reasonCache;
}

internal sealed class ProjectStreamWindowDictionary
{
    protected internal static readonly ProjectStreamWindowDictionary reasonCache;
}

/// <summary>
/// No rows, columns or storage are declared; the static field is the class's only member.
/// </summary>
internal sealed class ProjectTable
{
    internal static readonly ProjectTable reasonCache;
}

internal sealed class ProjectTableAspectSerializer
{
    internal static readonly ProjectTableAspectSerializer reasonCache;
}

internal sealed class ProjectTableImageSerializer
{
    internal static readonly ProjectTableImageSerializer reasonCache;
}

internal sealed class ProjectTableWindowDictionary
{
    protected internal static readonly ProjectTableWindowDictionary reasonCache;
}

/// <summary>
/// ProjectToken derives only from object and defines no value, so every instance made with new
/// carries no data.
/// </summary>
internal sealed class ProjectToken
{
    protected internal static readonly ProjectToken reasonCache;
}

internal sealed class ProjectTokenImageSerializer
{
    protected internal static readonly ProjectTokenImageSerializer reasonCache;
}

internal sealed class ProjectTokenWindowDictionary
{
    protected internal static readonly ProjectTokenWindowDictionary reasonCache;
}

/// <summary>
/// No nodes or child collections are declared, so nothing can be stored in or traversed through
/// this class.
/// </summary>
internal sealed class ProjectTree
{
    internal static readonly ProjectTree reasonCache;
}

internal sealed class ProjectTreeAspectSerializer
{
    protected internal static readonly ProjectTreeAspectSerializer reasonCache;
}

internal sealed class ProjectTreeImageSerializer
{
    internal static readonly ProjectTreeImageSerializer reasonCache;
}

internal sealed class ProjectTreeWindowDictionary
{
    protected internal static readonly ProjectTreeWindowDictionary reasonCache;
}

internal sealed class ProjectTypeImageSerializer
{
    protected internal static readonly ProjectTypeImageSerializer reasonCache;
}

internal sealed class ProjectTypeWindowDictionary
{
    protected internal static readonly ProjectTypeWindowDictionary reasonCache;
}

/// <summary>
/// The class derives only from object and implements no dictionary interface.
/// </summary>
internal sealed class ProjectWindowDictionary
{
    /// <summary>
    /// Like the other WindowDictionary fields, this holds null, and being readonly it cannot be
    /// given an instance after type initialization.
    /// </summary>
    protected internal static readonly ProjectWindowDictionary reasonCache;
}

/// <summary>
/// This non-generic Queue lives in PrideZa.SMember, while the imported
/// System.Collections.Generic.Queue&lt;T&gt; has a different arity. Inside this namespace, plain
/// Queue therefore names this class, and Queue&lt;int&gt; still names the generic collection.
/// </summary>
internal sealed class Queue
{
    /// <summary>
    /// Queue declares no Enqueue, Dequeue or Count, so this null field cannot be used as a
    /// collection, and neither can any instance.
    /// </summary>
    protected internal static readonly Queue reasonCache;
}

/// <summary>
/// The name ends in Attribute, but the class derives only from object. Placing [Queue] or
/// [QueueAttribute] on a declaration is therefore a compile error; a class must derive from
/// System.Attribute to be applied that way.
/// </summary>
internal sealed class QueueAttribute
{
    /// <summary>
    /// Reading QueueAttribute.reasonCache returns null; no attribute instance exists behind it.
    /// </summary>
    protected internal static readonly QueueAttribute reasonCache;
}

internal sealed class QueueAttributeImageSerializer
{
    protected internal static readonly QueueAttributeImageSerializer reasonCache;
}

internal sealed class QueueAttributeWindowDictionary
{
    protected internal static readonly QueueAttributeWindowDictionary reasonCache;
}

/// <summary>
/// QueueCollection implements no collection interface, so foreach over an instance does not
/// compile.
/// </summary>
internal sealed class QueueCollection
{
    internal static readonly QueueCollection reasonCache;
}

internal sealed class QueueCollectionImageSerializer
{
    protected internal static readonly QueueCollectionImageSerializer reasonCache;
}

internal sealed class QueueCollectionWindowDictionary
{
    protected internal static readonly QueueCollectionWindowDictionary reasonCache;
}

/// <summary>
/// QueueContext carries no per-instance or shared data other than its null static field.
/// </summary>
internal sealed class QueueContext
{
    protected internal static readonly QueueContext reasonCache;
}

internal sealed class QueueContextAspectSerializer
{
    internal static readonly QueueContextAspectSerializer reasonCache;
}

internal sealed class QueueContextImageSerializer
{
    protected internal static readonly QueueContextImageSerializer reasonCache;
}

internal sealed class QueueContextWindowDictionary
{
    internal static readonly QueueContextWindowDictionary reasonCache;
}

internal sealed class QueueConverter
{
    protected internal static readonly QueueConverter reasonCache;
}

internal sealed class QueueConverterImageSerializer
{
    internal static readonly QueueConverterImageSerializer reasonCache;
}

internal sealed class QueueConverterWindowDictionary
{
    protected internal static readonly QueueConverterWindowDictionary reasonCache;
}

internal sealed class QueueDesigner
{
    internal static readonly QueueDesigner reasonCache;
}

internal sealed class QueueDesignerImageSerializer
{
    protected internal static readonly QueueDesignerImageSerializer reasonCache;
}

internal sealed class QueueDesignerWindowDictionary
{
    protected internal static readonly QueueDesignerWindowDictionary reasonCache;
}

/// <summary>
/// No key/value storage is declared, so the class cannot act as a lookup.
/// </summary>
internal sealed class QueueDictionary
{
    internal static readonly QueueDictionary reasonCache;
}

internal sealed class QueueDictionaryImageSerializer
{
    protected internal static readonly QueueDictionaryImageSerializer reasonCache;
}

internal sealed class QueueDictionaryWindowDictionary
{
    protected internal static readonly QueueDictionaryWindowDictionary reasonCache;
}

/// <summary>
/// Like ProjectLoader, QueueEditor has a second self-typed static field, captionCache.
/// </summary>
internal sealed class QueueEditor
{
    /// <summary>
    /// This field is reachable assembly-wide, the same as the plain internal captionCache on the
    /// next line, despite the different modifier.
    /// </summary>
    protected internal static readonly QueueEditor reasonCache;
    /// <summary>
    /// Both QueueEditor fields are null, so a lookup that tries reasonCache first and captionCache
    /// next still ends with null.
    /// </summary>
    internal static readonly QueueEditor captionCache;
}

internal sealed class QueueEditorImageSerializer
{
    internal static readonly QueueEditorImageSerializer reasonCache;
}

internal sealed class QueueEditorWindowDictionary
{
    internal static readonly QueueEditorWindowDictionary reasonCache;
}

/// <summary>
/// QueueEventArgs derives only from object, not System.EventArgs, so it cannot be passed as the
/// EventArgs argument of a plain EventHandler.
/// </summary>
internal sealed class QueueEventArgs
{
    /// <summary>
    /// This field is null, so any code using it as a default event argument passes null along.
    /// </summary>
    protected internal static readonly QueueEventArgs reasonCache;
}

internal sealed class QueueEventArgsImageSerializer
{
    internal static readonly QueueEventArgsImageSerializer reasonCache;
}

internal sealed class QueueEventArgsWindowDictionary
{
    protected internal static readonly QueueEventArgsWindowDictionary reasonCache;
}

/// <summary>
/// No creation method is declared, so instances come only from new QueueFactory().
/// </summary>
internal sealed class QueueFactory
{
    protected internal static readonly QueueFactory reasonCache;
}

internal sealed class QueueFactoryImageSerializer
{
    internal static readonly QueueFactoryImageSerializer reasonCache;
}

internal sealed class QueueFactoryWindowDictionary
{
    internal static readonly QueueFactoryWindowDictionary reasonCache;
}

/// <summary>
/// QueueHelper has no helper methods; its only member is the static field.
/// </summary>
internal sealed class QueueHelper
{
    internal static readonly QueueHelper reasonCache;
}

internal sealed class QueueHelperImageSerializer
{
    protected internal static readonly QueueHelperImageSerializer reasonCache;
}

internal sealed class QueueHelperWindowDictionary
{
    protected internal static readonly QueueHelperWindowDictionary reasonCache;
}

/// <summary>
/// No members beyond the null static field are declared, so nothing here writes or reads data.
/// </summary>
internal sealed class QueueImageSerializer
{
    internal static readonly QueueImageSerializer reasonCache;
}

internal sealed class QueueInfo
{
    protected internal static readonly QueueInfo reasonCache;
}

internal sealed class QueueInfoImageSerializer
{
    internal static readonly QueueInfoImageSerializer reasonCache;
}

internal sealed class QueueInfoWindowDictionary
{
    internal static readonly QueueInfoWindowDictionary reasonCache;
}

/// <summary>
/// QueueInvoker is the third class with both reasonCache and captionCache, and both are of its own
/// type.
/// </summary>
internal sealed class QueueInvoker
{
    /// <summary>
    /// protected internal on a sealed class gives the same reach as internal: the whole assembly,
    /// and no derived classes because none can exist.
    /// </summary>
    protected internal static readonly QueueInvoker reasonCache;
    /// <summary>
    /// This field is null and readonly, so QueueInvoker.captionCache ?? QueueInvoker.reasonCache
    /// also yields null.
    /// </summary>
    internal static readonly QueueInvoker captionCache;
}

internal sealed class QueueInvokerImageSerializer
{
    protected internal static readonly QueueInvokerImageSerializer reasonCache;
}

internal sealed class QueueInvokerWindowDictionary
{
    protected internal static readonly QueueInvokerWindowDictionary reasonCache;
}

internal sealed class QueueLayout
{
    internal static readonly QueueLayout reasonCache;
}

internal sealed class QueueLayoutImageSerializer
{
    protected internal static readonly QueueLayoutImageSerializer reasonCache;
}

internal sealed class QueueLayoutWindowDictionary
{
    protected internal static readonly QueueLayoutWindowDictionary reasonCache;
}

/// <summary>
/// QueueList has no indexer or Add member and implements no list interface.
/// </summary>
internal sealed class QueueList
{
    protected internal static readonly QueueList reasonCache;
}

internal sealed class QueueListImageSerializer
{
    internal static readonly QueueListImageSerializer reasonCache;
}

internal sealed class QueueListWindowDictionary
{
    protected internal static readonly QueueListWindowDictionary reasonCache;
}

internal sealed class QueueLoader
{
    protected internal static readonly QueueLoader reasonCache;
}

internal sealed class QueueLoaderImageSerializer
{
    protected internal static readonly QueueLoaderImageSerializer reasonCache;
}

internal sealed class QueueLoaderWindowDictionary
{
    protected internal static readonly QueueLoaderWindowDictionary reasonCache;
}

/// <summary>
/// QueueManager declares no instance members, so every instance made with new behaves the same as
/// any other.
/// </summary>
internal sealed class QueueManager
{
    internal static readonly QueueManager reasonCache;
}

internal sealed class QueueManagerImageSerializer
{
    protected internal static readonly QueueManagerImageSerializer reasonCache;
}

internal sealed class QueueManagerWindowDictionary
{
    protected internal static readonly QueueManagerWindowDictionary reasonCache;
}

internal sealed class QueueOptions
{
    protected internal static readonly QueueOptions reasonCache;
}

internal sealed class QueueOptionsAspectSerializer
{
    internal static readonly QueueOptionsAspectSerializer reasonCache;
}

internal sealed class QueueOptionsImageSerializer
{
    protected internal static readonly QueueOptionsImageSerializer reasonCache;
}

internal sealed class QueueOptionsWindowDictionary
{
    protected internal static readonly QueueOptionsWindowDictionary reasonCache;
}

internal sealed class QueueProviderAspectSerializer
{
    internal static readonly QueueProviderAspectSerializer reasonCache;
}

internal sealed class QueueProviderImageSerializer
{
    protected internal static readonly QueueProviderImageSerializer reasonCache;
}

internal sealed class QueueProviderWindowDictionary
{
    protected internal static readonly QueueProviderWindowDictionary reasonCache;
}

/// <summary>
/// QueueQueue is its own type in this namespace and shares no members or base type with Queue.
/// </summary>
internal sealed class QueueQueue
{
    /// <summary>
    /// This field is null, as on every class in this file.
    /// </summary>
    internal static readonly QueueQueue reasonCache;
}

internal sealed class QueueQueueImageSerializer
{
    internal static readonly QueueQueueImageSerializer reasonCache;
}

internal sealed class QueueQueueWindowDictionary
{
    internal static readonly QueueQueueWindowDictionary reasonCache;
}

/// <summary>
/// No resolve method exists here; the static field is the class's only member.
/// </summary>
internal sealed class QueueResolver
{
    internal static readonly QueueResolver reasonCache;
}

internal sealed class QueueResolverImageSerializer
{
    internal static readonly QueueResolverImageSerializer reasonCache;
}

internal sealed class QueueResolverWindowDictionary
{
    protected internal static readonly QueueResolverWindowDictionary reasonCache;
}

internal sealed class QueueScope
{
    protected internal static readonly QueueScope reasonCache;
}

internal sealed class QueueScopeAspectSerializer
{
    protected internal static readonly QueueScopeAspectSerializer reasonCache;
}

internal sealed class QueueScopeImageSerializer
{
    internal static readonly QueueScopeImageSerializer reasonCache;
}

internal sealed class QueueScopeWindowDictionary
{
    internal static readonly QueueScopeWindowDictionary reasonCache;
}

internal sealed class QueueSerializer
{
    internal static readonly QueueSerializer reasonCache;
}

internal sealed class QueueSerializerImageSerializer
{
    protected internal static readonly QueueSerializerImageSerializer reasonCache;
}

internal sealed class QueueSerializerWindowDictionary
{
    internal static readonly QueueSerializerWindowDictionary reasonCache;
}

/// <summary>
/// QueueService declares no service members and derives only from object.
/// </summary>
internal sealed class QueueService
{
    protected internal static readonly QueueService reasonCache;
}

internal sealed class QueueServiceImageSerializer
{
    internal static readonly QueueServiceImageSerializer reasonCache;
}

internal sealed class QueueServiceWindowDictionary
{
    protected internal static readonly QueueServiceWindowDictionary reasonCache;
}

internal sealed class QueueSet
{
    protected internal static readonly QueueSet reasonCache;
}

internal sealed class QueueSetImageSerializer
{
    internal static readonly QueueSetImageSerializer reasonCache;
}

internal sealed class QueueSetWindowDictionary
{
    protected internal static readonly QueueSetWindowDictionary reasonCache;
}

/// <summary>
/// QueueSettings declares no setting values; code reading QueueSettings.reasonCache gets null.
/// </summary>
internal sealed class QueueSettings
{
    internal static readonly QueueSettings reasonCache;
}

internal sealed class QueueSettingsImageSerializer
{
    internal static readonly QueueSettingsImageSerializer reasonCache;
}

internal sealed class QueueSettingsWindowDictionary
{
    protected internal static readonly QueueSettingsWindowDictionary reasonCache;
}

internal sealed class QueueSite
{
    protected internal static readonly QueueSite reasonCache;
}

internal sealed class QueueSiteImageSerializer
{
    protected internal static readonly QueueSiteImageSerializer reasonCache;
}

internal sealed class QueueSiteWindowDictionary
{
    protected internal static readonly QueueSiteWindowDictionary reasonCache;
}

internal sealed class QueueStack
{
    internal static readonly QueueStack reasonCache;
}

internal sealed class QueueStackImageSerializer
{
    protected internal static readonly QueueStackImageSerializer reasonCache;
}

internal sealed class QueueStackWindowDictionary
{
    protected internal static readonly QueueStackWindowDictionary reasonCache;
}

internal sealed class QueueStream
{
    internal static readonly QueueStream reasonCache;
}

internal sealed class QueueStreamImageSerializer
{
    protected internal static readonly QueueStreamImageSerializer reasonCache;
}

internal sealed class QueueStreamWindowDictionary
{
    protected internal static readonly QueueStreamWindowDictionary reasonCache;
}

/// <summary>
/// No rows or storage are declared, so QueueTable holds nothing except its null static field.
/// </summary>
internal sealed class QueueTable
{
    protected internal static readonly QueueTable reasonCache;
}

internal sealed class QueueTableImageSerializer
{
    protected internal static readonly QueueTableImageSerializer reasonCache;
}

internal sealed class QueueTableWindowDictionary
{
    protected internal static readonly QueueTableWindowDictionary reasonCache;
}

internal sealed class QueueToken
{
    internal static readonly QueueToken reasonCache;
}

internal sealed class QueueTokenImageSerializer
{
    protected internal static readonly QueueTokenImageSerializer reasonCache;
}

internal sealed class QueueTokenWindowDictionary
{
    protected internal static readonly QueueTokenWindowDictionary reasonCache;
}

internal sealed class QueueTree
{
    protected internal static readonly QueueTree reasonCache;
}

internal sealed class QueueTreeImageSerializer
{
    internal static readonly QueueTreeImageSerializer reasonCache;
}

internal sealed class QueueTreeWindowDictionary
{
    protected internal static readonly QueueTreeWindowDictionary reasonCache;
}

internal sealed class QueueTypeAspectSerializer
{
    protected internal static readonly QueueTypeAspectSerializer reasonCache;
}

internal sealed class QueueTypeImageSerializer
{
    protected internal static readonly QueueTypeImageSerializer reasonCache;
}

internal sealed class QueueTypeWindowDictionary
{
    protected internal static readonly QueueTypeWindowDictionary reasonCache;
}

/// <summary>
/// Like ProjectWindowDictionary, this class implements no dictionary interface and holds only a
/// null static field.
/// </summary>
internal sealed class QueueWindowDictionary
{
    protected internal static readonly QueueWindowDictionary reasonCache;
}

/// <summary>
/// Reference derives only from object; its single static field is of type Reference and stays null.
/// </summary>
internal sealed class Reference
{
    /// <summary>
    /// The field is readonly and has no initializer, so null is its permanent value unless this
    /// class gains a static constructor that assigns it.
    /// </summary>
    internal static readonly Reference reasonCache;
}

internal sealed class ReferenceAspectSerializer
{
    internal static readonly ReferenceAspectSerializer reasonCache;
}

/// <summary>
/// As with QueueAttribute, this derives from object rather than System.Attribute, so [Reference] or
/// [ReferenceAttribute] cannot be applied to a declaration.
/// </summary>
internal sealed class ReferenceAttribute
{
    /// <summary>
    /// Reading this field yields null; no attribute instance is created anywhere in the file.
    /// </summary>
    protected internal static readonly ReferenceAttribute reasonCache;
}

internal sealed class ReferenceAttributeImageSerializer
{
    protected internal static readonly ReferenceAttributeImageSerializer reasonCache;
}

internal sealed class ReferenceAttributeWindowDictionary
{
    protected internal static readonly ReferenceAttributeWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceCollection implements no collection interface, so it cannot be enumerated or counted.
/// </summary>
internal sealed class ReferenceCollection
{
    protected internal static readonly ReferenceCollection reasonCache;
}

internal sealed class ReferenceCollectionImageSerializer
{
    internal static readonly ReferenceCollectionImageSerializer reasonCache;
}

internal sealed class ReferenceCollectionWindowDictionary
{
    protected internal static readonly ReferenceCollectionWindowDictionary reasonCache;
}

internal sealed class ReferenceContext
{
    protected internal static readonly ReferenceContext reasonCache;
}

internal sealed class ReferenceContextImageSerializer
{
    protected internal static readonly ReferenceContextImageSerializer reasonCache;
}

internal sealed class ReferenceContextWindowDictionary
{
    protected internal static readonly ReferenceContextWindowDictionary reasonCache;
}

/// <summary>
/// System.ComponentModel also defines a ReferenceConverter. Code inside PrideZa.SMember resolves
/// the name to this class first, but code elsewhere that imports both namespaces with using
/// directives must qualify the name to avoid an ambiguous reference.
/// </summary>
internal sealed class ReferenceConverter
{
    /// <summary>
    /// This field holds null, so it offers no conversion behaviour through a shared instance.
    /// </summary>
    protected internal static readonly ReferenceConverter reasonCache;
}

internal sealed class ReferenceConverterImageSerializer
{
    protected internal static readonly ReferenceConverterImageSerializer reasonCache;
}

internal sealed class ReferenceConverterWindowDictionary
{
    internal static readonly ReferenceConverterWindowDictionary reasonCache;
}

internal sealed class ReferenceDesignerAspectSerializer
{
    internal static readonly ReferenceDesignerAspectSerializer reasonCache;
}

internal sealed class ReferenceDesignerImageSerializer
{
    internal static readonly ReferenceDesignerImageSerializer reasonCache;
}

internal sealed class ReferenceDesignerWindowDictionary
{
    internal static readonly ReferenceDesignerWindowDictionary reasonCache;
}

/// <summary>
/// No key/value storage is declared, so ReferenceDictionary cannot be indexed.
/// </summary>
internal sealed class ReferenceDictionary
{
    protected internal static readonly ReferenceDictionary reasonCache;
}

internal sealed class ReferenceDictionaryImageSerializer
{
    internal static readonly ReferenceDictionaryImageSerializer reasonCache;
}

internal sealed class ReferenceDictionaryWindowDictionary
{
    internal static readonly ReferenceDictionaryWindowDictionary reasonCache;
}

internal sealed class ReferenceEditor
{
    protected internal static readonly ReferenceEditor reasonCache;
}

internal sealed class ReferenceEditorImageSerializer
{
    protected internal static readonly ReferenceEditorImageSerializer reasonCache;
}

internal sealed class ReferenceEditorWindowDictionary
{
    internal static readonly ReferenceEditorWindowDictionary reasonCache;
}

/// <summary>
/// Like QueueEventArgs, this derives from object, not System.EventArgs, so it does not fit a plain
/// EventHandler signature.
/// </summary>
internal sealed class ReferenceEventArgs
{
    /// <summary>
    /// This field is null, so raising an event with ReferenceEventArgs.reasonCache passes null as
    /// the argument.
    /// </summary>
    protected internal static readonly ReferenceEventArgs reasonCache;
}

internal sealed class ReferenceEventArgsImageSerializer
{
    internal static readonly ReferenceEventArgsImageSerializer reasonCache;
}

internal sealed class ReferenceEventArgsWindowDictionary
{
    protected internal static readonly ReferenceEventArgsWindowDictionary reasonCache;
}

/// <summary>
/// No creation method is declared, so callers must use new ReferenceFactory() to get an instance.
/// </summary>
internal sealed class ReferenceFactory
{
    protected internal static readonly ReferenceFactory reasonCache;
}

internal sealed class ReferenceFactoryImageSerializer
{
    protected internal static readonly ReferenceFactoryImageSerializer reasonCache;
}

internal sealed class ReferenceFactoryWindowDictionary
{
    internal static readonly ReferenceFactoryWindowDictionary reasonCache;
}

internal sealed class ReferenceHelper
{
    internal static readonly ReferenceHelper reasonCache;
}

internal sealed class ReferenceHelperImageSerializer
{
    protected internal static readonly ReferenceHelperImageSerializer reasonCache;
}

internal sealed class ReferenceHelperWindowDictionary
{
    protected internal static readonly ReferenceHelperWindowDictionary reasonCache;
}

internal sealed class ReferenceImageSerializer
{
    protected internal static readonly ReferenceImageSerializer reasonCache;
}

internal sealed class ReferenceInfo
{
    protected internal static readonly ReferenceInfo reasonCache;
}

internal sealed class ReferenceInfoImageSerializer
{
    protected internal static readonly ReferenceInfoImageSerializer reasonCache;
}

internal sealed class ReferenceInfoWindowDictionary
{
    internal static readonly ReferenceInfoWindowDictionary reasonCache;
}

internal sealed class ReferenceInvoker
{
    protected internal static readonly ReferenceInvoker reasonCache;
}

internal sealed class ReferenceInvokerImageSerializer
{
    protected internal static readonly ReferenceInvokerImageSerializer reasonCache;
}

internal sealed class ReferenceInvokerWindowDictionary
{
    internal static readonly ReferenceInvokerWindowDictionary reasonCache;
}

internal sealed class ReferenceLayout
{
    protected internal static readonly ReferenceLayout reasonCache;
}

internal sealed class ReferenceLayoutImageSerializer
{
    internal static readonly ReferenceLayoutImageSerializer reasonCache;
}

internal sealed class ReferenceLayoutWindowDictionary
{
    protected internal static readonly ReferenceLayoutWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceList declares no indexer, no Add and no list interface.
/// </summary>
internal sealed class ReferenceList
{
    protected internal static readonly ReferenceList reasonCache;
}

internal sealed class ReferenceListAspectSerializer
{
    protected internal static readonly ReferenceListAspectSerializer reasonCache;
}

internal sealed class ReferenceListImageSerializer
{
    internal static readonly ReferenceListImageSerializer reasonCache;
}

internal sealed class ReferenceListWindowDictionary
{
    protected internal static readonly ReferenceListWindowDictionary reasonCache;
}

internal sealed class ReferenceLoader
{
    internal static readonly ReferenceLoader reasonCache;
}

internal sealed class ReferenceLoaderImageSerializer
{
    internal static readonly ReferenceLoaderImageSerializer reasonCache;
}

internal sealed class ReferenceLoaderWindowDictionary
{
    internal static readonly ReferenceLoaderWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceManager has no instance state, so every instance is interchangeable with any other.
/// </summary>
internal sealed class ReferenceManager
{
    internal static readonly ReferenceManager reasonCache;
}

internal sealed class ReferenceManagerImageSerializer
{
    internal static readonly ReferenceManagerImageSerializer reasonCache;
}

internal sealed class ReferenceManagerWindowDictionary
{
    protected internal static readonly ReferenceManagerWindowDictionary reasonCache;
}

internal sealed class ReferenceOptionsAspectSerializer
{
    protected internal static readonly ReferenceOptionsAspectSerializer reasonCache;
}

internal sealed class ReferenceOptionsImageSerializer
{
    internal static readonly ReferenceOptionsImageSerializer reasonCache;
}

internal sealed class ReferenceOptionsWindowDictionary
{
    protected internal static readonly ReferenceOptionsWindowDictionary reasonCache;
}

internal sealed class ReferenceProvider
{
    protected internal static readonly ReferenceProvider reasonCache;
}

internal sealed class ReferenceProviderImageSerializer
{
    internal static readonly ReferenceProviderImageSerializer reasonCache;
}

internal sealed class ReferenceProviderWindowDictionary
{
    protected internal static readonly ReferenceProviderWindowDictionary reasonCache;
}

internal sealed class ReferenceQueueAspectSerializer
{
    protected internal static readonly ReferenceQueueAspectSerializer reasonCache;
}

internal sealed class ReferenceQueueImageSerializer
{
    protected internal static readonly ReferenceQueueImageSerializer reasonCache;
}

internal sealed class ReferenceQueueWindowDictionary
{
    internal static readonly ReferenceQueueWindowDictionary reasonCache;
}

/// <summary>
/// No resolve method is declared; the static field is the class's only member.
/// </summary>
internal sealed class ReferenceResolver
{
    protected internal static readonly ReferenceResolver reasonCache;
}

internal sealed class ReferenceResolverImageSerializer
{
    internal static readonly ReferenceResolverImageSerializer reasonCache;
}

internal sealed class ReferenceResolverWindowDictionary
{
    protected internal static readonly ReferenceResolverWindowDictionary reasonCache;
}

internal sealed class ReferenceScope
{
    internal static readonly ReferenceScope reasonCache;
}

internal sealed class ReferenceScopeImageSerializer
{
    protected internal static readonly ReferenceScopeImageSerializer reasonCache;
}

internal sealed class ReferenceScopeWindowDictionary
{
    protected internal static readonly ReferenceScopeWindowDictionary reasonCache;
}

internal sealed class ReferenceSerializer
{
    protected internal static readonly ReferenceSerializer reasonCache;
}

internal sealed class ReferenceSerializerImageSerializer
{
    internal static readonly ReferenceSerializerImageSerializer reasonCache;
}

internal sealed class ReferenceSerializerWindowDictionary
{
    protected internal static readonly ReferenceSerializerWindowDictionary reasonCache;
}

internal sealed class ReferenceService
{
    protected internal static readonly ReferenceService reasonCache;
}

internal sealed class ReferenceServiceImageSerializer
{
    internal static readonly ReferenceServiceImageSerializer reasonCache;
}

internal sealed class ReferenceServiceWindowDictionary
{
    protected internal static readonly ReferenceServiceWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceSet holds no elements and declares no set operations.
/// </summary>
internal sealed class ReferenceSet
{
    internal static readonly ReferenceSet reasonCache;
}

internal sealed class ReferenceSetAspectSerializer
{
    protected internal static readonly ReferenceSetAspectSerializer reasonCache;
}

internal sealed class ReferenceSetImageSerializer
{
    protected internal static readonly ReferenceSetImageSerializer reasonCache;
}

internal sealed class ReferenceSetWindowDictionary
{
    protected internal static readonly ReferenceSetWindowDictionary reasonCache;
}

internal sealed class ReferenceSettings
{
    internal static readonly ReferenceSettings reasonCache;
}

internal sealed class ReferenceSettingsImageSerializer
{
    protected internal static readonly ReferenceSettingsImageSerializer reasonCache;
}

internal sealed class ReferenceSettingsWindowDictionary
{
    internal static readonly ReferenceSettingsWindowDictionary reasonCache;
}

internal sealed class ReferenceSiteAspectSerializer
{
    internal static readonly ReferenceSiteAspectSerializer reasonCache;
}

internal sealed class ReferenceSiteImageSerializer
{
    protected internal static readonly ReferenceSiteImageSerializer reasonCache;
}

internal sealed class ReferenceSiteWindowDictionary
{
    internal static readonly ReferenceSiteWindowDictionary reasonCache;
}

internal sealed class ReferenceStack
{
    internal static readonly ReferenceStack reasonCache;
}

internal sealed class ReferenceStackImageSerializer
{
    internal static readonly ReferenceStackImageSerializer reasonCache;
}

internal sealed class ReferenceStackWindowDictionary
{
    internal static readonly ReferenceStackWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceStream derives from object, not System.IO.Stream, so it cannot be used where a Stream
/// is expected.
/// </summary>
internal sealed class ReferenceStream
{
    protected internal static readonly ReferenceStream reasonCache;
}

internal sealed class ReferenceStreamImageSerializer
{
    protected internal static readonly ReferenceStreamImageSerializer reasonCache;
}

internal sealed class ReferenceStreamWindowDictionary
{
    internal static readonly ReferenceStreamWindowDictionary reasonCache;
}

internal sealed class ReferenceTableAspectSerializer
{
    protected internal static readonly ReferenceTableAspectSerializer reasonCache;
}

internal sealed class ReferenceTableImageSerializer
{
    internal static readonly ReferenceTableImageSerializer reasonCache;
}

internal sealed class ReferenceTableWindowDictionary
{
    internal static readonly ReferenceTableWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceToken defines no value, so instances carry no data and compare by reference only.
/// </summary>
internal sealed class ReferenceToken
{
    protected internal static readonly ReferenceToken reasonCache;
}

internal sealed class ReferenceTokenImageSerializer
{
    protected internal static readonly ReferenceTokenImageSerializer reasonCache;
}

internal sealed class ReferenceTokenWindowDictionary
{
    protected internal static readonly ReferenceTokenWindowDictionary reasonCache;
}

internal sealed class ReferenceTree
{
    protected internal static readonly ReferenceTree reasonCache;
}

internal sealed class ReferenceTreeImageSerializer
{
    internal static readonly ReferenceTreeImageSerializer reasonCache;
}

internal sealed class ReferenceTreeWindowDictionary
{
    protected internal static readonly ReferenceTreeWindowDictionary reasonCache;
}

/// <summary>
/// ReferenceType is a sealed class, not an enum, so it has no named constant values to switch on.
/// </summary>
internal sealed class ReferenceType
{
    /// <summary>
    /// As with every field in this file, this is null; reading ReferenceType.reasonCache never
    /// returns an instance.
    /// </summary>
    internal static readonly ReferenceType reasonCache;
}
