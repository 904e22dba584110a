/*
 * Declares internal sealed classes that each hold one static readonly field typed as the class
 * itself, named reasonCache, with four classes adding a second such field named captionCache. No
 * class here has an initializer, static constructor, method or instance member, so each of these
 * fields holds null for the whole run of the program and any read returns null. The classes share
 * no state: each static field is a single slot owned by its declaring type. Access modifiers
 * alternate between internal and protected internal, and in a sealed class both reach the same
 * code.
 */
namespace PrideZa.SMember
{
    /// <summary>
    /// Sealed, so no type can derive from it. With no constructor declared, the language supplies a
    /// parameterless one, and an instance made that way carries no instance data.
    /// </summary>
    internal sealed class ViewOptionsAspectSerializer
    {
        /// <summary>
        /// A readonly static may be assigned only in a field initializer or in a static constructor
        /// of this same class. Neither is present, so it stays null, and assigning it from any
        /// other class is a compile error. Giving it a value means adding an initializer here.
        /// </summary>
        protected internal static readonly ViewOptionsAspectSerializer reasonCache;
    }

    /// <summary>
    /// Unlike the class above, this one marks its field plain internal. Both classes are themselves
    /// internal, so neither field can be reached from outside the assembly, whatever the member
    /// modifier says.
    /// </summary>
    internal sealed class ViewOptionsImageSerializer
    {
        /// <summary>
        /// Read as ViewOptionsImageSerializer.reasonCache. Calling any instance member through it,
        /// for example reasonCache.ToString(), throws NullReferenceException because the field
        /// holds null, so callers need a null check or the ?. operator.
        /// </summary>
        internal static readonly ViewOptionsImageSerializer reasonCache;
    }

    internal sealed class ViewOptionsWindowDictionary
    {
        /// <summary>
        /// With the class sealed, the protected half of protected internal reaches no subclass.
        /// This field is therefore visible to exactly the same code as an internal one: any type in
        /// the same assembly.
        /// </summary>
        protected internal static readonly ViewOptionsWindowDictionary reasonCache;
    }

    /// <summary>
    /// The field's type is the enclosing class. This is legal because a static field of reference
    /// type takes one reference slot; it does not nest the class inside itself.
    /// </summary>
    internal sealed class ViewProvider
    {
        internal static readonly ViewProvider reasonCache;
    }

    internal sealed class ViewProviderImageSerializer
    {
        /// <summary>
        /// Static fields belong to the type rather than to an instance. There is one reasonCache
        /// per class for the whole process, so two instances of ViewProviderImageSerializer would
        /// both see the same value.
        /// </summary>
        internal static readonly ViewProviderImageSerializer reasonCache;
    }

    internal sealed class ViewProviderWindowDictionary
    {
        internal static readonly ViewProviderWindowDictionary reasonCache;
    }

    internal sealed class ViewQueue
    {
        /// <summary>
        /// If an initializer such as = new ViewQueue() is added, the runtime runs it once, before
        /// the field is first used. The runtime guards that run, so concurrent first readers all
        /// see the same instance.
        /// </summary>
        protected internal static readonly ViewQueue reasonCache;
    }

    internal sealed class ViewQueueImageSerializer
    {
        /// <summary>
        /// Equality checks here compare references, and ViewQueueImageSerializer.reasonCache ==
        /// null is true today. Comparing it directly with another class's field does not compile,
        /// because the two sealed types share no conversion; cast to object first.
        /// </summary>
        internal static readonly ViewQueueImageSerializer reasonCache;
    }

    internal sealed class ViewQueueWindowDictionary
    {
        internal static readonly ViewQueueWindowDictionary reasonCache;
    }

    internal sealed class ViewResolverAspectSerializer
    {
        /// <summary>
        /// Being readonly stops reassignment of the field but does not restrict the object it would
        /// reference. This class has no instance fields, so even a stored instance would have no
        /// state to change.
        /// </summary>
        protected internal static readonly ViewResolverAspectSerializer reasonCache;
    }

    internal sealed class ViewResolverImageSerializer
    {
        internal static readonly ViewResolverImageSerializer reasonCache;
    }

    internal sealed class ViewResolverWindowDictionary
    {
        protected internal static readonly ViewResolverWindowDictionary reasonCache;
    }

    /// <summary>
    /// No class in this file refers to any other, so each one can be changed on its own without
    /// touching its neighbours here.
    /// </summary>
    internal sealed class ViewScope
    {
        internal static readonly ViewScope reasonCache;
    }

    internal sealed class ViewScopeAspectSerializer
    {
        internal static readonly ViewScopeAspectSerializer reasonCache;
    }

    internal sealed class ViewScopeImageSerializer
    {
        internal static readonly ViewScopeImageSerializer reasonCache;
    }

    internal sealed class ViewScopeWindowDictionary
    {
        protected internal static readonly ViewScopeWindowDictionary reasonCache;
    }

    /// <summary>
    /// The field has the class's own type and the class is sealed. A non-null value here could
    /// therefore only be a ViewSerializer instance itself, never a subtype.
    /// </summary>
    internal sealed class ViewSerializer
    {
        internal static readonly ViewSerializer reasonCache;
    }

