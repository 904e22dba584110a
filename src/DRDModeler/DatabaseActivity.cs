/*
 * Builds another set of empty internal sealed classes, each holding one or two static readonly
 * objects of its own type that the runtime allocates during type initialization. Code reaches an
 * object only by naming its field, and nothing registers, links or orders these types. The field
 * values cannot be reassigned once initialization finishes.
 */
namespace DRDModeler;

/// <summary>
/// An instance has no fields or methods of its own. Its only observable behaviour is its identity
/// plus what it inherits from object: ToString returns the full type name, and Equals and
/// GetHashCode are reference-based.
/// </summary>
internal sealed class Database
{
    protected internal static readonly Database outputMap = new();
}

internal sealed class DatabaseAttribute
{
    internal static readonly DatabaseAttribute outputMap = new();
}

internal sealed class DatabaseAttributeActivityDictionary
{
    protected internal static readonly DatabaseAttributeActivityDictionary outputMap = new();

    /// <summary>
    /// Reading either field runs the one type initializer for the class, and that initializer
    /// executes every static initializer. Touching outputMap alone therefore also creates uriCache,
    /// and the reverse holds too.
    /// </summary>
    internal static readonly DatabaseAttributeActivityDictionary uriCache = new();
}

internal sealed class DatabaseAttributePartitionStack
{
    protected internal static readonly DatabaseAttributePartitionStack outputMap = new();
}

internal sealed class DatabaseAttributeToolboxSettings
{
    internal static readonly DatabaseAttributeToolboxSettings outputMap = new();
}

internal sealed class DatabaseCollection
{
    internal static readonly DatabaseCollection outputMap = new();
}

internal sealed class DatabaseCollectionPartitionStack
{
    internal static readonly DatabaseCollectionPartitionStack outputMap = new();
}

internal sealed class DatabaseCollectionToolboxSettings
{
    internal static readonly DatabaseCollectionToolboxSettings outputMap = new();
}

internal sealed class DatabaseContext
{
    internal static readonly DatabaseContext outputMap = new();
}

internal sealed class DatabaseContextPartitionStack
{
    internal static readonly DatabaseContextPartitionStack outputMap = new();

    protected internal static readonly DatabaseContextPartitionStack uriCache = new();
}

internal sealed class DatabaseContextToolboxSettings
{
    internal static readonly DatabaseContextToolboxSettings outputMap = new();
}

internal sealed class DatabaseConverter
{
    protected internal static readonly DatabaseConverter outputMap = new();
}

internal sealed class DatabaseConverterPartitionStack
{
    protected internal static readonly DatabaseConverterPartitionStack outputMap = new();
}

internal sealed class DatabaseConverterToolboxSettings
{
    internal static readonly DatabaseConverterToolboxSettings outputMap = new();

    protected internal static readonly DatabaseConverterToolboxSettings uriCache = new();
}

internal sealed class DatabaseDesigner
{
    protected internal static readonly DatabaseDesigner outputMap = new();
}

internal sealed class DatabaseDesignerPartitionStack
{
    protected internal static readonly DatabaseDesignerPartitionStack outputMap = new();
}

internal sealed class DatabaseDesignerToolboxSettings
{
    protected internal static readonly DatabaseDesignerToolboxSettings outputMap = new();
}

internal sealed class DatabaseDictionary
{
    internal static readonly DatabaseDictionary outputMap = new();
}

internal sealed class DatabaseDictionaryPartitionStack
{
    internal static readonly DatabaseDictionaryPartitionStack outputMap = new();
}

internal sealed class DatabaseDictionaryToolboxSettings
{
    internal static readonly DatabaseDictionaryToolboxSettings outputMap = new();
}

internal sealed class DatabaseEditor
{
    protected internal static readonly DatabaseEditor outputMap = new();
}

internal sealed class DatabaseEditorActivityDictionary
{
    protected internal static readonly DatabaseEditorActivityDictionary outputMap = new();
}

internal sealed class DatabaseEditorPartitionStack
{
    internal static readonly DatabaseEditorPartitionStack outputMap = new();

    protected internal static readonly DatabaseEditorPartitionStack uriCache = new();
}

internal sealed class DatabaseEditorToolboxSettings
{
    protected internal static readonly DatabaseEditorToolboxSettings outputMap = new();
}

internal sealed class DatabaseEventArgs
{
    internal static readonly DatabaseEventArgs outputMap = new();
}

internal sealed class DatabaseEventArgsPartitionStack
{
    protected internal static readonly DatabaseEventArgsPartitionStack outputMap = new();
}

internal sealed class DatabaseEventArgsToolboxSettings
{
    protected internal static readonly DatabaseEventArgsToolboxSettings outputMap = new();
}

internal sealed class DatabaseFactory
{
    internal static readonly DatabaseFactory outputMap = new();
}

internal sealed class DatabaseFactoryPartitionStack
{
    internal static readonly DatabaseFactoryPartitionStack outputMap = new();
}

internal sealed class DatabaseFactoryToolboxSettings
{
    protected internal static readonly DatabaseFactoryToolboxSettings outputMap = new();
}

