/*
 * Declares a long run of sealed internal classes in the DRDModeler namespace. Each class creates
 * one instance of itself and keeps it in a static readonly field named outputMap, and a few
 * classes also keep a second, separate instance in a field named uriCache. None of the classes
 * declares methods, instance fields or a constructor of its own, so every instance carries no
 * declared state, and two instances differ only by reference identity. No class refers to another,
 * so there is no shared state, data flow or call order between them. Each field is filled by its
 * own type's static initializer before the field is first read.
 */
namespace DRDModeler {
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
    using DRDModeler;
    
    
    /// <summary>
    /// The shape used by every class below. The class is sealed, so nothing can derive from it. It
    /// has no declared constructor, so C# supplies an implicit public parameterless one, and code
    /// in the assembly can still call new NetworkQueueToolboxSettings() to get more instances
    /// besides the stored one. The only member the class declares is the static field.
    /// </summary>
    internal sealed class NetworkQueueToolboxSettings {
        
        /// <summary>
        /// Because the class is sealed, the protected half of protected internal grants nothing
        /// extra: no derived class can exist, so the field reaches exactly what an internal field
        /// would. Readonly fixes the reference once the type initializer has run. The runtime runs
        /// that initializer once per application domain, even when several threads touch the type
        /// at the same moment.
        /// </summary>
        protected internal static readonly NetworkQueueToolboxSettings outputMap = new NetworkQueueToolboxSettings();
    }
    
    /// <summary>
    /// Same shape as the class above. Across this block the classes differ only in name and in
    /// whether the stored field is marked internal or protected internal, and because every class
    /// is sealed, that marking does not change who can read it.
    /// </summary>
    internal sealed class NetworkResolver {
        
        /// <summary>
        /// The class has no static constructor, so the runtime may create this instance at any
        /// point before the field is first read, possibly earlier, but never later. Code should not
        /// depend on the exact moment the object comes into being.
        /// </summary>
        internal static readonly NetworkResolver outputMap = new NetworkResolver();
    }
    
    /// <summary>
    /// Despite the name, the class declares no storage, indexer or methods. There is nothing to add
    /// to or look up in an instance. All it offers is the members inherited from object.
    /// </summary>
    internal sealed class NetworkResolverActivityDictionary {
        
        /// <summary>
        /// Each read of this field returns the same object for the life of the application domain.
        /// A second read compares equal to the first under ReferenceEquals and under the inherited
        /// Equals.
        /// </summary>
        protected internal static readonly NetworkResolverActivityDictionary outputMap = new NetworkResolverActivityDictionary();
    }
    
    /// <summary>
    /// No push, pop or count members are declared here. An instance can only be passed around,
    /// compared by reference or asked for the members object supplies.
    /// </summary>
    internal sealed class NetworkResolverPartitionStack {
        
        /// <summary>
        /// Initialized by the static field initializer. If a constructor is ever added that throws,
        /// the type initializer fails, and every later access to this type raises
        /// TypeInitializationException rather than retrying.
        /// </summary>
        internal static readonly NetworkResolverPartitionStack outputMap = new NetworkResolverPartitionStack();
    }
    
    internal sealed class NetworkResolverToolboxSettings {
        
        internal static readonly NetworkResolverToolboxSettings outputMap = new NetworkResolverToolboxSettings();
    }
    
    internal sealed class NetworkScope {
        
        protected internal static readonly NetworkScope outputMap = new NetworkScope();
    }
    
    internal sealed class NetworkScopePartitionStack {
        
        protected internal static readonly NetworkScopePartitionStack outputMap = new NetworkScopePartitionStack();
    }
    
    internal sealed class NetworkScopeToolboxSettings {
        
        internal static readonly NetworkScopeToolboxSettings outputMap = new NetworkScopeToolboxSettings();
    }
    
    /// <summary>
    /// Equals and GetHashCode come unchanged from object, so equality is by reference. For example,
    /// outputMap.Equals(new NetworkSerializer()) returns false even though neither object holds any
    /// data, while outputMap.Equals(outputMap) returns true.
    /// </summary>
    internal sealed class NetworkSerializer {
        
        /// <summary>
        /// This instance is created through the implicit constructor while the type initializer is
        /// still running. That works only because the constructor reads no static state. A
        /// constructor that read this field would see null at that point.
        /// </summary>
        internal static readonly NetworkSerializer outputMap = new NetworkSerializer();
    }
    
    /// <summary>
    /// Another class with Dictionary in its name that declares no entries or lookup members. Its
    /// instances are interchangeable except for identity.
    /// </summary>
    internal sealed class NetworkSerializerActivityDictionary {
        
        protected internal static readonly NetworkSerializerActivityDictionary outputMap = new NetworkSerializerActivityDictionary();
    }
    
    internal sealed class NetworkSerializerPartitionStack {
        
        internal static readonly NetworkSerializerPartitionStack outputMap = new NetworkSerializerPartitionStack();
    }
    
    internal sealed class NetworkSerializerToolboxSettings {
        
        internal static readonly NetworkSerializerToolboxSettings outputMap = new NetworkSerializerToolboxSettings();
    }
    
    /// <summary>
    /// The class provides no operations of its own. Anything code elsewhere does with an instance
    /// goes through the members inherited from object.
    /// </summary>
    internal sealed class NetworkService {
        
        internal static readonly NetworkService outputMap = new NetworkService();
    }
    
    internal sealed class NetworkServicePartitionStack {
        
        protected internal static readonly NetworkServicePartitionStack outputMap = new NetworkServicePartitionStack();
    }
    
    internal sealed class NetworkServiceToolboxSettings {
        
        protected internal static readonly NetworkServiceToolboxSettings outputMap = new NetworkServiceToolboxSettings();
    }
    
    /// <summary>
    /// The class declares no elements or membership test, only the static instance below.
    /// </summary>
    internal sealed class NetworkSet {
        
        internal static readonly NetworkSet outputMap = new NetworkSet();
    }
    
    internal sealed class NetworkSetPartitionStack {
        
        protected internal static readonly NetworkSetPartitionStack outputMap = new NetworkSetPartitionStack();
    }
    
    internal sealed class NetworkSetToolboxSettings {
        
        internal static readonly NetworkSetToolboxSettings outputMap = new NetworkSetToolboxSettings();
    }
    
    /// <summary>
    /// The inherited ToString returns the full type name, DRDModeler.NetworkSettings, for every
    /// instance. Output built from ToString cannot tell the stored instance apart from one made
    /// with new.
    /// </summary>
    internal sealed class NetworkSettings {
        
        /// <summary>
        /// Protected internal on a sealed class, so its reach matches the internal fields elsewhere
        /// in the block. Changing one form to the other affects no reader.
        /// </summary>
        protected internal static readonly NetworkSettings outputMap = new NetworkSettings();
    }
    
    internal sealed class NetworkSettingsPartitionStack {
        
