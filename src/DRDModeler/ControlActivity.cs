/*
 * Declares a family of empty internal sealed types, each publishing one or two static readonly
 * objects of its own type under the names outputMap and, for some, uriCache. None of the types has
 * instance fields or methods, so two of these objects differ only by reference identity. The
 * runtime creates each field's object while initializing the type, no later than the first read of
 * one of its static fields, so callers need no setup step or call order before using a field. No
 * type here refers to another, so each one initializes independently of the rest.
 */
namespace DRDModeler;

/// <summary>
/// No constructor is declared, so the compiler adds a public parameterless one. Other code in the
/// assembly can therefore create more Control objects, which makes outputMap one shared instance
/// rather than the only possible one.
/// </summary>
internal sealed class Control
{
    /// <summary>
    /// There is no static constructor, so the runtime may initialize the type early, but never
    /// later than the first access to this field. Because the field is readonly, only its
    /// initializer assigns it, and every reader on any thread gets the same object for the rest of
    /// the process.
    /// </summary>
    internal static readonly Control outputMap = new();
}

internal sealed class ControlAttribute
{
    /// <summary>
    /// The protected part of this modifier grants nothing on a sealed class, because no derived
    /// class can exist. The field is reachable exactly as an internal one would be.
    /// </summary>
    protected internal static readonly ControlAttribute outputMap = new();

    /// <summary>
    /// This is a second, distinct object. Static initializers run in textual order, so outputMap is
    /// created first. The class overrides neither Equals nor ==, so the two fields compare unequal
    /// both by reference and by Equals.
    /// </summary>
    internal static readonly ControlAttribute uriCache = new();
}

internal sealed class ControlAttributePartitionStack
{
    internal static readonly ControlAttributePartitionStack outputMap = new();
}

internal sealed class ControlAttributeToolboxSettings
{
    protected internal static readonly ControlAttributeToolboxSettings outputMap = new();
}

internal sealed class ControlCollection
{
    protected internal static readonly ControlCollection outputMap = new();
}

internal sealed class ControlCollectionPartitionStack
{
    internal static readonly ControlCollectionPartitionStack outputMap = new();
}

internal sealed class ControlCollectionToolboxSettings
{
    protected internal static readonly ControlCollectionToolboxSettings outputMap = new();
}

internal sealed class ControlContext
{
    protected internal static readonly ControlContext outputMap = new();
}

internal sealed class ControlContextPartitionStack
{
    internal static readonly ControlContextPartitionStack outputMap = new();
}

internal sealed class ControlContextToolboxSettings
{
    protected internal static readonly ControlContextToolboxSettings outputMap = new();
}

internal sealed class ControlConverter
{
    protected internal static readonly ControlConverter outputMap = new();
}

internal sealed class ControlConverterPartitionStack
{
    internal static readonly ControlConverterPartitionStack outputMap = new();
}

internal sealed class ControlConverterToolboxSettings
{
    internal static readonly ControlConverterToolboxSettings outputMap = new();
}

internal sealed class ControlDesigner
{
    protected internal static readonly ControlDesigner outputMap = new();
}

/// <summary>
/// The type holds no entries, keys or lookup methods. Its single static field is its only member.
/// </summary>
internal sealed class ControlDesignerActivityDictionary
{
    protected internal static readonly ControlDesignerActivityDictionary outputMap = new();
}

internal sealed class ControlDesignerPartitionStack
{
    internal static readonly ControlDesignerPartitionStack outputMap = new();
}

internal sealed class ControlDesignerToolboxSettings
{
    protected internal static readonly ControlDesignerToolboxSettings outputMap = new();
}

internal sealed class ControlDictionary
{
    internal static readonly ControlDictionary outputMap = new();
}

internal sealed class ControlDictionaryPartitionStack
{
    protected internal static readonly ControlDictionaryPartitionStack outputMap = new();
}

internal sealed class ControlDictionaryToolboxSettings
{
    internal static readonly ControlDictionaryToolboxSettings outputMap = new();

    /// <summary>
    /// The modifiers are swapped compared with ControlAttribute: here outputMap is internal and
    /// uriCache is protected internal. On a sealed type both fields are reachable from the same
    /// code.
    /// </summary>
    protected internal static readonly ControlDictionaryToolboxSettings uriCache = new();
}

internal sealed class ControlEditor
{
    internal static readonly ControlEditor outputMap = new();
}

internal sealed class ControlEditorPartitionStack
{
    internal static readonly ControlEditorPartitionStack outputMap = new();
}

internal sealed class ControlEditorToolboxSettings
{
    protected internal static readonly ControlEditorToolboxSettings outputMap = new();
}

internal sealed class ControlEventArgs
{
    protected internal static readonly ControlEventArgs outputMap = new();
}

internal sealed class ControlEventArgsPartitionStack
{
    protected internal static readonly ControlEventArgsPartitionStack outputMap = new();
}

internal sealed class ControlEventArgsToolboxSettings
{
    internal static readonly ControlEventArgsToolboxSettings outputMap = new();
}

