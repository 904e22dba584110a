/*
 * Declares a flat set of empty sealed classes in PrideZa.SMember, and each one holds a single
 * shared instance of itself in a static readonly field named reasonCache. Two of them,
 * PartitionSiteImageSerializer and PcitureContextImageSerializer, also keep a second, separate
 * instance in captionCache. No class declares methods, instance fields, base types or interfaces.
 * Their objects therefore carry no data, and the only thing that tells them apart is their type
 * and reference. Each class's field is filled by that class's own type initializer, independently
 * of every other class, so nothing here requires a call order.
 */
namespace PrideZa.SMember
{
	/// <summary>
	/// Every member of this class is static, so its instances carry no per-instance data. Two
	/// instances differ only by reference and behave identically in every other way.
	/// </summary>
	internal sealed class PartitionEventArgsWindowDictionary
	{
		/// <summary>
		/// The class has no static constructor, so the runtime may run this initializer at any
		/// point up to the first read of reasonCache. Code should rely only on the object existing
		/// by the time the field is read, not on when it was created.
		/// </summary>
		internal static readonly PartitionEventArgsWindowDictionary reasonCache = new PartitionEventArgsWindowDictionary();
	}
	/// <summary>
	/// Calling new on the class inside its own type initializer does not recurse. The runtime
	/// already counts the type as initializing, and the instance constructor touches no static
	/// state, so creating the object just finishes and is stored in the field.
	/// </summary>
	internal sealed class PartitionFactory
	{
		/// <summary>
		/// readonly allows an assignment only here or in a static constructor. Once type
		/// initialization is done, every read of PartitionFactory.reasonCache returns the same
		/// reference for as long as the process runs.
		/// </summary>
		internal static readonly PartitionFactory reasonCache = new PartitionFactory();
	}
	/// <summary>
	/// sealed blocks any derived class, so the object in reasonCache is exactly of this type. A
	/// type check such as GetType() == typeof(PartitionFactoryImageSerializer) therefore holds for
	/// it.
	/// </summary>
	internal sealed class PartitionFactoryImageSerializer
	{
		/// <summary>
		/// A sealed class can have no subclasses, so protected internal gives the same reach as
		/// internal here: code in the same assembly. Switching a field in this file between the two
		/// modifiers does not change which code can read it.
		/// </summary>
		protected internal static readonly PartitionFactoryImageSerializer reasonCache = new PartitionFactoryImageSerializer();
	}
	internal sealed class PartitionFactoryWindowDictionary
	{
		protected internal static readonly PartitionFactoryWindowDictionary reasonCache = new PartitionFactoryWindowDictionary();
	}
	/// <summary>
	/// No constructor is declared, so C# supplies a public parameterless one. Other code in the
	/// assembly can still write new PartitionHelper() and get objects that are distinct from
	/// reasonCache. This field is one shared instance, not a guarantee of the only one.
	/// </summary>
	internal sealed class PartitionHelper
	{
		protected internal static readonly PartitionHelper reasonCache = new PartitionHelper();
	}
	internal sealed class PartitionHelperImageSerializer
	{
		protected internal static readonly PartitionHelperImageSerializer reasonCache = new PartitionHelperImageSerializer();
	}
	internal sealed class PartitionHelperWindowDictionary
	{
		/// <summary>
		/// None of these classes override Equals, GetHashCode or ==, so comparisons use reference
		/// identity. PartitionHelperWindowDictionary.reasonCache equals itself and nothing else,
		/// including a freshly constructed PartitionHelperWindowDictionary.
		/// </summary>
		internal static readonly PartitionHelperWindowDictionary reasonCache = new PartitionHelperWindowDictionary();
	}

	/// <summary>
	/// This class shares only its name suffix with the PartitionXImageSerializer classes around it.
	/// There is no inheritance or other link between them in code, and each one has its own
	/// separate reasonCache instance.
	/// </summary>
	internal sealed class PartitionImageSerializer
	{
		internal static readonly PartitionImageSerializer reasonCache = new PartitionImageSerializer();
	}

	internal sealed class PartitionInfo
	{
		protected internal static readonly PartitionInfo reasonCache = new PartitionInfo();
	}
	internal sealed class PartitionInfoImageSerializer
	{
		protected internal static readonly PartitionInfoImageSerializer reasonCache = new PartitionInfoImageSerializer();
	}
	internal sealed class PartitionInfoWindowDictionary
	{
		protected internal static readonly PartitionInfoWindowDictionary reasonCache = new PartitionInfoWindowDictionary();
	}

	internal sealed class PartitionInvoker
	{
		protected internal static readonly PartitionInvoker reasonCache = new PartitionInvoker();
	}
	internal sealed class PartitionInvokerImageSerializer
	{
		protected internal static readonly PartitionInvokerImageSerializer reasonCache = new PartitionInvokerImageSerializer();
	}
	internal sealed class PartitionInvokerWindowDictionary
	{
		protected internal static readonly PartitionInvokerWindowDictionary reasonCache = new PartitionInvokerWindowDictionary();
	}

	/// <summary>
	/// The AspectSerializer suffix adds no members. This class has the same shape as its
	/// neighbours: one static field holding one instance of its own type, and nothing else.
	/// </summary>
	internal sealed class PartitionLayoutAspectSerializer
	{
		/// <summary>
		/// If several threads read this field at the same time before the type is initialized, the
		/// runtime runs the initializer once and makes the other threads wait. All of them then get
		/// the same PartitionLayoutAspectSerializer reference.
		/// </summary>
		protected internal static readonly PartitionLayoutAspectSerializer reasonCache = new PartitionLayoutAspectSerializer();
	}
	internal sealed class PartitionLayoutImageSerializer
	{
		protected internal static readonly PartitionLayoutImageSerializer reasonCache = new PartitionLayoutImageSerializer();
	}
	internal sealed class PartitionLayoutWindowDictionary
	{
		protected internal static readonly PartitionLayoutWindowDictionary reasonCache = new PartitionLayoutWindowDictionary();
	}

	internal sealed class PartitionList
	{
		protected internal static readonly PartitionList reasonCache = new PartitionList();
	}
	internal sealed class PartitionListImageSerializer
	{
		protected internal static readonly PartitionListImageSerializer reasonCache = new PartitionListImageSerializer();
	}
	internal sealed class PartitionListWindowDictionary
	{
		protected internal static readonly PartitionListWindowDictionary reasonCache = new PartitionListWindowDictionary();
	}