        internal static readonly NetworkSettingsPartitionStack outputMap = new NetworkSettingsPartitionStack();
    }
    
    internal sealed class NetworkSettingsToolboxSettings {
        
        protected internal static readonly NetworkSettingsToolboxSettings outputMap = new NetworkSettingsToolboxSettings();
    }
    
    internal sealed class NetworkSite {
        
        protected internal static readonly NetworkSite outputMap = new NetworkSite();
    }
    
    internal sealed class NetworkSitePartitionStack {
        
        protected internal static readonly NetworkSitePartitionStack outputMap = new NetworkSitePartitionStack();
    }
    
    internal sealed class NetworkSiteToolboxSettings {
        
        internal static readonly NetworkSiteToolboxSettings outputMap = new NetworkSiteToolboxSettings();
    }
    
    /// <summary>
    /// Same single-field shape. The class declares no stack behaviour of any kind.
    /// </summary>
    internal sealed class NetworkStack {
        
        protected internal static readonly NetworkStack outputMap = new NetworkStack();
    }
    
    /// <summary>
    /// One of the classes that keeps two instances of itself rather than one. The two fields hold
    /// different objects, so code that must share a single object has to read the same field each
    /// time.
    /// </summary>
    internal sealed class NetworkStackPartitionStack {
        
        /// <summary>
        /// C# runs static field initializers in textual order, so this instance is created before
        /// the uriCache instance below. If a constructor added later depended on another static
        /// field, reordering these lines would change what that constructor sees.
        /// </summary>
        internal static readonly NetworkStackPartitionStack outputMap = new NetworkStackPartitionStack();
        
        /// <summary>
        /// A second, distinct object of the same type. ReferenceEquals(outputMap, uriCache) is
        /// false, and so is outputMap.Equals(uriCache), because equality here is by reference only.
        /// </summary>
        protected internal static readonly NetworkStackPartitionStack uriCache = new NetworkStackPartitionStack();
    }
    
    internal sealed class NetworkStackToolboxSettings {
        
        protected internal static readonly NetworkStackToolboxSettings outputMap = new NetworkStackToolboxSettings();
    }
    
    internal sealed class NetworkStream {
        
        protected internal static readonly NetworkStream outputMap = new NetworkStream();
    }
    
    internal sealed class NetworkStreamPartitionStack {
        
        internal static readonly NetworkStreamPartitionStack outputMap = new NetworkStreamPartitionStack();
    }
    
    internal sealed class NetworkStreamToolboxSettings {
        
        protected internal static readonly NetworkStreamToolboxSettings outputMap = new NetworkStreamToolboxSettings();
    }
    
    /// <summary>
    /// Declares no rows, columns or lookup, only the stored instance.
    /// </summary>
    internal sealed class NetworkTable {
        
        protected internal static readonly NetworkTable outputMap = new NetworkTable();
    }
    
    internal sealed class NetworkTablePartitionStack {
        
        protected internal static readonly NetworkTablePartitionStack outputMap = new NetworkTablePartitionStack();
    }
    
    internal sealed class NetworkTableToolboxSettings {
        
        protected internal static readonly NetworkTableToolboxSettings outputMap = new NetworkTableToolboxSettings();
    }
    
    /// <summary>
    /// Same shape. An instance holds no declared value, so any two instances differ only by
    /// reference.
    /// </summary>
    internal sealed class NetworkToken {
        
        protected internal static readonly NetworkToken outputMap = new NetworkToken();
    }
    
    internal sealed class NetworkTokenPartitionStack {
        
        internal static readonly NetworkTokenPartitionStack outputMap = new NetworkTokenPartitionStack();
    }
    
    internal sealed class NetworkTokenToolboxSettings {
        
        protected internal static readonly NetworkTokenToolboxSettings outputMap = new NetworkTokenToolboxSettings();
    }
    
    /// <summary>
    /// The field below is the class's only declared member. Reading it triggers type initialization
    /// if the runtime has not already done so.
    /// </summary>
    internal sealed class NetworkToolboxSettings {
        
        protected internal static readonly NetworkToolboxSettings outputMap = new NetworkToolboxSettings();
    }
    
    /// <summary>
    /// Declares no nodes or children. The name describes nothing the class itself does.
    /// </summary>
    internal sealed class NetworkTree {
        
        protected internal static readonly NetworkTree outputMap = new NetworkTree();
    }
    
    internal sealed class NetworkTreePartitionStack {
        
        internal static readonly NetworkTreePartitionStack outputMap = new NetworkTreePartitionStack();
    }
    
    internal sealed class NetworkTreeToolboxSettings {
        
        internal static readonly NetworkTreeToolboxSettings outputMap = new NetworkTreeToolboxSettings();
    }
    
    internal sealed class NetworkType {
        
        internal static readonly NetworkType outputMap = new NetworkType();
    }
    
    internal sealed class NetworkTypePartitionStack {
        
        internal static readonly NetworkTypePartitionStack outputMap = new NetworkTypePartitionStack();
    }
    
    internal sealed class NetworkTypeToolboxSettings {
        
        protected internal static readonly NetworkTypeToolboxSettings outputMap = new NetworkTypeToolboxSettings();
    }
    
    /// <summary>
    /// The Node-prefixed group starts here and follows the same pattern: a sealed class whose only
    /// declared member is a static readonly field holding an instance of that class.
    /// </summary>
    internal sealed class Node {
        
        /// <summary>
        /// The field's type is the class itself, so the instance can be built inside the class's
        /// own type initializer without depending on any other type in this namespace.
        /// </summary>
        protected internal static readonly Node outputMap = new Node();
    }
    
    /// <summary>
    /// One of the few ActivityDictionary-suffixed classes. Like the rest, it declares no storage,
    /// keys or values.
    /// </summary>
    internal sealed class NodeActivityDictionary {
        
        protected internal static readonly NodeActivityDictionary outputMap = new NodeActivityDictionary();
    }
    
    internal sealed class NodeAttribute {
        
        protected internal static readonly NodeAttribute outputMap = new NodeAttribute();
    }
    
    internal sealed class NodeAttributePartitionStack {
        
        internal static readonly NodeAttributePartitionStack outputMap = new NodeAttributePartitionStack();
    }
    
    internal sealed class NodeAttributeToolboxSettings {
        
        internal static readonly NodeAttributeToolboxSettings outputMap = new NodeAttributeToolboxSettings();
    }
    
    internal sealed class NodeCollection {
        
        protected internal static readonly NodeCollection outputMap = new NodeCollection();
    }
    
    internal sealed class NodeCollectionPartitionStack {
        
        internal static readonly NodeCollectionPartitionStack outputMap = new NodeCollectionPartitionStack();
    }
    
    internal sealed class NodeCollectionToolboxSettings {
        
        protected internal static readonly NodeCollectionToolboxSettings outputMap = new NodeCollectionToolboxSettings();
    }
    
    internal sealed class NodeContext {
        
        protected internal static readonly NodeContext outputMap = new NodeContext();
    }
    