    internal sealed class ViewSerializerAspectSerializer
    {
        protected internal static readonly ViewSerializerAspectSerializer reasonCache;
    }

    internal sealed class ViewSerializerImageSerializer
    {
        internal static readonly ViewSerializerImageSerializer reasonCache;
    }

    internal sealed class ViewSerializerWindowDictionary
    {
        protected internal static readonly ViewSerializerWindowDictionary reasonCache;
    }

    internal sealed class ViewService
    {
        internal static readonly ViewService reasonCache;
    }

    internal sealed class ViewServiceImageSerializer
    {
        internal static readonly ViewServiceImageSerializer reasonCache;
    }

    internal sealed class ViewServiceWindowDictionary
    {
        internal static readonly ViewServiceWindowDictionary reasonCache;
    }

    /// <summary>
    /// The null comes from the language zeroing static storage before any code of the type runs,
    /// not from an assignment. Even code that runs at program start-up sees null here.
    /// </summary>
    internal sealed class ViewSet
    {
        protected internal static readonly ViewSet reasonCache;
    }

    internal sealed class ViewSetImageSerializer
    {
        internal static readonly ViewSetImageSerializer reasonCache;
    }

    internal sealed class ViewSetWindowDictionary
    {
        protected internal static readonly ViewSetWindowDictionary reasonCache;
    }

    /// <summary>
    /// This AspectSerializer variant shares nothing with the ImageSerializer and WindowDictionary
    /// classes beside it. Each has its own independent null field.
    /// </summary>
    internal sealed class ViewSettingsAspectSerializer
    {
        protected internal static readonly ViewSettingsAspectSerializer reasonCache;
    }

    internal sealed class ViewSettingsImageSerializer
    {
        protected internal static readonly ViewSettingsImageSerializer reasonCache;
    }

    internal sealed class ViewSettingsWindowDictionary
    {
        protected internal static readonly ViewSettingsWindowDictionary reasonCache;
    }

    /// <summary>
    /// This class has no static constructor or initializer, so its type initialization runs no user
    /// code. A first access to reasonCache therefore cannot raise TypeInitializationException.
    /// </summary>
    internal sealed class ViewSite
    {
        internal static readonly ViewSite reasonCache;
    }

    internal sealed class ViewSiteImageSerializer
    {
        internal static readonly ViewSiteImageSerializer reasonCache;
    }

    internal sealed class ViewSiteWindowDictionary
    {
        internal static readonly ViewSiteWindowDictionary reasonCache;
    }

    internal sealed class ViewStack
    {
        protected internal static readonly ViewStack reasonCache;
    }

    internal sealed class ViewStackImageSerializer
    {
        internal static readonly ViewStackImageSerializer reasonCache;
    }

    internal sealed class ViewStackWindowDictionary
    {
        internal static readonly ViewStackWindowDictionary reasonCache;
    }

    /// <summary>
    /// One of the four classes with two static fields. reasonCache and captionCache are separate
    /// slots of the same type, so a value given to one would not show through the other.
    /// </summary>
    internal sealed class ViewStream
    {
        /// <summary>
        /// Declared protected internal while captionCache below is internal. Because the class is
        /// sealed, the same assembly code can reach both, so the differing modifiers create no
        /// access difference.
        /// </summary>
        protected internal static readonly ViewStream reasonCache;
        /// <summary>
        /// Like reasonCache, this starts and stays null, so ViewStream.reasonCache ==
        /// ViewStream.captionCache is true today. Code relying on that equality would break as soon
        /// as either field gets its own initializer.
        /// </summary>
        internal static readonly ViewStream captionCache;
    }

    internal sealed class ViewStreamImageSerializer
    {
        internal static readonly ViewStreamImageSerializer reasonCache;
    }

    internal sealed class ViewStreamWindowDictionary
    {
        protected internal static readonly ViewStreamWindowDictionary reasonCache;
    }

    /// <summary>
    /// If a static constructor were added and threw, every later access to reasonCache would raise
    /// TypeInitializationException. The runtime does not retry a failed type initializer.
    /// </summary>
    internal sealed class ViewTable
    {
        protected internal static readonly ViewTable reasonCache;
    }

    internal sealed class ViewTableImageSerializer
    {
        protected internal static readonly ViewTableImageSerializer reasonCache;
    }

    internal sealed class ViewTableWindowDictionary
    {
        internal static readonly ViewTableWindowDictionary reasonCache;
    }

    internal sealed class ViewToken
    {
        internal static readonly ViewToken reasonCache;
    }

    internal sealed class ViewTokenImageSerializer
    {
        protected internal static readonly ViewTokenImageSerializer reasonCache;
    }

    internal sealed class ViewTokenWindowDictionary
    {
        internal static readonly ViewTokenWindowDictionary reasonCache;
    }

    internal sealed class ViewTreeAspectSerializer
    {
        protected internal static readonly ViewTreeAspectSerializer reasonCache;
    }

    internal sealed class ViewTreeImageSerializer
    {
        internal static readonly ViewTreeImageSerializer reasonCache;
    }