	/// <summary>
	/// If a type initializer throws, the runtime marks the type as failed. Every later access to
	/// its static members then throws TypeInitializationException, not just the first one. Here the
	/// initializer only allocates one empty object.
	/// </summary>
	internal sealed class PartitionLoader
	{
		protected internal static readonly PartitionLoader reasonCache = new PartitionLoader();
	}
	internal sealed class PartitionLoaderImageSerializer
	{
		internal static readonly PartitionLoaderImageSerializer reasonCache = new PartitionLoaderImageSerializer();
	}
	internal sealed class PartitionLoaderWindowDictionary
	{
		internal static readonly PartitionLoaderWindowDictionary reasonCache = new PartitionLoaderWindowDictionary();
	}

	internal sealed class PartitionManager
	{
		protected internal static readonly PartitionManager reasonCache = new PartitionManager();
	}
	internal sealed class PartitionManagerImageSerializer
	{
		internal static readonly PartitionManagerImageSerializer reasonCache = new PartitionManagerImageSerializer();
	}
	internal sealed class PartitionManagerWindowDictionary
	{
		internal static readonly PartitionManagerWindowDictionary reasonCache = new PartitionManagerWindowDictionary();
	}

	internal sealed class PartitionOptions
	{
		internal static readonly PartitionOptions reasonCache = new PartitionOptions();
	}
	internal sealed class PartitionOptionsImageSerializer
	{
		protected internal static readonly PartitionOptionsImageSerializer reasonCache = new PartitionOptionsImageSerializer();
	}
	internal sealed class PartitionOptionsWindowDictionary
	{
		protected internal static readonly PartitionOptionsWindowDictionary reasonCache = new PartitionOptionsWindowDictionary();
	}

	internal sealed class PartitionProvider
	{
		/// <summary>
		/// The static field keeps the object reachable, so the garbage collector never reclaims it
		/// while the process runs. The cost is one small, field-less object per class in this file.
		/// </summary>
		internal static readonly PartitionProvider reasonCache = new PartitionProvider();
	}
	internal sealed class PartitionProviderImageSerializer
	{
		internal static readonly PartitionProviderImageSerializer reasonCache = new PartitionProviderImageSerializer();
	}
	internal sealed class PartitionProviderWindowDictionary
	{
		internal static readonly PartitionProviderWindowDictionary reasonCache = new PartitionProviderWindowDictionary();
	}

	internal sealed class PartitionQueue
	{
		/// <summary>
		/// Reading PartitionQueue.reasonCache initializes only PartitionQueue. The related
		/// PartitionQueueImageSerializer and PartitionQueueWindowDictionary keep their own type
		/// initializers, which run when their own static fields are touched.
		/// </summary>
		internal static readonly PartitionQueue reasonCache = new PartitionQueue();
	}
	internal sealed class PartitionQueueImageSerializer
	{
		protected internal static readonly PartitionQueueImageSerializer reasonCache = new PartitionQueueImageSerializer();
	}
	internal sealed class PartitionQueueWindowDictionary
	{
		internal static readonly PartitionQueueWindowDictionary reasonCache = new PartitionQueueWindowDictionary();
	}

	internal sealed class PartitionResolver
	{
		internal static readonly PartitionResolver reasonCache = new PartitionResolver();
	}
	internal sealed class PartitionResolverImageSerializer
	{
		protected internal static readonly PartitionResolverImageSerializer reasonCache = new PartitionResolverImageSerializer();
	}
	internal sealed class PartitionResolverWindowDictionary
	{
		protected internal static readonly PartitionResolverWindowDictionary reasonCache = new PartitionResolverWindowDictionary();
	}

	internal sealed class PartitionScope
	{
		internal static readonly PartitionScope reasonCache = new PartitionScope();
	}
	internal sealed class PartitionScopeImageSerializer
	{
		protected internal static readonly PartitionScopeImageSerializer reasonCache = new PartitionScopeImageSerializer();
	}
	internal sealed class PartitionScopeWindowDictionary
	{
		protected internal static readonly PartitionScopeWindowDictionary reasonCache = new PartitionScopeWindowDictionary();
	}

	internal sealed class PartitionSerializer
	{
		protected internal static readonly PartitionSerializer reasonCache = new PartitionSerializer();
	}
	internal sealed class PartitionSerializerImageSerializer
	{
		protected internal static readonly PartitionSerializerImageSerializer reasonCache = new PartitionSerializerImageSerializer();
	}
	internal sealed class PartitionSerializerWindowDictionary
	{
		internal static readonly PartitionSerializerWindowDictionary reasonCache = new PartitionSerializerWindowDictionary();
	}

	internal sealed class PartitionService
	{
		internal static readonly PartitionService reasonCache = new PartitionService();
	}
	internal sealed class PartitionServiceImageSerializer
	{
		protected internal static readonly PartitionServiceImageSerializer reasonCache = new PartitionServiceImageSerializer();
	}
	internal sealed class PartitionServiceWindowDictionary
	{
		internal static readonly PartitionServiceWindowDictionary reasonCache = new PartitionServiceWindowDictionary();
	}

	internal sealed class PartitionSet
	{
		internal static readonly PartitionSet reasonCache = new PartitionSet();
	}
	internal sealed class PartitionSetImageSerializer
	{
		internal static readonly PartitionSetImageSerializer reasonCache = new PartitionSetImageSerializer();
	}
	internal sealed class PartitionSetWindowDictionary
	{
		protected internal static readonly PartitionSetWindowDictionary reasonCache = new PartitionSetWindowDictionary();
	}

	internal sealed class PartitionSettings
	{
		protected internal static readonly PartitionSettings reasonCache = new PartitionSettings();
	}
	internal sealed class PartitionSettingsImageSerializer
	{
		protected internal static readonly PartitionSettingsImageSerializer reasonCache = new PartitionSettingsImageSerializer();
	}
	internal sealed class PartitionSettingsWindowDictionary
	{
		internal static readonly PartitionSettingsWindowDictionary reasonCache = new PartitionSettingsWindowDictionary();
	}