    internal sealed class NodeContextPartitionStack {
        
        protected internal static readonly NodeContextPartitionStack outputMap = new NodeContextPartitionStack();
    }
    
    internal sealed class NodeContextToolboxSettings {
        
        internal static readonly NodeContextToolboxSettings outputMap = new NodeContextToolboxSettings();
    }
    
    /// <summary>
    /// Declares no conversion methods. Any conversion behaviour would have to come from code
    /// outside this class.
    /// </summary>
    internal sealed class NodeConverter {
        
        protected internal static readonly NodeConverter outputMap = new NodeConverter();
    }
    
    internal sealed class NodeConverterPartitionStack {
        
        protected internal static readonly NodeConverterPartitionStack outputMap = new NodeConverterPartitionStack();
    }
    
    internal sealed class NodeConverterToolboxSettings {
        
        protected internal static readonly NodeConverterToolboxSettings outputMap = new NodeConverterToolboxSettings();
    }
    
    internal sealed class NodeDesigner {
        
        protected internal static readonly NodeDesigner outputMap = new NodeDesigner();
    }
    
    internal sealed class NodeDesignerPartitionStack {
        
        internal static readonly NodeDesignerPartitionStack outputMap = new NodeDesignerPartitionStack();
    }
    
    internal sealed class NodeDesignerToolboxSettings {
        
        protected internal static readonly NodeDesignerToolboxSettings outputMap = new NodeDesignerToolboxSettings();
    }
    
    internal sealed class NodeDictionary {
        
        protected internal static readonly NodeDictionary outputMap = new NodeDictionary();
    }
    
    internal sealed class NodeDictionaryPartitionStack {
        
        internal static readonly NodeDictionaryPartitionStack outputMap = new NodeDictionaryPartitionStack();
    }
    
    internal sealed class NodeDictionaryToolboxSettings {
        
        protected internal static readonly NodeDictionaryToolboxSettings outputMap = new NodeDictionaryToolboxSettings();
    }
    
    internal sealed class NodeEditor {
        
        protected internal static readonly NodeEditor outputMap = new NodeEditor();
    }
    
    internal sealed class NodeEditorPartitionStack {
        
        internal static readonly NodeEditorPartitionStack outputMap = new NodeEditorPartitionStack();
    }
    
    internal sealed class NodeEditorToolboxSettings {
        
        protected internal static readonly NodeEditorToolboxSettings outputMap = new NodeEditorToolboxSettings();
    }
    
    /// <summary>
    /// Despite the EventArgs suffix, this class does not derive from System.EventArgs, because it
    /// declares no base type. It therefore cannot be passed where an EventArgs parameter is
    /// required.
    /// </summary>
    internal sealed class NodeEventArgs {
        
        internal static readonly NodeEventArgs outputMap = new NodeEventArgs();
    }
    
    internal sealed class NodeEventArgsPartitionStack {
        
        protected internal static readonly NodeEventArgsPartitionStack outputMap = new NodeEventArgsPartitionStack();
    }
    
    internal sealed class NodeEventArgsToolboxSettings {
        
        protected internal static readonly NodeEventArgsToolboxSettings outputMap = new NodeEventArgsToolboxSettings();
    }
    
    /// <summary>
    /// No factory methods are declared. New instances come only from the implicit constructor, as
    /// in the initializer below.
    /// </summary>
    internal sealed class NodeFactory {
        
        internal static readonly NodeFactory outputMap = new NodeFactory();
    }
    
    internal sealed class NodeFactoryActivityDictionary {
        
        protected internal static readonly NodeFactoryActivityDictionary outputMap = new NodeFactoryActivityDictionary();
    }
    
    internal sealed class NodeFactoryPartitionStack {
        
        internal static readonly NodeFactoryPartitionStack outputMap = new NodeFactoryPartitionStack();
    }
    
    internal sealed class NodeFactoryToolboxSettings {
        
        internal static readonly NodeFactoryToolboxSettings outputMap = new NodeFactoryToolboxSettings();
    }
    
    internal sealed class NodeHelper {
        
        protected internal static readonly NodeHelper outputMap = new NodeHelper();
    }
    
    internal sealed class NodeHelperPartitionStack {
        
        internal static readonly NodeHelperPartitionStack outputMap = new NodeHelperPartitionStack();
    }
    
    /// <summary>
    /// Keeps two instances of itself. The first field is protected internal and the second
    /// internal, which give the same reach in a sealed class.
    /// </summary>
    internal sealed class NodeHelperToolboxSettings {
        
        /// <summary>
        /// Created first, because static initializers run top to bottom.
        /// </summary>
        protected internal static readonly NodeHelperToolboxSettings outputMap = new NodeHelperToolboxSettings();
        
        /// <summary>
        /// A separate object created right after outputMap. Code comparing the two fields by
        /// reference gets false.
        /// </summary>
        internal static readonly NodeHelperToolboxSettings uriCache = new NodeHelperToolboxSettings();
    }
    
    internal sealed class NodeInfo {
        
        protected internal static readonly NodeInfo outputMap = new NodeInfo();
    }
    
    internal sealed class NodeInfoPartitionStack {
        
        internal static readonly NodeInfoPartitionStack outputMap = new NodeInfoPartitionStack();
    }
    
    internal sealed class NodeInfoToolboxSettings {
        
        internal static readonly NodeInfoToolboxSettings outputMap = new NodeInfoToolboxSettings();
    }
    
    internal sealed class NodeInvoker {
        
        protected internal static readonly NodeInvoker outputMap = new NodeInvoker();
    }
    
    internal sealed class NodeInvokerPartitionStack {
        
        internal static readonly NodeInvokerPartitionStack outputMap = new NodeInvokerPartitionStack();
    }
    
    internal sealed class NodeInvokerToolboxSettings {
        
        internal static readonly NodeInvokerToolboxSettings outputMap = new NodeInvokerToolboxSettings();
    }
    
    internal sealed class NodeLayout {
        
        protected internal static readonly NodeLayout outputMap = new NodeLayout();
    }
    
    internal sealed class NodeLayoutPartitionStack {
        
        internal static readonly NodeLayoutPartitionStack outputMap = new NodeLayoutPartitionStack();
    }
    
    internal sealed class NodeLayoutToolboxSettings {
        
        internal static readonly NodeLayoutToolboxSettings outputMap = new NodeLayoutToolboxSettings();
    }
    
    /// <summary>
    /// Declares no items or count. Only the inherited object members and the stored instance are
    /// available.
    /// </summary>
    internal sealed class NodeList {
        
        internal static readonly NodeList outputMap = new NodeList();
    }
    
    internal sealed class NodeListPartitionStack {
        
        protected internal static readonly NodeListPartitionStack outputMap = new NodeListPartitionStack();
    }
    
    internal sealed class NodeListToolboxSettings {
        
        protected internal static readonly NodeListToolboxSettings outputMap = new NodeListToolboxSettings();
    }
    