    internal sealed class ViewTreeWindowDictionary
    {
        protected internal static readonly ViewTreeWindowDictionary reasonCache;
    }

    internal sealed class ViewType
    {
        protected internal static readonly ViewType reasonCache;
    }

    internal sealed class ViewTypeImageSerializer
    {
        internal static readonly ViewTypeImageSerializer reasonCache;
    }

    internal sealed class ViewTypeWindowDictionary
    {
        internal static readonly ViewTypeWindowDictionary reasonCache;
    }

    /// <summary>
    /// Static members are reached only through the type name. Writing an instance expression such
    /// as new ViewWindowDictionary().reasonCache does not compile.
    /// </summary>
    internal sealed class ViewWindowDictionary
    {
        protected internal static readonly ViewWindowDictionary reasonCache;
    }

    internal sealed class WindowAspectSerializer
    {
        internal static readonly WindowAspectSerializer reasonCache;
    }

    /// <summary>
    /// Despite the suffix, the class does not derive from System.Attribute; its only base is
    /// object. It therefore cannot be applied with [WindowAttribute] syntax.
    /// </summary>
    internal sealed class WindowAttribute
    {
        protected internal static readonly WindowAttribute reasonCache;
    }

    internal sealed class WindowAttributeImageSerializer
    {
        protected internal static readonly WindowAttributeImageSerializer reasonCache;
    }

    internal sealed class WindowAttributeWindowDictionary
    {
        internal static readonly WindowAttributeWindowDictionary reasonCache;
    }

    /// <summary>
    /// No collection interface is implemented, so LINQ methods and collection initializers do not
    /// apply to this type.
    /// </summary>
    internal sealed class WindowCollection
    {
        internal static readonly WindowCollection reasonCache;
    }

    internal sealed class WindowCollectionImageSerializer
    {
        internal static readonly WindowCollectionImageSerializer reasonCache;
    }

    internal sealed class WindowCollectionWindowDictionary
    {
        protected internal static readonly WindowCollectionWindowDictionary reasonCache;
    }

    internal sealed class WindowContextAspectSerializer
    {
        internal static readonly WindowContextAspectSerializer reasonCache;
    }

    internal sealed class WindowContextImageSerializer
    {
        protected internal static readonly WindowContextImageSerializer reasonCache;
    }

    internal sealed class WindowContextWindowDictionary
    {
        protected internal static readonly WindowContextWindowDictionary reasonCache;
    }

    internal sealed class WindowConverter
    {
        protected internal static readonly WindowConverter reasonCache;
    }

    internal sealed class WindowConverterImageSerializer
    {
        internal static readonly WindowConverterImageSerializer reasonCache;
    }

    internal sealed class WindowConverterWindowDictionary
    {
        internal static readonly WindowConverterWindowDictionary reasonCache;
    }

    /// <summary>
    /// Reflection with typeof(WindowDesigner).GetField("reasonCache", BindingFlags.Static |
    /// BindingFlags.NonPublic) finds this field, because internal members count as non-public to
    /// reflection. GetValue(null) on it returns null.
    /// </summary>
    internal sealed class WindowDesigner
    {
        internal static readonly WindowDesigner reasonCache;
    }

    internal sealed class WindowDesignerImageSerializer
    {
        internal static readonly WindowDesignerImageSerializer reasonCache;
    }

    internal sealed class WindowDesignerWindowDictionary
    {
        protected internal static readonly WindowDesignerWindowDictionary reasonCache;
    }

    internal sealed class WindowDictionaryAspectSerializer
    {
        internal static readonly WindowDictionaryAspectSerializer reasonCache;
    }

    internal sealed class WindowDictionaryImageSerializer
    {
        protected internal static readonly WindowDictionaryImageSerializer reasonCache;
    }

    /// <summary>
    /// It has no dictionary behaviour: no collection interface and no indexer, so it can be neither
    /// enumerated nor indexed.
    /// </summary>
    internal sealed class WindowDictionaryWindowDictionary
    {
        protected internal static readonly WindowDictionaryWindowDictionary reasonCache;
    }

    internal sealed class WindowEditorAspectSerializer
    {
        internal static readonly WindowEditorAspectSerializer reasonCache;
    }

    internal sealed class WindowEditorImageSerializer
    {
        internal static readonly WindowEditorImageSerializer reasonCache;
    }

    internal sealed class WindowEditorWindowDictionary
    {
        internal static readonly WindowEditorWindowDictionary reasonCache;
    }

    /// <summary>
    /// It does not derive from System.EventArgs; its only base is object.
    /// </summary>
    internal sealed class WindowEventArgs
    {
        protected internal static readonly WindowEventArgs reasonCache;
    }

    internal sealed class WindowEventArgsImageSerializer
    {
        internal static readonly WindowEventArgsImageSerializer reasonCache;
    }

    internal sealed class WindowEventArgsWindowDictionary
    {
        internal static readonly WindowEventArgsWindowDictionary reasonCache;
    }

    internal sealed class WindowFactory
    {
        protected internal static readonly WindowFactory reasonCache;
    }

    internal sealed class WindowFactoryImageSerializer
    {
        protected internal static readonly WindowFactoryImageSerializer reasonCache;
    }

