/*
 * Declares, in the ValroTra namespace, a long run of internal sealed classes and two uint-backed
 * enums, one a bit-flag set and one a plain list of five values. Each class carries a static
 * readonly field named reasonMap whose type is the class itself, and a few also carry a second
 * such field named childVariable. The code declares no methods, properties or instance fields, so
 * no data or control passes between these types and no call order applies. The only shared state
 * is those static fields. None of them has an initializer or a static constructor behind it, so
 * every one reads as null.
 */
using System;
using System.IO;
using System.IO.Compression;


namespace ValroTra
{
   /// <summary>
   /// A static readonly field can be assigned only in its own declaration or in its class's static
   /// constructor, and this class has neither. The field therefore keeps its default value, and
   /// code reading ResourceDictionaryStreamSite.reasonMap gets null rather than an instance.
   /// </summary>
   internal sealed class ResourceDictionaryStreamSite { internal static readonly ResourceDictionaryStreamSite reasonMap;}
   /// <summary>
   /// No constructor is declared, so C# supplies a public parameterless one, and any code in the
   /// assembly can write new ResourceEditor(). That object cannot be stored in
   /// ResourceEditor.reasonMap from outside the class, because assigning a readonly static field
   /// anywhere else is a compile error.
   /// </summary>
   internal sealed class ResourceEditor { internal static readonly ResourceEditor reasonMap;}
   /// <summary>
   /// The field is protected internal rather than internal. The class is sealed and no type can
   /// derive from it, so the protected part grants nothing extra. The field is reachable from
   /// exactly the same code as a plain internal one: anything in the assembly.
   /// </summary>
   internal sealed class ResourceEditorStreamSite { protected internal static readonly ResourceEditorStreamSite reasonMap;}
   /// <summary>
   /// Calling a member through the field, as in ResourceEventArgs.reasonMap.ToString(), throws
   /// NullReferenceException because the field is null. The null-conditional form
   /// ResourceEventArgs.reasonMap?.ToString() returns null without throwing. The class derives only
   /// from object, not from System.EventArgs, so it cannot be passed where an EventArgs is
   /// required.
   /// </summary>
   internal sealed class ResourceEventArgs { internal static readonly ResourceEventArgs reasonMap;}
   /// <summary>
   /// The StreamSite-suffixed classes have no inheritance link to their unsuffixed partners, such
   /// as ResourceEventArgs on the line above. Assigning a ResourceEventArgsStreamSite to a
   /// ResourceEventArgs variable fails to compile. Neither can be a base of the other because both
   /// are sealed.
   /// </summary>
   internal sealed class ResourceEventArgsStreamSite { protected internal static readonly ResourceEventArgsStreamSite reasonMap;}
   /// <summary>
   /// ResourceFactory.reasonMap == null evaluates to true. The pattern ResourceFactory.reasonMap is
   /// ResourceFactory evaluates to false, because a type pattern never matches a null reference.
   /// </summary>
   internal sealed class ResourceFactory { protected internal static readonly ResourceFactory reasonMap;}
   internal sealed class ResourceHelper { protected internal static readonly ResourceHelper reasonMap;}
   /// <summary>
   /// The expression ResourceHelperStreamSite.reasonMap ?? new ResourceHelperStreamSite() builds a
   /// fresh instance on every evaluation, because the field it falls back from never holds one. Two
   /// results of that expression are not equal, since equality for these classes is by reference.
   /// </summary>
   internal sealed class ResourceHelperStreamSite { protected internal static readonly ResourceHelperStreamSite reasonMap;}
   internal sealed class ResourceInfoStreamSite { protected internal static readonly ResourceInfoStreamSite reasonMap;}
   /// <summary>
   /// Every class here names its field reasonMap, and that causes no clash. Each field is scoped to
   /// its own class, and outside code must qualify it. ResourceInvoker.reasonMap and
   /// ResourceInvokerStreamSite.reasonMap are distinct fields of distinct types.
   /// </summary>
   internal sealed class ResourceInvoker { protected internal static readonly ResourceInvoker reasonMap;}
   internal sealed class ResourceInvokerStreamSite { protected internal static readonly ResourceInvokerStreamSite reasonMap;}
   /// <summary>
   /// A class may hold a static field of its own type without any recursion in layout. Static
   /// fields exist once per type, not inside each object, so an instance created with new
   /// ResourceLayout() carries no copy of reasonMap.
   /// </summary>
   internal sealed class ResourceLayout { protected internal static readonly ResourceLayout reasonMap;}
   internal sealed class ResourceLayoutStreamSite { internal static readonly ResourceLayoutStreamSite reasonMap;}
   /// <summary>
   /// These classes have no instance fields, so two objects made with new ResourceList() differ
   /// only by reference. Equals and GetHashCode fall back to object's reference-based versions, and
   /// ReferenceEquals on two fresh instances returns false.
   /// </summary>
   internal sealed class ResourceList { protected internal static readonly ResourceList reasonMap;}
   internal sealed class ResourceListStreamSite { internal static readonly ResourceListStreamSite reasonMap;}
   /// <summary>
   /// There is no static constructor and no field initializer, so the first access to
   /// ResourceLoader.reasonMap runs no user code during type initialization. Reading the field
   /// cannot raise TypeInitializationException from this class.
   /// </summary>
   internal sealed class ResourceLoader { internal static readonly ResourceLoader reasonMap;}
   internal sealed class ResourceLoaderStreamSite { protected internal static readonly ResourceLoaderStreamSite reasonMap;}
   internal sealed class ResourceManagerStreamSite { protected internal static readonly ResourceManagerStreamSite reasonMap;}
   internal sealed class ResourceOptions { protected internal static readonly ResourceOptions reasonMap;}
   internal sealed class ResourceOptionsStreamSite { protected internal static readonly ResourceOptionsStreamSite reasonMap;}
   internal sealed class ResourceProvider { internal static readonly ResourceProvider reasonMap;}
   internal sealed class ResourceQueue { protected internal static readonly ResourceQueue reasonMap;}
   internal sealed class ResourceQueueStreamSite { internal static readonly ResourceQueueStreamSite reasonMap;}
   internal sealed class ResourceResolver { protected internal static readonly ResourceResolver reasonMap;}
   internal sealed class ResourceScope { protected internal static readonly ResourceScope reasonMap;}
   internal sealed class ResourceScopeStreamSite { protected internal static readonly ResourceScopeStreamSite reasonMap;}
   /// <summary>
   /// Each class is a reference type with a public parameterless constructor, so it satisfies both
   /// the class and new() generic constraints. A method declared as T Make&lt;T&gt;() where T :
   /// class, new() accepts ResourceSerializer as T.
   /// </summary>
   internal sealed class ResourceSerializer { internal static readonly ResourceSerializer reasonMap;}
   internal sealed class ResourceSerializerStreamSite { internal static readonly ResourceSerializerStreamSite reasonMap;}
   internal sealed class ResourceService { protected internal static readonly ResourceService reasonMap;}
   internal sealed class ResourceServiceStreamSite { internal static readonly ResourceServiceStreamSite reasonMap;}
   internal sealed class ResourceSet { protected internal static readonly ResourceSet reasonMap;}
   internal sealed class ResourceSetStreamSite { internal static readonly ResourceSetStreamSite reasonMap;}
   internal sealed class ResourceSettings { internal static readonly ResourceSettings reasonMap;}
   internal sealed class ResourceSite { protected internal static readonly ResourceSite reasonMap;}
   internal sealed class ResourceSiteStreamSite { protected internal static readonly ResourceSiteStreamSite reasonMap;}
   /// <summary>
   /// ResourceStack carries a second self-typed field, childVariable, next to reasonMap. Both are
   /// static, both read as null, and neither depends on the other. One is internal and the other
   /// protected internal, which in a sealed class amounts to the same reach.
   /// </summary>
   internal sealed class ResourceStack { internal static readonly ResourceStack reasonMap; protected internal static readonly ResourceStack childVariable;}
   internal sealed class ResourceStackStreamSite { protected internal static readonly ResourceStackStreamSite reasonMap;}
   /// <summary>
   /// ResourceStream derives from object rather than System.IO.Stream and has no Read, Write or
   /// Length members. It cannot be handed to APIs such as StreamReader or GZipStream that take a
   /// Stream argument.
   /// </summary>
   internal sealed class ResourceStream { internal static readonly ResourceStream reasonMap;}
   internal sealed class ResourceStreamSite { internal static readonly ResourceStreamSite reasonMap;}
   internal sealed class ResourceStreamStreamSite { protected internal static readonly ResourceStreamStreamSite reasonMap;}
   internal sealed class ResourceTable { internal static readonly ResourceTable reasonMap;}
   internal sealed class ResourceTableStreamSite { protected internal static readonly ResourceTableStreamSite reasonMap;}
   internal sealed class ResourceToken { internal static readonly ResourceToken reasonMap;}
   internal sealed class ResourceTokenStreamSite { protected internal static readonly ResourceTokenStreamSite reasonMap;}
   internal sealed class ResourceTree { internal static readonly ResourceTree reasonMap;}
   internal sealed class ResourceTreeStreamSite { internal static readonly ResourceTreeStreamSite reasonMap;}
   internal sealed class ResourceType { internal static readonly ResourceType reasonMap;}
   internal sealed class ResourceTypeStreamSite { internal static readonly ResourceTypeStreamSite reasonMap;}
   /// <summary>
   /// typeof(Selection).IsSealed is true and typeof(Selection).BaseType is typeof(object). The same
   /// holds for every class in this namespace, since each is declared sealed with no base list.
   /// </summary>
   internal sealed class Selection { internal static readonly Selection reasonMap;}
   /// <summary>
   /// SelectionAttribute does not derive from System.Attribute. Despite its name it cannot be
   /// applied in square brackets, so writing [SelectionAttribute] on a declaration fails to
   /// compile.
   /// </summary>
   internal sealed class SelectionAttribute { internal static readonly SelectionAttribute reasonMap;}
   internal sealed class SelectionAttributeStreamSite { protected internal static readonly SelectionAttributeStreamSite reasonMap;}
   internal sealed class SelectionCollectionStreamSite { protected internal static readonly SelectionCollectionStreamSite reasonMap;}
   internal sealed class SelectionContext { protected internal static readonly SelectionContext reasonMap;}
   internal sealed class SelectionContextStreamSite { internal static readonly SelectionContextStreamSite reasonMap;}
   internal sealed class SelectionConverter { protected internal static readonly SelectionConverter reasonMap;}
   internal sealed class SelectionConverterStreamSite { protected internal static readonly SelectionConverterStreamSite reasonMap;}
   internal sealed class SelectionDesigner { internal static readonly SelectionDesigner reasonMap;}
   internal sealed class SelectionDesignerStreamSite { protected internal static readonly SelectionDesignerStreamSite reasonMap;}
   internal sealed class SelectionDictionary { protected internal static readonly SelectionDictionary reasonMap;}
   internal sealed class SelectionDictionaryStreamSite { internal static readonly SelectionDictionaryStreamSite reasonMap;}
   internal sealed class SelectionEditor { protected internal static readonly SelectionEditor reasonMap;}
   internal sealed class SelectionEditorStreamSite { protected internal static readonly SelectionEditorStreamSite reasonMap;}
   /// <summary>
   /// SelectionEventArgs has the same two fields as ResourceStack but with the access modifiers
   /// swapped: reasonMap is protected internal and childVariable is internal. Because the class is
   /// sealed, the swap changes nothing about who can read them.
   /// </summary>
   internal sealed class SelectionEventArgs { protected internal static readonly SelectionEventArgs reasonMap; internal static readonly SelectionEventArgs childVariable;}
   internal sealed class SelectionEventArgsStreamSite { internal static readonly SelectionEventArgsStreamSite reasonMap;}
   internal sealed class SelectionFactory { protected internal static readonly SelectionFactory reasonMap;}
   internal sealed class SelectionHelper { internal static readonly SelectionHelper reasonMap;}
   internal sealed class SelectionInfo { protected internal static readonly SelectionInfo reasonMap;}
   internal sealed class SelectionInvoker { protected internal static readonly SelectionInvoker reasonMap;}
   internal sealed class SelectionInvokerStreamSite { protected internal static readonly SelectionInvokerStreamSite reasonMap;}
   internal sealed class SelectionLayout { internal static readonly SelectionLayout reasonMap;}
   internal sealed class SelectionLayoutStreamSite { protected internal static readonly SelectionLayoutStreamSite reasonMap;}
   /// <summary>
   /// SelectionList has no Add, Count, indexer or GetEnumerator. foreach over a SelectionList
   /// instance does not compile, because foreach needs a GetEnumerator method or an IEnumerable
   /// implementation.
   /// </summary>
   internal sealed class SelectionList { internal static readonly SelectionList reasonMap;}
   internal sealed class SelectionListStreamSite { protected internal static readonly SelectionListStreamSite reasonMap;}
   internal sealed class SelectionLoader { protected internal static readonly SelectionLoader reasonMap;}
   internal sealed class SelectionLoaderStreamSite { protected internal static readonly SelectionLoaderStreamSite reasonMap;}
   internal sealed class SelectionManager { protected internal static readonly SelectionManager reasonMap;}
   internal sealed class SelectionManagerStreamSite { internal static readonly SelectionManagerStreamSite reasonMap;}
   internal sealed class SelectionOptions { internal static readonly SelectionOptions reasonMap;}
   internal sealed class SelectionOptionsStreamSite { internal static readonly SelectionOptionsStreamSite reasonMap;}
   internal sealed class SelectionProvider { internal static readonly SelectionProvider reasonMap;}
   internal sealed class SelectionProviderStreamSite { internal static readonly SelectionProviderStreamSite reasonMap;}
   internal sealed class SelectionQueue { protected internal static readonly SelectionQueue reasonMap;}
   internal sealed class SelectionQueueStreamSite { protected internal static readonly SelectionQueueStreamSite reasonMap;}
   internal sealed class SelectionResolver { internal static readonly SelectionResolver reasonMap;}
   internal sealed class SelectionResolverStreamSite { internal static readonly SelectionResolverStreamSite reasonMap;}
   internal sealed class SelectionScope { protected internal static readonly SelectionScope reasonMap;}
   internal sealed class SelectionScopeStreamSite { protected internal static readonly SelectionScopeStreamSite reasonMap;}
   /// <summary>
   /// Serializing a new SelectionSerializer with System.Text.Json's JsonSerializer.Serialize
   /// produces {}. The class has no public instance properties, and static fields such as reasonMap
   /// are not written.
   /// </summary>
   internal sealed class SelectionSerializer { protected internal static readonly SelectionSerializer reasonMap;}
   internal sealed class SelectionSerializerStreamSite { internal static readonly SelectionSerializerStreamSite reasonMap;}
   internal sealed class SelectionService { internal static readonly SelectionService reasonMap;}
   internal sealed class SelectionServiceStreamSite { internal static readonly SelectionServiceStreamSite reasonMap;}
   internal sealed class SelectionSet { protected internal static readonly SelectionSet reasonMap;}
   internal sealed class SelectionSettings { internal static readonly SelectionSettings reasonMap;}
   internal sealed class SelectionSettingsStreamSite { protected internal static readonly SelectionSettingsStreamSite reasonMap;}
   internal sealed class SelectionSite { protected internal static readonly SelectionSite reasonMap;}
   internal sealed class SelectionSiteStreamSite { protected internal static readonly SelectionSiteStreamSite reasonMap;}
   internal sealed class SelectionStack { internal static readonly SelectionStack reasonMap;}
   internal sealed class SelectionStackStreamSite { internal static readonly SelectionStackStreamSite reasonMap;}
   internal sealed class SelectionStream { internal static readonly SelectionStream reasonMap;}
   internal sealed class SelectionStreamSite { internal static readonly SelectionStreamSite reasonMap;}
   internal sealed class SelectionStreamStreamSite { internal static readonly SelectionStreamStreamSite reasonMap;}
   internal sealed class SelectionTable { internal static readonly SelectionTable reasonMap;}
   internal sealed class SelectionTableStreamSite { internal static readonly SelectionTableStreamSite reasonMap;}
   internal sealed class SelectionToken { internal static readonly SelectionToken reasonMap;}
   internal sealed class SelectionTokenStreamSite { protected internal static readonly SelectionTokenStreamSite reasonMap;}
   /// <summary>
   /// These are uint-backed bit flags. Each named member is a single bit, from 1 (bit 0) up to 8192
   /// (bit 13), and 8 (bit 3) has no name. Members combine with |: NoPolicyUsageFlag |
   /// RevocationCheckChain = 4 + 64 = 68, which ToString renders as "NoPolicyUsageFlag,
   /// RevocationCheckChain" because of the Flags attribute. All named bits together total 16383 - 8
   /// = 16375. A value with bit 3 set, such as 12, cannot be spelled from names, so ToString prints
   /// "12". No member is 0, so default(SelectionTree) prints "0". Test a bit with (value &amp;
   /// SelectionTree.HashOnlyFlag) != 0.
   /// </summary>
   [FlagsAttribute] internal enum SelectionTree : uint { UseIe4TrustFlag = 1, NoIe4ChainFlag = 2, NoPolicyUsageFlag = 4, RevocationCheckNone = 16, RevocationCheckEndCert = 32, RevocationCheckChain = 64, RevocationCheckChainExcludeRoot = 128, SaferFlag = 256, HashOnlyFlag = 512, UseDefaultOsverCheck = 1024, LifetimeSigningFlag = 2048, CacheOnlyUrlRetrieval = 4096, DisableMD2andMD4 = 8192 }
   internal sealed class SelectionTreeStreamSite { protected internal static readonly SelectionTreeStreamSite reasonMap;}
   internal sealed class SelectionType { protected internal static readonly SelectionType reasonMap;}
   internal sealed class SelectionTypeStreamSite { protected internal static readonly SelectionTypeStreamSite reasonMap;}
   /// <summary>
   /// typeof(Server).GetFields(BindingFlags.Static | BindingFlags.NonPublic) returns both reasonMap
   /// and childVariable. Reflection counts internal and protected internal fields alike as
   /// non-public.
   /// </summary>
   internal sealed class Server { internal static readonly Server reasonMap; protected internal static readonly Server childVariable;}
   internal sealed class ServerAttribute { internal static readonly ServerAttribute reasonMap;}
   internal sealed class ServerAttributeStreamSite { internal static readonly ServerAttributeStreamSite reasonMap;}
   internal sealed class ServerCollection { internal static readonly ServerCollection reasonMap;}
   internal sealed class ServerCollectionStreamSite { internal static readonly ServerCollectionStreamSite reasonMap;}
   internal sealed class ServerContext { internal static readonly ServerContext reasonMap;}
   internal sealed class ServerContextStreamSite { protected internal static readonly ServerContextStreamSite reasonMap;}
   internal sealed class ServerConverter { internal static readonly ServerConverter reasonMap;}
   internal sealed class ServerConverterStreamSite { internal static readonly ServerConverterStreamSite reasonMap;}
   internal sealed class ServerDesigner { internal static readonly ServerDesigner reasonMap;}
   internal sealed class ServerDesignerStreamSite { internal static readonly ServerDesignerStreamSite reasonMap;}
   internal sealed class ServerDictionary { protected internal static readonly ServerDictionary reasonMap;}
   internal sealed class ServerEditor { protected internal static readonly ServerEditor reasonMap;}
   internal sealed class ServerEditorStreamSite { internal static readonly ServerEditorStreamSite reasonMap;}
   internal sealed class ServerEventArgs { internal static readonly ServerEventArgs reasonMap;}
   internal sealed class ServerEventArgsStreamSite { internal static readonly ServerEventArgsStreamSite reasonMap;}
   internal sealed class ServerFactory { internal static readonly ServerFactory reasonMap;}
   internal sealed class ServerFactoryStreamSite { protected internal static readonly ServerFactoryStreamSite reasonMap;}
   /// <summary>
   /// Both ServerHelper fields read as null, so ServerHelper.reasonMap ==
   /// ServerHelper.childVariable is true. Equality between the two fields therefore does not show
   /// that they point at one shared instance.
   /// </summary>
   internal sealed class ServerHelper { internal static readonly ServerHelper reasonMap; protected internal static readonly ServerHelper childVariable;}
   internal sealed class ServerHelperStreamSite { internal static readonly ServerHelperStreamSite reasonMap;}
   internal sealed class ServerInfo { internal static readonly ServerInfo reasonMap;}
   internal sealed class ServerInfoStreamSite { protected internal static readonly ServerInfoStreamSite reasonMap;}
   internal sealed class ServerInvoker { internal static readonly ServerInvoker reasonMap;}
   internal sealed class ServerInvokerStreamSite { protected internal static readonly ServerInvokerStreamSite reasonMap;}
   internal sealed class ServerLayout { internal static readonly ServerLayout reasonMap;}
   internal sealed class ServerLayoutStreamSite { internal static readonly ServerLayoutStreamSite reasonMap;}
   /// <summary>
   /// ServerList uses the same modifier split as SelectionEventArgs: reasonMap is protected
   /// internal and childVariable is internal. Either can be read from anywhere in the assembly, and
   /// neither can be written outside the class.
   /// </summary>
   internal sealed class ServerList { protected internal static readonly ServerList reasonMap; internal static readonly ServerList childVariable;}
   internal sealed class ServerListStreamSite { protected internal static readonly ServerListStreamSite reasonMap;}
   internal sealed class ServerLoader { internal static readonly ServerLoader reasonMap;}
   internal sealed class ServerLoaderStreamSite { protected internal static readonly ServerLoaderStreamSite reasonMap;}
   internal sealed class ServerManager { internal static readonly ServerManager reasonMap;}
   internal sealed class ServerManagerStreamSite { internal static readonly ServerManagerStreamSite reasonMap;}
   internal sealed class ServerOptions { internal static readonly ServerOptions reasonMap;}
   internal sealed class ServerOptionsStreamSite { protected internal static readonly ServerOptionsStreamSite reasonMap;}
   internal sealed class ServerProvider { protected internal static readonly ServerProvider reasonMap;}
   internal sealed class ServerQueue { protected internal static readonly ServerQueue reasonMap;}
   internal sealed class ServerQueueStreamSite { protected internal static readonly ServerQueueStreamSite reasonMap;}
   internal sealed class ServerResolver { protected internal static readonly ServerResolver reasonMap;}
   internal sealed class ServerScope { internal static readonly ServerScope reasonMap;}
   internal sealed class ServerScopeStreamSite { protected internal static readonly ServerScopeStreamSite reasonMap;}
   internal sealed class ServerSerializer { protected internal static readonly ServerSerializer reasonMap; internal static readonly ServerSerializer childVariable;}
   internal sealed class ServerSerializerStreamSite { protected internal static readonly ServerSerializerStreamSite reasonMap;}
   internal sealed class ServerService { protected internal static readonly ServerService reasonMap;}
   internal sealed class ServerServiceStreamSite { internal static readonly ServerServiceStreamSite reasonMap;}
   internal sealed class ServerSet { protected internal static readonly ServerSet reasonMap;}
   internal sealed class ServerSettings { internal static readonly ServerSettings reasonMap;}
   internal sealed class ServerSettingsStreamSite { internal static readonly ServerSettingsStreamSite reasonMap;}
   internal sealed class ServerSite { internal static readonly ServerSite reasonMap;}
   internal sealed class ServerSiteStreamSite { protected internal static readonly ServerSiteStreamSite reasonMap;}
   internal sealed class ServerStack { internal static readonly ServerStack reasonMap;}
   internal sealed class ServerStackStreamSite { internal static readonly ServerStackStreamSite reasonMap;}
   internal sealed class ServerStream { protected internal static readonly ServerStream reasonMap;}
   internal sealed class ServerStreamSite { internal static readonly ServerStreamSite reasonMap;}
   internal sealed class ServerStreamStreamSite { internal static readonly ServerStreamStreamSite reasonMap;}
   /// <summary>
   /// This is a plain uint enum, not flags, with five members numbered 1 through 5. The values are
   /// consecutive rather than single bits, so combining them does not keep them apart: File |
   /// Catalog is 1 | 2 = 3, which equals Blob. No member is 0, so default(ServerTable) holds an
   /// unnamed value whose ToString is "0". A cast such as (ServerTable)6 also compiles and prints
   /// "6", so values outside 1 to 5 get through a cast without any check.
   /// </summary>
   internal enum ServerTable : uint { File = 1, Catalog = 2, Blob = 3, Signer = 4, Certificate = 5 }
   internal sealed class ServerTableStreamSite { internal static readonly ServerTableStreamSite reasonMap;}
   internal sealed class ServerToken { internal static readonly ServerToken reasonMap;}
   internal sealed class ServerTokenStreamSite { internal static readonly ServerTokenStreamSite reasonMap;}
   /// <summary>
   /// ServerTree and SolutionTree are unrelated sealed classes. Writing ServerTree.reasonMap ==
   /// SolutionTree.reasonMap does not compile, because C# reference equality needs a conversion
   /// between the two operand types.
   /// </summary>
   internal sealed class ServerTree { internal static readonly ServerTree reasonMap;}
   internal sealed class ServerTreeStreamSite { internal static readonly ServerTreeStreamSite reasonMap;}
   /// <summary>
   /// ServerType is unrelated to System.Type and cannot be passed where a Type is expected.
   /// typeof(ServerType) yields the System.Type describing this class, not a ServerType value.
   /// </summary>
   internal sealed class ServerType { protected internal static readonly ServerType reasonMap;}
   internal sealed class ServerTypeStreamSite { internal static readonly ServerTypeStreamSite reasonMap;}
   internal sealed class Solution { internal static readonly Solution reasonMap;}
   internal sealed class SolutionAttribute { protected internal static readonly SolutionAttribute reasonMap;}
   internal sealed class SolutionAttributeStreamSite { protected internal static readonly SolutionAttributeStreamSite reasonMap;}
   internal sealed class SolutionCollection { protected internal static readonly SolutionCollection reasonMap;}
   internal sealed class SolutionCollectionStreamSite { protected internal static readonly SolutionCollectionStreamSite reasonMap;}
   internal sealed class SolutionContext { internal static readonly SolutionContext reasonMap;}
   internal sealed class SolutionContextStreamSite { protected internal static readonly SolutionContextStreamSite reasonMap;}
   internal sealed class SolutionConverter { protected internal static readonly SolutionConverter reasonMap;}
   internal sealed class SolutionConverterStreamSite { protected internal static readonly SolutionConverterStreamSite reasonMap;}
   internal sealed class SolutionDesigner { protected internal static readonly SolutionDesigner reasonMap;}
   internal sealed class SolutionDictionary { protected internal static readonly SolutionDictionary reasonMap;}
   internal sealed class SolutionDictionaryStreamSite { protected internal static readonly SolutionDictionaryStreamSite reasonMap;}
   internal sealed class SolutionEditor { internal static readonly SolutionEditor reasonMap;}
   internal sealed class SolutionEditorStreamSite { protected internal static readonly SolutionEditorStreamSite reasonMap;}
   internal sealed class SolutionEventArgsStreamSite { protected internal static readonly SolutionEventArgsStreamSite reasonMap;}
   internal sealed class SolutionFactory { internal static readonly SolutionFactory reasonMap;}
   internal sealed class SolutionFactoryStreamSite { protected internal static readonly SolutionFactoryStreamSite reasonMap;}
   internal sealed class SolutionHelper { internal static readonly SolutionHelper reasonMap;}
   internal sealed class SolutionHelperStreamSite { protected internal static readonly SolutionHelperStreamSite reasonMap;}
   internal sealed class SolutionInfo { protected internal static readonly SolutionInfo reasonMap;}
   internal sealed class SolutionInfoStreamSite { protected internal static readonly SolutionInfoStreamSite reasonMap;}
   internal sealed class SolutionInvoker { protected internal static readonly SolutionInvoker reasonMap;}
   internal sealed class SolutionLayout { protected internal static readonly SolutionLayout reasonMap;}
   internal sealed class SolutionLayoutStreamSite { protected internal static readonly SolutionLayoutStreamSite reasonMap;}
   internal sealed class SolutionList { internal static readonly SolutionList reasonMap;}
   internal sealed class SolutionListStreamSite { protected internal static readonly SolutionListStreamSite reasonMap;}
   internal sealed class SolutionLoader { protected internal static readonly SolutionLoader reasonMap;}
   internal sealed class SolutionLoaderStreamSite { internal static readonly SolutionLoaderStreamSite reasonMap;}
   internal sealed class SolutionManager { protected internal static readonly SolutionManager reasonMap;}
   internal sealed class SolutionManagerStreamSite { protected internal static readonly SolutionManagerStreamSite reasonMap;}
   internal sealed class SolutionOptions { protected internal static readonly SolutionOptions reasonMap;}
   internal sealed class SolutionOptionsStreamSite { internal static readonly SolutionOptionsStreamSite reasonMap;}
   internal sealed class SolutionProvider { internal static readonly SolutionProvider reasonMap;}
   internal sealed class SolutionProviderStreamSite { protected internal static readonly SolutionProviderStreamSite reasonMap;}
   internal sealed class SolutionQueue { protected internal static readonly SolutionQueue reasonMap;}
   internal sealed class SolutionResolver { internal static readonly SolutionResolver reasonMap;}
   internal sealed class SolutionResolverStreamSite { protected internal static readonly SolutionResolverStreamSite reasonMap;}
   /// <summary>
   /// SolutionScope does not implement IDisposable. A using statement or using declaration over a
   /// new SolutionScope() fails to compile.
   /// </summary>
   internal sealed class SolutionScope { internal static readonly SolutionScope reasonMap;}
   internal sealed class SolutionSerializer { internal static readonly SolutionSerializer reasonMap;}
   internal sealed class SolutionSerializerStreamSite { protected internal static readonly SolutionSerializerStreamSite reasonMap;}
   internal sealed class SolutionService { internal static readonly SolutionService reasonMap;}
   internal sealed class SolutionServiceStreamSite { internal static readonly SolutionServiceStreamSite reasonMap;}
   internal sealed class SolutionSet { internal static readonly SolutionSet reasonMap;}
   internal sealed class SolutionSetStreamSite { internal static readonly SolutionSetStreamSite reasonMap;}
   internal sealed class SolutionSettings { protected internal static readonly SolutionSettings reasonMap;}
   internal sealed class SolutionSettingsStreamSite { internal static readonly SolutionSettingsStreamSite reasonMap;}
   internal sealed class SolutionSite { protected internal static readonly SolutionSite reasonMap;}
   internal sealed class SolutionSiteStreamSite { protected internal static readonly SolutionSiteStreamSite reasonMap;}
   internal sealed class SolutionStack { protected internal static readonly SolutionStack reasonMap;}
   internal sealed class SolutionStackStreamSite { protected internal static readonly SolutionStackStreamSite reasonMap;}
   internal sealed class SolutionStream { internal static readonly SolutionStream reasonMap;}
   internal sealed class SolutionStreamSite { internal static readonly SolutionStreamSite reasonMap;}
   internal sealed class SolutionStreamStreamSite { protected internal static readonly SolutionStreamStreamSite reasonMap;}
   internal sealed class SolutionTable { protected internal static readonly SolutionTable reasonMap;}
   internal sealed class SolutionTableStreamSite { protected internal static readonly SolutionTableStreamSite reasonMap;}
   internal sealed class SolutionToken { protected internal static readonly SolutionToken reasonMap;}
   internal sealed class SolutionTokenStreamSite { protected internal static readonly SolutionTokenStreamSite reasonMap;}
   /// <summary>
   /// SolutionTree is a class while SelectionTree above is an enum, so the shared suffix says
   /// nothing about kind. SolutionTree.reasonMap is a null reference, whereas a SelectionTree value
   /// is a number that is never null.
   /// </summary>
   internal sealed class SolutionTree { internal static readonly SolutionTree reasonMap;}
   internal sealed class SolutionTreeStreamSite { internal static readonly SolutionTreeStreamSite reasonMap;}
   internal sealed class SolutionType { protected internal static readonly SolutionType reasonMap;}
   internal sealed class SolutionTypeStreamSite { internal static readonly SolutionTypeStreamSite reasonMap;}
   internal sealed class StoreAttribute { internal static readonly StoreAttribute reasonMap;}
   internal sealed class StoreAttributeStreamSite { protected internal static readonly StoreAttributeStreamSite reasonMap;}
   /// <summary>
   /// StoreCollection, like SelectionList, has no GetEnumerator and no Count.
   /// Collection-initializer syntax such as new StoreCollection { x } does not compile, because
   /// that syntax requires IEnumerable and an Add method.
   /// </summary>
   internal sealed class StoreCollection { protected internal static readonly StoreCollection reasonMap;}
   internal sealed class StoreCollectionStreamSite { protected internal static readonly StoreCollectionStreamSite reasonMap;}
   internal sealed class StoreContext { internal static readonly StoreContext reasonMap;}
   internal sealed class StoreContextStreamSite { protected internal static readonly StoreContextStreamSite reasonMap;}
   internal sealed class StoreConverter { internal static readonly StoreConverter reasonMap;}
   internal sealed class StoreConverterStreamSite { protected internal static readonly StoreConverterStreamSite reasonMap;}
   internal sealed class StoreDesigner { internal static readonly StoreDesigner reasonMap;}
   internal sealed class StoreDesignerStreamSite { protected internal static readonly StoreDesignerStreamSite reasonMap;}
   internal sealed class StoreDictionary { protected internal static readonly StoreDictionary reasonMap;}
   internal sealed class StoreDictionaryStreamSite { protected internal static readonly StoreDictionaryStreamSite reasonMap;}
   internal sealed class StoreEditor { internal static readonly StoreEditor reasonMap;}
   internal sealed class StoreEditorStreamSite { protected internal static readonly StoreEditorStreamSite reasonMap;}
   internal sealed class StoreEventArgs { internal static readonly StoreEventArgs reasonMap;}
   internal sealed class StoreEventArgsStreamSite { protected internal static readonly StoreEventArgsStreamSite reasonMap;}
   internal sealed class StoreFactoryStreamSite { internal static readonly StoreFactoryStreamSite reasonMap;}
   internal sealed class StoreHelper { protected internal static readonly StoreHelper reasonMap;}
   internal sealed class StoreHelperStreamSite { internal static readonly StoreHelperStreamSite reasonMap;}
   /// <summary>
   /// Calling ToString on an instance from new StoreInfo() returns "ValroTra.StoreInfo", the
   /// namespace-qualified type name that object.ToString produces. Calling it on
   /// StoreInfo.reasonMap throws instead, since that field is null.
   /// </summary>
   internal sealed class StoreInfo { internal static readonly StoreInfo reasonMap;}
   internal sealed class StoreInvoker { protected internal static readonly StoreInvoker reasonMap;}
   internal sealed class StoreInvokerStreamSite { internal static readonly StoreInvokerStreamSite reasonMap;}
   internal sealed class StoreLayout { internal static readonly StoreLayout reasonMap;}
   internal sealed class StoreLayoutStreamSite { protected internal static readonly StoreLayoutStreamSite reasonMap;}
   internal sealed class StoreList { internal static readonly StoreList reasonMap;}
   /// <summary>
   /// StoreListStreamSite is the only StreamSite class here with a childVariable field besides
   /// reasonMap. Both are self-typed, static and null, with reasonMap protected internal and
   /// childVariable internal.
   /// </summary>
   internal sealed class StoreListStreamSite { protected internal static readonly StoreListStreamSite reasonMap; internal static readonly StoreListStreamSite childVariable;}
   internal sealed class StoreLoader { internal static readonly StoreLoader reasonMap;}
   internal sealed class StoreLoaderStreamSite { internal static readonly StoreLoaderStreamSite reasonMap;}
   internal sealed class StoreManager { internal static readonly StoreManager reasonMap;}
   internal sealed class StoreManagerStreamSite { internal static readonly StoreManagerStreamSite reasonMap;}
   internal sealed class StoreOptions { protected internal static readonly StoreOptions reasonMap;}
   internal sealed class StoreOptionsStreamSite { protected internal static readonly StoreOptionsStreamSite reasonMap;}
   internal sealed class StoreProvider { internal static readonly StoreProvider reasonMap;}
   internal sealed class StoreProviderStreamSite { internal static readonly StoreProviderStreamSite reasonMap;}
   internal sealed class StoreQueue { internal static readonly StoreQueue reasonMap;}
   internal sealed class StoreQueueStreamSite { protected internal static readonly StoreQueueStreamSite reasonMap;}
   internal sealed class StoreResolver { internal static readonly StoreResolver reasonMap;}
   internal sealed class StoreResolverStreamSite { internal static readonly StoreResolverStreamSite reasonMap;}
   internal sealed class StoreScope { internal static readonly StoreScope reasonMap;}
   internal sealed class StoreScopeStreamSite { protected internal static readonly StoreScopeStreamSite reasonMap;}
   internal sealed class StoreSerializer { protected internal static readonly StoreSerializer reasonMap;}
   internal sealed class StoreSerializerStreamSite { internal static readonly StoreSerializerStreamSite reasonMap;}
   internal sealed class StoreService { protected internal static readonly StoreService reasonMap;}
   internal sealed class StoreServiceStreamSite { protected internal static readonly StoreServiceStreamSite reasonMap;}
   internal sealed class StoreSet { internal static readonly StoreSet reasonMap;}
   internal sealed class StoreSetStreamSite { protected internal static readonly StoreSetStreamSite reasonMap;}
   /// <summary>
   /// StoreSettings holds reasonMap and childVariable. Both are read-only after type initialization
   /// and have no initializer, so both stay null and neither can be pointed at a shared settings
   /// object from outside the class.
   /// </summary>
   internal sealed class StoreSettings { protected internal static readonly StoreSettings reasonMap; internal static readonly StoreSettings childVariable;}
   internal sealed class StoreSettingsStreamSite { protected internal static readonly StoreSettingsStreamSite reasonMap;}
   internal sealed class StoreSite { internal static readonly StoreSite reasonMap;}
   internal sealed class StoreSiteStreamSite { protected internal static readonly StoreSiteStreamSite reasonMap;}
   /// <summary>
   /// lock (StoreStack.reasonMap) throws ArgumentNullException at run time, because Monitor.Enter
   /// rejects a null object. The same holds for every self-typed static field in this namespace.
   /// </summary>
   internal sealed class StoreStack { protected internal static readonly StoreStack reasonMap;}
   internal sealed class StoreStackStreamSite { internal static readonly StoreStackStreamSite reasonMap;}
   internal sealed class StoreStream { internal static readonly StoreStream reasonMap;}
   internal sealed class StoreStreamSite { protected internal static readonly StoreStreamSite reasonMap;}
   /// <summary>
   /// StoreTable is a class, unlike the ServerTable enum. StoreTable.reasonMap is a null reference,
   /// while default(ServerTable) is the unnamed value 0.
   /// </summary>
   internal sealed class StoreTable { protected internal static readonly StoreTable reasonMap;}
}