internal sealed class ControlFactory
{
    internal static readonly ControlFactory outputMap = new();
}

internal sealed class ControlFactoryPartitionStack
{
    internal static readonly ControlFactoryPartitionStack outputMap = new();
}

internal sealed class ControlFactoryToolboxSettings
{
    protected internal static readonly ControlFactoryToolboxSettings outputMap = new();
}

internal sealed class ControlHelper
{
    internal static readonly ControlHelper outputMap = new();
}

internal sealed class ControlHelperPartitionStack
{
    protected internal static readonly ControlHelperPartitionStack outputMap = new();
}

internal sealed class ControlHelperToolboxSettings
{
    protected internal static readonly ControlHelperToolboxSettings outputMap = new();
}

internal sealed class ControlInfo
{
    protected internal static readonly ControlInfo outputMap = new();
}

internal sealed class ControlInfoPartitionStack
{
    protected internal static readonly ControlInfoPartitionStack outputMap = new();
}

internal sealed class ControlInfoToolboxSettings
{
    internal static readonly ControlInfoToolboxSettings outputMap = new();
}

internal sealed class ControlInvoker
{
    internal static readonly ControlInvoker outputMap = new();
}

internal sealed class ControlInvokerPartitionStack
{
    internal static readonly ControlInvokerPartitionStack outputMap = new();

    protected internal static readonly ControlInvokerPartitionStack uriCache = new();
}

internal sealed class ControlInvokerToolboxSettings
{
    protected internal static readonly ControlInvokerToolboxSettings outputMap = new();
}

internal sealed class ControlLayout
{
    protected internal static readonly ControlLayout outputMap = new();
}

internal sealed class ControlLayoutPartitionStack
{
    internal static readonly ControlLayoutPartitionStack outputMap = new();

    protected internal static readonly ControlLayoutPartitionStack uriCache = new();
}

internal sealed class ControlLayoutToolboxSettings
{
    internal static readonly ControlLayoutToolboxSettings outputMap = new();
}

internal sealed class ControlList
{
    protected internal static readonly ControlList outputMap = new();

    internal static readonly ControlList uriCache = new();
}

internal sealed class ControlListActivityDictionary
{
    internal static readonly ControlListActivityDictionary outputMap = new();
}

internal sealed class ControlListPartitionStack
{
    protected internal static readonly ControlListPartitionStack outputMap = new();
}

internal sealed class ControlListToolboxSettings
{
    protected internal static readonly ControlListToolboxSettings outputMap = new();
}

internal sealed class ControlLoader
{
    internal static readonly ControlLoader outputMap = new();
}

internal sealed class ControlLoaderActivityDictionary
{
    protected internal static readonly ControlLoaderActivityDictionary outputMap = new();
}

internal sealed class ControlLoaderPartitionStack
{
    internal static readonly ControlLoaderPartitionStack outputMap = new();
}

internal sealed class ControlLoaderToolboxSettings
{
    internal static readonly ControlLoaderToolboxSettings outputMap = new();
}

internal sealed class ControlManager
{
    protected internal static readonly ControlManager outputMap = new();
}

internal sealed class ControlManagerPartitionStack
{
    protected internal static readonly ControlManagerPartitionStack outputMap = new();
}

internal sealed class ControlManagerToolboxSettings
{
    internal static readonly ControlManagerToolboxSettings outputMap = new();
}

internal sealed class ControlOptions
{
    protected internal static readonly ControlOptions outputMap = new();
}

internal sealed class ControlOptionsPartitionStack
{
    internal static readonly ControlOptionsPartitionStack outputMap = new();
}

internal sealed class ControlOptionsToolboxSettings
{
    protected internal static readonly ControlOptionsToolboxSettings outputMap = new();
}

internal sealed class ControlPartitionStack
{
    protected internal static readonly ControlPartitionStack outputMap = new();
}

internal sealed class ControlProvider
{
    internal static readonly ControlProvider outputMap = new();
}

internal sealed class ControlProviderPartitionStack
{
    protected internal static readonly ControlProviderPartitionStack outputMap = new();
}

internal sealed class ControlProviderToolboxSettings
{
    internal static readonly ControlProviderToolboxSettings outputMap = new();
}

internal sealed class ControlQueue
{
    protected internal static readonly ControlQueue outputMap = new();
}

internal sealed class ControlQueuePartitionStack
{
    protected internal static readonly ControlQueuePartitionStack outputMap = new();
}

internal sealed class ControlQueueToolboxSettings
{
    internal static readonly ControlQueueToolboxSettings outputMap = new();
}

internal sealed class ControlResolver
{
    protected internal static readonly ControlResolver outputMap = new();
}

internal sealed class ControlResolverPartitionStack
{
    internal static readonly ControlResolverPartitionStack outputMap = new();
}

internal sealed class ControlResolverToolboxSettings
{
    internal static readonly ControlResolverToolboxSettings outputMap = new();
}