	internal sealed class PartitionSite
	{
		protected internal static readonly PartitionSite reasonCache = new PartitionSite();
	}
	/// <summary>
	/// This class is one of two in the file that hold two instances. Reading either field first
	/// triggers the type initializer, which creates both objects.
	/// </summary>
	internal sealed class PartitionSiteImageSerializer
	{
		/// <summary>
		/// Static field initializers run in textual order, so this one runs first. The object
		/// stored here is created before the one in captionCache.
		/// </summary>
		internal static readonly PartitionSiteImageSerializer reasonCache = new PartitionSiteImageSerializer();
		/// <summary>
		/// This is a second, separate object created by the same type initializer.
		/// PartitionSiteImageSerializer.reasonCache == PartitionSiteImageSerializer.captionCache is
		/// false, because the comparison is by reference and each field received its own new call.
		/// </summary>
		protected internal static readonly PartitionSiteImageSerializer captionCache = new PartitionSiteImageSerializer();

	}
	internal sealed class PartitionSiteWindowDictionary
	{
		protected internal static readonly PartitionSiteWindowDictionary reasonCache = new PartitionSiteWindowDictionary();
	}

	internal sealed class PartitionStack
	{
		protected internal static readonly PartitionStack reasonCache = new PartitionStack();
	}
	internal sealed class PartitionStackImageSerializer
	{
		internal static readonly PartitionStackImageSerializer reasonCache = new PartitionStackImageSerializer();
	}
	internal sealed class PartitionStackWindowDictionary
	{
		protected internal static readonly PartitionStackWindowDictionary reasonCache = new PartitionStackWindowDictionary();
	}

	internal sealed class PartitionStream
	{
		internal static readonly PartitionStream reasonCache = new PartitionStream();
	}
	internal sealed class PartitionStreamImageSerializer
	{
		internal static readonly PartitionStreamImageSerializer reasonCache = new PartitionStreamImageSerializer();
	}
	internal sealed class PartitionStreamWindowDictionary
	{
		internal static readonly PartitionStreamWindowDictionary reasonCache = new PartitionStreamWindowDictionary();
	}

	internal sealed class PartitionTable
	{
		protected internal static readonly PartitionTable reasonCache = new PartitionTable();
	}
	internal sealed class PartitionTableImageSerializer
	{
		internal static readonly PartitionTableImageSerializer reasonCache = new PartitionTableImageSerializer();
	}
	internal sealed class PartitionTableWindowDictionary
	{
		protected internal static readonly PartitionTableWindowDictionary reasonCache = new PartitionTableWindowDictionary();
	}

	internal sealed class PartitionToken
	{
		internal static readonly PartitionToken reasonCache = new PartitionToken();
	}
	internal sealed class PartitionTokenAspectSerializer
	{
		protected internal static readonly PartitionTokenAspectSerializer reasonCache = new PartitionTokenAspectSerializer();
	}
	internal sealed class PartitionTokenImageSerializer
	{
		internal static readonly PartitionTokenImageSerializer reasonCache = new PartitionTokenImageSerializer();
	}
	internal sealed class PartitionTokenWindowDictionary
	{
		protected internal static readonly PartitionTokenWindowDictionary reasonCache = new PartitionTokenWindowDictionary();
	}

	internal sealed class PartitionTree
	{
		protected internal static readonly PartitionTree reasonCache = new PartitionTree();
	}
	internal sealed class PartitionTreeImageSerializer
	{
		internal static readonly PartitionTreeImageSerializer reasonCache = new PartitionTreeImageSerializer();
	}
	internal sealed class PartitionTreeWindowDictionary
	{
		protected internal static readonly PartitionTreeWindowDictionary reasonCache = new PartitionTreeWindowDictionary();
	}

	internal sealed class PartitionType
	{
		internal static readonly PartitionType reasonCache = new PartitionType();
	}
	internal sealed class PartitionTypeImageSerializer
	{
		protected internal static readonly PartitionTypeImageSerializer reasonCache = new PartitionTypeImageSerializer();
	}
	internal sealed class PartitionTypeWindowDictionary
	{
		protected internal static readonly PartitionTypeWindowDictionary reasonCache = new PartitionTypeWindowDictionary();
	}

	internal sealed class PartitionWindowDictionary
	{
		internal static readonly PartitionWindowDictionary reasonCache = new PartitionWindowDictionary();
	}
}

namespace PrideZa.SMember
{
	/// <summary>
	/// Opening PrideZa.SMember again adds to the same namespace as the block above. These Path
	/// classes sit next to the Partition classes and can refer to them without a using directive.
	/// </summary>
	internal sealed class PathAttribute
	{
		/// <summary>
		/// Like the other fields, this one is static and is reached through the type name, as
		/// PathAttribute.reasonCache. No instance stores a copy of it, so it exists even if no
		/// other PathAttribute is ever created.
		/// </summary>
		protected internal static readonly PathAttribute reasonCache = new PathAttribute();
	}
	internal sealed class PathAttributeAspectSerializer
	{
		protected internal static readonly PathAttributeAspectSerializer reasonCache = new PathAttributeAspectSerializer();
	}
	internal sealed class PathAttributeImageSerializer
	{
		protected internal static readonly PathAttributeImageSerializer reasonCache = new PathAttributeImageSerializer();
	}
	internal sealed class PathAttributeWindowDictionary
	{
		protected internal static readonly PathAttributeWindowDictionary reasonCache = new PathAttributeWindowDictionary();
	}

	/// <summary>
	/// Every class in the file uses the same field name, reasonCache. The name alone does not say
	/// which object is meant; the declaring type does, as in PathCollection.reasonCache versus
	/// PathCollectionImageSerializer.reasonCache.
	/// </summary>
	internal sealed class PathCollection
	{
		internal static readonly PathCollection reasonCache = new PathCollection();
	}
	internal sealed class PathCollectionAspectSerializer
	{
		protected internal static readonly PathCollectionAspectSerializer reasonCache = new PathCollectionAspectSerializer();
	}
	internal sealed class PathCollectionImageSerializer
	{
		internal static readonly PathCollectionImageSerializer reasonCache = new PathCollectionImageSerializer();
	}
	internal sealed class PathCollectionWindowDictionary
	{
		protected internal static readonly PathCollectionWindowDictionary reasonCache = new PathCollectionWindowDictionary();
	}