    internal sealed class NodeLoader {
        
        protected internal static readonly NodeLoader outputMap = new NodeLoader();
    }
    
    internal sealed class NodeLoaderPartitionStack {
        
        protected internal static readonly NodeLoaderPartitionStack outputMap = new NodeLoaderPartitionStack();
    }
    
    internal sealed class NodeLoaderToolboxSettings {
        
        internal static readonly NodeLoaderToolboxSettings outputMap = new NodeLoaderToolboxSettings();
    }
    
    internal sealed class NodeManager {
        
        internal static readonly NodeManager outputMap = new NodeManager();
    }
    
    internal sealed class NodeManagerPartitionStack {
        
        protected internal static readonly NodeManagerPartitionStack outputMap = new NodeManagerPartitionStack();
    }
    
    internal sealed class NodeManagerToolboxSettings {
        
        internal static readonly NodeManagerToolboxSettings outputMap = new NodeManagerToolboxSettings();
    }
    
    internal sealed class NodeOptions {
        
        protected internal static readonly NodeOptions outputMap = new NodeOptions();
    }
    
    internal sealed class NodeOptionsPartitionStack {
        
        internal static readonly NodeOptionsPartitionStack outputMap = new NodeOptionsPartitionStack();
    }
    
    internal sealed class NodeOptionsToolboxSettings {
        
        protected internal static readonly NodeOptionsToolboxSettings outputMap = new NodeOptionsToolboxSettings();
    }
    
    /// <summary>
    /// Same single-field pattern. This class stands apart from the other PartitionStack classes in
    /// the Node group only by its name.
    /// </summary>
    internal sealed class NodePartitionStack {
        
        protected internal static readonly NodePartitionStack outputMap = new NodePartitionStack();
    }
    
    internal sealed class NodeProvider {
        
        internal static readonly NodeProvider outputMap = new NodeProvider();
    }
    
    internal sealed class NodeProviderPartitionStack {
        
        internal static readonly NodeProviderPartitionStack outputMap = new NodeProviderPartitionStack();
    }
    
    internal sealed class NodeProviderToolboxSettings {
        
        protected internal static readonly NodeProviderToolboxSettings outputMap = new NodeProviderToolboxSettings();
    }
    
    internal sealed class NodeQueue {
        
        protected internal static readonly NodeQueue outputMap = new NodeQueue();
    }
    
    internal sealed class NodeQueuePartitionStack {
        
        internal static readonly NodeQueuePartitionStack outputMap = new NodeQueuePartitionStack();
    }
    
    internal sealed class NodeQueueToolboxSettings {
        
        protected internal static readonly NodeQueueToolboxSettings outputMap = new NodeQueueToolboxSettings();
    }
    
    internal sealed class NodeResolver {
        
        protected internal static readonly NodeResolver outputMap = new NodeResolver();
    }
    
    internal sealed class NodeResolverPartitionStack {
        
        protected internal static readonly NodeResolverPartitionStack outputMap = new NodeResolverPartitionStack();
    }
    
    internal sealed class NodeResolverToolboxSettings {
        
        protected internal static readonly NodeResolverToolboxSettings outputMap = new NodeResolverToolboxSettings();
    }
    
    internal sealed class NodeScope {
        
        protected internal static readonly NodeScope outputMap = new NodeScope();
    }
    
    internal sealed class NodeScopePartitionStack {
        
        internal static readonly NodeScopePartitionStack outputMap = new NodeScopePartitionStack();
    }
    
    internal sealed class NodeScopeToolboxSettings {
        
        internal static readonly NodeScopeToolboxSettings outputMap = new NodeScopeToolboxSettings();
    }
    
    internal sealed class NodeSerializer {
        
        protected internal static readonly NodeSerializer outputMap = new NodeSerializer();
    }
    
    internal sealed class NodeSerializerPartitionStack {
        
        internal static readonly NodeSerializerPartitionStack outputMap = new NodeSerializerPartitionStack();
    }
    
    internal sealed class NodeSerializerToolboxSettings {
        
        protected internal static readonly NodeSerializerToolboxSettings outputMap = new NodeSerializerToolboxSettings();
    }
    
    internal sealed class NodeService {
        
        internal static readonly NodeService outputMap = new NodeService();
    }
    
    /// <summary>
    /// Two stored instances, with the protected internal field first and the internal one second.
    /// </summary>
    internal sealed class NodeServicePartitionStack {
        
        /// <summary>
        /// Initialized before uriCache below, by textual order.
        /// </summary>
        protected internal static readonly NodeServicePartitionStack outputMap = new NodeServicePartitionStack();
        
        /// <summary>
        /// Different object from outputMap. Both live for the rest of the application domain once
        /// the type is initialized.
        /// </summary>
        internal static readonly NodeServicePartitionStack uriCache = new NodeServicePartitionStack();
    }
    
    internal sealed class NodeServiceToolboxSettings {
        
        internal static readonly NodeServiceToolboxSettings outputMap = new NodeServiceToolboxSettings();
    }
    
    internal sealed class NodeSet {
        
        protected internal static readonly NodeSet outputMap = new NodeSet();
    }
    
    internal sealed class NodeSetPartitionStack {
        
        protected internal static readonly NodeSetPartitionStack outputMap = new NodeSetPartitionStack();
    }
    
    internal sealed class NodeSetToolboxSettings {
        
        internal static readonly NodeSetToolboxSettings outputMap = new NodeSetToolboxSettings();
    }
    
    internal sealed class NodeSettings {
        
        protected internal static readonly NodeSettings outputMap = new NodeSettings();
    }
    
    /// <summary>
    /// Another two-field class. Its two instances are distinct references of the same stateless
    /// type.
    /// </summary>
    internal sealed class NodeSettingsPartitionStack {
        
        protected internal static readonly NodeSettingsPartitionStack outputMap = new NodeSettingsPartitionStack();
        
        /// <summary>
        /// Created right after outputMap. Neither field can be reassigned after type initialization
        /// because both are readonly.
        /// </summary>
        internal static readonly NodeSettingsPartitionStack uriCache = new NodeSettingsPartitionStack();
    }
    
    internal sealed class NodeSettingsToolboxSettings {
        
        protected internal static readonly NodeSettingsToolboxSettings outputMap = new NodeSettingsToolboxSettings();
    }
    
    internal sealed class NodeSite {
        
        internal static readonly NodeSite outputMap = new NodeSite();
    }
    
    internal sealed class NodeSitePartitionStack {
        
        internal static readonly NodeSitePartitionStack outputMap = new NodeSitePartitionStack();
    }
    
    internal sealed class NodeSiteToolboxSettings {
        
        internal static readonly NodeSiteToolboxSettings outputMap = new NodeSiteToolboxSettings();
    }
    
    internal sealed class NodeStack {
        
        protected internal static readonly NodeStack outputMap = new NodeStack();
    }
    
