/*
 * Declares a flat set of internal sealed classes in DRDModeler, each holding only a static
 * readonly field named outputMap that its type initializer fills with a new instance of that same
 * class; a few also declare a static readonly uriCache of their own type that nothing here
 * assigns. None of the classes has instance fields, methods or a declared constructor, so an
 * instance carries no data, and only its type and its reference identity can tell it apart. No
 * class refers to another, so there is no shared state and no required call order. The runtime
 * initializes each type by itself, at the latest when one of its static fields is first read.
 */
namespace DRDModeler
{
	using System.Windows.Forms;

	/// <summary>
	/// Every class below follows this shape: the field's type is the declaring class itself, and
	/// its initializer runs inside that class's type initializer. The runtime executes that
	/// initializer once per application domain, so every read of
	/// CommandSettingsToolboxSettings.outputMap returns the same reference. The constructor called
	/// is the compiler-supplied parameterless one, which reads no static field, so building the
	/// instance cannot re-enter type initialization.
	/// </summary>
	internal sealed class CommandSettingsToolboxSettings { protected internal static readonly CommandSettingsToolboxSettings outputMap = new CommandSettingsToolboxSettings(); }
	/// <summary>
	/// No constructor is declared, so the compiler provides a public parameterless one, and any
	/// code in the assembly can write new CommandSite() to get an object distinct from outputMap.
	/// Equals and operator == are not overridden, so both compare references: new CommandSite() ==
	/// CommandSite.outputMap is false, while outputMap compared with itself is true.
	/// </summary>
	internal sealed class CommandSite { protected internal static readonly CommandSite outputMap = new CommandSite(); }
	/// <summary>
	/// CommandSitePartitionStack has no storage and no push or pop members. Apart from what it
	/// inherits from object, its only member is the static field, so nothing can be put into or
	/// read back from its instance.
	/// </summary>
	internal sealed class CommandSitePartitionStack { protected internal static readonly CommandSitePartitionStack outputMap = new CommandSitePartitionStack(); }
	/// <summary>
	/// Here outputMap is plain internal, while neighbouring classes use protected internal. Every
	/// class here is sealed, so no derived type in another assembly can exist, and protected
	/// internal reaches exactly the same code as internal. Switching one spelling for the other
	/// changes nothing for callers.
	/// </summary>
	internal sealed class CommandSiteToolboxSettings { internal static readonly CommandSiteToolboxSettings outputMap = new CommandSiteToolboxSettings(); }
	/// <summary>
	/// Because the field is static readonly, only its initializer or a static constructor of
	/// CommandStack may assign it. Once type initialization ends, no code can point outputMap at a
	/// different instance.
	/// </summary>
	internal sealed class CommandStack { protected internal static readonly CommandStack outputMap = new CommandStack(); }
	internal sealed class CommandStackPartitionStack { internal static readonly CommandStackPartitionStack outputMap = new CommandStackPartitionStack(); }
	internal sealed class CommandStackToolboxSettings { protected internal static readonly CommandStackToolboxSettings outputMap = new CommandStackToolboxSettings(); }
	internal sealed class CommandStream { protected internal static readonly CommandStream outputMap = new CommandStream(); }
	/// <summary>
	/// CommandStreamActivityDictionary declares no collection field and no indexer, so it holds no
	/// keys or values. The word Dictionary in its name does not correspond to any behaviour in its
	/// code.
	/// </summary>
	internal sealed class CommandStreamActivityDictionary { internal static readonly CommandStreamActivityDictionary outputMap = new CommandStreamActivityDictionary(); }
	internal sealed class CommandStreamPartitionStack { internal static readonly CommandStreamPartitionStack outputMap = new CommandStreamPartitionStack(); }
	internal sealed class CommandStreamToolboxSettings { internal static readonly CommandStreamToolboxSettings outputMap = new CommandStreamToolboxSettings(); }
	/// <summary>
	/// None of these classes overrides ToString, so calling it returns the full type name. For
	/// example, CommandTable.outputMap.ToString() yields "DRDModeler.CommandTable" and
	/// GetType().Name yields "CommandTable". Logging an instance therefore shows only which class
	/// it is.
	/// </summary>
	internal sealed class CommandTable { internal static readonly CommandTable outputMap = new CommandTable(); }
	internal sealed class CommandTablePartitionStack { internal static readonly CommandTablePartitionStack outputMap = new CommandTablePartitionStack(); }
	internal sealed class CommandTableToolboxSettings { internal static readonly CommandTableToolboxSettings outputMap = new CommandTableToolboxSettings(); }
	/// <summary>
	/// GetHashCode is not overridden either, so the hash comes from object identity. For
	/// CommandToken.outputMap it stays fixed for the life of the process, but it is not guaranteed
	/// to match between runs, and a fresh new CommandToken() generally hashes differently. As
	/// dictionary keys, these instances match only by reference.
	/// </summary>
	internal sealed class CommandToken { protected internal static readonly CommandToken outputMap = new CommandToken(); }
	internal sealed class CommandTokenPartitionStack { internal static readonly CommandTokenPartitionStack outputMap = new CommandTokenPartitionStack(); }
	internal sealed class CommandTokenToolboxSettings { protected internal static readonly CommandTokenToolboxSettings outputMap = new CommandTokenToolboxSettings(); }
	internal sealed class CommandToolboxSettings { protected internal static readonly CommandToolboxSettings outputMap = new CommandToolboxSettings(); }
	/// <summary>
	/// With no static constructor, the runtime may run this field initializer at any point up to
	/// the first access of outputMap, not exactly at it. Adding a static constructor to CommandTree
	/// would tie initialization to the first use of the type. Either way, the object is fully built
	/// before any read returns it.
	/// </summary>
	internal sealed class CommandTree { internal static readonly CommandTree outputMap = new CommandTree(); }
	internal sealed class CommandTreeActivityDictionary { protected internal static readonly CommandTreeActivityDictionary outputMap = new CommandTreeActivityDictionary(); }
	internal sealed class CommandTreePartitionStack { protected internal static readonly CommandTreePartitionStack outputMap = new CommandTreePartitionStack(); }
	internal sealed class CommandTreeToolboxSettings { internal static readonly CommandTreeToolboxSettings outputMap = new CommandTreeToolboxSettings(); }
	/// <summary>
	/// Inside namespace DRDModeler, a simple name is looked up among the namespace's own members
	/// before types brought in by using directives. So CommandType written in this namespace means
	/// this class, not the System.Data enum of the same name, and code wanting a framework type
	/// with a matching name must qualify it.
	/// </summary>
	internal sealed class CommandType { internal static readonly CommandType outputMap = new CommandType(); }
	internal sealed class CommandTypePartitionStack { protected internal static readonly CommandTypePartitionStack outputMap = new CommandTypePartitionStack(); }
	internal sealed class CommandTypeToolboxSettings { protected internal static readonly CommandTypeToolboxSettings outputMap = new CommandTypeToolboxSettings(); }
	/// <summary>
	/// Component starts the second family of classes. It derives only from object and declares no
	/// interfaces, so unlike System.ComponentModel.Component it has no Site, no Dispose and no
	/// Disposed event. An instance cannot be passed where an IComponent or IDisposable is required.
	/// </summary>
	internal sealed class Component { internal static readonly Component outputMap = new Component(); }
	internal sealed class ComponentActivityDictionary { internal static readonly ComponentActivityDictionary outputMap = new ComponentActivityDictionary(); }
	/// <summary>
	/// ComponentAttribute does not derive from System.Attribute, so writing [Component] or
	/// [ComponentAttribute] on a declaration does not compile. The class can only be used as an
	/// ordinary object.
	/// </summary>
	internal sealed class ComponentAttribute { internal static readonly ComponentAttribute outputMap = new ComponentAttribute(); }
	internal sealed class ComponentAttributePartitionStack { protected internal static readonly ComponentAttributePartitionStack outputMap = new ComponentAttributePartitionStack(); }
	internal sealed class ComponentAttributeToolboxSettings { protected internal static readonly ComponentAttributeToolboxSettings outputMap = new ComponentAttributeToolboxSettings(); }
	/// <summary>
	/// ComponentCollection has no GetEnumerator, Count or Add. A foreach over
	/// ComponentCollection.outputMap does not compile, and the instance holds no elements.
	/// </summary>
	internal sealed class ComponentCollection { protected internal static readonly ComponentCollection outputMap = new ComponentCollection(); }
	internal sealed class ComponentCollectionPartitionStack { internal static readonly ComponentCollectionPartitionStack outputMap = new ComponentCollectionPartitionStack(); }
	internal sealed class ComponentCollectionToolboxSettings { protected internal static readonly ComponentCollectionToolboxSettings outputMap = new ComponentCollectionToolboxSettings(); }
	internal sealed class ComponentContext { internal static readonly ComponentContext outputMap = new ComponentContext(); }
	internal sealed class ComponentContextPartitionStack { protected internal static readonly ComponentContextPartitionStack outputMap = new ComponentContextPartitionStack(); }
	internal sealed class ComponentContextToolboxSettings { protected internal static readonly ComponentContextToolboxSettings outputMap = new ComponentContextToolboxSettings(); }
	/// <summary>
	/// ComponentConverter, like ComponentDesigner and ComponentEditor below, derives only from
	/// object. None of them can be assigned to a TypeConverter, designer or editor base type from
	/// the framework, because a matching name does not give them that role.
	/// </summary>
	internal sealed class ComponentConverter { protected internal static readonly ComponentConverter outputMap = new ComponentConverter(); }
	internal sealed class ComponentConverterPartitionStack { internal static readonly ComponentConverterPartitionStack outputMap = new ComponentConverterPartitionStack(); }
	internal sealed class ComponentConverterToolboxSettings { protected internal static readonly ComponentConverterToolboxSettings outputMap = new ComponentConverterToolboxSettings(); }
	internal sealed class ComponentDesigner { internal static readonly ComponentDesigner outputMap = new ComponentDesigner(); }
	internal sealed class ComponentDesignerPartitionStack { internal static readonly ComponentDesignerPartitionStack outputMap = new ComponentDesignerPartitionStack(); }
	internal sealed class ComponentDesignerToolboxSettings { protected internal static readonly ComponentDesignerToolboxSettings outputMap = new ComponentDesignerToolboxSettings(); }
	internal sealed class ComponentDictionary { protected internal static readonly ComponentDictionary outputMap = new ComponentDictionary(); }
	internal sealed class ComponentDictionaryPartitionStack { internal static readonly ComponentDictionaryPartitionStack outputMap = new ComponentDictionaryPartitionStack(); }
	internal sealed class ComponentDictionaryToolboxSettings { protected internal static readonly ComponentDictionaryToolboxSettings outputMap = new ComponentDictionaryToolboxSettings(); }
	internal sealed class ComponentEditor { internal static readonly ComponentEditor outputMap = new ComponentEditor(); }
	internal sealed class ComponentEditorPartitionStack { internal static readonly ComponentEditorPartitionStack outputMap = new ComponentEditorPartitionStack(); }
	internal sealed class ComponentEditorToolboxSettings { internal static readonly ComponentEditorToolboxSettings outputMap = new ComponentEditorToolboxSettings(); }
	/// <summary>
	/// ComponentEventArgs does not derive from EventArgs. It cannot be passed as the second
	/// argument of a plain EventHandler or anywhere else an EventArgs is expected.
	/// </summary>
	internal sealed class ComponentEventArgs { protected internal static readonly ComponentEventArgs outputMap = new ComponentEventArgs(); }
	internal sealed class ComponentEventArgsPartitionStack { internal static readonly ComponentEventArgsPartitionStack outputMap = new ComponentEventArgsPartitionStack(); }
	internal sealed class ComponentEventArgsToolboxSettings { protected internal static readonly ComponentEventArgsToolboxSettings outputMap = new ComponentEventArgsToolboxSettings(); }
	internal sealed class ComponentFactory { internal static readonly ComponentFactory outputMap = new ComponentFactory(); }
	internal sealed class ComponentFactoryPartitionStack { internal static readonly ComponentFactoryPartitionStack outputMap = new ComponentFactoryPartitionStack(); }
	internal sealed class ComponentFactoryToolboxSettings { protected internal static readonly ComponentFactoryToolboxSettings outputMap = new ComponentFactoryToolboxSettings(); }
	internal sealed class ComponentHelper { internal static readonly ComponentHelper outputMap = new ComponentHelper(); }
	internal sealed class ComponentHelperPartitionStack { protected internal static readonly ComponentHelperPartitionStack outputMap = new ComponentHelperPartitionStack(); }
	internal sealed class ComponentHelperToolboxSettings { internal static readonly ComponentHelperToolboxSettings outputMap = new ComponentHelperToolboxSettings(); }
	internal sealed class ComponentInfo { protected internal static readonly ComponentInfo outputMap = new ComponentInfo(); }
	internal sealed class ComponentInfoPartitionStack { internal static readonly ComponentInfoPartitionStack outputMap = new ComponentInfoPartitionStack(); }
	internal sealed class ComponentInfoToolboxSettings { protected internal static readonly ComponentInfoToolboxSettings outputMap = new ComponentInfoToolboxSettings(); }
	internal sealed class ComponentInvoker { protected internal static readonly ComponentInvoker outputMap = new ComponentInvoker(); }
	internal sealed class ComponentInvokerPartitionStack { protected internal static readonly ComponentInvokerPartitionStack outputMap = new ComponentInvokerPartitionStack(); }
	internal sealed class ComponentInvokerToolboxSettings { internal static readonly ComponentInvokerToolboxSettings outputMap = new ComponentInvokerToolboxSettings(); }
	/// <summary>
	/// If this initializer ever threw, the access that triggered it would fail with a
	/// TypeInitializationException. Every later use of ComponentLayout in that application domain
	/// would fail the same way, because the runtime does not retry a failed type initializer.
	/// </summary>
	internal sealed class ComponentLayout { protected internal static readonly ComponentLayout outputMap = new ComponentLayout(); }
	internal sealed class ComponentLayoutPartitionStack { protected internal static readonly ComponentLayoutPartitionStack outputMap = new ComponentLayoutPartitionStack(); }
	internal sealed class ComponentLayoutToolboxSettings { internal static readonly ComponentLayoutToolboxSettings outputMap = new ComponentLayoutToolboxSettings(); }
	internal sealed class ComponentList { protected internal static readonly ComponentList outputMap = new ComponentList(); }
	internal sealed class ComponentListPartitionStack { internal static readonly ComponentListPartitionStack outputMap = new ComponentListPartitionStack(); }
	internal sealed class ComponentListToolboxSettings { protected internal static readonly ComponentListToolboxSettings outputMap = new ComponentListToolboxSettings(); }
	internal sealed class ComponentLoader { internal static readonly ComponentLoader outputMap = new ComponentLoader(); }
	internal sealed class ComponentLoaderActivityDictionary { protected internal static readonly ComponentLoaderActivityDictionary outputMap = new ComponentLoaderActivityDictionary(); }
	internal sealed class ComponentLoaderPartitionStack { internal static readonly ComponentLoaderPartitionStack outputMap = new ComponentLoaderPartitionStack(); }
	internal sealed class ComponentLoaderToolboxSettings { protected internal static readonly ComponentLoaderToolboxSettings outputMap = new ComponentLoaderToolboxSettings(); }
	/// <summary>
	/// The static field keeps its instance reachable for as long as the type stays loaded, so the
	/// garbage collector does not reclaim ComponentManager.outputMap during a normal run. Objects
	/// made with new ComponentManager() are collected once nothing references them.
	/// </summary>
	internal sealed class ComponentManager { internal static readonly ComponentManager outputMap = new ComponentManager(); }
	internal sealed class ComponentManagerPartitionStack { internal static readonly ComponentManagerPartitionStack outputMap = new ComponentManagerPartitionStack(); }
	internal sealed class ComponentManagerToolboxSettings { protected internal static readonly ComponentManagerToolboxSettings outputMap = new ComponentManagerToolboxSettings(); }
	/// <summary>
	/// ComponentOptions also declares uriCache, a static readonly field of its own type with no
	/// initializer. Only an initializer or a static constructor of ComponentOptions may set it, and
	/// the class has neither for this field, so it keeps the default null for the whole run. Any
	/// read of it yields null, and calling a member through it throws NullReferenceException.
	/// Static initializers run in textual order, so outputMap is set while uriCache stays
	/// untouched.
	/// </summary>
	internal sealed class ComponentOptions { protected internal static readonly ComponentOptions outputMap = new ComponentOptions(); internal static readonly ComponentOptions uriCache; }
	internal sealed class ComponentOptionsPartitionStack { protected internal static readonly ComponentOptionsPartitionStack outputMap = new ComponentOptionsPartitionStack(); }
	internal sealed class ComponentOptionsToolboxSettings { protected internal static readonly ComponentOptionsToolboxSettings outputMap = new ComponentOptionsToolboxSettings(); }
	internal sealed class ComponentPartitionStack { protected internal static readonly ComponentPartitionStack outputMap = new ComponentPartitionStack(); }
	internal sealed class ComponentProvider { protected internal static readonly ComponentProvider outputMap = new ComponentProvider(); }
	internal sealed class ComponentProviderPartitionStack { protected internal static readonly ComponentProviderPartitionStack outputMap = new ComponentProviderPartitionStack(); }
	internal sealed class ComponentProviderToolboxSettings { protected internal static readonly ComponentProviderToolboxSettings outputMap = new ComponentProviderToolboxSettings(); }
	internal sealed class ComponentQueue { internal static readonly ComponentQueue outputMap = new ComponentQueue(); }
	internal sealed class ComponentQueuePartitionStack { protected internal static readonly ComponentQueuePartitionStack outputMap = new ComponentQueuePartitionStack(); }
	internal sealed class ComponentQueueToolboxSettings { protected internal static readonly ComponentQueueToolboxSettings outputMap = new ComponentQueueToolboxSettings(); }
	/// <summary>
	/// A type test such as obj is ComponentResolver succeeds both for outputMap and for any other
	/// new ComponentResolver. A type check alone cannot tell the shared instance from others;
	/// ReferenceEquals(obj, ComponentResolver.outputMap) can.
	/// </summary>
	internal sealed class ComponentResolver { internal static readonly ComponentResolver outputMap = new ComponentResolver(); }
	internal sealed class ComponentResolverPartitionStack { protected internal static readonly ComponentResolverPartitionStack outputMap = new ComponentResolverPartitionStack(); }
	internal sealed class ComponentResolverToolboxSettings { internal static readonly ComponentResolverToolboxSettings outputMap = new ComponentResolverToolboxSettings(); }
	internal sealed class ComponentScope { internal static readonly ComponentScope outputMap = new ComponentScope(); }
	internal sealed class ComponentScopePartitionStack { internal static readonly ComponentScopePartitionStack outputMap = new ComponentScopePartitionStack(); }
	internal sealed class ComponentScopeToolboxSettings { internal static readonly ComponentScopeToolboxSettings outputMap = new ComponentScopeToolboxSettings(); }
	/// <summary>
	/// The runtime runs a type initializer once even when several threads touch the type at the
	/// same moment. Concurrent first reads of ComponentSerializer.outputMap therefore all receive
	/// the one instance, with no lock around the field.
	/// </summary>
	internal sealed class ComponentSerializer { protected internal static readonly ComponentSerializer outputMap = new ComponentSerializer(); }
	internal sealed class ComponentSerializerPartitionStack { internal static readonly ComponentSerializerPartitionStack outputMap = new ComponentSerializerPartitionStack(); }
	internal sealed class ComponentSerializerToolboxSettings { internal static readonly ComponentSerializerToolboxSettings outputMap = new ComponentSerializerToolboxSettings(); }
	internal sealed class ComponentService { internal static readonly ComponentService outputMap = new ComponentService(); }
	internal sealed class ComponentServicePartitionStack { protected internal static readonly ComponentServicePartitionStack outputMap = new ComponentServicePartitionStack(); }
	internal sealed class ComponentServiceToolboxSettings { internal static readonly ComponentServiceToolboxSettings outputMap = new ComponentServiceToolboxSettings(); }
	internal sealed class ComponentSet { protected internal static readonly ComponentSet outputMap = new ComponentSet(); }
	internal sealed class ComponentSetPartitionStack { protected internal static readonly ComponentSetPartitionStack outputMap = new ComponentSetPartitionStack(); }
	internal sealed class ComponentSetToolboxSettings { protected internal static readonly ComponentSetToolboxSettings outputMap = new ComponentSetToolboxSettings(); }
	/// <summary>
	/// ComponentSettings and its PartitionStack and ToolboxSettings neighbours are three unrelated
	/// types: none derives from or refers to another. The shared prefix creates no inheritance, and
	/// a cast from one to another is rejected at compile time.
	/// </summary>
	internal sealed class ComponentSettings { internal static readonly ComponentSettings outputMap = new ComponentSettings(); }
	internal sealed class ComponentSettingsPartitionStack { internal static readonly ComponentSettingsPartitionStack outputMap = new ComponentSettingsPartitionStack(); }
	internal sealed class ComponentSettingsToolboxSettings { internal static readonly ComponentSettingsToolboxSettings outputMap = new ComponentSettingsToolboxSettings(); }
	internal sealed class ComponentSite { protected internal static readonly ComponentSite outputMap = new ComponentSite(); }
	internal sealed class ComponentSitePartitionStack { internal static readonly ComponentSitePartitionStack outputMap = new ComponentSitePartitionStack(); }
	internal sealed class ComponentSiteToolboxSettings { internal static readonly ComponentSiteToolboxSettings outputMap = new ComponentSiteToolboxSettings(); }
	internal sealed class ComponentStack { protected internal static readonly ComponentStack outputMap = new ComponentStack(); }
	internal sealed class ComponentStackPartitionStack { protected internal static readonly ComponentStackPartitionStack outputMap = new ComponentStackPartitionStack(); }
	internal sealed class ComponentStackToolboxSettings { protected internal static readonly ComponentStackToolboxSettings outputMap = new ComponentStackToolboxSettings(); }
	internal sealed class ComponentStream { protected internal static readonly ComponentStream outputMap = new ComponentStream(); }
	internal sealed class ComponentStreamPartitionStack { internal static readonly ComponentStreamPartitionStack outputMap = new ComponentStreamPartitionStack(); }
	internal sealed class ComponentStreamToolboxSettings { protected internal static readonly ComponentStreamToolboxSettings outputMap = new ComponentStreamToolboxSettings(); }
	internal sealed class ComponentTable { internal static readonly ComponentTable outputMap = new ComponentTable(); }
	internal sealed class ComponentTablePartitionStack { protected internal static readonly ComponentTablePartitionStack outputMap = new ComponentTablePartitionStack(); }
	internal sealed class ComponentTableToolboxSettings { protected internal static readonly ComponentTableToolboxSettings outputMap = new ComponentTableToolboxSettings(); }
	internal sealed class ComponentToken { protected internal static readonly ComponentToken outputMap = new ComponentToken(); }
	internal sealed class ComponentTokenPartitionStack { protected internal static readonly ComponentTokenPartitionStack outputMap = new ComponentTokenPartitionStack(); }
	internal sealed class ComponentTokenToolboxSettings { internal static readonly ComponentTokenToolboxSettings outputMap = new ComponentTokenToolboxSettings(); }
	/// <summary>
	/// ComponentToolboxSettings, like the other ToolboxSettings classes here, has no properties or
	/// fields besides outputMap. It holds no settings values, and nothing in it is kept between
	/// runs.
	/// </summary>
	internal sealed class ComponentToolboxSettings { protected internal static readonly ComponentToolboxSettings outputMap = new ComponentToolboxSettings(); }
	internal sealed class ComponentTree { protected internal static readonly ComponentTree outputMap = new ComponentTree(); }
	internal sealed class ComponentTreePartitionStack { protected internal static readonly ComponentTreePartitionStack outputMap = new ComponentTreePartitionStack(); }
	internal sealed class ComponentTreeToolboxSettings { internal static readonly ComponentTreeToolboxSettings outputMap = new ComponentTreeToolboxSettings(); }
	internal sealed class ComponentType { internal static readonly ComponentType outputMap = new ComponentType(); }
	internal sealed class ComponentTypePartitionStack { protected internal static readonly ComponentTypePartitionStack outputMap = new ComponentTypePartitionStack(); }
	internal sealed class ComponentTypeToolboxSettings { protected internal static readonly ComponentTypeToolboxSettings outputMap = new ComponentTypeToolboxSettings(); }
	/// <summary>
	/// Condition opens the third family, built the same way as the Command and Component classes.
	/// Two Condition objects can differ only by reference, since the class declares no instance
	/// state.
	/// </summary>
	internal sealed class Condition { internal static readonly Condition outputMap = new Condition(); }
	/// <summary>
	/// ConditionAttribute also derives only from object, not System.Attribute, so it cannot appear
	/// in attribute brackets on a declaration.
	/// </summary>
	internal sealed class ConditionAttribute { protected internal static readonly ConditionAttribute outputMap = new ConditionAttribute(); }
	internal sealed class ConditionAttributePartitionStack { protected internal static readonly ConditionAttributePartitionStack outputMap = new ConditionAttributePartitionStack(); }
	internal sealed class ConditionAttributeToolboxSettings { internal static readonly ConditionAttributeToolboxSettings outputMap = new ConditionAttributeToolboxSettings(); }
	internal sealed class ConditionCollection { protected internal static readonly ConditionCollection outputMap = new ConditionCollection(); }
	internal sealed class ConditionCollectionPartitionStack { internal static readonly ConditionCollectionPartitionStack outputMap = new ConditionCollectionPartitionStack(); }
	internal sealed class ConditionCollectionToolboxSettings { protected internal static readonly ConditionCollectionToolboxSettings outputMap = new ConditionCollectionToolboxSettings(); }
	internal sealed class ConditionContext { protected internal static readonly ConditionContext outputMap = new ConditionContext(); }
	internal sealed class ConditionContextPartitionStack { internal static readonly ConditionContextPartitionStack outputMap = new ConditionContextPartitionStack(); }
	internal sealed class ConditionContextToolboxSettings { internal static readonly ConditionContextToolboxSettings outputMap = new ConditionContextToolboxSettings(); }
	internal sealed class ConditionConverter { protected internal static readonly ConditionConverter outputMap = new ConditionConverter(); }
	internal sealed class ConditionConverterPartitionStack { protected internal static readonly ConditionConverterPartitionStack outputMap = new ConditionConverterPartitionStack(); }
	internal sealed class ConditionConverterToolboxSettings { internal static readonly ConditionConverterToolboxSettings outputMap = new ConditionConverterToolboxSettings(); }
	internal sealed class ConditionDesigner { internal static readonly ConditionDesigner outputMap = new ConditionDesigner(); }
	/// <summary>
	/// As in ComponentOptions, uriCache here has no initializer, and
	/// ConditionDesignerPartitionStack has no static constructor, so it reads as null while
	/// outputMap holds the one built instance. Comparing uriCache with outputMap therefore gives
	/// false.
	/// </summary>
	internal sealed class ConditionDesignerPartitionStack { protected internal static readonly ConditionDesignerPartitionStack outputMap = new ConditionDesignerPartitionStack(); internal static readonly ConditionDesignerPartitionStack uriCache; }
	internal sealed class ConditionDesignerToolboxSettings { internal static readonly ConditionDesignerToolboxSettings outputMap = new ConditionDesignerToolboxSettings(); }
	internal sealed class ConditionDictionary { internal static readonly ConditionDictionary outputMap = new ConditionDictionary(); }
	internal sealed class ConditionDictionaryPartitionStack { internal static readonly ConditionDictionaryPartitionStack outputMap = new ConditionDictionaryPartitionStack(); }
	internal sealed class ConditionDictionaryToolboxSettings { internal static readonly ConditionDictionaryToolboxSettings outputMap = new ConditionDictionaryToolboxSettings(); }
	internal sealed class ConditionEditor { protected internal static readonly ConditionEditor outputMap = new ConditionEditor(); }
	internal sealed class ConditionEditorPartitionStack { protected internal static readonly ConditionEditorPartitionStack outputMap = new ConditionEditorPartitionStack(); }
	internal sealed class ConditionEditorToolboxSettings { protected internal static readonly ConditionEditorToolboxSettings outputMap = new ConditionEditorToolboxSettings(); }
	internal sealed class ConditionEventArgs { internal static readonly ConditionEventArgs outputMap = new ConditionEventArgs(); }
	internal sealed class ConditionEventArgsPartitionStack { internal static readonly ConditionEventArgsPartitionStack outputMap = new ConditionEventArgsPartitionStack(); }
	internal sealed class ConditionEventArgsToolboxSettings { internal static readonly ConditionEventArgsToolboxSettings outputMap = new ConditionEventArgsToolboxSettings(); }
	internal sealed class ConditionFactory { internal static readonly ConditionFactory outputMap = new ConditionFactory(); }
	internal sealed class ConditionFactoryPartitionStack { protected internal static readonly ConditionFactoryPartitionStack outputMap = new ConditionFactoryPartitionStack(); }
	internal sealed class ConditionFactoryToolboxSettings { internal static readonly ConditionFactoryToolboxSettings outputMap = new ConditionFactoryToolboxSettings(); }
	internal sealed class ConditionHelper { internal static readonly ConditionHelper outputMap = new ConditionHelper(); }
	internal sealed class ConditionHelperPartitionStack { internal static readonly ConditionHelperPartitionStack outputMap = new ConditionHelperPartitionStack(); }
	internal sealed class ConditionHelperToolboxSettings { internal static readonly ConditionHelperToolboxSettings outputMap = new ConditionHelperToolboxSettings(); }
	internal sealed class ConditionInfo { internal static readonly ConditionInfo outputMap = new ConditionInfo(); }
	internal sealed class ConditionInfoActivityDictionary { protected internal static readonly ConditionInfoActivityDictionary outputMap = new ConditionInfoActivityDictionary(); }
	internal sealed class ConditionInfoPartitionStack { internal static readonly ConditionInfoPartitionStack outputMap = new ConditionInfoPartitionStack(); }
	internal sealed class ConditionInfoToolboxSettings { internal static readonly ConditionInfoToolboxSettings outputMap = new ConditionInfoToolboxSettings(); }
	internal sealed class ConditionInvoker { internal static readonly ConditionInvoker outputMap = new ConditionInvoker(); }
	internal sealed class ConditionInvokerPartitionStack { protected internal static readonly ConditionInvokerPartitionStack outputMap = new ConditionInvokerPartitionStack(); }
	internal sealed class ConditionInvokerToolboxSettings { internal static readonly ConditionInvokerToolboxSettings outputMap = new ConditionInvokerToolboxSettings(); }
	internal sealed class ConditionLayout { internal static readonly ConditionLayout outputMap = new ConditionLayout(); }
	internal sealed class ConditionLayoutPartitionStack { internal static readonly ConditionLayoutPartitionStack outputMap = new ConditionLayoutPartitionStack(); }
	internal sealed class ConditionLayoutToolboxSettings { internal static readonly ConditionLayoutToolboxSettings outputMap = new ConditionLayoutToolboxSettings(); }
	internal sealed class ConditionList { protected internal static readonly ConditionList outputMap = new ConditionList(); }
	internal sealed class ConditionListPartitionStack { internal static readonly ConditionListPartitionStack outputMap = new ConditionListPartitionStack(); }
	internal sealed class ConditionListToolboxSettings { internal static readonly ConditionListToolboxSettings outputMap = new ConditionListToolboxSettings(); }
	/// <summary>
	/// ConditionLoader has no method and no field other than outputMap. Reading
	/// ConditionLoader.outputMap does nothing beyond making sure its type initializer has run.
	/// </summary>
	internal sealed class ConditionLoader { protected internal static readonly ConditionLoader outputMap = new ConditionLoader(); }
	internal sealed class ConditionLoaderPartitionStack { protected internal static readonly ConditionLoaderPartitionStack outputMap = new ConditionLoaderPartitionStack(); }
	internal sealed class ConditionLoaderToolboxSettings { internal static readonly ConditionLoaderToolboxSettings outputMap = new ConditionLoaderToolboxSettings(); }
	/// <summary>
	/// Every class here has a public parameterless constructor, so each satisfies a new()
	/// constraint. Generic code constrained with where T : new() can create fresh ConditionManager
	/// objects that are not outputMap.
	/// </summary>
	internal sealed class ConditionManager { internal static readonly ConditionManager outputMap = new ConditionManager(); }
	internal sealed class ConditionManagerPartitionStack { protected internal static readonly ConditionManagerPartitionStack outputMap = new ConditionManagerPartitionStack(); }
	internal sealed class ConditionManagerToolboxSettings { protected internal static readonly ConditionManagerToolboxSettings outputMap = new ConditionManagerToolboxSettings(); }
	internal sealed class ConditionOptions { internal static readonly ConditionOptions outputMap = new ConditionOptions(); }
	internal sealed class ConditionOptionsPartitionStack { internal static readonly ConditionOptionsPartitionStack outputMap = new ConditionOptionsPartitionStack(); }
	internal sealed class ConditionOptionsToolboxSettings { protected internal static readonly ConditionOptionsToolboxSettings outputMap = new ConditionOptionsToolboxSettings(); }
	internal sealed class ConditionPartitionStack { internal static readonly ConditionPartitionStack outputMap = new ConditionPartitionStack(); }
	internal sealed class ConditionProvider { protected internal static readonly ConditionProvider outputMap = new ConditionProvider(); }
	internal sealed class ConditionProviderPartitionStack { internal static readonly ConditionProviderPartitionStack outputMap = new ConditionProviderPartitionStack(); }
	internal sealed class ConditionProviderToolboxSettings { protected internal static readonly ConditionProviderToolboxSettings outputMap = new ConditionProviderToolboxSettings(); }
	internal sealed class ConditionQueue { protected internal static readonly ConditionQueue outputMap = new ConditionQueue(); }
	internal sealed class ConditionQueuePartitionStack { protected internal static readonly ConditionQueuePartitionStack outputMap = new ConditionQueuePartitionStack(); }
	internal sealed class ConditionQueueToolboxSettings { internal static readonly ConditionQueueToolboxSettings outputMap = new ConditionQueueToolboxSettings(); }
	internal sealed class ConditionResolver { internal static readonly ConditionResolver outputMap = new ConditionResolver(); }
	internal sealed class ConditionResolverPartitionStack { internal static readonly ConditionResolverPartitionStack outputMap = new ConditionResolverPartitionStack(); }
	internal sealed class ConditionResolverToolboxSettings { protected internal static readonly ConditionResolverToolboxSettings outputMap = new ConditionResolverToolboxSettings(); }
	internal sealed class ConditionScope { protected internal static readonly ConditionScope outputMap = new ConditionScope(); }
	internal sealed class ConditionScopePartitionStack { protected internal static readonly ConditionScopePartitionStack outputMap = new ConditionScopePartitionStack(); }
	internal sealed class ConditionScopeToolboxSettings { protected internal static readonly ConditionScopeToolboxSettings outputMap = new ConditionScopeToolboxSettings(); }
	internal sealed class ConditionSerializer { protected internal static readonly ConditionSerializer outputMap = new ConditionSerializer(); }
	internal sealed class ConditionSerializerPartitionStack { internal static readonly ConditionSerializerPartitionStack outputMap = new ConditionSerializerPartitionStack(); }
	internal sealed class ConditionSerializerToolboxSettings { internal static readonly ConditionSerializerToolboxSettings outputMap = new ConditionSerializerToolboxSettings(); }
	internal sealed class ConditionService { internal static readonly ConditionService outputMap = new ConditionService(); }
	internal sealed class ConditionServicePartitionStack { protected internal static readonly ConditionServicePartitionStack outputMap = new ConditionServicePartitionStack(); }
	internal sealed class ConditionServiceToolboxSettings { protected internal static readonly ConditionServiceToolboxSettings outputMap = new ConditionServiceToolboxSettings(); }
	internal sealed class ConditionSet { protected internal static readonly ConditionSet outputMap = new ConditionSet(); }
	internal sealed class ConditionSetPartitionStack { protected internal static readonly ConditionSetPartitionStack outputMap = new ConditionSetPartitionStack(); }
	internal sealed class ConditionSetToolboxSettings { protected internal static readonly ConditionSetToolboxSettings outputMap = new ConditionSetToolboxSettings(); }
	internal sealed class ConditionSettings { internal static readonly ConditionSettings outputMap = new ConditionSettings(); }
	internal sealed class ConditionSettingsActivityDictionary { protected internal static readonly ConditionSettingsActivityDictionary outputMap = new ConditionSettingsActivityDictionary(); }
	internal sealed class ConditionSettingsPartitionStack { protected internal static readonly ConditionSettingsPartitionStack outputMap = new ConditionSettingsPartitionStack(); }
	internal sealed class ConditionSettingsToolboxSettings { internal static readonly ConditionSettingsToolboxSettings outputMap = new ConditionSettingsToolboxSettings(); }
	/// <summary>
	/// ConditionSite's uriCache follows the same rule and is null for the life of the process. A
	/// static readonly field without an initializer can be set only by a static constructor of its
	/// own class, and ConditionSite declares none.
	/// </summary>
	internal sealed class ConditionSite { protected internal static readonly ConditionSite outputMap = new ConditionSite(); internal static readonly ConditionSite uriCache; }
	internal sealed class ConditionSitePartitionStack { internal static readonly ConditionSitePartitionStack outputMap = new ConditionSitePartitionStack(); }
	internal sealed class ConditionSiteToolboxSettings { protected internal static readonly ConditionSiteToolboxSettings outputMap = new ConditionSiteToolboxSettings(); }
	internal sealed class ConditionStack { protected internal static readonly ConditionStack outputMap = new ConditionStack(); }
	internal sealed class ConditionStackActivityDictionary { protected internal static readonly ConditionStackActivityDictionary outputMap = new ConditionStackActivityDictionary(); }
	internal sealed class ConditionStackPartitionStack { internal static readonly ConditionStackPartitionStack outputMap = new ConditionStackPartitionStack(); }
	internal sealed class ConditionStackToolboxSettings { protected internal static readonly ConditionStackToolboxSettings outputMap = new ConditionStackToolboxSettings(); }
	/// <summary>
	/// ConditionStream does not derive from System.IO.Stream and does not implement IDisposable. A
	/// using statement over ConditionStream.outputMap does not compile, and the instance has
	/// nothing to read, write or close.
	/// </summary>
	internal sealed class ConditionStream { internal static readonly ConditionStream outputMap = new ConditionStream(); }
	internal sealed class ConditionStreamPartitionStack { protected internal static readonly ConditionStreamPartitionStack outputMap = new ConditionStreamPartitionStack(); }
	internal sealed class ConditionStreamToolboxSettings { protected internal static readonly ConditionStreamToolboxSettings outputMap = new ConditionStreamToolboxSettings(); }
	internal sealed class ConditionTable { internal static readonly ConditionTable outputMap = new ConditionTable(); }
	internal sealed class ConditionTablePartitionStack { internal static readonly ConditionTablePartitionStack outputMap = new ConditionTablePartitionStack(); }
	internal sealed class ConditionTableToolboxSettings { protected internal static readonly ConditionTableToolboxSettings outputMap = new ConditionTableToolboxSettings(); }
	internal sealed class ConditionToken { protected internal static readonly ConditionToken outputMap = new ConditionToken(); }
	internal sealed class ConditionTokenPartitionStack { internal static readonly ConditionTokenPartitionStack outputMap = new ConditionTokenPartitionStack(); }
	internal sealed class ConditionTokenToolboxSettings { protected internal static readonly ConditionTokenToolboxSettings outputMap = new ConditionTokenToolboxSettings(); }
	internal sealed class ConditionToolboxSettings { protected internal static readonly ConditionToolboxSettings outputMap = new ConditionToolboxSettings(); }
	internal sealed class ConditionTree { protected internal static readonly ConditionTree outputMap = new ConditionTree(); }
	internal sealed class ConditionTreePartitionStack { internal static readonly ConditionTreePartitionStack outputMap = new ConditionTreePartitionStack(); }
	internal sealed class ConditionTreeToolboxSettings { protected internal static readonly ConditionTreeToolboxSettings outputMap = new ConditionTreeToolboxSettings(); }
	/// <summary>
	/// In ConditionType, outputMap is protected internal and uriCache is internal, which in this
	/// sealed class amounts to the same assembly-wide access. Only outputMap ever refers to an
	/// object; uriCache reads as null.
	/// </summary>
	internal sealed class ConditionType { protected internal static readonly ConditionType outputMap = new ConditionType(); internal static readonly ConditionType uriCache; }
	internal sealed class ConditionTypePartitionStack { protected internal static readonly ConditionTypePartitionStack outputMap = new ConditionTypePartitionStack(); }
	internal sealed class ConditionTypeToolboxSettings { internal static readonly ConditionTypeToolboxSettings outputMap = new ConditionTypeToolboxSettings(); }
	/// <summary>
	/// Config begins the last family. A static readonly reference field fixes the reference but
	/// would not freeze an object's state; here the object has no state, so the instance behind
	/// Config.outputMap cannot change in any way.
	/// </summary>
	internal sealed class Config { protected internal static readonly Config outputMap = new Config(); }
	internal sealed class ConfigAttribute { protected internal static readonly ConfigAttribute outputMap = new ConfigAttribute(); }
	internal sealed class ConfigAttributePartitionStack { internal static readonly ConfigAttributePartitionStack outputMap = new ConfigAttributePartitionStack(); }
	/// <summary>
	/// ConfigAttributeToolboxSettings reverses the usual modifiers, with outputMap internal and
	/// uriCache protected internal. Because the class is sealed, both are visible to exactly the
	/// same code, and uriCache still stays null.
	/// </summary>
	internal sealed class ConfigAttributeToolboxSettings { internal static readonly ConfigAttributeToolboxSettings outputMap = new ConfigAttributeToolboxSettings(); protected internal static readonly ConfigAttributeToolboxSettings uriCache; }
	internal sealed class ConfigCollection { protected internal static readonly ConfigCollection outputMap = new ConfigCollection(); }
	internal sealed class ConfigCollectionPartitionStack { internal static readonly ConfigCollectionPartitionStack outputMap = new ConfigCollectionPartitionStack(); }
	/// <summary>
	/// Here too uriCache lacks an initializer, so ConfigCollectionToolboxSettings.uriCache is null
	/// while outputMap holds the shared instance.
	/// </summary>
	internal sealed class ConfigCollectionToolboxSettings { protected internal static readonly ConfigCollectionToolboxSettings outputMap = new ConfigCollectionToolboxSettings(); internal static readonly ConfigCollectionToolboxSettings uriCache; }
	internal sealed class ConfigContext { internal static readonly ConfigContext outputMap = new ConfigContext(); }
	internal sealed class ConfigContextPartitionStack { protected internal static readonly ConfigContextPartitionStack outputMap = new ConfigContextPartitionStack(); }
	internal sealed class ConfigContextToolboxSettings { protected internal static readonly ConfigContextToolboxSettings outputMap = new ConfigContextToolboxSettings(); }
	internal sealed class ConfigConverter { internal static readonly ConfigConverter outputMap = new ConfigConverter(); }
	internal sealed class ConfigConverterActivityDictionary { protected internal static readonly ConfigConverterActivityDictionary outputMap = new ConfigConverterActivityDictionary(); }
	internal sealed class ConfigConverterPartitionStack { protected internal static readonly ConfigConverterPartitionStack outputMap = new ConfigConverterPartitionStack(); }
	internal sealed class ConfigConverterToolboxSettings { internal static readonly ConfigConverterToolboxSettings outputMap = new ConfigConverterToolboxSettings(); }
	internal sealed class ConfigDesigner { protected internal static readonly ConfigDesigner outputMap = new ConfigDesigner(); }
	internal sealed class ConfigDesignerPartitionStack { internal static readonly ConfigDesignerPartitionStack outputMap = new ConfigDesignerPartitionStack(); }
	internal sealed class ConfigDesignerToolboxSettings { protected internal static readonly ConfigDesignerToolboxSettings outputMap = new ConfigDesignerToolboxSettings(); }
	internal sealed class ConfigDictionary { protected internal static readonly ConfigDictionary outputMap = new ConfigDictionary(); }
	internal sealed class ConfigDictionaryPartitionStack { protected internal static readonly ConfigDictionaryPartitionStack outputMap = new ConfigDictionaryPartitionStack(); }
	internal sealed class ConfigDictionaryToolboxSettings { protected internal static readonly ConfigDictionaryToolboxSettings outputMap = new ConfigDictionaryToolboxSettings(); }
	internal sealed class ConfigEditor { protected internal static readonly ConfigEditor outputMap = new ConfigEditor(); }
	internal sealed class ConfigEditorPartitionStack { internal static readonly ConfigEditorPartitionStack outputMap = new ConfigEditorPartitionStack(); }
	internal sealed class ConfigEditorToolboxSettings { protected internal static readonly ConfigEditorToolboxSettings outputMap = new ConfigEditorToolboxSettings(); }
	internal sealed class ConfigEventArgs { internal static readonly ConfigEventArgs outputMap = new ConfigEventArgs(); }
	internal sealed class ConfigEventArgsPartitionStack { protected internal static readonly ConfigEventArgsPartitionStack outputMap = new ConfigEventArgsPartitionStack(); }
	internal sealed class ConfigEventArgsToolboxSettings { internal static readonly ConfigEventArgsToolboxSettings outputMap = new ConfigEventArgsToolboxSettings(); }
	internal sealed class ConfigFactory { internal static readonly ConfigFactory outputMap = new ConfigFactory(); }
	/// <summary>
	/// ConfigFactoryPartitionStack.uriCache likewise reads as null, because neither an initializer
	/// nor a static constructor of this class assigns it.
	/// </summary>
	internal sealed class ConfigFactoryPartitionStack { protected internal static readonly ConfigFactoryPartitionStack outputMap = new ConfigFactoryPartitionStack(); internal static readonly ConfigFactoryPartitionStack uriCache; }
	internal sealed class ConfigFactoryToolboxSettings { internal static readonly ConfigFactoryToolboxSettings outputMap = new ConfigFactoryToolboxSettings(); }
	/// <summary>
	/// ConfigHelper declares no methods, so it offers no helper operations. Through
	/// ConfigHelper.outputMap a caller reaches only what object provides: Equals, GetHashCode,
	/// GetType and ToString.
	/// </summary>
	internal sealed class ConfigHelper { protected internal static readonly ConfigHelper outputMap = new ConfigHelper(); }
	internal sealed class ConfigHelperPartitionStack { protected internal static readonly ConfigHelperPartitionStack outputMap = new ConfigHelperPartitionStack(); }
	internal sealed class ConfigHelperToolboxSettings { internal static readonly ConfigHelperToolboxSettings outputMap = new ConfigHelperToolboxSettings(); }
	internal sealed class ConfigInfo { internal static readonly ConfigInfo outputMap = new ConfigInfo(); }
	internal sealed class ConfigInfoPartitionStack { protected internal static readonly ConfigInfoPartitionStack outputMap = new ConfigInfoPartitionStack(); }
	internal sealed class ConfigInfoToolboxSettings { internal static readonly ConfigInfoToolboxSettings outputMap = new ConfigInfoToolboxSettings(); }
	internal sealed class ConfigInvoker { protected internal static readonly ConfigInvoker outputMap = new ConfigInvoker(); }
	internal sealed class ConfigInvokerPartitionStack { internal static readonly ConfigInvokerPartitionStack outputMap = new ConfigInvokerPartitionStack(); }
	internal sealed class ConfigInvokerToolboxSettings { protected internal static readonly ConfigInvokerToolboxSettings outputMap = new ConfigInvokerToolboxSettings(); }
	internal sealed class ConfigLayout { internal static readonly ConfigLayout outputMap = new ConfigLayout(); }
	internal sealed class ConfigLayoutPartitionStack { protected internal static readonly ConfigLayoutPartitionStack outputMap = new ConfigLayoutPartitionStack(); }
	internal sealed class ConfigLayoutToolboxSettings { internal static readonly ConfigLayoutToolboxSettings outputMap = new ConfigLayoutToolboxSettings(); }
	/// <summary>
	/// ConfigList is the last class in this namespace block. It has no Add, indexer or Count, so
	/// its instance holds no items, and the shared instance is reached only through
	/// ConfigList.outputMap.
	/// </summary>
	internal sealed class ConfigList { protected internal static readonly ConfigList outputMap = new ConfigList(); }
}