	internal sealed class PathContext
	{
		internal static readonly PathContext reasonCache = new PathContext();
	}

	internal sealed class PathContextImageSerializer
	{
		protected internal static readonly PathContextImageSerializer reasonCache = new PathContextImageSerializer();
	}
	internal sealed class PathContextWindowDictionary
	{
		protected internal static readonly PathContextWindowDictionary reasonCache = new PathContextWindowDictionary();
	}

	/// <summary>
	/// The field type and the new expression both name the enclosing class. Renaming the class
	/// means changing all three names together; otherwise reasonCache would hold an object of some
	/// other type.
	/// </summary>
	internal sealed class PathConverter
	{
		internal static readonly PathConverter reasonCache = new PathConverter();
	}
	internal sealed class PathConverterAspectSerializer
	{
		internal static readonly PathConverterAspectSerializer reasonCache = new PathConverterAspectSerializer();
	}
	internal sealed class PathConverterImageSerializer
	{
		protected internal static readonly PathConverterImageSerializer reasonCache = new PathConverterImageSerializer();
	}
	internal sealed class PathConverterWindowDictionary
	{
		protected internal static readonly PathConverterWindowDictionary reasonCache = new PathConverterWindowDictionary();
	}

	/// <summary>
	/// This class follows the same single-field shape. Its reasonCache is created by its own type
	/// initializer and does not depend on any other Path class being initialized.
	/// </summary>
	internal sealed class PathDesignerAspectSerializer
	{
		internal static readonly PathDesignerAspectSerializer reasonCache = new PathDesignerAspectSerializer();
	}
	internal sealed class PathDesignerImageSerializer
	{
		internal static readonly PathDesignerImageSerializer reasonCache = new PathDesignerImageSerializer();
	}
	internal sealed class PathDesignerWindowDictionary
	{
		internal static readonly PathDesignerWindowDictionary reasonCache = new PathDesignerWindowDictionary();
	}

	internal sealed class PathDictionary
	{
		protected internal static readonly PathDictionary reasonCache = new PathDictionary();
	}
	internal sealed class PathDictionaryImageSerializer
	{
		internal static readonly PathDictionaryImageSerializer reasonCache = new PathDictionaryImageSerializer();
	}
	internal sealed class PathDictionaryWindowDictionary
	{
		protected internal static readonly PathDictionaryWindowDictionary reasonCache = new PathDictionaryWindowDictionary();
	}

	internal sealed class PathEditor
	{
		internal static readonly PathEditor reasonCache = new PathEditor();
	}
	internal sealed class PathEditorImageSerializer
	{
		internal static readonly PathEditorImageSerializer reasonCache = new PathEditorImageSerializer();
	}
	internal sealed class PathEditorWindowDictionary
	{
		internal static readonly PathEditorWindowDictionary reasonCache = new PathEditorWindowDictionary();
	}

	internal sealed class PathEventArgs
	{
		internal static readonly PathEventArgs reasonCache = new PathEventArgs();
	}
	internal sealed class PathEventArgsImageSerializer
	{
		protected internal static readonly PathEventArgsImageSerializer reasonCache = new PathEventArgsImageSerializer();
	}
	internal sealed class PathEventArgsWindowDictionary
	{
		protected internal static readonly PathEventArgsWindowDictionary reasonCache = new PathEventArgsWindowDictionary();
	}

	internal sealed class PathFactory
	{
		internal static readonly PathFactory reasonCache = new PathFactory();
	}
	internal sealed class PathFactoryAspectSerializer
	{
		internal static readonly PathFactoryAspectSerializer reasonCache = new PathFactoryAspectSerializer();
	}
	internal sealed class PathFactoryImageSerializer
	{
		protected internal static readonly PathFactoryImageSerializer reasonCache = new PathFactoryImageSerializer();
	}
	internal sealed class PathFactoryWindowDictionary
	{
		protected internal static readonly PathFactoryWindowDictionary reasonCache = new PathFactoryWindowDictionary();
	}

	internal sealed class PathHelper
	{
		internal static readonly PathHelper reasonCache = new PathHelper();
	}
	internal sealed class PathHelperImageSerializer
	{
		protected internal static readonly PathHelperImageSerializer reasonCache = new PathHelperImageSerializer();
	}
	internal sealed class PathHelperWindowDictionary
	{
		protected internal static readonly PathHelperWindowDictionary reasonCache = new PathHelperWindowDictionary();
	}

	internal sealed class PathImageSerializer
	{
		internal static readonly PathImageSerializer reasonCache = new PathImageSerializer();
	}

	internal sealed class PathInfo
	{
		internal static readonly PathInfo reasonCache = new PathInfo();
	}
	internal sealed class PathInfoImageSerializer
	{
		protected internal static readonly PathInfoImageSerializer reasonCache = new PathInfoImageSerializer();
	}
	internal sealed class PathInfoWindowDictionary
	{
		protected internal static readonly PathInfoWindowDictionary reasonCache = new PathInfoWindowDictionary();
	}

	internal sealed class PathInvoker
	{
		protected internal static readonly PathInvoker reasonCache = new PathInvoker();
	}
	internal sealed class PathInvokerImageSerializer
	{
		protected internal static readonly PathInvokerImageSerializer reasonCache = new PathInvokerImageSerializer();
	}
	internal sealed class PathInvokerWindowDictionary
	{
		internal static readonly PathInvokerWindowDictionary reasonCache = new PathInvokerWindowDictionary();
	}

	internal sealed class PathLayout
	{
		internal static readonly PathLayout reasonCache = new PathLayout();
	}
	internal sealed class PathLayoutImageSerializer
	{
		protected internal static readonly PathLayoutImageSerializer reasonCache = new PathLayoutImageSerializer();
	}
	internal sealed class PathLayoutWindowDictionary
	{
		internal static readonly PathLayoutWindowDictionary reasonCache = new PathLayoutWindowDictionary();
	}