    internal sealed class WindowFactoryWindowDictionary
    {
        protected internal static readonly WindowFactoryWindowDictionary reasonCache;
    }

    internal sealed class WindowHelper
    {
        protected internal static readonly WindowHelper reasonCache;
    }

    internal sealed class WindowHelperImageSerializer
    {
        internal static readonly WindowHelperImageSerializer reasonCache;
    }

    internal sealed class WindowHelperWindowDictionary
    {
        internal static readonly WindowHelperWindowDictionary reasonCache;
    }

    internal sealed class WindowImageSerializer
    {
        internal static readonly WindowImageSerializer reasonCache;
    }

    /// <summary>
    /// Instances made through the implicit constructor are distinct objects with no fields. Two of
    /// them compare unequal under the default reference Equals, even though they hold identical
    /// empty state.
    /// </summary>
    internal sealed class WindowInfo
    {
        internal static readonly WindowInfo reasonCache;
    }

    internal sealed class WindowInfoImageSerializer
    {
        internal static readonly WindowInfoImageSerializer reasonCache;
    }

    internal sealed class WindowInfoWindowDictionary
    {
        protected internal static readonly WindowInfoWindowDictionary reasonCache;
    }

    internal sealed class WindowInvoker
    {
        internal static readonly WindowInvoker reasonCache;
    }

    internal sealed class WindowInvokerImageSerializer
    {
        internal static readonly WindowInvokerImageSerializer reasonCache;
    }

    internal sealed class WindowInvokerWindowDictionary
    {
        protected internal static readonly WindowInvokerWindowDictionary reasonCache;
    }

    internal sealed class WindowLayout
    {
        protected internal static readonly WindowLayout reasonCache;
    }

    internal sealed class WindowLayoutImageSerializer
    {
        protected internal static readonly WindowLayoutImageSerializer reasonCache;
    }

    internal sealed class WindowLayoutWindowDictionary
    {
        protected internal static readonly WindowLayoutWindowDictionary reasonCache;
    }

    /// <summary>
    /// It is not a collection: its only base is object and its only member is the static field. A
    /// foreach over an instance does not compile, because there is no GetEnumerator.
    /// </summary>
    internal sealed class WindowList
    {
        internal static readonly WindowList reasonCache;
    }

    internal sealed class WindowListImageSerializer
    {
        protected internal static readonly WindowListImageSerializer reasonCache;
    }

    internal sealed class WindowListWindowDictionary
    {
        internal static readonly WindowListWindowDictionary reasonCache;
    }

    internal sealed class WindowLoader
    {
        protected internal static readonly WindowLoader reasonCache;
    }

    internal sealed class WindowLoaderImageSerializer
    {
        internal static readonly WindowLoaderImageSerializer reasonCache;
    }

    internal sealed class WindowLoaderWindowDictionary
    {
        internal static readonly WindowLoaderWindowDictionary reasonCache;
    }

    /// <summary>
    /// Static fields are roots for the garbage collector. An object stored here would stay alive
    /// for as long as the type is loaded; today nothing is held.
    /// </summary>
    internal sealed class WindowManager
    {
        protected internal static readonly WindowManager reasonCache;
    }

    internal sealed class WindowManagerImageSerializer
    {
        protected internal static readonly WindowManagerImageSerializer reasonCache;
    }

    internal sealed class WindowManagerWindowDictionary
    {
        internal static readonly WindowManagerWindowDictionary reasonCache;
    }

    internal sealed class WindowOptions
    {
        protected internal static readonly WindowOptions reasonCache;
    }

    internal sealed class WindowOptionsImageSerializer
    {
        protected internal static readonly WindowOptionsImageSerializer reasonCache;
    }

    internal sealed class WindowOptionsWindowDictionary
    {
        protected internal static readonly WindowOptionsWindowDictionary reasonCache;
    }

    internal sealed class WindowProvider
    {
        internal static readonly WindowProvider reasonCache;
    }

    internal sealed class WindowProviderImageSerializer
    {
        protected internal static readonly WindowProviderImageSerializer reasonCache;
    }

    internal sealed class WindowProviderWindowDictionary
    {
        protected internal static readonly WindowProviderWindowDictionary reasonCache;
    }

    internal sealed class WindowQueue
    {
        protected internal static readonly WindowQueue reasonCache;
    }

    internal sealed class WindowQueueImageSerializer
    {
        internal static readonly WindowQueueImageSerializer reasonCache;
    }

    internal sealed class WindowQueueWindowDictionary
    {
        protected internal static readonly WindowQueueWindowDictionary reasonCache;
    }

    internal sealed class WindowResolver
    {
        protected internal static readonly WindowResolver reasonCache;
    }

    internal sealed class WindowResolverImageSerializer
    {
        internal static readonly WindowResolverImageSerializer reasonCache;
    }

    internal sealed class WindowResolverWindowDictionary
    {
        internal static readonly WindowResolverWindowDictionary reasonCache;
    }

    internal sealed class WindowScope
    {
        protected internal static readonly WindowScope reasonCache;
    }

    internal sealed class WindowScopeImageSerializer
    {
        protected internal static readonly WindowScopeImageSerializer reasonCache;
    }