internal sealed class DatabaseHelper
{
    internal static readonly DatabaseHelper outputMap = new();
}

internal sealed class DatabaseHelperActivityDictionary
{
    protected internal static readonly DatabaseHelperActivityDictionary outputMap = new();
}

internal sealed class DatabaseHelperPartitionStack
{
    internal static readonly DatabaseHelperPartitionStack outputMap = new();
}

internal sealed class DatabaseHelperToolboxSettings
{
    protected internal static readonly DatabaseHelperToolboxSettings outputMap = new();
}

internal sealed class DatabaseInfo
{
    protected internal static readonly DatabaseInfo outputMap = new();
}

internal sealed class DatabaseInfoPartitionStack
{
    protected internal static readonly DatabaseInfoPartitionStack outputMap = new();

    internal static readonly DatabaseInfoPartitionStack uriCache = new();
}

internal sealed class DatabaseInfoToolboxSettings
{
    protected internal static readonly DatabaseInfoToolboxSettings outputMap = new();
}

internal sealed class DatabaseInvoker
{
    internal static readonly DatabaseInvoker outputMap = new();
}

internal sealed class DatabaseInvokerPartitionStack
{
    protected internal static readonly DatabaseInvokerPartitionStack outputMap = new();
}

internal sealed class DatabaseInvokerToolboxSettings
{
    protected internal static readonly DatabaseInvokerToolboxSettings outputMap = new();
}

internal sealed class DatabaseLayout
{
    protected internal static readonly DatabaseLayout outputMap = new();
}

internal sealed class DatabaseLayoutPartitionStack
{
    protected internal static readonly DatabaseLayoutPartitionStack outputMap = new();
}

internal sealed class DatabaseLayoutToolboxSettings
{
    internal static readonly DatabaseLayoutToolboxSettings outputMap = new();
}

internal sealed class DatabaseList
{
    protected internal static readonly DatabaseList outputMap = new();
}

internal sealed class DatabaseListActivityDictionary
{
    protected internal static readonly DatabaseListActivityDictionary outputMap = new();
}

internal sealed class DatabaseListPartitionStack
{
    internal static readonly DatabaseListPartitionStack outputMap = new();
}

internal sealed class DatabaseListToolboxSettings
{
    protected internal static readonly DatabaseListToolboxSettings outputMap = new();
}

internal sealed class DatabaseLoader
{
    internal static readonly DatabaseLoader outputMap = new();
}

internal sealed class DatabaseLoaderPartitionStack
{
    protected internal static readonly DatabaseLoaderPartitionStack outputMap = new();
}

internal sealed class DatabaseLoaderToolboxSettings
{
    protected internal static readonly DatabaseLoaderToolboxSettings outputMap = new();

    internal static readonly DatabaseLoaderToolboxSettings uriCache = new();
}

internal sealed class DatabaseManager
{
    protected internal static readonly DatabaseManager outputMap = new();
}

internal sealed class DatabaseManagerPartitionStack
{
    protected internal static readonly DatabaseManagerPartitionStack outputMap = new();
}

internal sealed class DatabaseManagerToolboxSettings
{
    protected internal static readonly DatabaseManagerToolboxSettings outputMap = new();
}

internal sealed class DatabaseOptions
{
    internal static readonly DatabaseOptions outputMap = new();
}

internal sealed class DatabaseOptionsPartitionStack
{
    protected internal static readonly DatabaseOptionsPartitionStack outputMap = new();

    /// <summary>
    /// Static initializers run in textual order, so when the type initializes uriCache is assigned
    /// after outputMap.
    /// </summary>
    internal static readonly DatabaseOptionsPartitionStack uriCache = new();
}

internal sealed class DatabaseOptionsToolboxSettings
{
    protected internal static readonly DatabaseOptionsToolboxSettings outputMap = new();
}

internal sealed class DatabasePartitionStack
{
    internal static readonly DatabasePartitionStack outputMap = new();
}

internal sealed class DatabaseProvider
{
    protected internal static readonly DatabaseProvider outputMap = new();
}

internal sealed class DatabaseProviderPartitionStack
{
    protected internal static readonly DatabaseProviderPartitionStack outputMap = new();
}

internal sealed class DatabaseProviderToolboxSettings
{
    internal static readonly DatabaseProviderToolboxSettings outputMap = new();
}

internal sealed class DatabaseQueue
{
    internal static readonly DatabaseQueue outputMap = new();
}

internal sealed class DatabaseQueuePartitionStack
{
    protected internal static readonly DatabaseQueuePartitionStack outputMap = new();
}

internal sealed class DatabaseQueueToolboxSettings
{
    protected internal static readonly DatabaseQueueToolboxSettings outputMap = new();
}

internal sealed class DatabaseResolver
{
    internal static readonly DatabaseResolver outputMap = new();
}

internal sealed class DatabaseResolverPartitionStack
{
    protected internal static readonly DatabaseResolverPartitionStack outputMap = new();
}

internal sealed class DatabaseResolverToolboxSettings
{
    protected internal static readonly DatabaseResolverToolboxSettings outputMap = new();
}