	internal sealed class PathList
	{
		internal static readonly PathList reasonCache = new PathList();
	}
	internal sealed class PathListImageSerializer
	{
		protected internal static readonly PathListImageSerializer reasonCache = new PathListImageSerializer();
	}
	internal sealed class PathListWindowDictionary
	{
		protected internal static readonly PathListWindowDictionary reasonCache = new PathListWindowDictionary();
	}
	internal sealed class PathLoader
	{
		internal static readonly PathLoader reasonCache = new PathLoader();
	}
	internal sealed class PathLoaderImageSerializer
	{
		internal static readonly PathLoaderImageSerializer reasonCache = new PathLoaderImageSerializer();
	}
	internal sealed class PathLoaderWindowDictionary
	{
		internal static readonly PathLoaderWindowDictionary reasonCache = new PathLoaderWindowDictionary();
	}

	internal sealed class PathManager
	{
		internal static readonly PathManager reasonCache = new PathManager();
	}
	internal sealed class PathManagerImageSerializer
	{
		protected internal static readonly PathManagerImageSerializer reasonCache = new PathManagerImageSerializer();
	}
	internal sealed class PathManagerWindowDictionary
	{
		protected internal static readonly PathManagerWindowDictionary reasonCache = new PathManagerWindowDictionary();
	}

	internal sealed class PathOptions
	{
		internal static readonly PathOptions reasonCache = new PathOptions();
	}
	internal sealed class PathOptionsImageSerializer
	{
		protected internal static readonly PathOptionsImageSerializer reasonCache = new PathOptionsImageSerializer();
	}
	internal sealed class PathOptionsWindowDictionary
	{
		protected internal static readonly PathOptionsWindowDictionary reasonCache = new PathOptionsWindowDictionary();
	}

	internal sealed class PathProvider
	{
		internal static readonly PathProvider reasonCache = new PathProvider();
	}
	internal sealed class PathProviderImageSerializer
	{
		internal static readonly PathProviderImageSerializer reasonCache = new PathProviderImageSerializer();
	}
	internal sealed class PathProviderWindowDictionary
	{
		protected internal static readonly PathProviderWindowDictionary reasonCache = new PathProviderWindowDictionary();
	}

	internal sealed class PathQueue
	{
		protected internal static readonly PathQueue reasonCache = new PathQueue();
	}
	internal sealed class PathQueueImageSerializer
	{
		protected internal static readonly PathQueueImageSerializer reasonCache = new PathQueueImageSerializer();
	}
	internal sealed class PathQueueWindowDictionary
	{
		protected internal static readonly PathQueueWindowDictionary reasonCache = new PathQueueWindowDictionary();
	}

	internal sealed class PathResolver
	{
		internal static readonly PathResolver reasonCache = new PathResolver();
	}
	internal sealed class PathResolverAspectSerializer
	{
		internal static readonly PathResolverAspectSerializer reasonCache = new PathResolverAspectSerializer();
	}
	internal sealed class PathResolverImageSerializer
	{
		protected internal static readonly PathResolverImageSerializer reasonCache = new PathResolverImageSerializer();
	}
	internal sealed class PathResolverWindowDictionary
	{
		protected internal static readonly PathResolverWindowDictionary reasonCache = new PathResolverWindowDictionary();
	}


	/// <summary>
	/// The class is declared with internal, so code outside this assembly cannot name the type. The
	/// field's own modifier, whether internal or protected internal, cannot widen its reach beyond
	/// that.
	/// </summary>
	internal sealed class PathScope
	{
		protected internal static readonly PathScope reasonCache = new PathScope();
	}
	internal sealed class PathScopeImageSerializer
	{
		internal static readonly PathScopeImageSerializer reasonCache = new PathScopeImageSerializer();
	}
	internal sealed class PathScopeWindowDictionary
	{
		protected internal static readonly PathScopeWindowDictionary reasonCache = new PathScopeWindowDictionary();
	}

	internal sealed class PathSerializerAspectSerializer
	{
		internal static readonly PathSerializerAspectSerializer reasonCache = new PathSerializerAspectSerializer();
	}
	internal sealed class PathSerializerImageSerializer
	{
		protected internal static readonly PathSerializerImageSerializer reasonCache = new PathSerializerImageSerializer();
	}
	internal sealed class PathSerializerWindowDictionary
	{
		internal static readonly PathSerializerWindowDictionary reasonCache = new PathSerializerWindowDictionary();
	}

	internal sealed class PathService
	{
		protected internal static readonly PathService reasonCache = new PathService();
	}
	internal sealed class PathServiceImageSerializer
	{
		protected internal static readonly PathServiceImageSerializer reasonCache = new PathServiceImageSerializer();
	}
	internal sealed class PathServiceWindowDictionary
	{
		protected internal static readonly PathServiceWindowDictionary reasonCache = new PathServiceWindowDictionary();
	}

	internal sealed class PathSet
	{
		protected internal static readonly PathSet reasonCache = new PathSet();
	}
	internal sealed class PathSetImageSerializer
	{
		protected internal static readonly PathSetImageSerializer reasonCache = new PathSetImageSerializer();
	}
	internal sealed class PathSetWindowDictionary
	{
		internal static readonly PathSetWindowDictionary reasonCache = new PathSetWindowDictionary();
	}

	internal sealed class PathSettings
	{
		internal static readonly PathSettings reasonCache = new PathSettings();
	}
	internal sealed class PathSettingsImageSerializer
	{
		protected internal static readonly PathSettingsImageSerializer reasonCache = new PathSettingsImageSerializer();
	}
	internal sealed class PathSettingsWindowDictionary
	{
		protected internal static readonly PathSettingsWindowDictionary reasonCache = new PathSettingsWindowDictionary();
	}

	internal sealed class PathSite
	{
		internal static readonly PathSite reasonCache = new PathSite();
	}
	internal sealed class PathSiteImageSerializer
	{
		protected internal static readonly PathSiteImageSerializer reasonCache = new PathSiteImageSerializer();
	}
	internal sealed class PathSiteWindowDictionary
	{
		internal static readonly PathSiteWindowDictionary reasonCache = new PathSiteWindowDictionary();
	}

	internal sealed class PathStack
	{
		internal static readonly PathStack reasonCache = new PathStack();
	}
	internal sealed class PathStackImageSerializer
	{
		protected internal static readonly PathStackImageSerializer reasonCache = new PathStackImageSerializer();
	}
	internal sealed class PathStackWindowDictionary
	{
		internal static readonly PathStackWindowDictionary reasonCache = new PathStackWindowDictionary();
	}

