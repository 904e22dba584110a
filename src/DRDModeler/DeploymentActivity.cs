/*
 * Applies the same construction to a further group of names. Each internal sealed class has no
 * instance state and exposes a static readonly object of itself, and some add a second, separate
 * object named uriCache. The runtime creates these objects during type initialization, and they
 * cannot be replaced afterwards.
 */
namespace DRDModeler;

internal sealed class Deployment
{
    internal static readonly Deployment outputMap = new();
}

internal sealed class DeploymentAttribute
{
    protected internal static readonly DeploymentAttribute outputMap = new();

    /// <summary>
    /// The class defines no operator ==, so comparing this field with outputMap using == tests
    /// reference equality and yields false.
    /// </summary>
    internal static readonly DeploymentAttribute uriCache = new();
}

internal sealed class DeploymentAttributeActivityDictionary
{
    internal static readonly DeploymentAttributeActivityDictionary outputMap = new();
}

internal sealed class DeploymentAttributePartitionStack
{
    protected internal static readonly DeploymentAttributePartitionStack outputMap = new();
}

internal sealed class DeploymentAttributeToolboxSettings
{
    internal static readonly DeploymentAttributeToolboxSettings outputMap = new();

    protected internal static readonly DeploymentAttributeToolboxSettings uriCache = new();
}

internal sealed class DeploymentCollection
{
    protected internal static readonly DeploymentCollection outputMap = new();
}

internal sealed class DeploymentCollectionPartitionStack
{
    internal static readonly DeploymentCollectionPartitionStack outputMap = new();
}

internal sealed class DeploymentCollectionToolboxSettings
{
    protected internal static readonly DeploymentCollectionToolboxSettings outputMap = new();
}

internal sealed class DeploymentContext
{
    protected internal static readonly DeploymentContext outputMap = new();
}

internal sealed class DeploymentContextPartitionStack
{
    internal static readonly DeploymentContextPartitionStack outputMap = new();
}

internal sealed class DeploymentContextToolboxSettings
{
    protected internal static readonly DeploymentContextToolboxSettings outputMap = new();
}

internal sealed class DeploymentConverter
{
    protected internal static readonly DeploymentConverter outputMap = new();
}

internal sealed class DeploymentConverterPartitionStack
{
    internal static readonly DeploymentConverterPartitionStack outputMap = new();
}

internal sealed class DeploymentConverterToolboxSettings
{
    protected internal static readonly DeploymentConverterToolboxSettings outputMap = new();
}

internal sealed class DeploymentDesigner
{
    internal static readonly DeploymentDesigner outputMap = new();
}

internal sealed class DeploymentDesignerPartitionStack
{
    protected internal static readonly DeploymentDesignerPartitionStack outputMap = new();
}

internal sealed class DeploymentDesignerToolboxSettings
{
    internal static readonly DeploymentDesignerToolboxSettings outputMap = new();
}

internal sealed class DeploymentDictionary
{
    protected internal static readonly DeploymentDictionary outputMap = new();
}

internal sealed class DeploymentDictionaryActivityDictionary
{
    internal static readonly DeploymentDictionaryActivityDictionary outputMap = new();
}

internal sealed class DeploymentDictionaryPartitionStack
{
    internal static readonly DeploymentDictionaryPartitionStack outputMap = new();
}

internal sealed class DeploymentDictionaryToolboxSettings
{
    internal static readonly DeploymentDictionaryToolboxSettings outputMap = new();
}

internal sealed class DeploymentEditor
{
    protected internal static readonly DeploymentEditor outputMap = new();
}

internal sealed class DeploymentEditorActivityDictionary
{
    internal static readonly DeploymentEditorActivityDictionary outputMap = new();
}

internal sealed class DeploymentEditorPartitionStack
{
    internal static readonly DeploymentEditorPartitionStack outputMap = new();

    protected internal static readonly DeploymentEditorPartitionStack uriCache = new();
}

internal sealed class DeploymentEditorToolboxSettings
{
    internal static readonly DeploymentEditorToolboxSettings outputMap = new();
}

internal sealed class DeploymentEventArgs
{
    protected internal static readonly DeploymentEventArgs outputMap = new();
}

internal sealed class DeploymentEventArgsPartitionStack
{
    internal static readonly DeploymentEventArgsPartitionStack outputMap = new();
}

internal sealed class DeploymentEventArgsToolboxSettings
{
    internal static readonly DeploymentEventArgsToolboxSettings outputMap = new();
}

internal sealed class DeploymentFactory
{
    protected internal static readonly DeploymentFactory outputMap = new();
}

internal sealed class DeploymentFactoryPartitionStack
{
    internal static readonly DeploymentFactoryPartitionStack outputMap = new();
}

internal sealed class DeploymentFactoryToolboxSettings
{
    internal static readonly DeploymentFactoryToolboxSettings outputMap = new();
}

internal sealed class DeploymentHelper
{
    internal static readonly DeploymentHelper outputMap = new();

    protected internal static readonly DeploymentHelper uriCache = new();
}

internal sealed class DeploymentHelperActivityDictionary
{
    internal static readonly DeploymentHelperActivityDictionary outputMap = new();
}

internal sealed class DeploymentHelperPartitionStack
{
    internal static readonly DeploymentHelperPartitionStack outputMap = new();
}

internal sealed class DeploymentHelperToolboxSettings
{
    protected internal static readonly DeploymentHelperToolboxSettings outputMap = new();
}

internal sealed class DeploymentInfo
{
    protected internal static readonly DeploymentInfo outputMap = new();
}

internal sealed class DeploymentInfoPartitionStack
{
    internal static readonly DeploymentInfoPartitionStack outputMap = new();
}

internal sealed class DeploymentInfoToolboxSettings
{
    protected internal static readonly DeploymentInfoToolboxSettings outputMap = new();
}

internal sealed class DeploymentInvoker
{
    internal static readonly DeploymentInvoker outputMap = new();
}

internal sealed class DeploymentInvokerPartitionStack
{
    internal static readonly DeploymentInvokerPartitionStack outputMap = new();
}

internal sealed class DeploymentInvokerToolboxSettings
{
    protected internal static readonly DeploymentInvokerToolboxSettings outputMap = new();
}

internal sealed class DeploymentLayout
{
    protected internal static readonly DeploymentLayout outputMap = new();
}

internal sealed class DeploymentLayoutPartitionStack
{
    protected internal static readonly DeploymentLayoutPartitionStack outputMap = new();
}

internal sealed class DeploymentLayoutToolboxSettings
{
    internal static readonly DeploymentLayoutToolboxSettings outputMap = new();
}

internal sealed class DeploymentList
{
    protected internal static readonly DeploymentList outputMap = new();
}

internal sealed class DeploymentListPartitionStack
{
    internal static readonly DeploymentListPartitionStack outputMap = new();
}

internal sealed class DeploymentListToolboxSettings
{
    internal static readonly DeploymentListToolboxSettings outputMap = new();
}

internal sealed class DeploymentLoader
{
    internal static readonly DeploymentLoader outputMap = new();
}

internal sealed class DeploymentLoaderPartitionStack
{
    internal static readonly DeploymentLoaderPartitionStack outputMap = new();
}

internal sealed class DeploymentLoaderToolboxSettings
{
    protected internal static readonly DeploymentLoaderToolboxSettings outputMap = new();
}

/// <summary>
/// A caller that copies outputMap into a local and later rereads the field gets the same reference
/// both times, so keeping a local copy changes nothing.
/// </summary>
internal sealed class DeploymentManager
{
    protected internal static readonly DeploymentManager outputMap = new();
}