internal sealed class DatabaseScope
{
    protected internal static readonly DatabaseScope outputMap = new();
}

internal sealed class DatabaseScopeActivityDictionary
{
    protected internal static readonly DatabaseScopeActivityDictionary outputMap = new();
}

internal sealed class DatabaseScopePartitionStack
{
    internal static readonly DatabaseScopePartitionStack outputMap = new();
}

internal sealed class DatabaseScopeToolboxSettings
{
    internal static readonly DatabaseScopeToolboxSettings outputMap = new();
}

internal sealed class DatabaseSerializer
{
    internal static readonly DatabaseSerializer outputMap = new();
}

internal sealed class DatabaseSerializerPartitionStack
{
    protected internal static readonly DatabaseSerializerPartitionStack outputMap = new();
}

internal sealed class DatabaseSerializerToolboxSettings
{
    protected internal static readonly DatabaseSerializerToolboxSettings outputMap = new();
}

internal sealed class DatabaseService
{
    protected internal static readonly DatabaseService outputMap = new();
}

internal sealed class DatabaseServicePartitionStack
{
    protected internal static readonly DatabaseServicePartitionStack outputMap = new();
}

internal sealed class DatabaseServiceToolboxSettings
{
    protected internal static readonly DatabaseServiceToolboxSettings outputMap = new();
}

internal sealed class DatabaseSet
{
    internal static readonly DatabaseSet outputMap = new();
}

internal sealed class DatabaseSetPartitionStack
{
    internal static readonly DatabaseSetPartitionStack outputMap = new();
}

internal sealed class DatabaseSetToolboxSettings
{
    protected internal static readonly DatabaseSetToolboxSettings outputMap = new();
}

internal sealed class DatabaseSettings
{
    internal static readonly DatabaseSettings outputMap = new();
}

internal sealed class DatabaseSettingsPartitionStack
{
    protected internal static readonly DatabaseSettingsPartitionStack outputMap = new();
}

internal sealed class DatabaseSettingsToolboxSettings
{
    protected internal static readonly DatabaseSettingsToolboxSettings outputMap = new();
}

internal sealed class DatabaseSite
{
    protected internal static readonly DatabaseSite outputMap = new();
}

internal sealed class DatabaseSitePartitionStack
{
    protected internal static readonly DatabaseSitePartitionStack outputMap = new();
}

internal sealed class DatabaseSiteToolboxSettings
{
    internal static readonly DatabaseSiteToolboxSettings outputMap = new();
}

internal sealed class DatabaseStack
{
    internal static readonly DatabaseStack outputMap = new();
}

internal sealed class DatabaseStackPartitionStack
{
    internal static readonly DatabaseStackPartitionStack outputMap = new();
}

internal sealed class DatabaseStackToolboxSettings
{
    protected internal static readonly DatabaseStackToolboxSettings outputMap = new();
}

internal sealed class DatabaseStream
{
    protected internal static readonly DatabaseStream outputMap = new();
}

internal sealed class DatabaseStreamPartitionStack
{
    internal static readonly DatabaseStreamPartitionStack outputMap = new();
}

internal sealed class DatabaseStreamToolboxSettings
{
    protected internal static readonly DatabaseStreamToolboxSettings outputMap = new();
}

internal sealed class DatabaseTable
{
    protected internal static readonly DatabaseTable outputMap = new();
}

internal sealed class DatabaseTablePartitionStack
{
    internal static readonly DatabaseTablePartitionStack outputMap = new();
}

internal sealed class DatabaseTableToolboxSettings
{
    internal static readonly DatabaseTableToolboxSettings outputMap = new();
}

internal sealed class DatabaseToken
{
    internal static readonly DatabaseToken outputMap = new();
}

internal sealed class DatabaseTokenPartitionStack
{
    protected internal static readonly DatabaseTokenPartitionStack outputMap = new();
}

internal sealed class DatabaseTokenToolboxSettings
{
    protected internal static readonly DatabaseTokenToolboxSettings outputMap = new();
}

internal sealed class DatabaseToolboxSettings
{
    protected internal static readonly DatabaseToolboxSettings outputMap = new();
}

internal sealed class DatabaseTree
{
    internal static readonly DatabaseTree outputMap = new();
}

internal sealed class DatabaseTreePartitionStack
{
    internal static readonly DatabaseTreePartitionStack outputMap = new();
}

internal sealed class DatabaseTreeToolboxSettings
{
    protected internal static readonly DatabaseTreeToolboxSettings outputMap = new();
}

internal sealed class DatabaseType
{
    protected internal static readonly DatabaseType outputMap = new();
}

internal sealed class DatabaseTypePartitionStack
{
    internal static readonly DatabaseTypePartitionStack outputMap = new();
}

internal sealed class DatabaseTypeToolboxSettings
{
    /// <summary>
    /// If the allocation in a static initializer threw, the type initializer would fail, and every
    /// later access to the type would throw TypeInitializationException. Otherwise the field is
    /// non-null from initialization onward.
    /// </summary>
    internal static readonly DatabaseTypeToolboxSettings outputMap = new();
}