	internal sealed class PathStream
	{
		protected internal static readonly PathStream reasonCache = new PathStream();
	}
	internal sealed class PathStreamImageSerializer
	{
		protected internal static readonly PathStreamImageSerializer reasonCache = new PathStreamImageSerializer();
	}
	internal sealed class PathStreamWindowDictionary
	{
		protected internal static readonly PathStreamWindowDictionary reasonCache = new PathStreamWindowDictionary();
	}

	internal sealed class PathTable
	{
		protected internal static readonly PathTable reasonCache = new PathTable();
	}
	internal sealed class PathTableAspectSerializer
	{
		protected internal static readonly PathTableAspectSerializer reasonCache = new PathTableAspectSerializer();
	}
	internal sealed class PathTableImageSerializer
	{
		protected internal static readonly PathTableImageSerializer reasonCache = new PathTableImageSerializer();
	}
	internal sealed class PathTableWindowDictionary
	{
		protected internal static readonly PathTableWindowDictionary reasonCache = new PathTableWindowDictionary();
	}

	internal sealed class PathToken
	{
		internal static readonly PathToken reasonCache = new PathToken();
	}
	internal sealed class PathTokenImageSerializer
	{
		protected internal static readonly PathTokenImageSerializer reasonCache = new PathTokenImageSerializer();
	}
	internal sealed class PathTokenWindowDictionary
	{
		protected internal static readonly PathTokenWindowDictionary reasonCache = new PathTokenWindowDictionary();
	}

	internal sealed class PathTree
	{
		protected internal static readonly PathTree reasonCache = new PathTree();
	}
	internal sealed class PathTreeImageSerializer
	{
		internal static readonly PathTreeImageSerializer reasonCache = new PathTreeImageSerializer();
	}
	internal sealed class PathTreeWindowDictionary
	{
		protected internal static readonly PathTreeWindowDictionary reasonCache = new PathTreeWindowDictionary();
	}

	internal sealed class PathType
	{
		protected internal static readonly PathType reasonCache = new PathType();
	}
	internal sealed class PathTypeAspectSerializer
	{
		protected internal static readonly PathTypeAspectSerializer reasonCache = new PathTypeAspectSerializer();
	}
	internal sealed class PathTypeImageSerializer
	{
		protected internal static readonly PathTypeImageSerializer reasonCache = new PathTypeImageSerializer();
	}
	internal sealed class PathTypeWindowDictionary
	{
		internal static readonly PathTypeWindowDictionary reasonCache = new PathTypeWindowDictionary();
	}

	internal sealed class PathWindowDictionary
	{
		protected internal static readonly PathWindowDictionary reasonCache = new PathWindowDictionary();
	}
}

namespace PrideZa.SMember
{
	/// <summary>
	/// Reopening the namespace a third time puts the Pciture classes in PrideZa.SMember alongside
	/// the Partition and Path groups. The Pciture name is used as written throughout this block.
	/// </summary>
	internal sealed class Pciture
	{
		protected internal static readonly Pciture reasonCache = new Pciture();
	}

	internal sealed class PcitureAttribute
	{
		internal static readonly PcitureAttribute reasonCache = new PcitureAttribute();
	}
	internal sealed class PcitureAttributeImageSerializer
	{
		protected internal static readonly PcitureAttributeImageSerializer reasonCache = new PcitureAttributeImageSerializer();
	}
	internal sealed class PcitureAttributeWindowDictionary
	{
		internal static readonly PcitureAttributeWindowDictionary reasonCache = new PcitureAttributeWindowDictionary();
	}

	internal sealed class PcitureCollection
	{
		internal static readonly PcitureCollection reasonCache = new PcitureCollection();
	}
	internal sealed class PcitureCollectionImageSerializer
	{
		protected internal static readonly PcitureCollectionImageSerializer reasonCache = new PcitureCollectionImageSerializer();
	}
	internal sealed class PcitureCollectionWindowDictionary
	{
		protected internal static readonly PcitureCollectionWindowDictionary reasonCache = new PcitureCollectionWindowDictionary();
	}

	internal sealed class PcitureContext
	{
		protected internal static readonly PcitureContext reasonCache = new PcitureContext();
	}
	/// <summary>
	/// This is the second class in the file that holds two instances. Here the modifiers are
	/// swapped compared with PartitionSiteImageSerializer: reasonCache is protected internal and
	/// captionCache is internal. Because the class is sealed, both fields still have the same
	/// reach.
	/// </summary>
	internal sealed class PcitureContextImageSerializer
	{
		/// <summary>
		/// This field is declared first, so it is assigned first during type initialization. Its
		/// object is distinct from the one placed in captionCache on the next line.
		/// </summary>
		protected internal static readonly PcitureContextImageSerializer reasonCache = new PcitureContextImageSerializer();
		/// <summary>
		/// PcitureContextImageSerializer.captionCache and reasonCache refer to different objects.
		/// Code that treats the two fields as interchangeable by identity would see them compare
		/// unequal.
		/// </summary>
		internal static readonly PcitureContextImageSerializer captionCache = new PcitureContextImageSerializer();
	}
	internal sealed class PcitureContextWindowDictionary
	{
		protected internal static readonly PcitureContextWindowDictionary reasonCache = new PcitureContextWindowDictionary();
	}

	internal sealed class PcitureConverter
	{
		internal static readonly PcitureConverter reasonCache = new PcitureConverter();
	}
	internal sealed class PcitureConverterImageSerializer
	{
		internal static readonly PcitureConverterImageSerializer reasonCache = new PcitureConverterImageSerializer();
	}
	internal sealed class PcitureConverterWindowDictionary
	{
		protected internal static readonly PcitureConverterWindowDictionary reasonCache = new PcitureConverterWindowDictionary();
	}

	internal sealed class PcitureDesigner
	{
		protected internal static readonly PcitureDesigner reasonCache = new PcitureDesigner();
	}
	internal sealed class PcitureDesignerImageSerializer
	{
		internal static readonly PcitureDesignerImageSerializer reasonCache = new PcitureDesignerImageSerializer();
	}
	internal sealed class PcitureDesignerWindowDictionary
	{
		protected internal static readonly PcitureDesignerWindowDictionary reasonCache = new PcitureDesignerWindowDictionary();
	}