    internal sealed class WindowScopeWindowDictionary
    {
        internal static readonly WindowScopeWindowDictionary reasonCache;
    }

    internal sealed class WindowSerializer
    {
        protected internal static readonly WindowSerializer reasonCache;
    }

    internal sealed class WindowSerializerImageSerializer
    {
        internal static readonly WindowSerializerImageSerializer reasonCache;
    }

    internal sealed class WindowSerializerWindowDictionary
    {
        protected internal static readonly WindowSerializerWindowDictionary reasonCache;
    }

    /// <summary>
    /// A sealed class cannot be used as a base. Code that needs a variant of this type must wrap it
    /// rather than inherit from it.
    /// </summary>
    internal sealed class WindowService
    {
        protected internal static readonly WindowService reasonCache;
    }

    internal sealed class WindowServiceImageSerializer
    {
        protected internal static readonly WindowServiceImageSerializer reasonCache;
    }

    internal sealed class WindowServiceWindowDictionary
    {
        protected internal static readonly WindowServiceWindowDictionary reasonCache;
    }

    internal sealed class WindowSet
    {
        internal static readonly WindowSet reasonCache;
    }

    internal sealed class WindowSetImageSerializer
    {
        internal static readonly WindowSetImageSerializer reasonCache;
    }

    internal sealed class WindowSetWindowDictionary
    {
        protected internal static readonly WindowSetWindowDictionary reasonCache;
    }

    /// <summary>
    /// No volatile marking is needed here. A readonly static is published by the runtime's type
    /// initialization before any thread can read it.
    /// </summary>
    internal sealed class WindowSettings
    {
        protected internal static readonly WindowSettings reasonCache;
    }

    internal sealed class WindowSettingsImageSerializer
    {
        protected internal static readonly WindowSettingsImageSerializer reasonCache;
    }

    internal sealed class WindowSettingsWindowDictionary
    {
        internal static readonly WindowSettingsWindowDictionary reasonCache;
    }

    internal sealed class WindowSiteAspectSerializer
    {
        protected internal static readonly WindowSiteAspectSerializer reasonCache;
    }

    internal sealed class WindowSiteImageSerializer
    {
        protected internal static readonly WindowSiteImageSerializer reasonCache;
    }

    internal sealed class WindowSiteWindowDictionary
    {
        internal static readonly WindowSiteWindowDictionary reasonCache;
    }

    internal sealed class WindowStack
    {
        protected internal static readonly WindowStack reasonCache;
    }

    internal sealed class WindowStackImageSerializer
    {
        protected internal static readonly WindowStackImageSerializer reasonCache;
    }

    internal sealed class WindowStackWindowDictionary
    {
        protected internal static readonly WindowStackWindowDictionary reasonCache;
    }

    /// <summary>
    /// Unlike ViewStream, this class declares no captionCache. It does not derive from
    /// System.IO.Stream, so it cannot be passed where a Stream is expected.
    /// </summary>
    internal sealed class WindowStream
    {
        internal static readonly WindowStream reasonCache;
    }

    internal sealed class WindowStreamImageSerializer
    {
        protected internal static readonly WindowStreamImageSerializer reasonCache;
    }

    internal sealed class WindowStreamWindowDictionary
    {
        protected internal static readonly WindowStreamWindowDictionary reasonCache;
    }

    internal sealed class WindowTableAspectSerializer
    {
        internal static readonly WindowTableAspectSerializer reasonCache;
    }

    internal sealed class WindowTableImageSerializer
    {
        protected internal static readonly WindowTableImageSerializer reasonCache;
    }

    internal sealed class WindowTableWindowDictionary
    {
        protected internal static readonly WindowTableWindowDictionary reasonCache;
    }

    internal sealed class WindowToken
    {
        protected internal static readonly WindowToken reasonCache;
    }

    internal sealed class WindowTokenImageSerializer
    {
        internal static readonly WindowTokenImageSerializer reasonCache;
    }

    internal sealed class WindowTokenWindowDictionary
    {
        protected internal static readonly WindowTokenWindowDictionary reasonCache;
    }

    internal sealed class WindowTree
    {
        protected internal static readonly WindowTree reasonCache;
    }

    internal sealed class WindowTreeImageSerializer
    {
        protected internal static readonly WindowTreeImageSerializer reasonCache;
    }

    internal sealed class WindowTreeWindowDictionary
    {
        internal static readonly WindowTreeWindowDictionary reasonCache;
    }

    internal sealed class WindowType
    {
        protected internal static readonly WindowType reasonCache;
    }

    internal sealed class WindowTypeImageSerializer
    {
        internal static readonly WindowTypeImageSerializer reasonCache;
    }

    internal sealed class WindowTypeWindowDictionary
    {
        protected internal static readonly WindowTypeWindowDictionary reasonCache;
    }

    internal sealed class WindowWindowDictionary
    {
        internal static readonly WindowWindowDictionary reasonCache;
    }

    /// <summary>
    /// The class reads and writes nothing; its only member is the static field below.
    /// </summary>
    internal sealed class XmlFile
    {
        protected internal static readonly XmlFile reasonCache;
    }

