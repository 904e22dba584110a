/*
 * Declares a long run of internal sealed classes in the DRDModeler namespace, none with methods,
 * constructors or instance state. Each class holds one static readonly field named outputMap whose
 * type is that same class, and a few also hold a second static readonly field named uriCache of
 * their own type. No class refers to any other, so no data or control moves between them and no
 * call order applies. Because none of the classes is partial and none has a static constructor or
 * field initializer, every one of these fields keeps the default null for its type.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Design;

namespace DRDModeler
{
    /// <summary>
    /// Sealed, so no class can derive from it, and internal, so only this assembly can name it.
    /// With no constructor declared, C# supplies a public parameterless one, which means code in
    /// the assembly can create instances even though no instance carries any state. The classes
    /// that follow all share this shape and differ only in name and in field accessibility.
    /// </summary>
    internal sealed class MenuItemProvider
    {
        /// <summary>
        /// Typed as its own enclosing class. A static readonly field can only be assigned by an
        /// initializer or a static constructor of its own class, and this class has neither, so
        /// reading outputMap yields null. Any caller that dereferences it without a null check will
        /// throw NullReferenceException.
        /// </summary>
        protected internal static readonly MenuItemProvider outputMap;
    }

    internal sealed class MenuItemProviderPartitionStack
    {
        protected internal static readonly MenuItemProviderPartitionStack outputMap;
    }

    internal sealed class MenuItemProviderToolboxSettings
    {
        protected internal static readonly MenuItemProviderToolboxSettings outputMap;
    }

    internal sealed class MenuItemQueue
    {
        protected internal static readonly MenuItemQueue outputMap;
    }

    internal sealed class MenuItemQueuePartitionStack
    {
        protected internal static readonly MenuItemQueuePartitionStack outputMap;
    }

    /// <summary>
    /// Unlike the classes above it, this class declares outputMap as plain internal rather than
    /// protected internal. Because the class is sealed, no derived type can exist, so the protected
    /// half of protected internal grants nothing extra. Both forms give the field the same reach,
    /// so switching between them here or in the other classes does not change which code can read
    /// it.
    /// </summary>
    internal sealed class MenuItemQueueToolboxSettings
    {
        internal static readonly MenuItemQueueToolboxSettings outputMap;
    }

    internal sealed class MenuItemResolver
    {
        protected internal static readonly MenuItemResolver outputMap;
    }

    internal sealed class MenuItemResolverPartitionStack
    {
        internal static readonly MenuItemResolverPartitionStack outputMap;
    }

    internal sealed class MenuItemResolverToolboxSettings
    {
        internal static readonly MenuItemResolverToolboxSettings outputMap;
    }

    internal sealed class MenuItemScope
    {
        protected internal static readonly MenuItemScope outputMap;
    }

    internal sealed class MenuItemScopePartitionStack
    {
        protected internal static readonly MenuItemScopePartitionStack outputMap;
    }

    internal sealed class MenuItemScopeToolboxSettings
    {
        protected internal static readonly MenuItemScopeToolboxSettings outputMap;
    }

    internal sealed class MenuItemSerializer
    {
        protected internal static readonly MenuItemSerializer outputMap;
    }

    internal sealed class MenuItemSerializerPartitionStack
    {
        protected internal static readonly MenuItemSerializerPartitionStack outputMap;
    }

    internal sealed class MenuItemSerializerToolboxSettings
    {
        protected internal static readonly MenuItemSerializerToolboxSettings outputMap;
    }

    internal sealed class MenuItemService
    {
        protected internal static readonly MenuItemService outputMap;
    }

    /// <summary>
    /// The first class in the run with two static fields. Both are typed as this class and neither
    /// is assigned anywhere in the class, so outputMap and uriCache both read as null. They are
    /// separate fields, so anything stored into one through reflection or added code would not show
    /// up in the other.
    /// </summary>
    internal sealed class MenuItemServicePartitionStack
    {
        protected internal static readonly MenuItemServicePartitionStack outputMap;
        /// <summary>
        /// Plain internal, while the outputMap above it is protected internal; in a sealed class
        /// the two levels give the same access.
        /// </summary>
        internal static readonly MenuItemServicePartitionStack uriCache;
    }

    internal sealed class MenuItemServiceToolboxSettings
    {
        internal static readonly MenuItemServiceToolboxSettings outputMap;
    }

    internal sealed class MenuItemSet
    {
        internal static readonly MenuItemSet outputMap;
    }

    internal sealed class MenuItemSetPartitionStack
    {
        internal static readonly MenuItemSetPartitionStack outputMap;
    }

    internal sealed class MenuItemSetToolboxSettings
    {
        protected internal static readonly MenuItemSetToolboxSettings outputMap;
    }

    internal sealed class MenuItemSettings
    {
        internal static readonly MenuItemSettings outputMap;
    }

    internal sealed class MenuItemSettingsPartitionStack
    {
        protected internal static readonly MenuItemSettingsPartitionStack outputMap;
    }

    internal sealed class MenuItemSettingsToolboxSettings
    {
        protected internal static readonly MenuItemSettingsToolboxSettings outputMap;
    }

    internal sealed class MenuItemSite
    {
        protected internal static readonly MenuItemSite outputMap;
    }

    internal sealed class MenuItemSitePartitionStack
    {
        internal static readonly MenuItemSitePartitionStack outputMap;
    }

    internal sealed class MenuItemSiteToolboxSettings
    {
        internal static readonly MenuItemSiteToolboxSettings outputMap;
    }

    internal sealed class MenuItemStack
    {
        protected internal static readonly MenuItemStack outputMap;
    }

    internal sealed class MenuItemStackPartitionStack
    {
        protected internal static readonly MenuItemStackPartitionStack outputMap;
    }

    internal sealed class MenuItemStackToolboxSettings
    {
        protected internal static readonly MenuItemStackToolboxSettings outputMap;
    }

    /// <summary>
    /// Carries a second field, uriCache, besides outputMap. Both are static, so there is one value
    /// for the whole application domain rather than one per instance, and both stay null because
    /// the class assigns neither.
    /// </summary>
    internal sealed class MenuItemStream
    {
        protected internal static readonly MenuItemStream outputMap;
        internal static readonly MenuItemStream uriCache;
    }

    internal sealed class MenuItemStreamPartitionStack
    {
        internal static readonly MenuItemStreamPartitionStack outputMap;
    }

    internal sealed class MenuItemStreamToolboxSettings
    {
        protected internal static readonly MenuItemStreamToolboxSettings outputMap;
    }

    internal sealed class MenuItemTable
    {
        internal static readonly MenuItemTable outputMap;
    }

    internal sealed class MenuItemTablePartitionStack
    {
        protected internal static readonly MenuItemTablePartitionStack outputMap;
    }

    internal sealed class MenuItemTableToolboxSettings
    {
        internal static readonly MenuItemTableToolboxSettings outputMap;
    }

    internal sealed class MenuItemToken
    {
        protected internal static readonly MenuItemToken outputMap;
    }

    internal sealed class MenuItemTokenPartitionStack
    {
        internal static readonly MenuItemTokenPartitionStack outputMap;
    }

    internal sealed class MenuItemTokenToolboxSettings
    {
        internal static readonly MenuItemTokenToolboxSettings outputMap;
    }

    internal sealed class MenuItemToolboxSettings
    {
        internal static readonly MenuItemToolboxSettings outputMap;
    }

    internal sealed class MenuItemTree
    {
        protected internal static readonly MenuItemTree outputMap;
    }

    internal sealed class MenuItemTreePartitionStack
    {
        internal static readonly MenuItemTreePartitionStack outputMap;
    }

    internal sealed class MenuItemTreeToolboxSettings
    {
        internal static readonly MenuItemTreeToolboxSettings outputMap;
    }

    internal sealed class MenuItemType
    {
        protected internal static readonly MenuItemType outputMap;
    }

    internal sealed class MenuItemTypePartitionStack
    {
        internal static readonly MenuItemTypePartitionStack outputMap;
    }

    internal sealed class MenuItemTypeToolboxSettings
    {
        internal static readonly MenuItemTypeToolboxSettings outputMap;
    }

    internal sealed class MenuLayout
    {
        internal static readonly MenuLayout outputMap;
    }

    internal sealed class MenuLayoutPartitionStack
    {
        internal static readonly MenuLayoutPartitionStack outputMap;
    }

    internal sealed class MenuLayoutToolboxSettings
    {
        protected internal static readonly MenuLayoutToolboxSettings outputMap;
    }

    internal sealed class MenuList
    {
        protected internal static readonly MenuList outputMap;
    }

    internal sealed class MenuListPartitionStack
    {
        protected internal static readonly MenuListPartitionStack outputMap;
    }

    internal sealed class MenuListToolboxSettings
    {
        internal static readonly MenuListToolboxSettings outputMap;
    }

    internal sealed class MenuLoader
    {
        internal static readonly MenuLoader outputMap;
    }

    internal sealed class MenuLoaderActivityDictionary
    {
        protected internal static readonly MenuLoaderActivityDictionary outputMap;
    }

    internal sealed class MenuLoaderPartitionStack
    {
        internal static readonly MenuLoaderPartitionStack outputMap;
    }

    internal sealed class MenuLoaderToolboxSettings
    {
        internal static readonly MenuLoaderToolboxSettings outputMap;
    }

    internal sealed class MenuManager
    {
        internal static readonly MenuManager outputMap;
    }

    internal sealed class MenuManagerPartitionStack
    {
        protected internal static readonly MenuManagerPartitionStack outputMap;
    }

    internal sealed class MenuManagerToolboxSettings
    {
        internal static readonly MenuManagerToolboxSettings outputMap;
    }

    internal sealed class MenuOptions
    {
        internal static readonly MenuOptions outputMap;
    }

    internal sealed class MenuOptionsPartitionStack
    {
        protected internal static readonly MenuOptionsPartitionStack outputMap;
    }

    internal sealed class MenuOptionsToolboxSettings
    {
        internal static readonly MenuOptionsToolboxSettings outputMap;
    }

    internal sealed class MenuPartitionStack
    {
        internal static readonly MenuPartitionStack outputMap;
    }

    internal sealed class MenuProvider
    {
        internal static readonly MenuProvider outputMap;
    }

    internal sealed class MenuProviderPartitionStack
    {
        internal static readonly MenuProviderPartitionStack outputMap;
    }

    internal sealed class MenuProviderToolboxSettings
    {
        internal static readonly MenuProviderToolboxSettings outputMap;
    }

    internal sealed class MenuQueue
    {
        protected internal static readonly MenuQueue outputMap;
    }

    internal sealed class MenuQueuePartitionStack
    {
        internal static readonly MenuQueuePartitionStack outputMap;
    }

    internal sealed class MenuQueueToolboxSettings
    {
        protected internal static readonly MenuQueueToolboxSettings outputMap;
    }

    internal sealed class MenuResolver
    {
        protected internal static readonly MenuResolver outputMap;
    }

    internal sealed class MenuResolverPartitionStack
    {
        internal static readonly MenuResolverPartitionStack outputMap;
    }

    internal sealed class MenuResolverToolboxSettings
    {
        protected internal static readonly MenuResolverToolboxSettings outputMap;
    }

    internal sealed class MenuScope
    {
        protected internal static readonly MenuScope outputMap;
    }

    internal sealed class MenuScopePartitionStack
    {
        protected internal static readonly MenuScopePartitionStack outputMap;
    }

    internal sealed class MenuScopeToolboxSettings
    {
        protected internal static readonly MenuScopeToolboxSettings outputMap;
    }

    internal sealed class MenuSerializer
    {
        protected internal static readonly MenuSerializer outputMap;
    }

    internal sealed class MenuSerializerPartitionStack
    {
        protected internal static readonly MenuSerializerPartitionStack outputMap;
    }

    internal sealed class MenuSerializerToolboxSettings
    {
        internal static readonly MenuSerializerToolboxSettings outputMap;
    }

    internal sealed class MenuService
    {
        internal static readonly MenuService outputMap;
    }

    internal sealed class MenuServicePartitionStack
    {
        protected internal static readonly MenuServicePartitionStack outputMap;
    }

    internal sealed class MenuServiceToolboxSettings
    {
        internal static readonly MenuServiceToolboxSettings outputMap;
    }

    internal sealed class MenuSet
    {
        protected internal static readonly MenuSet outputMap;
    }

    /// <summary>
    /// Has the same two-field form as the classes at the earlier uriCache entries: outputMap is
    /// protected internal, uriCache is internal, both are typed as this class, and neither is ever
    /// assigned.
    /// </summary>
    internal sealed class MenuSetPartitionStack
    {
        protected internal static readonly MenuSetPartitionStack outputMap;
        internal static readonly MenuSetPartitionStack uriCache;
    }

    internal sealed class MenuSetToolboxSettings
    {
        protected internal static readonly MenuSetToolboxSettings outputMap;
    }

    internal sealed class MenuSettings
    {
        internal static readonly MenuSettings outputMap;
    }

    internal sealed class MenuSettingsPartitionStack
    {
        protected internal static readonly MenuSettingsPartitionStack outputMap;
    }

    internal sealed class MenuSettingsToolboxSettings
    {
        internal static readonly MenuSettingsToolboxSettings outputMap;
    }

    internal sealed class MenuSite
    {
        internal static readonly MenuSite outputMap;
    }

    internal sealed class MenuSitePartitionStack
    {
        internal static readonly MenuSitePartitionStack outputMap;
    }

    internal sealed class MenuSiteToolboxSettings
    {
        internal static readonly MenuSiteToolboxSettings outputMap;
    }

    internal sealed class MenuStack
    {
        protected internal static readonly MenuStack outputMap;
    }

    internal sealed class MenuStackPartitionStack
    {
        protected internal static readonly MenuStackPartitionStack outputMap;
    }

    internal sealed class MenuStackToolboxSettings
    {
        internal static readonly MenuStackToolboxSettings outputMap;
    }

    internal sealed class MenuStream
    {
        protected internal static readonly MenuStream outputMap;
    }

    internal sealed class MenuStreamPartitionStack
    {
        protected internal static readonly MenuStreamPartitionStack outputMap;
    }

    internal sealed class MenuStreamToolboxSettings
    {
        internal static readonly MenuStreamToolboxSettings outputMap;
    }

    internal sealed class MenuTable
    {
        internal static readonly MenuTable outputMap;
    }

    internal sealed class MenuTableActivityDictionary
    {
        internal static readonly MenuTableActivityDictionary outputMap;
    }

    internal sealed class MenuTablePartitionStack
    {
        internal static readonly MenuTablePartitionStack outputMap;
    }

    internal sealed class MenuTableToolboxSettings
    {
        internal static readonly MenuTableToolboxSettings outputMap;
    }

    internal sealed class MenuToken
    {
        internal static readonly MenuToken outputMap;
    }

    internal sealed class MenuTokenActivityDictionary
    {
        internal static readonly MenuTokenActivityDictionary outputMap;
    }

    internal sealed class MenuTokenPartitionStack
    {
        internal static readonly MenuTokenPartitionStack outputMap;
    }

    internal sealed class MenuTokenToolboxSettings
    {
        internal static readonly MenuTokenToolboxSettings outputMap;
    }

    internal sealed class MenuToolboxSettings
    {
        internal static readonly MenuToolboxSettings outputMap;
    }

    internal sealed class MenuTree
    {
        internal static readonly MenuTree outputMap;
    }

    internal sealed class MenuTreePartitionStack
    {
        internal static readonly MenuTreePartitionStack outputMap;
    }

    internal sealed class MenuTreeToolboxSettings
    {
        protected internal static readonly MenuTreeToolboxSettings outputMap;
    }

    internal sealed class MenuType
    {
        protected internal static readonly MenuType outputMap;
    }

    internal sealed class MenuTypePartitionStack
    {
        protected internal static readonly MenuTypePartitionStack outputMap;
    }

    internal sealed class MenuTypeToolboxSettings
    {
        internal static readonly MenuTypeToolboxSettings outputMap;
    }

    internal sealed class Method
    {
        internal static readonly Method outputMap;
    }

    internal sealed class MethodAttribute
    {
        protected internal static readonly MethodAttribute outputMap;
    }

    internal sealed class MethodAttributePartitionStack
    {
        protected internal static readonly MethodAttributePartitionStack outputMap;
    }

    internal sealed class MethodAttributeToolboxSettings
    {
        protected internal static readonly MethodAttributeToolboxSettings outputMap;
    }

    internal sealed class MethodCollection
    {
        protected internal static readonly MethodCollection outputMap;
    }

    internal sealed class MethodCollectionPartitionStack
    {
        internal static readonly MethodCollectionPartitionStack outputMap;
    }

    internal sealed class MethodCollectionToolboxSettings
    {
        internal static readonly MethodCollectionToolboxSettings outputMap;
    }

    internal sealed class MethodContext
    {
        internal static readonly MethodContext outputMap;
    }

    internal sealed class MethodContextPartitionStack
    {
        internal static readonly MethodContextPartitionStack outputMap;
    }

    internal sealed class MethodContextToolboxSettings
    {
        internal static readonly MethodContextToolboxSettings outputMap;
    }

    /// <summary>
    /// A second static field, uriCache, sits beside outputMap here as well. Since the class never
    /// assigns either field, code that reads uriCache and treats null as a missing entry will
    /// always see it as missing.
    /// </summary>
    internal sealed class MethodConverter
    {
        protected internal static readonly MethodConverter outputMap;
        internal static readonly MethodConverter uriCache;
    }

    internal sealed class MethodConverterPartitionStack
    {
        internal static readonly MethodConverterPartitionStack outputMap;
    }

    internal sealed class MethodConverterToolboxSettings
    {
        internal static readonly MethodConverterToolboxSettings outputMap;
    }

    internal sealed class MethodDesigner
    {
        internal static readonly MethodDesigner outputMap;
    }

    internal sealed class MethodDesignerPartitionStack
    {
        internal static readonly MethodDesignerPartitionStack outputMap;
    }

    internal sealed class MethodDesignerToolboxSettings
    {
        protected internal static readonly MethodDesignerToolboxSettings outputMap;
    }

    internal sealed class MethodDictionary
    {
        protected internal static readonly MethodDictionary outputMap;
    }

    internal sealed class MethodDictionaryPartitionStack
    {
        internal static readonly MethodDictionaryPartitionStack outputMap;
    }

    internal sealed class MethodDictionaryToolboxSettings
    {
        protected internal static readonly MethodDictionaryToolboxSettings outputMap;
    }

    internal sealed class MethodEditor
    {
        protected internal static readonly MethodEditor outputMap;
    }

    internal sealed class MethodEditorPartitionStack
    {
        internal static readonly MethodEditorPartitionStack outputMap;
    }

    /// <summary>
    /// Here the accessibilities are the other way round from the other two-field classes: outputMap
    /// is plain internal and uriCache is protected internal. Because the class is sealed, both
    /// fields are still reachable from exactly the same code.
    /// </summary>
    internal sealed class MethodEditorToolboxSettings
    {
        internal static readonly MethodEditorToolboxSettings outputMap;
        protected internal static readonly MethodEditorToolboxSettings uriCache;
    }

    internal sealed class MethodEventArgs
    {
        protected internal static readonly MethodEventArgs outputMap;
    }

    internal sealed class MethodEventArgsPartitionStack
    {
        internal static readonly MethodEventArgsPartitionStack outputMap;
    }

    internal sealed class MethodEventArgsToolboxSettings
    {
        protected internal static readonly MethodEventArgsToolboxSettings outputMap;
    }

    internal sealed class MethodFactory
    {
        protected internal static readonly MethodFactory outputMap;
    }

    /// <summary>
    /// Holds both outputMap and uriCache, each static, readonly and of this class's own type. With
    /// no initializer or static constructor, both read as null for as long as the program runs.
    /// </summary>
    internal sealed class MethodFactoryPartitionStack
    {
        protected internal static readonly MethodFactoryPartitionStack outputMap;
        internal static readonly MethodFactoryPartitionStack uriCache;
    }

    internal sealed class MethodFactoryToolboxSettings
    {
        internal static readonly MethodFactoryToolboxSettings outputMap;
    }

    internal sealed class MethodHelperActivityDictionary
    {
        protected internal static readonly MethodHelperActivityDictionary outputMap;
    }

    internal sealed class MethodHelperPartitionStack
    {
        protected internal static readonly MethodHelperPartitionStack outputMap;
    }

    internal sealed class MethodHelperToolboxSettings
    {
        internal static readonly MethodHelperToolboxSettings outputMap;
    }

    /// <summary>
    /// Code inside namespace DRDModeler that writes MethodInfo without qualification binds to this
    /// class, even in a file that imports System.Reflection. Name lookup checks members of the
    /// enclosing namespace before types brought in by using directives. Reflection's type must then
    /// be written as System.Reflection.MethodInfo.
    /// </summary>
    internal sealed class MethodInfo
    {
        internal static readonly MethodInfo outputMap;
    }

    internal sealed class MethodInfoPartitionStack
    {
        protected internal static readonly MethodInfoPartitionStack outputMap;
    }

    internal sealed class MethodInfoToolboxSettings
    {
        protected internal static readonly MethodInfoToolboxSettings outputMap;
    }

    /// <summary>
    /// Code inside namespace DRDModeler that writes MethodInvoker without qualification binds to
    /// this class rather than to the System.Windows.Forms delegate of the same name. Types declared
    /// in the enclosing namespace are found before types imported by using directives.
    /// </summary>
    internal sealed class MethodInvoker
    {
        protected internal static readonly MethodInvoker outputMap;
    }

    internal sealed class MethodInvokerPartitionStack
    {
        internal static readonly MethodInvokerPartitionStack outputMap;
    }

    internal sealed class MethodInvokerToolboxSettings
    {
        protected internal static readonly MethodInvokerToolboxSettings outputMap;
    }

    internal sealed class MethodLayout
    {
        internal static readonly MethodLayout outputMap;
    }

    /// <summary>
    /// Holds outputMap and uriCache, protected internal and internal respectively, in the same
    /// two-field form used earlier. Neither field is assigned in the class.
    /// </summary>
    internal sealed class MethodLayoutPartitionStack
    {
        protected internal static readonly MethodLayoutPartitionStack outputMap;
        internal static readonly MethodLayoutPartitionStack uriCache;
    }

    internal sealed class MethodLayoutToolboxSettings
    {
        protected internal static readonly MethodLayoutToolboxSettings outputMap;
    }

    internal sealed class MethodList
    {
        internal static readonly MethodList outputMap;
    }

    internal sealed class MethodListPartitionStack
    {
        internal static readonly MethodListPartitionStack outputMap;
    }

    internal sealed class MethodListToolboxSettings
    {
        internal static readonly MethodListToolboxSettings outputMap;
    }

    internal sealed class MethodLoader
    {
        internal static readonly MethodLoader outputMap;
    }

    internal sealed class MethodLoaderPartitionStack
    {
        internal static readonly MethodLoaderPartitionStack outputMap;
    }

    internal sealed class MethodLoaderToolboxSettings
    {
        internal static readonly MethodLoaderToolboxSettings outputMap;
    }

    internal sealed class MethodManager
    {
        internal static readonly MethodManager outputMap;
    }

    internal sealed class MethodManagerActivityDictionary
    {
        protected internal static readonly MethodManagerActivityDictionary outputMap;
    }

    internal sealed class MethodManagerPartitionStack
    {
        protected internal static readonly MethodManagerPartitionStack outputMap;
    }

    internal sealed class MethodManagerToolboxSettings
    {
        internal static readonly MethodManagerToolboxSettings outputMap;
    }

    internal sealed class MethodOptions
    {
        internal static readonly MethodOptions outputMap;
    }

    internal sealed class MethodOptionsActivityDictionary
    {
        internal static readonly MethodOptionsActivityDictionary outputMap;
    }

    internal sealed class MethodOptionsPartitionStack
    {
        protected internal static readonly MethodOptionsPartitionStack outputMap;
    }

    internal sealed class MethodOptionsToolboxSettings
    {
        internal static readonly MethodOptionsToolboxSettings outputMap;
    }

    internal sealed class MethodPartitionStack
    {
        internal static readonly MethodPartitionStack outputMap;
    }

    internal sealed class MethodProvider
    {
        internal static readonly MethodProvider outputMap;
    }

    internal sealed class MethodProviderPartitionStack
    {
        protected internal static readonly MethodProviderPartitionStack outputMap;
    }

    internal sealed class MethodProviderToolboxSettings
    {
        protected internal static readonly MethodProviderToolboxSettings outputMap;
    }

    internal sealed class MethodQueue
    {
        internal static readonly MethodQueue outputMap;
    }

    internal sealed class MethodQueuePartitionStack
    {
        internal static readonly MethodQueuePartitionStack outputMap;
    }

    internal sealed class MethodQueueToolboxSettings
    {
        protected internal static readonly MethodQueueToolboxSettings outputMap;
    }

    internal sealed class MethodResolver
    {
        protected internal static readonly MethodResolver outputMap;
    }

    internal sealed class MethodResolverPartitionStack
    {
        internal static readonly MethodResolverPartitionStack outputMap;
    }

    internal sealed class MethodResolverToolboxSettings
    {
        internal static readonly MethodResolverToolboxSettings outputMap;
    }

    internal sealed class MethodScope
    {
        internal static readonly MethodScope outputMap;
    }

    internal sealed class MethodScopePartitionStack
    {
        internal static readonly MethodScopePartitionStack outputMap;
    }

    internal sealed class MethodScopeToolboxSettings
    {
        protected internal static readonly MethodScopeToolboxSettings outputMap;
    }

    internal sealed class MethodSerializer
    {
        internal static readonly MethodSerializer outputMap;
    }

    internal sealed class MethodSerializerPartitionStack
    {
        internal static readonly MethodSerializerPartitionStack outputMap;
    }

    internal sealed class MethodSerializerToolboxSettings
    {
        internal static readonly MethodSerializerToolboxSettings outputMap;
    }

    internal sealed class MethodService
    {
        internal static readonly MethodService outputMap;
    }

    internal sealed class MethodServiceActivityDictionary
    {
        internal static readonly MethodServiceActivityDictionary outputMap;
    }

    internal sealed class MethodServicePartitionStack
    {
        protected internal static readonly MethodServicePartitionStack outputMap;
    }

    internal sealed class MethodServiceToolboxSettings
    {
        internal static readonly MethodServiceToolboxSettings outputMap;
    }

    internal sealed class MethodSet
    {
        protected internal static readonly MethodSet outputMap;
    }

    internal sealed class MethodSetPartitionStack
    {
        protected internal static readonly MethodSetPartitionStack outputMap;
    }

    internal sealed class MethodSetToolboxSettings
    {
        protected internal static readonly MethodSetToolboxSettings outputMap;
    }

    internal sealed class MethodSettings
    {
        internal static readonly MethodSettings outputMap;
    }

    /// <summary>
    /// Another class with both outputMap and uriCache. The two fields are independent static slots
    /// of this class's type, and both hold null.
    /// </summary>
    internal sealed class MethodSettingsPartitionStack
    {
        protected internal static readonly MethodSettingsPartitionStack outputMap;
        internal static readonly MethodSettingsPartitionStack uriCache;
    }

    internal sealed class MethodSettingsToolboxSettings
    {
        internal static readonly MethodSettingsToolboxSettings outputMap;
    }

    internal sealed class MethodSite
    {
        protected internal static readonly MethodSite outputMap;
    }

    internal sealed class MethodSitePartitionStack
    {
        protected internal static readonly MethodSitePartitionStack outputMap;
    }

    internal sealed class MethodSiteToolboxSettings
    {
        internal static readonly MethodSiteToolboxSettings outputMap;
    }

    internal sealed class MethodStack
    {
        protected internal static readonly MethodStack outputMap;
    }

    internal sealed class MethodStackPartitionStack
    {
        internal static readonly MethodStackPartitionStack outputMap;
    }

    internal sealed class MethodStackToolboxSettings
    {
        internal static readonly MethodStackToolboxSettings outputMap;
    }

    internal sealed class MethodStream
    {
        protected internal static readonly MethodStream outputMap;
    }

    internal sealed class MethodStreamPartitionStack
    {
        internal static readonly MethodStreamPartitionStack outputMap;
    }

    internal sealed class MethodStreamToolboxSettings
    {
        internal static readonly MethodStreamToolboxSettings outputMap;
    }

    internal sealed class MethodTable
    {
        internal static readonly MethodTable outputMap;
    }

    internal sealed class MethodTablePartitionStack
    {
        internal static readonly MethodTablePartitionStack outputMap;
    }

    internal sealed class MethodTableToolboxSettings
    {
        internal static readonly MethodTableToolboxSettings outputMap;
    }

    internal sealed class MethodToken
    {
        protected internal static readonly MethodToken outputMap;
    }

    internal sealed class MethodTokenPartitionStack
    {
        internal static readonly MethodTokenPartitionStack outputMap;
    }

    internal sealed class MethodTokenToolboxSettings
    {
        protected internal static readonly MethodTokenToolboxSettings outputMap;
    }

    internal sealed class MethodToolboxSettings
    {
        protected internal static readonly MethodToolboxSettings outputMap;
    }

    internal sealed class MethodTree
    {
        internal static readonly MethodTree outputMap;
    }

    internal sealed class MethodTreePartitionStack
    {
        protected internal static readonly MethodTreePartitionStack outputMap;
    }

    internal sealed class MethodTreeToolboxSettings
    {
        protected internal static readonly MethodTreeToolboxSettings outputMap;
    }

    internal sealed class MethodType
    {
        internal static readonly MethodType outputMap;
    }

    internal sealed class MethodTypePartitionStack
    {
        protected internal static readonly MethodTypePartitionStack outputMap;
    }

    internal sealed class MethodTypeToolboxSettings
    {
        protected internal static readonly MethodTypeToolboxSettings outputMap;
    }

    internal sealed class Network
    {
        protected internal static readonly Network outputMap;
    }

    internal sealed class NetworkAttribute
    {
        internal static readonly NetworkAttribute outputMap;
    }

    internal sealed class NetworkAttributePartitionStack
    {
        internal static readonly NetworkAttributePartitionStack outputMap;
    }

    internal sealed class NetworkAttributeToolboxSettings
    {
        internal static readonly NetworkAttributeToolboxSettings outputMap;
    }

    internal sealed class NetworkCollection
    {
        internal static readonly NetworkCollection outputMap;
    }

    internal sealed class NetworkCollectionPartitionStack
    {
        protected internal static readonly NetworkCollectionPartitionStack outputMap;
    }

    internal sealed class NetworkCollectionToolboxSettings
    {
        protected internal static readonly NetworkCollectionToolboxSettings outputMap;
    }

    internal sealed class NetworkContext
    {
        protected internal static readonly NetworkContext outputMap;
    }

    internal sealed class NetworkContextPartitionStack
    {
        protected internal static readonly NetworkContextPartitionStack outputMap;
    }

    internal sealed class NetworkContextToolboxSettings
    {
        protected internal static readonly NetworkContextToolboxSettings outputMap;
    }

    internal sealed class NetworkConverter
    {
        protected internal static readonly NetworkConverter outputMap;
    }

    /// <summary>
    /// Declares uriCache alongside outputMap; both are static, readonly, typed as this class and
    /// never assigned, so both read as null.
    /// </summary>
    internal sealed class NetworkConverterPartitionStack
    {
        protected internal static readonly NetworkConverterPartitionStack outputMap;
        internal static readonly NetworkConverterPartitionStack uriCache;
    }

    internal sealed class NetworkConverterToolboxSettings
    {
        protected internal static readonly NetworkConverterToolboxSettings outputMap;
    }

    internal sealed class NetworkDesigner
    {
        internal static readonly NetworkDesigner outputMap;
    }

    internal sealed class NetworkDesignerPartitionStack
    {
        protected internal static readonly NetworkDesignerPartitionStack outputMap;
    }

    internal sealed class NetworkDesignerToolboxSettings
    {
        protected internal static readonly NetworkDesignerToolboxSettings outputMap;
    }

    internal sealed class NetworkDictionary
    {
        protected internal static readonly NetworkDictionary outputMap;
    }

    internal sealed class NetworkDictionaryPartitionStack
    {
        protected internal static readonly NetworkDictionaryPartitionStack outputMap;
    }

    /// <summary>
    /// The last two-field class in the file. Its outputMap is protected internal and its uriCache
    /// is internal, which give the same reach in a sealed class; both fields stay null because
    /// nothing in the class sets them.
    /// </summary>
    internal sealed class NetworkDictionaryToolboxSettings
    {
        protected internal static readonly NetworkDictionaryToolboxSettings outputMap;
        internal static readonly NetworkDictionaryToolboxSettings uriCache;
    }

    internal sealed class NetworkEditor
    {
        internal static readonly NetworkEditor outputMap;
    }

    internal sealed class NetworkEditorPartitionStack
    {
        protected internal static readonly NetworkEditorPartitionStack outputMap;
    }

    internal sealed class NetworkEditorToolboxSettings
    {
        internal static readonly NetworkEditorToolboxSettings outputMap;
    }

    internal sealed class NetworkEventArgs
    {
        internal static readonly NetworkEventArgs outputMap;
    }

    internal sealed class NetworkEventArgsActivityDictionary
    {
        protected internal static readonly NetworkEventArgsActivityDictionary outputMap;
    }

    internal sealed class NetworkEventArgsPartitionStack
    {
        protected internal static readonly NetworkEventArgsPartitionStack outputMap;
    }

    internal sealed class NetworkEventArgsToolboxSettings
    {
        internal static readonly NetworkEventArgsToolboxSettings outputMap;
    }

    internal sealed class NetworkFactory
    {
        protected internal static readonly NetworkFactory outputMap;
    }

    internal sealed class NetworkFactoryPartitionStack
    {
        protected internal static readonly NetworkFactoryPartitionStack outputMap;
    }

    internal sealed class NetworkFactoryToolboxSettings
    {
        protected internal static readonly NetworkFactoryToolboxSettings outputMap;
    }

    internal sealed class NetworkHelper
    {
        internal static readonly NetworkHelper outputMap;
    }

    internal sealed class NetworkHelperPartitionStack
    {
        internal static readonly NetworkHelperPartitionStack outputMap;
    }

    internal sealed class NetworkHelperToolboxSettings
    {
        protected internal static readonly NetworkHelperToolboxSettings outputMap;
    }

    internal sealed class NetworkInfo
    {
        protected internal static readonly NetworkInfo outputMap;
    }

    internal sealed class NetworkInfoPartitionStack
    {
        internal static readonly NetworkInfoPartitionStack outputMap;
    }

    internal sealed class NetworkInfoToolboxSettings
    {
        protected internal static readonly NetworkInfoToolboxSettings outputMap;
    }

    internal sealed class NetworkInvoker
    {
        protected internal static readonly NetworkInvoker outputMap;
    }

    internal sealed class NetworkInvokerPartitionStack
    {
        protected internal static readonly NetworkInvokerPartitionStack outputMap;
    }

    internal sealed class NetworkInvokerToolboxSettings
    {
        internal static readonly NetworkInvokerToolboxSettings outputMap;
    }

    internal sealed class NetworkLayout
    {
        internal static readonly NetworkLayout outputMap;
    }

    internal sealed class NetworkLayoutPartitionStack
    {
        internal static readonly NetworkLayoutPartitionStack outputMap;
    }

    internal sealed class NetworkLayoutToolboxSettings
    {
        internal static readonly NetworkLayoutToolboxSettings outputMap;
    }

    internal sealed class NetworkList
    {
        internal static readonly NetworkList outputMap;
    }

    internal sealed class NetworkListActivityDictionary
    {
        protected internal static readonly NetworkListActivityDictionary outputMap;
    }

    internal sealed class NetworkListPartitionStack
    {
        protected internal static readonly NetworkListPartitionStack outputMap;
    }

    internal sealed class NetworkListToolboxSettings
    {
        internal static readonly NetworkListToolboxSettings outputMap;
    }

    internal sealed class NetworkLoader
    {
        internal static readonly NetworkLoader outputMap;
    }

    internal sealed class NetworkLoaderPartitionStack
    {
        internal static readonly NetworkLoaderPartitionStack outputMap;
    }

    internal sealed class NetworkLoaderToolboxSettings
    {
        internal static readonly NetworkLoaderToolboxSettings outputMap;
    }

    internal sealed class NetworkManager
    {
        internal static readonly NetworkManager outputMap;
    }

    internal sealed class NetworkManagerPartitionStack
    {
        protected internal static readonly NetworkManagerPartitionStack outputMap;
    }

    internal sealed class NetworkManagerToolboxSettings
    {
        protected internal static readonly NetworkManagerToolboxSettings outputMap;
    }

    internal sealed class NetworkOptions
    {
        protected internal static readonly NetworkOptions outputMap;
    }

    internal sealed class NetworkOptionsPartitionStack
    {
        protected internal static readonly NetworkOptionsPartitionStack outputMap;
    }

    internal sealed class NetworkOptionsToolboxSettings
    {
        protected internal static readonly NetworkOptionsToolboxSettings outputMap;
    }

    internal sealed class NetworkPartitionStack
    {
        protected internal static readonly NetworkPartitionStack outputMap;
    }

    internal sealed class NetworkProvider
    {
        internal static readonly NetworkProvider outputMap;
    }

    internal sealed class NetworkProviderPartitionStack
    {
        protected internal static readonly NetworkProviderPartitionStack outputMap;
    }

    internal sealed class NetworkProviderToolboxSettings
    {
        protected internal static readonly NetworkProviderToolboxSettings outputMap;
    }

    internal sealed class NetworkQueue
    {
        protected internal static readonly NetworkQueue outputMap;
    }

    /// <summary>
    /// The final class follows the single-field form: one protected internal static readonly
    /// outputMap of this class's type, which is never assigned and so reads as null.
    /// </summary>
    internal sealed class NetworkQueuePartitionStack
    {
        protected internal static readonly NetworkQueuePartitionStack outputMap;
    }
}