    /// <summary>
    /// Two-field class. Reading either field initializes the type, which creates both instances
    /// together, never just one.
    /// </summary>
    internal sealed class NodeStackPartitionStack {
        
        protected internal static readonly NodeStackPartitionStack outputMap = new NodeStackPartitionStack();
        
        /// <summary>
        /// The second of the two instances. It is created in the same type initializer as
        /// outputMap, so reading only this field still causes outputMap to be built.
        /// </summary>
        internal static readonly NodeStackPartitionStack uriCache = new NodeStackPartitionStack();
    }
    
    internal sealed class NodeStackToolboxSettings {
        
        protected internal static readonly NodeStackToolboxSettings outputMap = new NodeStackToolboxSettings();
    }
    
    internal sealed class NodeStream {
        
        protected internal static readonly NodeStream outputMap = new NodeStream();
    }
    
    internal sealed class NodeStreamPartitionStack {
        
        internal static readonly NodeStreamPartitionStack outputMap = new NodeStreamPartitionStack();
    }
    
    internal sealed class NodeStreamToolboxSettings {
        
        internal static readonly NodeStreamToolboxSettings outputMap = new NodeStreamToolboxSettings();
    }
    
    internal sealed class NodeTable {
        
        internal static readonly NodeTable outputMap = new NodeTable();
    }
    
    internal sealed class NodeTablePartitionStack {
        
        internal static readonly NodeTablePartitionStack outputMap = new NodeTablePartitionStack();
    }
    
    internal sealed class NodeTableToolboxSettings {
        
        internal static readonly NodeTableToolboxSettings outputMap = new NodeTableToolboxSettings();
    }
    
    /// <summary>
    /// Same shape. An instance carries no declared value to read or set.
    /// </summary>
    internal sealed class NodeToken {
        
        protected internal static readonly NodeToken outputMap = new NodeToken();
    }
    
    /// <summary>
    /// ActivityDictionary-suffixed class in the Node group. It declares no members beyond the
    /// stored instance.
    /// </summary>
    internal sealed class NodeTokenActivityDictionary {
        
        internal static readonly NodeTokenActivityDictionary outputMap = new NodeTokenActivityDictionary();
    }
    
    internal sealed class NodeTokenPartitionStack {
        
        internal static readonly NodeTokenPartitionStack outputMap = new NodeTokenPartitionStack();
    }
    
    internal sealed class NodeTokenToolboxSettings {
        
        internal static readonly NodeTokenToolboxSettings outputMap = new NodeTokenToolboxSettings();
    }
    
    internal sealed class NodeToolboxSettings {
        
        internal static readonly NodeToolboxSettings outputMap = new NodeToolboxSettings();
    }
    
    internal sealed class NodeTree {
        
        protected internal static readonly NodeTree outputMap = new NodeTree();
    }
    
    internal sealed class NodeTreePartitionStack {
        
        protected internal static readonly NodeTreePartitionStack outputMap = new NodeTreePartitionStack();
    }
    
    internal sealed class NodeTreeToolboxSettings {
        
        protected internal static readonly NodeTreeToolboxSettings outputMap = new NodeTreeToolboxSettings();
    }
    
    internal sealed class NodeType {
        
        internal static readonly NodeType outputMap = new NodeType();
    }
    
    internal sealed class NodeTypePartitionStack {
        
        internal static readonly NodeTypePartitionStack outputMap = new NodeTypePartitionStack();
    }
    
    internal sealed class NodeTypeToolboxSettings {
        
        internal static readonly NodeTypeToolboxSettings outputMap = new NodeTypeToolboxSettings();
    }
    
    /// <summary>
    /// The Options-prefixed group starts with a two-field class. Its own name is also the prefix of
    /// the classes that follow, but none of those classes refers to this one.
    /// </summary>
    internal sealed class Options {
        
        /// <summary>
        /// First of two instances, created first by textual order.
        /// </summary>
        protected internal static readonly Options outputMap = new Options();
        
        /// <summary>
        /// Second instance of Options. It is a different reference from outputMap, and no declared
        /// field on either object distinguishes them.
        /// </summary>
        internal static readonly Options uriCache = new Options();
    }
    
    internal sealed class OptionsAttribute {
        
        protected internal static readonly OptionsAttribute outputMap = new OptionsAttribute();
    }
    
    internal sealed class OptionsAttributePartitionStack {
        
        internal static readonly OptionsAttributePartitionStack outputMap = new OptionsAttributePartitionStack();
    }
    
    internal sealed class OptionsAttributeToolboxSettings {
        
        protected internal static readonly OptionsAttributeToolboxSettings outputMap = new OptionsAttributeToolboxSettings();
    }
    
    internal sealed class OptionsCollection {
        
        protected internal static readonly OptionsCollection outputMap = new OptionsCollection();
    }
    
    internal sealed class OptionsCollectionPartitionStack {
        
        protected internal static readonly OptionsCollectionPartitionStack outputMap = new OptionsCollectionPartitionStack();
    }
    
    internal sealed class OptionsCollectionToolboxSettings {
        
        internal static readonly OptionsCollectionToolboxSettings outputMap = new OptionsCollectionToolboxSettings();
    }
    
    internal sealed class OptionsContext {
        
        protected internal static readonly OptionsContext outputMap = new OptionsContext();
    }
    
    /// <summary>
    /// Declares no entries. Reading outputMap is the only declared operation.
    /// </summary>
    internal sealed class OptionsContextActivityDictionary {
        
        internal static readonly OptionsContextActivityDictionary outputMap = new OptionsContextActivityDictionary();
    }
    
    internal sealed class OptionsContextPartitionStack {
        
        internal static readonly OptionsContextPartitionStack outputMap = new OptionsContextPartitionStack();
    }
    
    internal sealed class OptionsContextToolboxSettings {
        
        internal static readonly OptionsContextToolboxSettings outputMap = new OptionsContextToolboxSettings();
    }
    
    internal sealed class OptionsConverter {
        
        protected internal static readonly OptionsConverter outputMap = new OptionsConverter();
    }
    
    internal sealed class OptionsConverterPartitionStack {
        
        protected internal static readonly OptionsConverterPartitionStack outputMap = new OptionsConverterPartitionStack();
    }
    
    internal sealed class OptionsConverterToolboxSettings {
        
        internal static readonly OptionsConverterToolboxSettings outputMap = new OptionsConverterToolboxSettings();
    }
    
    internal sealed class OptionsDesigner {
        
        protected internal static readonly OptionsDesigner outputMap = new OptionsDesigner();
    }
    
    internal sealed class OptionsDesignerPartitionStack {
        
        internal static readonly OptionsDesignerPartitionStack outputMap = new OptionsDesignerPartitionStack();
    }
    
    internal sealed class OptionsDesignerToolboxSettings {
        
        internal static readonly OptionsDesignerToolboxSettings outputMap = new OptionsDesignerToolboxSettings();
    }
    
    internal sealed class OptionsDictionary {
        