    internal sealed class XmlFileAttribute
    {
        protected internal static readonly XmlFileAttribute reasonCache;
    }

    internal sealed class XmlFileAttributeImageSerializer
    {
        internal static readonly XmlFileAttributeImageSerializer reasonCache;
    }

    internal sealed class XmlFileAttributeWindowDictionary
    {
        internal static readonly XmlFileAttributeWindowDictionary reasonCache;
    }

    internal sealed class XmlFileCollection
    {
        protected internal static readonly XmlFileCollection reasonCache;
    }

    internal sealed class XmlFileCollectionImageSerializer
    {
        internal static readonly XmlFileCollectionImageSerializer reasonCache;
    }

    internal sealed class XmlFileCollectionWindowDictionary
    {
        internal static readonly XmlFileCollectionWindowDictionary reasonCache;
    }

    /// <summary>
    /// Nothing here is generic, so there is exactly one reasonCache for XmlFileContext. A generic
    /// class would instead get one per closed type argument.
    /// </summary>
    internal sealed class XmlFileContext
    {
        internal static readonly XmlFileContext reasonCache;
    }

    internal sealed class XmlFileContextImageSerializer
    {
        internal static readonly XmlFileContextImageSerializer reasonCache;
    }

    internal sealed class XmlFileContextWindowDictionary
    {
        internal static readonly XmlFileContextWindowDictionary reasonCache;
    }

    internal sealed class XmlFileConverter
    {
        internal static readonly XmlFileConverter reasonCache;
    }

    internal sealed class XmlFileConverterImageSerializer
    {
        internal static readonly XmlFileConverterImageSerializer reasonCache;
    }

    internal sealed class XmlFileConverterWindowDictionary
    {
        internal static readonly XmlFileConverterWindowDictionary reasonCache;
    }

    internal sealed class XmlFileDesigner
    {
        internal static readonly XmlFileDesigner reasonCache;
    }

    internal sealed class XmlFileDesignerImageSerializer
    {
        protected internal static readonly XmlFileDesignerImageSerializer reasonCache;
    }

    internal sealed class XmlFileDesignerWindowDictionary
    {
        protected internal static readonly XmlFileDesignerWindowDictionary reasonCache;
    }

    /// <summary>
    /// The second class with two fields. The modifiers are the reverse of ViewStream's, with
    /// reasonCache internal and captionCache protected internal, and the resulting access is the
    /// same.
    /// </summary>
    internal sealed class XmlFileDictionary
    {
        internal static readonly XmlFileDictionary reasonCache;
        /// <summary>
        /// If initializers are added to both fields, the language runs them in textual order,
        /// reasonCache first. An initializer here that read reasonCache would then see its new
        /// value; with the order reversed it would see null.
        /// </summary>
        protected internal static readonly XmlFileDictionary captionCache;
    }

    internal sealed class XmlFileDictionaryImageSerializer
    {
        protected internal static readonly XmlFileDictionaryImageSerializer reasonCache;
    }

    internal sealed class XmlFileDictionaryWindowDictionary
    {
        protected internal static readonly XmlFileDictionaryWindowDictionary reasonCache;
    }

    internal sealed class XmlFileEditor
    {
        internal static readonly XmlFileEditor reasonCache;
    }

    internal sealed class XmlFileEditorImageSerializer
    {
        internal static readonly XmlFileEditorImageSerializer reasonCache;
    }

    internal sealed class XmlFileEditorWindowDictionary
    {
        internal static readonly XmlFileEditorWindowDictionary reasonCache;
    }

    internal sealed class XmlFileEventArgs
    {
        protected internal static readonly XmlFileEventArgs reasonCache;
    }

    internal sealed class XmlFileEventArgsImageSerializer
    {
        internal static readonly XmlFileEventArgsImageSerializer reasonCache;
    }

    internal sealed class XmlFileEventArgsWindowDictionary
    {
        protected internal static readonly XmlFileEventArgsWindowDictionary reasonCache;
    }

    /// <summary>
    /// No static method hands out an instance. The only way to get a non-null XmlFileFactory is the
    /// implicit constructor.
    /// </summary>
    internal sealed class XmlFileFactory
    {
        protected internal static readonly XmlFileFactory reasonCache;
    }

    internal sealed class XmlFileFactoryImageSerializer
    {
        protected internal static readonly XmlFileFactoryImageSerializer reasonCache;
    }

    internal sealed class XmlFileFactoryWindowDictionary
    {
        internal static readonly XmlFileFactoryWindowDictionary reasonCache;
    }

    internal sealed class XmlFileHelper
    {
        internal static readonly XmlFileHelper reasonCache;
    }

    internal sealed class XmlFileHelperImageSerializer
    {
        protected internal static readonly XmlFileHelperImageSerializer reasonCache;
    }

    internal sealed class XmlFileHelperWindowDictionary
    {
        internal static readonly XmlFileHelperWindowDictionary reasonCache;
    }

    internal sealed class XmlFileImageSerializer
    {
        protected internal static readonly XmlFileImageSerializer reasonCache;
    }

    internal sealed class XmlFileInfo
    {
        protected internal static readonly XmlFileInfo reasonCache;
    }