internal sealed class ControlScope
{
    internal static readonly ControlScope outputMap = new();
}

internal sealed class ControlScopeActivityDictionary
{
    internal static readonly ControlScopeActivityDictionary outputMap = new();
}

internal sealed class ControlScopePartitionStack
{
    protected internal static readonly ControlScopePartitionStack outputMap = new();

    internal static readonly ControlScopePartitionStack uriCache = new();
}

internal sealed class ControlScopeToolboxSettings
{
    protected internal static readonly ControlScopeToolboxSettings outputMap = new();
}

internal sealed class ControlSerializer
{
    protected internal static readonly ControlSerializer outputMap = new();
}

internal sealed class ControlSerializerPartitionStack
{
    internal static readonly ControlSerializerPartitionStack outputMap = new();
}

internal sealed class ControlSerializerToolboxSettings
{
    internal static readonly ControlSerializerToolboxSettings outputMap = new();
}

internal sealed class ControlService
{
    internal static readonly ControlService outputMap = new();
}

internal sealed class ControlServicePartitionStack
{
    internal static readonly ControlServicePartitionStack outputMap = new();
}

internal sealed class ControlServiceToolboxSettings
{
    protected internal static readonly ControlServiceToolboxSettings outputMap = new();
}

internal sealed class ControlSet
{
    protected internal static readonly ControlSet outputMap = new();
}

internal sealed class ControlSetPartitionStack
{
    protected internal static readonly ControlSetPartitionStack outputMap = new();
}

internal sealed class ControlSetToolboxSettings
{
    protected internal static readonly ControlSetToolboxSettings outputMap = new();
}

internal sealed class ControlSettings
{
    protected internal static readonly ControlSettings outputMap = new();
}

internal sealed class ControlSettingsPartitionStack
{
    protected internal static readonly ControlSettingsPartitionStack outputMap = new();
}

internal sealed class ControlSettingsToolboxSettings
{
    internal static readonly ControlSettingsToolboxSettings outputMap = new();
}

internal sealed class ControlSite
{
    internal static readonly ControlSite outputMap = new();
}

internal sealed class ControlSitePartitionStack
{
    internal static readonly ControlSitePartitionStack outputMap = new();
}

internal sealed class ControlSiteToolboxSettings
{
    protected internal static readonly ControlSiteToolboxSettings outputMap = new();
}

internal sealed class ControlStack
{
    internal static readonly ControlStack outputMap = new();
}

internal sealed class ControlStackPartitionStack
{
    protected internal static readonly ControlStackPartitionStack outputMap = new();
}

internal sealed class ControlStackToolboxSettings
{
    internal static readonly ControlStackToolboxSettings outputMap = new();
}

internal sealed class ControlStream
{
    protected internal static readonly ControlStream outputMap = new();
}

internal sealed class ControlStreamPartitionStack
{
    protected internal static readonly ControlStreamPartitionStack outputMap = new();
}

internal sealed class ControlStreamToolboxSettings
{
    internal static readonly ControlStreamToolboxSettings outputMap = new();
}

internal sealed class ControlTable
{
    protected internal static readonly ControlTable outputMap = new();
}

internal sealed class ControlTablePartitionStack
{
    internal static readonly ControlTablePartitionStack outputMap = new();
}

internal sealed class ControlTableToolboxSettings
{
    protected internal static readonly ControlTableToolboxSettings outputMap = new();
}

internal sealed class ControlToken
{
    protected internal static readonly ControlToken outputMap = new();
}

internal sealed class ControlTokenPartitionStack
{
    internal static readonly ControlTokenPartitionStack outputMap = new();
}

internal sealed class ControlTokenToolboxSettings
{
    protected internal static readonly ControlTokenToolboxSettings outputMap = new();
}

internal sealed class ControlToolboxSettings
{
    protected internal static readonly ControlToolboxSettings outputMap = new();
}

internal sealed class ControlTree
{
    protected internal static readonly ControlTree outputMap = new();
}

internal sealed class ControlTreePartitionStack
{
    internal static readonly ControlTreePartitionStack outputMap = new();
}

internal sealed class ControlTreeToolboxSettings
{
    internal static readonly ControlTreeToolboxSettings outputMap = new();
}

internal sealed class ControlType
{
    protected internal static readonly ControlType outputMap = new();

    /// <summary>
    /// The field's type is the sealed class itself, so the object it holds is always exactly a
    /// ControlType and never a subtype.
    /// </summary>
    internal static readonly ControlType uriCache = new();
}

internal sealed class ControlTypeActivityDictionary
{
    internal static readonly ControlTypeActivityDictionary outputMap = new();
}

internal sealed class ControlTypePartitionStack
{
    protected internal static readonly ControlTypePartitionStack outputMap = new();

    internal static readonly ControlTypePartitionStack uriCache = new();
}

internal sealed class ControlTypeToolboxSettings
{
    protected internal static readonly ControlTypeToolboxSettings outputMap = new();
}