        protected internal static readonly OptionsDictionary outputMap = new OptionsDictionary();
    }
    
    internal sealed class OptionsDictionaryPartitionStack {
        
        protected internal static readonly OptionsDictionaryPartitionStack outputMap = new OptionsDictionaryPartitionStack();
    }
    
    internal sealed class OptionsDictionaryToolboxSettings {
        
        protected internal static readonly OptionsDictionaryToolboxSettings outputMap = new OptionsDictionaryToolboxSettings();
    }
    
    internal sealed class OptionsEditor {
        
        protected internal static readonly OptionsEditor outputMap = new OptionsEditor();
    }
    
    internal sealed class OptionsEditorPartitionStack {
        
        internal static readonly OptionsEditorPartitionStack outputMap = new OptionsEditorPartitionStack();
    }
    
    internal sealed class OptionsEditorToolboxSettings {
        
        internal static readonly OptionsEditorToolboxSettings outputMap = new OptionsEditorToolboxSettings();
    }
    
    /// <summary>
    /// Declares no base type, so this class is not a System.EventArgs, the same as NodeEventArgs
    /// earlier.
    /// </summary>
    internal sealed class OptionsEventArgs {
        
        internal static readonly OptionsEventArgs outputMap = new OptionsEventArgs();
    }
    
    internal sealed class OptionsEventArgsPartitionStack {
        
        protected internal static readonly OptionsEventArgsPartitionStack outputMap = new OptionsEventArgsPartitionStack();
    }
    
    internal sealed class OptionsEventArgsToolboxSettings {
        
        internal static readonly OptionsEventArgsToolboxSettings outputMap = new OptionsEventArgsToolboxSettings();
    }
    
    internal sealed class OptionsFactory {
        
        protected internal static readonly OptionsFactory outputMap = new OptionsFactory();
    }
    
    internal sealed class OptionsFactoryPartitionStack {
        
        protected internal static readonly OptionsFactoryPartitionStack outputMap = new OptionsFactoryPartitionStack();
    }
    
    internal sealed class OptionsFactoryToolboxSettings {
        
        protected internal static readonly OptionsFactoryToolboxSettings outputMap = new OptionsFactoryToolboxSettings();
    }
    
    internal sealed class OptionsHelper {
        
        protected internal static readonly OptionsHelper outputMap = new OptionsHelper();
    }
    
    internal sealed class OptionsHelperPartitionStack {
        
        internal static readonly OptionsHelperPartitionStack outputMap = new OptionsHelperPartitionStack();
    }
    
    internal sealed class OptionsHelperToolboxSettings {
        
        internal static readonly OptionsHelperToolboxSettings outputMap = new OptionsHelperToolboxSettings();
    }
    
    internal sealed class OptionsInfo {
        
        protected internal static readonly OptionsInfo outputMap = new OptionsInfo();
    }
    
    internal sealed class OptionsInfoPartitionStack {
        
        protected internal static readonly OptionsInfoPartitionStack outputMap = new OptionsInfoPartitionStack();
    }
    
    internal sealed class OptionsInfoToolboxSettings {
        
        protected internal static readonly OptionsInfoToolboxSettings outputMap = new OptionsInfoToolboxSettings();
    }
    
    internal sealed class OptionsInvoker {
        
        internal static readonly OptionsInvoker outputMap = new OptionsInvoker();
    }
    
    internal sealed class OptionsInvokerPartitionStack {
        
        protected internal static readonly OptionsInvokerPartitionStack outputMap = new OptionsInvokerPartitionStack();
    }
    
    internal sealed class OptionsInvokerToolboxSettings {
        
        internal static readonly OptionsInvokerToolboxSettings outputMap = new OptionsInvokerToolboxSettings();
    }
    
    internal sealed class OptionsLayout {
        
        internal static readonly OptionsLayout outputMap = new OptionsLayout();
    }
    
    internal sealed class OptionsLayoutActivityDictionary {
        
        protected internal static readonly OptionsLayoutActivityDictionary outputMap = new OptionsLayoutActivityDictionary();
    }
    
    internal sealed class OptionsLayoutPartitionStack {
        
        internal static readonly OptionsLayoutPartitionStack outputMap = new OptionsLayoutPartitionStack();
    }
    
    internal sealed class OptionsLayoutToolboxSettings {
        
        internal static readonly OptionsLayoutToolboxSettings outputMap = new OptionsLayoutToolboxSettings();
    }
    
    internal sealed class OptionsList {
        
        internal static readonly OptionsList outputMap = new OptionsList();
    }
    
    internal sealed class OptionsListPartitionStack {
        
        protected internal static readonly OptionsListPartitionStack outputMap = new OptionsListPartitionStack();
    }
    
    internal sealed class OptionsListToolboxSettings {
        
        internal static readonly OptionsListToolboxSettings outputMap = new OptionsListToolboxSettings();
    }
    
    internal sealed class OptionsLoader {
        
        protected internal static readonly OptionsLoader outputMap = new OptionsLoader();
    }
    
    internal sealed class OptionsLoaderPartitionStack {
        
        protected internal static readonly OptionsLoaderPartitionStack outputMap = new OptionsLoaderPartitionStack();
    }
    
    internal sealed class OptionsLoaderToolboxSettings {
        
        protected internal static readonly OptionsLoaderToolboxSettings outputMap = new OptionsLoaderToolboxSettings();
    }
    
    internal sealed class OptionsManager {
        
        protected internal static readonly OptionsManager outputMap = new OptionsManager();
    }
    
    internal sealed class OptionsManagerPartitionStack {
        
        internal static readonly OptionsManagerPartitionStack outputMap = new OptionsManagerPartitionStack();
    }
    
    internal sealed class OptionsManagerToolboxSettings {
        
        internal static readonly OptionsManagerToolboxSettings outputMap = new OptionsManagerToolboxSettings();
    }
    
    /// <summary>
    /// The class repeats the group prefix in its own name. The code gives it nothing beyond the
    /// common single-instance pattern.
    /// </summary>
    internal sealed class OptionsOptions {
        
        protected internal static readonly OptionsOptions outputMap = new OptionsOptions();
    }
    
    /// <summary>
    /// ActivityDictionary class with no declared storage. Its field is internal rather than
    /// protected internal, which gives the same reach here.
    /// </summary>
    internal sealed class OptionsOptionsActivityDictionary {
        
        internal static readonly OptionsOptionsActivityDictionary outputMap = new OptionsOptionsActivityDictionary();
    }
    
    internal sealed class OptionsOptionsPartitionStack {
        
        internal static readonly OptionsOptionsPartitionStack outputMap = new OptionsOptionsPartitionStack();
    }
    
    internal sealed class OptionsOptionsToolboxSettings {
        
        protected internal static readonly OptionsOptionsToolboxSettings outputMap = new OptionsOptionsToolboxSettings();
    }
    
    internal sealed class OptionsPartitionStack {
        
        internal static readonly OptionsPartitionStack outputMap = new OptionsPartitionStack();
    }
    