    internal sealed class XmlFileInfoImageSerializer
    {
        internal static readonly XmlFileInfoImageSerializer reasonCache;
    }

    internal sealed class XmlFileInfoWindowDictionary
    {
        protected internal static readonly XmlFileInfoWindowDictionary reasonCache;
    }

    internal sealed class XmlFileInvoker
    {
        protected internal static readonly XmlFileInvoker reasonCache;
    }

    internal sealed class XmlFileInvokerImageSerializer
    {
        protected internal static readonly XmlFileInvokerImageSerializer reasonCache;
    }

    internal sealed class XmlFileInvokerWindowDictionary
    {
        protected internal static readonly XmlFileInvokerWindowDictionary reasonCache;
    }

    internal sealed class XmlFileLayout
    {
        protected internal static readonly XmlFileLayout reasonCache;
    }

    internal sealed class XmlFileLayoutImageSerializer
    {
        internal static readonly XmlFileLayoutImageSerializer reasonCache;
    }

    internal sealed class XmlFileLayoutWindowDictionary
    {
        protected internal static readonly XmlFileLayoutWindowDictionary reasonCache;
    }

    internal sealed class XmlFileList
    {
        protected internal static readonly XmlFileList reasonCache;
    }

    internal sealed class XmlFileListImageSerializer
    {
        internal static readonly XmlFileListImageSerializer reasonCache;
    }

    internal sealed class XmlFileListWindowDictionary
    {
        protected internal static readonly XmlFileListWindowDictionary reasonCache;
    }

    internal sealed class XmlFileLoader
    {
        internal static readonly XmlFileLoader reasonCache;
    }

    internal sealed class XmlFileLoaderImageSerializer
    {
        internal static readonly XmlFileLoaderImageSerializer reasonCache;
    }

    internal sealed class XmlFileLoaderWindowDictionary
    {
        protected internal static readonly XmlFileLoaderWindowDictionary reasonCache;
    }

    internal sealed class XmlFileManager
    {
        protected internal static readonly XmlFileManager reasonCache;
    }

    internal sealed class XmlFileManagerImageSerializer
    {
        internal static readonly XmlFileManagerImageSerializer reasonCache;
    }

    internal sealed class XmlFileManagerWindowDictionary
    {
        protected internal static readonly XmlFileManagerWindowDictionary reasonCache;
    }

    internal sealed class XmlFileOptions
    {
        protected internal static readonly XmlFileOptions reasonCache;
    }

    internal sealed class XmlFileOptionsImageSerializer
    {
        internal static readonly XmlFileOptionsImageSerializer reasonCache;
    }

    internal sealed class XmlFileOptionsWindowDictionary
    {
        internal static readonly XmlFileOptionsWindowDictionary reasonCache;
    }

    internal sealed class XmlFileProvider
    {
        internal static readonly XmlFileProvider reasonCache;
    }

    internal sealed class XmlFileProviderImageSerializer
    {
        protected internal static readonly XmlFileProviderImageSerializer reasonCache;
    }

    internal sealed class XmlFileProviderWindowDictionary
    {
        protected internal static readonly XmlFileProviderWindowDictionary reasonCache;
    }

    internal sealed class XmlFileQueue
    {
        protected internal static readonly XmlFileQueue reasonCache;
    }

    internal sealed class XmlFileQueueImageSerializer
    {
        internal static readonly XmlFileQueueImageSerializer reasonCache;
    }

    internal sealed class XmlFileQueueWindowDictionary
    {
        protected internal static readonly XmlFileQueueWindowDictionary reasonCache;
    }

    internal sealed class XmlFileResolver
    {
        internal static readonly XmlFileResolver reasonCache;
    }

    internal sealed class XmlFileResolverImageSerializer
    {
        internal static readonly XmlFileResolverImageSerializer reasonCache;
    }

    internal sealed class XmlFileResolverWindowDictionary
    {
        protected internal static readonly XmlFileResolverWindowDictionary reasonCache;
    }

    internal sealed class XmlFileScopeAspectSerializer
    {
        protected internal static readonly XmlFileScopeAspectSerializer reasonCache;
    }

    internal sealed class XmlFileScopeImageSerializer
    {
        protected internal static readonly XmlFileScopeImageSerializer reasonCache;
    }

    internal sealed class XmlFileScopeWindowDictionary
    {
        internal static readonly XmlFileScopeWindowDictionary reasonCache;
    }

    internal sealed class XmlFileSerializer
    {
        internal static readonly XmlFileSerializer reasonCache;
    }

    internal sealed class XmlFileSerializerImageSerializer
    {
        internal static readonly XmlFileSerializerImageSerializer reasonCache;
    }

    internal sealed class XmlFileSerializerWindowDictionary
    {
        internal static readonly XmlFileSerializerWindowDictionary reasonCache;
    }

    /// <summary>
    /// XmlFileService and XmlFileServiceImageSerializer each have their own reasonCache. Static
    /// members are qualified by their declaring type, so overlapping names never share a slot.
    /// </summary>
    internal sealed class XmlFileService
    {
        internal static readonly XmlFileService reasonCache;
    }