	internal sealed class PcitureDictionary
	{
		internal static readonly PcitureDictionary reasonCache = new PcitureDictionary();
	}
	internal sealed class PcitureDictionaryImageSerializer
	{
		protected internal static readonly PcitureDictionaryImageSerializer reasonCache = new PcitureDictionaryImageSerializer();
	}
	internal sealed class PcitureDictionaryWindowDictionary
	{
		protected internal static readonly PcitureDictionaryWindowDictionary reasonCache = new PcitureDictionaryWindowDictionary();
	}

	internal sealed class PcitureEditor
	{
		internal static readonly PcitureEditor reasonCache = new PcitureEditor();
	}
	internal sealed class PcitureEditorImageSerializer
	{
		protected internal static readonly PcitureEditorImageSerializer reasonCache = new PcitureEditorImageSerializer();
	}
	internal sealed class PcitureEditorWindowDictionary
	{
		protected internal static readonly PcitureEditorWindowDictionary reasonCache = new PcitureEditorWindowDictionary();
	}

	internal sealed class PcitureEventArgs
	{
		internal static readonly PcitureEventArgs reasonCache = new PcitureEventArgs();
	}
	internal sealed class PcitureEventArgsImageSerializer
	{
		internal static readonly PcitureEventArgsImageSerializer reasonCache = new PcitureEventArgsImageSerializer();
	}
	internal sealed class PcitureEventArgsWindowDictionary
	{
		internal static readonly PcitureEventArgsWindowDictionary reasonCache = new PcitureEventArgsWindowDictionary();
	}

	internal sealed class PcitureFactory
	{
		internal static readonly PcitureFactory reasonCache = new PcitureFactory();
	}
	internal sealed class PcitureFactoryAspectSerializer
	{
		internal static readonly PcitureFactoryAspectSerializer reasonCache = new PcitureFactoryAspectSerializer();
	}
	internal sealed class PcitureFactoryImageSerializer
	{
		protected internal static readonly PcitureFactoryImageSerializer reasonCache = new PcitureFactoryImageSerializer();
	}
	internal sealed class PcitureFactoryWindowDictionary
	{
		protected internal static readonly PcitureFactoryWindowDictionary reasonCache = new PcitureFactoryWindowDictionary();
	}

	internal sealed class PcitureHelper
	{
		protected internal static readonly PcitureHelper reasonCache = new PcitureHelper();
	}
	internal sealed class PcitureHelperImageSerializer
	{
		internal static readonly PcitureHelperImageSerializer reasonCache = new PcitureHelperImageSerializer();
	}
	internal sealed class PcitureHelperWindowDictionary
	{
		internal static readonly PcitureHelperWindowDictionary reasonCache = new PcitureHelperWindowDictionary();
	}

	/// <summary>
	/// Like PartitionImageSerializer and PathImageSerializer, this class has no code tie to the
	/// suffixed classes beside it. Each holds its own unrelated instance in reasonCache.
	/// </summary>
	internal sealed class PcitureImageSerializer
	{
		internal static readonly PcitureImageSerializer reasonCache = new PcitureImageSerializer();
	}

	internal sealed class PcitureInfo
	{
		protected internal static readonly PcitureInfo reasonCache = new PcitureInfo();
	}
	internal sealed class PcitureInfoImageSerializer
	{
		protected internal static readonly PcitureInfoImageSerializer reasonCache = new PcitureInfoImageSerializer();
	}
	internal sealed class PcitureInfoWindowDictionary
	{
		protected internal static readonly PcitureInfoWindowDictionary reasonCache = new PcitureInfoWindowDictionary();
	}

	internal sealed class PcitureInvoker
	{
		protected internal static readonly PcitureInvoker reasonCache = new PcitureInvoker();
	}
	internal sealed class PcitureInvokerImageSerializer
	{
		protected internal static readonly PcitureInvokerImageSerializer reasonCache = new PcitureInvokerImageSerializer();
	}
	internal sealed class PcitureInvokerWindowDictionary
	{
		protected internal static readonly PcitureInvokerWindowDictionary reasonCache = new PcitureInvokerWindowDictionary();
	}

	internal sealed class PcitureLayout
	{
		protected internal static readonly PcitureLayout reasonCache = new PcitureLayout();
	}
	internal sealed class PcitureLayoutAspectSerializer
	{
		internal static readonly PcitureLayoutAspectSerializer reasonCache = new PcitureLayoutAspectSerializer();
	}
	internal sealed class PcitureLayoutImageSerializer
	{
		protected internal static readonly PcitureLayoutImageSerializer reasonCache = new PcitureLayoutImageSerializer();
	}
	internal sealed class PcitureLayoutWindowDictionary
	{
		protected internal static readonly PcitureLayoutWindowDictionary reasonCache = new PcitureLayoutWindowDictionary();
	}

	internal sealed class PcitureList
	{
		internal static readonly PcitureList reasonCache = new PcitureList();
	}
	internal sealed class PcitureListImageSerializer
	{
		protected internal static readonly PcitureListImageSerializer reasonCache = new PcitureListImageSerializer();
	}
	internal sealed class PcitureListWindowDictionary
	{
		internal static readonly PcitureListWindowDictionary reasonCache = new PcitureListWindowDictionary();
	}

	internal sealed class PcitureLoader
	{
		protected internal static readonly PcitureLoader reasonCache = new PcitureLoader();
	}
	internal sealed class PcitureLoaderImageSerializer
	{
		internal static readonly PcitureLoaderImageSerializer reasonCache = new PcitureLoaderImageSerializer();
	}
	internal sealed class PcitureLoaderWindowDictionary
	{
		protected internal static readonly PcitureLoaderWindowDictionary reasonCache = new PcitureLoaderWindowDictionary();
	}

	internal sealed class PcitureManager
	{
		internal static readonly PcitureManager reasonCache = new PcitureManager();
	}
	internal sealed class PcitureManagerImageSerializer
	{
		internal static readonly PcitureManagerImageSerializer reasonCache = new PcitureManagerImageSerializer();
	}
	internal sealed class PcitureManagerWindowDictionary
	{
		protected internal static readonly PcitureManagerWindowDictionary reasonCache = new PcitureManagerWindowDictionary();
	}