    internal sealed class OptionsProvider {
        
        internal static readonly OptionsProvider outputMap = new OptionsProvider();
    }
    
    internal sealed class OptionsProviderPartitionStack {
        
        protected internal static readonly OptionsProviderPartitionStack outputMap = new OptionsProviderPartitionStack();
    }
    
    internal sealed class OptionsProviderToolboxSettings {
        
        protected internal static readonly OptionsProviderToolboxSettings outputMap = new OptionsProviderToolboxSettings();
    }
    
    internal sealed class OptionsQueue {
        
        internal static readonly OptionsQueue outputMap = new OptionsQueue();
    }
    
    internal sealed class OptionsQueuePartitionStack {
        
        protected internal static readonly OptionsQueuePartitionStack outputMap = new OptionsQueuePartitionStack();
    }
    
    /// <summary>
    /// Two-field class in the Options group. The first field is protected internal, the second
    /// internal.
    /// </summary>
    internal sealed class OptionsQueueToolboxSettings {
        
        /// <summary>
        /// Created before uriCache by textual order of static initializers.
        /// </summary>
        protected internal static readonly OptionsQueueToolboxSettings outputMap = new OptionsQueueToolboxSettings();
        
        /// <summary>
        /// Distinct from outputMap. Code that caches one of these fields should not expect it to be
        /// the same object as the other.
        /// </summary>
        internal static readonly OptionsQueueToolboxSettings uriCache = new OptionsQueueToolboxSettings();
    }
    
    internal sealed class OptionsResolver {
        
        internal static readonly OptionsResolver outputMap = new OptionsResolver();
    }
    
    /// <summary>
    /// Another two-field class. Both fields hold instances of this class and nothing else.
    /// </summary>
    internal sealed class OptionsResolverPartitionStack {
        
        protected internal static readonly OptionsResolverPartitionStack outputMap = new OptionsResolverPartitionStack();
        
        /// <summary>
        /// Built in the same type initializer as outputMap, immediately after it.
        /// </summary>
        internal static readonly OptionsResolverPartitionStack uriCache = new OptionsResolverPartitionStack();
    }
    
    internal sealed class OptionsResolverToolboxSettings {
        
        internal static readonly OptionsResolverToolboxSettings outputMap = new OptionsResolverToolboxSettings();
    }
    
    internal sealed class OptionsScope {
        
        protected internal static readonly OptionsScope outputMap = new OptionsScope();
    }
    
    internal sealed class OptionsScopePartitionStack {
        
        internal static readonly OptionsScopePartitionStack outputMap = new OptionsScopePartitionStack();
    }
    
    internal sealed class OptionsScopeToolboxSettings {
        
        protected internal static readonly OptionsScopeToolboxSettings outputMap = new OptionsScopeToolboxSettings();
    }
    
    internal sealed class OptionsSerializer {
        
        protected internal static readonly OptionsSerializer outputMap = new OptionsSerializer();
    }
    
    internal sealed class OptionsSerializerPartitionStack {
        
        internal static readonly OptionsSerializerPartitionStack outputMap = new OptionsSerializerPartitionStack();
    }
    
    internal sealed class OptionsSerializerToolboxSettings {
        
        internal static readonly OptionsSerializerToolboxSettings outputMap = new OptionsSerializerToolboxSettings();
    }
    
    internal sealed class OptionsService {
        
        protected internal static readonly OptionsService outputMap = new OptionsService();
    }
    
    internal sealed class OptionsServicePartitionStack {
        
        internal static readonly OptionsServicePartitionStack outputMap = new OptionsServicePartitionStack();
    }
    
    internal sealed class OptionsServiceToolboxSettings {
        
        protected internal static readonly OptionsServiceToolboxSettings outputMap = new OptionsServiceToolboxSettings();
    }
    
    internal sealed class OptionsSet {
        
        internal static readonly OptionsSet outputMap = new OptionsSet();
    }
    
    /// <summary>
    /// Two stored instances of a class that declares no set operations.
    /// </summary>
    internal sealed class OptionsSetPartitionStack {
        
        protected internal static readonly OptionsSetPartitionStack outputMap = new OptionsSetPartitionStack();
        
        /// <summary>
        /// Separate reference from outputMap. Equals and GetHashCode come from object, so the two
        /// almost always hash differently and never compare equal.
        /// </summary>
        internal static readonly OptionsSetPartitionStack uriCache = new OptionsSetPartitionStack();
    }
    
    internal sealed class OptionsSetToolboxSettings {
        
        protected internal static readonly OptionsSetToolboxSettings outputMap = new OptionsSetToolboxSettings();
    }
    
    internal sealed class OptionsSettings {
        
        protected internal static readonly OptionsSettings outputMap = new OptionsSettings();
    }
    
    internal sealed class OptionsSettingsPartitionStack {
        
        protected internal static readonly OptionsSettingsPartitionStack outputMap = new OptionsSettingsPartitionStack();
    }
    
    internal sealed class OptionsSettingsToolboxSettings {
        
        protected internal static readonly OptionsSettingsToolboxSettings outputMap = new OptionsSettingsToolboxSettings();
    }
    
    internal sealed class OptionsSite {
        
        internal static readonly OptionsSite outputMap = new OptionsSite();
    }
    
    /// <summary>
    /// The last two-field class in the block. It follows the same order: outputMap first, then
    /// uriCache.
    /// </summary>
    internal sealed class OptionsSitePartitionStack {
        
        protected internal static readonly OptionsSitePartitionStack outputMap = new OptionsSitePartitionStack();
        
        /// <summary>
        /// Second instance, created after outputMap during the same type initialization.
        /// </summary>
        internal static readonly OptionsSitePartitionStack uriCache = new OptionsSitePartitionStack();
    }
    
    internal sealed class OptionsSiteToolboxSettings {
        
        protected internal static readonly OptionsSiteToolboxSettings outputMap = new OptionsSiteToolboxSettings();
    }
    
    internal sealed class OptionsStack {
        
        internal static readonly OptionsStack outputMap = new OptionsStack();
    }
    
    internal sealed class OptionsStackPartitionStack {
        
        internal static readonly OptionsStackPartitionStack outputMap = new OptionsStackPartitionStack();
    }
    
    internal sealed class OptionsStackToolboxSettings {
        
        protected internal static readonly OptionsStackToolboxSettings outputMap = new OptionsStackToolboxSettings();
    }
    
    internal sealed class OptionsStream {
        
        internal static readonly OptionsStream outputMap = new OptionsStream();
    }
    
    internal sealed class OptionsStreamPartitionStack {
        
        internal static readonly OptionsStreamPartitionStack outputMap = new OptionsStreamPartitionStack();
    }
    
    internal sealed class OptionsStreamToolboxSettings {
        
        protected internal static readonly OptionsStreamToolboxSettings outputMap = new OptionsStreamToolboxSettings();
    }
    
    internal sealed class OptionsTable {
        