    internal sealed class XmlFileServiceAspectSerializer
    {
        internal static readonly XmlFileServiceAspectSerializer reasonCache;
    }

    /// <summary>
    /// The third class with two fields, both of its own type and both null.
    /// </summary>
    internal sealed class XmlFileServiceImageSerializer
    {
        internal static readonly XmlFileServiceImageSerializer reasonCache;
        /// <summary>
        /// Once a static constructor of this class assigns it, the value cannot change for the rest
        /// of the run. Readers may therefore keep a local copy without it going stale.
        /// </summary>
        protected internal static readonly XmlFileServiceImageSerializer captionCache;
    }

    internal sealed class XmlFileServiceWindowDictionary
    {
        protected internal static readonly XmlFileServiceWindowDictionary reasonCache;
    }

    internal sealed class XmlFileSet
    {
        protected internal static readonly XmlFileSet reasonCache;
    }

    internal sealed class XmlFileSetImageSerializer
    {
        internal static readonly XmlFileSetImageSerializer reasonCache;
    }

    internal sealed class XmlFileSetWindowDictionary
    {
        protected internal static readonly XmlFileSetWindowDictionary reasonCache;
    }

    internal sealed class XmlFileSettings
    {
        internal static readonly XmlFileSettings reasonCache;
    }

    internal sealed class XmlFileSettingsImageSerializer
    {
        protected internal static readonly XmlFileSettingsImageSerializer reasonCache;
    }

    internal sealed class XmlFileSettingsWindowDictionary
    {
        internal static readonly XmlFileSettingsWindowDictionary reasonCache;
    }

    internal sealed class XmlFileSite
    {
        protected internal static readonly XmlFileSite reasonCache;
    }

    internal sealed class XmlFileSiteImageSerializer
    {
        protected internal static readonly XmlFileSiteImageSerializer reasonCache;
    }

    internal sealed class XmlFileSiteWindowDictionary
    {
        protected internal static readonly XmlFileSiteWindowDictionary reasonCache;
    }

    internal sealed class XmlFileStack
    {
        internal static readonly XmlFileStack reasonCache;
    }

    internal sealed class XmlFileStackImageSerializer
    {
        protected internal static readonly XmlFileStackImageSerializer reasonCache;
    }

    internal sealed class XmlFileStackWindowDictionary
    {
        protected internal static readonly XmlFileStackWindowDictionary reasonCache;
    }

    internal sealed class XmlFileStream
    {
        protected internal static readonly XmlFileStream reasonCache;
    }

    /// <summary>
    /// The last of the four classes with two fields. Here, too, the two fields are independent and
    /// neither has an initializer.
    /// </summary>
    internal sealed class XmlFileStreamImageSerializer
    {
        internal static readonly XmlFileStreamImageSerializer reasonCache;
        protected internal static readonly XmlFileStreamImageSerializer captionCache;
    }

    internal sealed class XmlFileStreamWindowDictionary
    {
        protected internal static readonly XmlFileStreamWindowDictionary reasonCache;
    }

    internal sealed class XmlFileTable
    {
        protected internal static readonly XmlFileTable reasonCache;
    }

    internal sealed class XmlFileTableImageSerializer
    {
        internal static readonly XmlFileTableImageSerializer reasonCache;
    }

    internal sealed class XmlFileTableWindowDictionary
    {
        protected internal static readonly XmlFileTableWindowDictionary reasonCache;
    }

    /// <summary>
    /// nameof(XmlFileToken.reasonCache) yields the string "reasonCache" and stays in step if the
    /// field is renamed, unlike a string literal.
    /// </summary>
    internal sealed class XmlFileToken
    {
        internal static readonly XmlFileToken reasonCache;
    }

    internal sealed class XmlFileTokenImageSerializer
    {
        internal static readonly XmlFileTokenImageSerializer reasonCache;
    }

    internal sealed class XmlFileTokenWindowDictionary
    {
        internal static readonly XmlFileTokenWindowDictionary reasonCache;
    }

    internal sealed class XmlFileTreeAspectSerializer
    {
        protected internal static readonly XmlFileTreeAspectSerializer reasonCache;
    }

    internal sealed class XmlFileTreeImageSerializer
    {
        protected internal static readonly XmlFileTreeImageSerializer reasonCache;
    }

    internal sealed class XmlFileTreeWindowDictionary
    {
        protected internal static readonly XmlFileTreeWindowDictionary reasonCache;
    }

    /// <summary>
    /// It does not derive from System.Type and carries no type information.
    /// </summary>
    internal sealed class XmlFileType
    {
        protected internal static readonly XmlFileType reasonCache;
    }

    internal sealed class XmlFileTypeImageSerializer
    {
        protected internal static readonly XmlFileTypeImageSerializer reasonCache;
    }

    internal sealed class XmlFileTypeWindowDictionary
    {
        protected internal static readonly XmlFileTypeWindowDictionary reasonCache;
    }

    /// <summary>
    /// The last class in the file. Like the others here it has no instance state, so any instances
    /// created are interchangeable.
    /// </summary>
    internal sealed class XmlFileWindowDictionary
    {
        protected internal static readonly XmlFileWindowDictionary reasonCache;
    }
}