	internal sealed class PcitureOptions
	{
		internal static readonly PcitureOptions reasonCache = new PcitureOptions();
	}
	internal sealed class PcitureOptionsImageSerializer
	{
		protected internal static readonly PcitureOptionsImageSerializer reasonCache = new PcitureOptionsImageSerializer();
	}
	internal sealed class PcitureOptionsWindowDictionary
	{
		protected internal static readonly PcitureOptionsWindowDictionary reasonCache = new PcitureOptionsWindowDictionary();
	}

	internal sealed class PcitureProvider
	{
		internal static readonly PcitureProvider reasonCache = new PcitureProvider();
	}
	internal sealed class PcitureProviderImageSerializer
	{
		protected internal static readonly PcitureProviderImageSerializer reasonCache = new PcitureProviderImageSerializer();
	}
	internal sealed class PcitureProviderWindowDictionary
	{
		protected internal static readonly PcitureProviderWindowDictionary reasonCache = new PcitureProviderWindowDictionary();
	}

	internal sealed class PcitureQueue
	{
		internal static readonly PcitureQueue reasonCache = new PcitureQueue();
	}
	internal sealed class PcitureQueueImageSerializer
	{
		protected internal static readonly PcitureQueueImageSerializer reasonCache = new PcitureQueueImageSerializer();
	}
	internal sealed class PcitureQueueWindowDictionary
	{
		protected internal static readonly PcitureQueueWindowDictionary reasonCache = new PcitureQueueWindowDictionary();
	}

	internal sealed class PcitureResolver
	{
		internal static readonly PcitureResolver reasonCache = new PcitureResolver();
	}
	internal sealed class PcitureResolverImageSerializer
	{
		internal static readonly PcitureResolverImageSerializer reasonCache = new PcitureResolverImageSerializer();
	}
	internal sealed class PcitureResolverWindowDictionary
	{
		protected internal static readonly PcitureResolverWindowDictionary reasonCache = new PcitureResolverWindowDictionary();
	}

	internal sealed class PcitureScope
	{
		internal static readonly PcitureScope reasonCache = new PcitureScope();
	}
	internal sealed class PcitureScopeImageSerializer
	{
		internal static readonly PcitureScopeImageSerializer reasonCache = new PcitureScopeImageSerializer();
	}
	internal sealed class PcitureScopeWindowDictionary
	{
		internal static readonly PcitureScopeWindowDictionary reasonCache = new PcitureScopeWindowDictionary();
	}

	/// <summary>
	/// Creating this object runs only the default constructor inherited from object. Type
	/// initialization therefore has no side effects beyond allocating the instance.
	/// </summary>
	internal sealed class PcitureSerializer
	{
		protected internal static readonly PcitureSerializer reasonCache = new PcitureSerializer();
	}
	internal sealed class PcitureSerializerImageSerializer
	{
		internal static readonly PcitureSerializerImageSerializer reasonCache = new PcitureSerializerImageSerializer();
	}
	internal sealed class PcitureSerializerWindowDictionary
	{
		protected internal static readonly PcitureSerializerWindowDictionary reasonCache = new PcitureSerializerWindowDictionary();
	}

	internal sealed class PcitureService
	{
		internal static readonly PcitureService reasonCache = new PcitureService();
	}
	internal sealed class PcitureServiceAspectSerializer
	{
		protected internal static readonly PcitureServiceAspectSerializer reasonCache = new PcitureServiceAspectSerializer();
	}
	internal sealed class PcitureServiceImageSerializer
	{
		protected internal static readonly PcitureServiceImageSerializer reasonCache = new PcitureServiceImageSerializer();
	}
	internal sealed class PcitureServiceWindowDictionary
	{
		protected internal static readonly PcitureServiceWindowDictionary reasonCache = new PcitureServiceWindowDictionary();
	}

	internal sealed class PcitureSet
	{
		internal static readonly PcitureSet reasonCache = new PcitureSet();
	}
	internal sealed class PcitureSetImageSerializer
	{
		protected internal static readonly PcitureSetImageSerializer reasonCache = new PcitureSetImageSerializer();
	}
	internal sealed class PcitureSetWindowDictionary
	{
		protected internal static readonly PcitureSetWindowDictionary reasonCache = new PcitureSetWindowDictionary();
	}

	internal sealed class PcitureSettings
	{
		protected internal static readonly PcitureSettings reasonCache = new PcitureSettings();
	}
	internal sealed class PcitureSettingsImageSerializer
	{
		protected internal static readonly PcitureSettingsImageSerializer reasonCache = new PcitureSettingsImageSerializer();
	}
	internal sealed class PcitureSettingsWindowDictionary
	{
		internal static readonly PcitureSettingsWindowDictionary reasonCache = new PcitureSettingsWindowDictionary();
	}

	internal sealed class PcitureSite
	{
		protected internal static readonly PcitureSite reasonCache = new PcitureSite();
	}
	internal sealed class PcitureSiteImageSerializer
	{
		internal static readonly PcitureSiteImageSerializer reasonCache = new PcitureSiteImageSerializer();
	}
	internal sealed class PcitureSiteWindowDictionary
	{
		protected internal static readonly PcitureSiteWindowDictionary reasonCache = new PcitureSiteWindowDictionary();
	}

	internal sealed class PcitureStack
	{
		protected internal static readonly PcitureStack reasonCache = new PcitureStack();
	}
	internal sealed class PcitureStackImageSerializer
	{
		internal static readonly PcitureStackImageSerializer reasonCache = new PcitureStackImageSerializer();
	}
	internal sealed class PcitureStackWindowDictionary
	{
		protected internal static readonly PcitureStackWindowDictionary reasonCache = new PcitureStackWindowDictionary();
	}

	internal sealed class PcitureStream
	{
		protected internal static readonly PcitureStream reasonCache = new PcitureStream();
	}
	internal sealed class PcitureStreamImageSerializer
	{
		internal static readonly PcitureStreamImageSerializer reasonCache = new PcitureStreamImageSerializer();
	}
	internal sealed class PcitureStreamWindowDictionary
	{
		protected internal static readonly PcitureStreamWindowDictionary reasonCache = new PcitureStreamWindowDictionary();
	}

	/// <summary>
	/// The final class in the file has the same shape as the rest. One static readonly reasonCache
	/// holds a PcitureTable that is created when the type initializes and kept for the process
	/// lifetime.
	/// </summary>
	internal sealed class PcitureTable
	{
		protected internal static readonly PcitureTable reasonCache = new PcitureTable();
	}
}