        protected internal static readonly OptionsTable outputMap = new OptionsTable();
    }
    
    internal sealed class OptionsTablePartitionStack {
        
        protected internal static readonly OptionsTablePartitionStack outputMap = new OptionsTablePartitionStack();
    }
    
    internal sealed class OptionsTableToolboxSettings {
        
        internal static readonly OptionsTableToolboxSettings outputMap = new OptionsTableToolboxSettings();
    }
    
    internal sealed class OptionsToken {
        
        internal static readonly OptionsToken outputMap = new OptionsToken();
    }
    
    internal sealed class OptionsTokenPartitionStack {
        
        protected internal static readonly OptionsTokenPartitionStack outputMap = new OptionsTokenPartitionStack();
    }
    
    internal sealed class OptionsTokenToolboxSettings {
        
        protected internal static readonly OptionsTokenToolboxSettings outputMap = new OptionsTokenToolboxSettings();
    }
    
    internal sealed class OptionsToolboxSettings {
        
        internal static readonly OptionsToolboxSettings outputMap = new OptionsToolboxSettings();
    }
    
    internal sealed class OptionsTree {
        
        internal static readonly OptionsTree outputMap = new OptionsTree();
    }
    
    /// <summary>
    /// The last ActivityDictionary-suffixed class in the block. It declares no storage, like the
    /// others.
    /// </summary>
    internal sealed class OptionsTreeActivityDictionary {
        
        internal static readonly OptionsTreeActivityDictionary outputMap = new OptionsTreeActivityDictionary();
    }
    
    internal sealed class OptionsTreePartitionStack {
        
        internal static readonly OptionsTreePartitionStack outputMap = new OptionsTreePartitionStack();
    }
    
    internal sealed class OptionsTreeToolboxSettings {
        
        internal static readonly OptionsTreeToolboxSettings outputMap = new OptionsTreeToolboxSettings();
    }
    
    internal sealed class OptionsType {
        
        internal static readonly OptionsType outputMap = new OptionsType();
    }
    
    internal sealed class OptionsTypePartitionStack {
        
        internal static readonly OptionsTypePartitionStack outputMap = new OptionsTypePartitionStack();
    }
    
    internal sealed class OptionsTypeToolboxSettings {
        
        internal static readonly OptionsTypeToolboxSettings outputMap = new OptionsTypeToolboxSettings();
    }
    
    /// <summary>
    /// The Outline-prefixed group starts here and repeats the single-instance pattern, with no
    /// links to the Node or Options classes.
    /// </summary>
    internal sealed class Outline {
        
        internal static readonly Outline outputMap = new Outline();
    }
    
    internal sealed class OutlineAttribute {
        
        protected internal static readonly OutlineAttribute outputMap = new OutlineAttribute();
    }
    
    internal sealed class OutlineAttributePartitionStack {
        
        internal static readonly OutlineAttributePartitionStack outputMap = new OutlineAttributePartitionStack();
    }
    
    internal sealed class OutlineAttributeToolboxSettings {
        
        internal static readonly OutlineAttributeToolboxSettings outputMap = new OutlineAttributeToolboxSettings();
    }
    
    internal sealed class OutlineCollection {
        
        protected internal static readonly OutlineCollection outputMap = new OutlineCollection();
    }
    
    internal sealed class OutlineCollectionPartitionStack {
        
        protected internal static readonly OutlineCollectionPartitionStack outputMap = new OutlineCollectionPartitionStack();
    }
    
    internal sealed class OutlineCollectionToolboxSettings {
        
        internal static readonly OutlineCollectionToolboxSettings outputMap = new OutlineCollectionToolboxSettings();
    }
    
    internal sealed class OutlineContext {
        
        protected internal static readonly OutlineContext outputMap = new OutlineContext();
    }
    
    internal sealed class OutlineContextPartitionStack {
        
        internal static readonly OutlineContextPartitionStack outputMap = new OutlineContextPartitionStack();
    }
    
    internal sealed class OutlineContextToolboxSettings {
        
        protected internal static readonly OutlineContextToolboxSettings outputMap = new OutlineContextToolboxSettings();
    }
    
    internal sealed class OutlineConverter {
        
        internal static readonly OutlineConverter outputMap = new OutlineConverter();
    }
    
    internal sealed class OutlineConverterPartitionStack {
        
        internal static readonly OutlineConverterPartitionStack outputMap = new OutlineConverterPartitionStack();
    }
    
    internal sealed class OutlineConverterToolboxSettings {
        
        internal static readonly OutlineConverterToolboxSettings outputMap = new OutlineConverterToolboxSettings();
    }
    
    internal sealed class OutlineDesigner {
        
        internal static readonly OutlineDesigner outputMap = new OutlineDesigner();
    }
    
    internal sealed class OutlineDesignerPartitionStack {
        
        protected internal static readonly OutlineDesignerPartitionStack outputMap = new OutlineDesignerPartitionStack();
    }
    
    internal sealed class OutlineDesignerToolboxSettings {
        
        protected internal static readonly OutlineDesignerToolboxSettings outputMap = new OutlineDesignerToolboxSettings();
    }
    
    internal sealed class OutlineDictionary {
        
        protected internal static readonly OutlineDictionary outputMap = new OutlineDictionary();
    }
    
    internal sealed class OutlineDictionaryPartitionStack {
        
        internal static readonly OutlineDictionaryPartitionStack outputMap = new OutlineDictionaryPartitionStack();
    }
    
    internal sealed class OutlineDictionaryToolboxSettings {
        
        protected internal static readonly OutlineDictionaryToolboxSettings outputMap = new OutlineDictionaryToolboxSettings();
    }
    
    internal sealed class OutlineEditor {
        
        protected internal static readonly OutlineEditor outputMap = new OutlineEditor();
    }
    
    internal sealed class OutlineEditorPartitionStack {
        
        protected internal static readonly OutlineEditorPartitionStack outputMap = new OutlineEditorPartitionStack();
    }
    
    internal sealed class OutlineEditorToolboxSettings {
        
        protected internal static readonly OutlineEditorToolboxSettings outputMap = new OutlineEditorToolboxSettings();
    }
    
    /// <summary>
    /// Declares no base type, so like the other EventArgs-suffixed classes it is not a
    /// System.EventArgs.
    /// </summary>
    internal sealed class OutlineEventArgs {
        
        protected internal static readonly OutlineEventArgs outputMap = new OutlineEventArgs();
    }
    
    /// <summary>
    /// The final class in the block. It is sealed and fieldless apart from its stored instance, the
    /// same as every class above.
    /// </summary>
    internal sealed class OutlineEventArgsPartitionStack {
        
        /// <summary>
        /// Protected internal on a sealed class, so the reach is the same as internal. The instance
        /// is created by this type's own initializer before the field is first read.
        /// </summary>
        protected internal static readonly OutlineEventArgsPartitionStack outputMap = new OutlineEventArgsPartitionStack();
    }
}
