/*
 * Declares a flat set of internal sealed classes in the DRDModeler namespace, none of which has
 * instance fields, methods or an explicit constructor. Each class holds a static readonly field
 * named outputMap that keeps one instance of that same class, and a few classes add a second field
 * of the same kind named uriCache. No class refers to any other, so the types share no state and
 * need no particular order of calls. The only runtime work is creating those instances during type
 * initialization. Because the classes carry no state, two instances of one class differ only in
 * reference identity.
 */
namespace DRDModeler
{
    /// <summary>
    /// Inside the DRDModeler namespace, the simple name Action resolves to this class before any
    /// Action type brought in by a using directive. A parameter or field typed as Action in this
    /// namespace therefore gets this empty class rather than a delegate, unless it is written with
    /// its full name.
    /// </summary>
    internal sealed class Action
    {
        /// <summary>
        /// Being static readonly, the reference can only be set by this initializer, and the class
        /// has no static constructor, so the runtime may run the initializer at any point before
        /// the field is first read. The runtime runs a type initializer once, so concurrent first
        /// readers all see this same non-null object. The class has no declared constructor, so the
        /// compiler supplies a public parameterless one; since the class is internal, other code in
        /// the assembly can still create separate instances that are not this one.
        /// </summary>
        internal static readonly Action outputMap = new Action();
    }

    internal sealed class ActionActivityDictionary
    {
        /// <summary>
        /// For a sealed class, protected internal gives the same reach as internal, because no type
        /// can derive from it to use the protected part. Changing this modifier to internal, or
        /// back, therefore changes nothing for callers.
        /// </summary>
        protected internal static readonly ActionActivityDictionary outputMap = new ActionActivityDictionary();
    }

    internal sealed class ActionAttribute
    {
        internal static readonly ActionAttribute outputMap = new ActionAttribute();
    }

    internal sealed class ActionAttributePartitionStack
    {
        internal static readonly ActionAttributePartitionStack outputMap = new ActionAttributePartitionStack();
    }

    internal sealed class ActionAttributeToolboxSettings
    {
        internal static readonly ActionAttributeToolboxSettings outputMap = new ActionAttributeToolboxSettings();
    }

    internal sealed class ActionCollection
    {
        protected internal static readonly ActionCollection outputMap = new ActionCollection();
    }

    internal sealed class ActionCollectionPartitionStack
    {
        protected internal static readonly ActionCollectionPartitionStack outputMap = new ActionCollectionPartitionStack();
    }

    internal sealed class ActionCollectionToolboxSettings
    {
        protected internal static readonly ActionCollectionToolboxSettings outputMap = new ActionCollectionToolboxSettings();
    }

    internal sealed class ActionContext
    {
        protected internal static readonly ActionContext outputMap = new ActionContext();
    }

    internal sealed class ActionContextPartitionStack
    {
        internal static readonly ActionContextPartitionStack outputMap = new ActionContextPartitionStack();
    }

    internal sealed class ActionContextToolboxSettings
    {
        internal static readonly ActionContextToolboxSettings outputMap = new ActionContextToolboxSettings();
    }

    internal sealed class ActionConverter
    {
        protected internal static readonly ActionConverter outputMap = new ActionConverter();
    }

    internal sealed class ActionConverterPartitionStack
    {
        internal static readonly ActionConverterPartitionStack outputMap = new ActionConverterPartitionStack();
    }

    internal sealed class ActionConverterToolboxSettings
    {
        protected internal static readonly ActionConverterToolboxSettings outputMap = new ActionConverterToolboxSettings();
    }

    internal sealed class ActionDesigner
    {
        protected internal static readonly ActionDesigner outputMap = new ActionDesigner();
    }

    internal sealed class ActionDesignerPartitionStack
    {
        internal static readonly ActionDesignerPartitionStack outputMap = new ActionDesignerPartitionStack();
    }

    internal sealed class ActionDesignerToolboxSettings
    {
        internal static readonly ActionDesignerToolboxSettings outputMap = new ActionDesignerToolboxSettings();
    }

    internal sealed class ActionDictionary
    {
        protected internal static readonly ActionDictionary outputMap = new ActionDictionary();
    }

    internal sealed class ActionDictionaryActivityDictionary
    {
        internal static readonly ActionDictionaryActivityDictionary outputMap = new ActionDictionaryActivityDictionary();
    }

    internal sealed class ActionDictionaryPartitionStack
    {
        protected internal static readonly ActionDictionaryPartitionStack outputMap = new ActionDictionaryPartitionStack();
    }

    internal sealed class ActionDictionaryToolboxSettings
    {
        protected internal static readonly ActionDictionaryToolboxSettings outputMap = new ActionDictionaryToolboxSettings();
        /// <summary>
        /// A second, separate instance, created right after outputMap because static field
        /// initializers run in textual order. object.ReferenceEquals between outputMap and uriCache
        /// is false, so code that compares these by reference or uses them as dictionary keys with
        /// default equality treats them as two different values.
        /// </summary>
        internal static readonly ActionDictionaryToolboxSettings uriCache = new ActionDictionaryToolboxSettings();
    }

    internal sealed class ActionEditor
    {
        protected internal static readonly ActionEditor outputMap = new ActionEditor();
    }

    internal sealed class ActionEditorPartitionStack
    {
        protected internal static readonly ActionEditorPartitionStack outputMap = new ActionEditorPartitionStack();
    }

    internal sealed class ActionEditorToolboxSettings
    {
        internal static readonly ActionEditorToolboxSettings outputMap = new ActionEditorToolboxSettings();
    }

    internal sealed class ActionEventArgs
    {
        internal static readonly ActionEventArgs outputMap = new ActionEventArgs();
    }

    internal sealed class ActionEventArgsPartitionStack
    {
        internal static readonly ActionEventArgsPartitionStack outputMap = new ActionEventArgsPartitionStack();
    }

    internal sealed class ActionEventArgsToolboxSettings
    {
        internal static readonly ActionEventArgsToolboxSettings outputMap = new ActionEventArgsToolboxSettings();
    }

    internal sealed class ActionFactory
    {
        protected internal static readonly ActionFactory outputMap = new ActionFactory();
    }

    internal sealed class ActionFactoryPartitionStack
    {
        internal static readonly ActionFactoryPartitionStack outputMap = new ActionFactoryPartitionStack();
    }

    internal sealed class ActionFactoryToolboxSettings
    {
        internal static readonly ActionFactoryToolboxSettings outputMap = new ActionFactoryToolboxSettings();
    }

    internal sealed class ActionHelper
    {
        protected internal static readonly ActionHelper outputMap = new ActionHelper();
    }

    internal sealed class ActionHelperPartitionStack
    {
        internal static readonly ActionHelperPartitionStack outputMap = new ActionHelperPartitionStack();
    }

    internal sealed class ActionHelperToolboxSettings
    {
        protected internal static readonly ActionHelperToolboxSettings outputMap = new ActionHelperToolboxSettings();
    }

    /// <summary>
    /// One of the classes that keeps two distinct static instances; the other members shown are
    /// identical in form to the rest of the file.
    /// </summary>
    internal sealed class ActionInfo
    {
        protected internal static readonly ActionInfo outputMap = new ActionInfo();
        /// <summary>
        /// Distinct from outputMap on this class, and also distinct from the uriCache fields on
        /// other classes, since every field here creates its own object.
        /// </summary>
        internal static readonly ActionInfo uriCache = new ActionInfo();
    }

    internal sealed class ActionInfoPartitionStack
    {
        protected internal static readonly ActionInfoPartitionStack outputMap = new ActionInfoPartitionStack();
    }

    internal sealed class ActionInfoToolboxSettings
    {
        internal static readonly ActionInfoToolboxSettings outputMap = new ActionInfoToolboxSettings();
    }

    internal sealed class ActionInvoker
    {
        internal static readonly ActionInvoker outputMap = new ActionInvoker();
    }

    internal sealed class ActionInvokerActivityDictionary
    {
        protected internal static readonly ActionInvokerActivityDictionary outputMap = new ActionInvokerActivityDictionary();
    }

    internal sealed class ActionInvokerPartitionStack
    {
        internal static readonly ActionInvokerPartitionStack outputMap = new ActionInvokerPartitionStack();
    }

    internal sealed class ActionInvokerToolboxSettings
    {
        internal static readonly ActionInvokerToolboxSettings outputMap = new ActionInvokerToolboxSettings();
    }

    internal sealed class ActionLayout
    {
        internal static readonly ActionLayout outputMap = new ActionLayout();
    }

    internal sealed class ActionLayoutPartitionStack
    {
        internal static readonly ActionLayoutPartitionStack outputMap = new ActionLayoutPartitionStack();
    }

    internal sealed class ActionLayoutToolboxSettings
    {
        protected internal static readonly ActionLayoutToolboxSettings outputMap = new ActionLayoutToolboxSettings();
    }

    internal sealed class ActionList
    {
        protected internal static readonly ActionList outputMap = new ActionList();
    }

    internal sealed class ActionListActivityDictionary
    {
        protected internal static readonly ActionListActivityDictionary outputMap = new ActionListActivityDictionary();
    }

    internal sealed class ActionListPartitionStack
    {
        protected internal static readonly ActionListPartitionStack outputMap = new ActionListPartitionStack();
    }

    internal sealed class ActionListToolboxSettings
    {
        internal static readonly ActionListToolboxSettings outputMap = new ActionListToolboxSettings();
    }

    internal sealed class ActionLoader
    {
        protected internal static readonly ActionLoader outputMap = new ActionLoader();
    }

    internal sealed class ActionLoaderActivityDictionary
    {
        internal static readonly ActionLoaderActivityDictionary outputMap = new ActionLoaderActivityDictionary();
    }

    internal sealed class ActionLoaderPartitionStack
    {
        protected internal static readonly ActionLoaderPartitionStack outputMap = new ActionLoaderPartitionStack();
    }

    internal sealed class ActionLoaderToolboxSettings
    {
        internal static readonly ActionLoaderToolboxSettings outputMap = new ActionLoaderToolboxSettings();
    }

    internal sealed class ActionManager
    {
        protected internal static readonly ActionManager outputMap = new ActionManager();
    }

    internal sealed class ActionManagerPartitionStack
    {
        protected internal static readonly ActionManagerPartitionStack outputMap = new ActionManagerPartitionStack();
    }

    internal sealed class ActionManagerToolboxSettings
    {
        internal static readonly ActionManagerToolboxSettings outputMap = new ActionManagerToolboxSettings();
    }

    internal sealed class ActionOptions
    {
        protected internal static readonly ActionOptions outputMap = new ActionOptions();
        /// <summary>
        /// Created after outputMap during the same type initialization, so reading either field
        /// creates both objects.
        /// </summary>
        internal static readonly ActionOptions uriCache = new ActionOptions();
    }

    internal sealed class ActionOptionsActivityDictionary
    {
        internal static readonly ActionOptionsActivityDictionary outputMap = new ActionOptionsActivityDictionary();
    }

    internal sealed class ActionOptionsPartitionStack
    {
        internal static readonly ActionOptionsPartitionStack outputMap = new ActionOptionsPartitionStack();
    }

    internal sealed class ActionOptionsToolboxSettings
    {
        internal static readonly ActionOptionsToolboxSettings outputMap = new ActionOptionsToolboxSettings();
    }

    internal sealed class ActionPartitionStack
    {
        internal static readonly ActionPartitionStack outputMap = new ActionPartitionStack();
    }

    internal sealed class ActionProvider
    {
        internal static readonly ActionProvider outputMap = new ActionProvider();
    }

    internal sealed class ActionProviderPartitionStack
    {
        internal static readonly ActionProviderPartitionStack outputMap = new ActionProviderPartitionStack();
    }

    internal sealed class ActionProviderToolboxSettings
    {
        protected internal static readonly ActionProviderToolboxSettings outputMap = new ActionProviderToolboxSettings();
    }

    internal sealed class ActionQueue
    {
        protected internal static readonly ActionQueue outputMap = new ActionQueue();
    }

    internal sealed class ActionQueuePartitionStack
    {
        internal static readonly ActionQueuePartitionStack outputMap = new ActionQueuePartitionStack();
    }

    internal sealed class ActionQueueToolboxSettings
    {
        internal static readonly ActionQueueToolboxSettings outputMap = new ActionQueueToolboxSettings();
    }

    internal sealed class ActionResolver
    {
        protected internal static readonly ActionResolver outputMap = new ActionResolver();
        /// <summary>
        /// Since ActionResolver declares no equality members, Equals between this and outputMap
        /// falls back to reference equality and returns false.
        /// </summary>
        internal static readonly ActionResolver uriCache = new ActionResolver();
    }

    internal sealed class ActionResolverPartitionStack
    {
        internal static readonly ActionResolverPartitionStack outputMap = new ActionResolverPartitionStack();
    }

    internal sealed class ActionResolverToolboxSettings
    {
        protected internal static readonly ActionResolverToolboxSettings outputMap = new ActionResolverToolboxSettings();
    }

    internal sealed class ActionScope
    {
        protected internal static readonly ActionScope outputMap = new ActionScope();
    }

    internal sealed class ActionScopePartitionStack
    {
        internal static readonly ActionScopePartitionStack outputMap = new ActionScopePartitionStack();
    }

    internal sealed class ActionScopeToolboxSettings
    {
        protected internal static readonly ActionScopeToolboxSettings outputMap = new ActionScopeToolboxSettings();
    }

    internal sealed class ActionSerializer
    {
        protected internal static readonly ActionSerializer outputMap = new ActionSerializer();
    }

    internal sealed class ActionSerializerPartitionStack
    {
        protected internal static readonly ActionSerializerPartitionStack outputMap = new ActionSerializerPartitionStack();
    }

    internal sealed class ActionSerializerToolboxSettings
    {
        internal static readonly ActionSerializerToolboxSettings outputMap = new ActionSerializerToolboxSettings();
    }

    internal sealed class ActionService
    {
        internal static readonly ActionService outputMap = new ActionService();
    }

    internal sealed class ActionServicePartitionStack
    {
        internal static readonly ActionServicePartitionStack outputMap = new ActionServicePartitionStack();
    }

    internal sealed class ActionServiceToolboxSettings
    {
        protected internal static readonly ActionServiceToolboxSettings outputMap = new ActionServiceToolboxSettings();
    }

    internal sealed class ActionSet
    {
        protected internal static readonly ActionSet outputMap = new ActionSet();
    }

    internal sealed class ActionSetActivityDictionary
    {
        internal static readonly ActionSetActivityDictionary outputMap = new ActionSetActivityDictionary();
    }

    internal sealed class ActionSetPartitionStack
    {
        internal static readonly ActionSetPartitionStack outputMap = new ActionSetPartitionStack();
    }

    internal sealed class ActionSetToolboxSettings
    {
        protected internal static readonly ActionSetToolboxSettings outputMap = new ActionSetToolboxSettings();
    }

    internal sealed class ActionSettings
    {
        protected internal static readonly ActionSettings outputMap = new ActionSettings();
    }

    internal sealed class ActionSettingsPartitionStack
    {
        protected internal static readonly ActionSettingsPartitionStack outputMap = new ActionSettingsPartitionStack();
    }

    internal sealed class ActionSettingsToolboxSettings
    {
        protected internal static readonly ActionSettingsToolboxSettings outputMap = new ActionSettingsToolboxSettings();
    }

    internal sealed class ActionSite
    {
        internal static readonly ActionSite outputMap = new ActionSite();
    }

    internal sealed class ActionSitePartitionStack
    {
        internal static readonly ActionSitePartitionStack outputMap = new ActionSitePartitionStack();
    }

    internal sealed class ActionSiteToolboxSettings
    {
        internal static readonly ActionSiteToolboxSettings outputMap = new ActionSiteToolboxSettings();
    }

    internal sealed class ActionStack
    {
        protected internal static readonly ActionStack outputMap = new ActionStack();
    }

    internal sealed class ActionStackActivityDictionary
    {
        protected internal static readonly ActionStackActivityDictionary outputMap = new ActionStackActivityDictionary();
    }

    internal sealed class ActionStackPartitionStack
    {
        internal static readonly ActionStackPartitionStack outputMap = new ActionStackPartitionStack();
    }

    internal sealed class ActionStackToolboxSettings
    {
        internal static readonly ActionStackToolboxSettings outputMap = new ActionStackToolboxSettings();
    }

    internal sealed class ActionStream
    {
        internal static readonly ActionStream outputMap = new ActionStream();
    }

    internal sealed class ActionStreamPartitionStack
    {
        internal static readonly ActionStreamPartitionStack outputMap = new ActionStreamPartitionStack();
    }

    internal sealed class ActionStreamToolboxSettings
    {
        protected internal static readonly ActionStreamToolboxSettings outputMap = new ActionStreamToolboxSettings();
    }

    internal sealed class ActionTable
    {
        protected internal static readonly ActionTable outputMap = new ActionTable();
    }

    internal sealed class ActionTablePartitionStack
    {
        internal static readonly ActionTablePartitionStack outputMap = new ActionTablePartitionStack();
    }

    internal sealed class ActionTableToolboxSettings
    {
        internal static readonly ActionTableToolboxSettings outputMap = new ActionTableToolboxSettings();
    }

    internal sealed class ActionToken
    {
        protected internal static readonly ActionToken outputMap = new ActionToken();
    }

    internal sealed class ActionTokenPartitionStack
    {
        protected internal static readonly ActionTokenPartitionStack outputMap = new ActionTokenPartitionStack();
    }

    internal sealed class ActionTokenToolboxSettings
    {
        protected internal static readonly ActionTokenToolboxSettings outputMap = new ActionTokenToolboxSettings();
    }

    internal sealed class ActionToolboxSettings
    {
        internal static readonly ActionToolboxSettings outputMap = new ActionToolboxSettings();
    }

    /// <summary>
    /// In this class the modifiers are swapped relative to ActionResolver, with outputMap internal
    /// and uriCache protected internal; because the class is sealed, both fields end up with the
    /// same effective access.
    /// </summary>
    internal sealed class ActionTree
    {
        internal static readonly ActionTree outputMap = new ActionTree();
        /// <summary>
        /// Reading only outputMap still runs this initializer as well, since initialization happens
        /// for the type as a whole rather than per field.
        /// </summary>
        protected internal static readonly ActionTree uriCache = new ActionTree();
    }

    internal sealed class ActionTreePartitionStack
    {
        protected internal static readonly ActionTreePartitionStack outputMap = new ActionTreePartitionStack();
    }

    internal sealed class ActionTreeToolboxSettings
    {
        internal static readonly ActionTreeToolboxSettings outputMap = new ActionTreeToolboxSettings();
    }

    internal sealed class ActionType
    {
        protected internal static readonly ActionType outputMap = new ActionType();
    }

    internal sealed class ActionTypePartitionStack
    {
        protected internal static readonly ActionTypePartitionStack outputMap = new ActionTypePartitionStack();
    }

    internal sealed class ActionTypeToolboxSettings
    {
        protected internal static readonly ActionTypeToolboxSettings outputMap = new ActionTypeToolboxSettings();
    }

    /// <summary>
    /// Inside the DRDModeler namespace, the simple name Activator resolves to this class before any
    /// Activator type imported by a using directive. Calls such as Activator.CreateInstance written
    /// unqualified in this namespace would therefore bind to this class, which has no such member,
    /// and fail to compile.
    /// </summary>
    internal sealed class Activator
    {
        /// <summary>
        /// Holds the one static instance of the DRDModeler Activator. A using-imported Activator
        /// with the same simple name must be written with its full namespace to be reached from
        /// here.
        /// </summary>
        protected internal static readonly Activator outputMap = new Activator();
    }

    internal sealed class ActivatorAttribute
    {
        internal static readonly ActivatorAttribute outputMap = new ActivatorAttribute();
    }

    internal sealed class ActivatorAttributeActivityDictionary
    {
        internal static readonly ActivatorAttributeActivityDictionary outputMap = new ActivatorAttributeActivityDictionary();
    }

    internal sealed class ActivatorAttributePartitionStack
    {
        internal static readonly ActivatorAttributePartitionStack outputMap = new ActivatorAttributePartitionStack();
        /// <summary>
        /// The second instance on a PartitionStack class. Like the others, it is never reassigned
        /// after type initialization, so a reference taken from it stays valid for the life of the
        /// application domain.
        /// </summary>
        protected internal static readonly ActivatorAttributePartitionStack uriCache = new ActivatorAttributePartitionStack();
    }

    internal sealed class ActivatorAttributeToolboxSettings
    {
        internal static readonly ActivatorAttributeToolboxSettings outputMap = new ActivatorAttributeToolboxSettings();
    }

    internal sealed class ActivatorCollection
    {
        internal static readonly ActivatorCollection outputMap = new ActivatorCollection();
    }

    internal sealed class ActivatorCollectionPartitionStack
    {
        protected internal static readonly ActivatorCollectionPartitionStack outputMap = new ActivatorCollectionPartitionStack();
    }

    internal sealed class ActivatorCollectionToolboxSettings
    {
        protected internal static readonly ActivatorCollectionToolboxSettings outputMap = new ActivatorCollectionToolboxSettings();
    }

    internal sealed class ActivatorContext
    {
        protected internal static readonly ActivatorContext outputMap = new ActivatorContext();
    }

    internal sealed class ActivatorContextPartitionStack
    {
        protected internal static readonly ActivatorContextPartitionStack outputMap = new ActivatorContextPartitionStack();
    }

    internal sealed class ActivatorContextToolboxSettings
    {
        protected internal static readonly ActivatorContextToolboxSettings outputMap = new ActivatorContextToolboxSettings();
    }

    internal sealed class ActivatorConverter
    {
        protected internal static readonly ActivatorConverter outputMap = new ActivatorConverter();
    }

    internal sealed class ActivatorConverterActivityDictionary
    {
        internal static readonly ActivatorConverterActivityDictionary outputMap = new ActivatorConverterActivityDictionary();
    }

    internal sealed class ActivatorConverterPartitionStack
    {
        internal static readonly ActivatorConverterPartitionStack outputMap = new ActivatorConverterPartitionStack();
    }

    internal sealed class ActivatorConverterToolboxSettings
    {
        internal static readonly ActivatorConverterToolboxSettings outputMap = new ActivatorConverterToolboxSettings();
    }

    internal sealed class ActivatorDesigner
    {
        protected internal static readonly ActivatorDesigner outputMap = new ActivatorDesigner();
    }

    internal sealed class ActivatorDesignerPartitionStack
    {
        internal static readonly ActivatorDesignerPartitionStack outputMap = new ActivatorDesignerPartitionStack();
    }

    internal sealed class ActivatorDesignerToolboxSettings
    {
        protected internal static readonly ActivatorDesignerToolboxSettings outputMap = new ActivatorDesignerToolboxSettings();
    }

    internal sealed class ActivatorDictionary
    {
        protected internal static readonly ActivatorDictionary outputMap = new ActivatorDictionary();
    }

    internal sealed class ActivatorDictionaryPartitionStack
    {
        internal static readonly ActivatorDictionaryPartitionStack outputMap = new ActivatorDictionaryPartitionStack();
    }

    internal sealed class ActivatorDictionaryToolboxSettings
    {
        internal static readonly ActivatorDictionaryToolboxSettings outputMap = new ActivatorDictionaryToolboxSettings();
    }

    internal sealed class ActivatorEditor
    {
        protected internal static readonly ActivatorEditor outputMap = new ActivatorEditor();
    }

    internal sealed class ActivatorEditorPartitionStack
    {
        internal static readonly ActivatorEditorPartitionStack outputMap = new ActivatorEditorPartitionStack();
    }

    internal sealed class ActivatorEditorToolboxSettings
    {
        protected internal static readonly ActivatorEditorToolboxSettings outputMap = new ActivatorEditorToolboxSettings();
    }

    internal sealed class ActivatorEventArgs
    {
        protected internal static readonly ActivatorEventArgs outputMap = new ActivatorEventArgs();
    }

    internal sealed class ActivatorEventArgsActivityDictionary
    {
        protected internal static readonly ActivatorEventArgsActivityDictionary outputMap = new ActivatorEventArgsActivityDictionary();
        /// <summary>
        /// On this class outputMap is protected internal and uriCache is internal. Since the class
        /// is sealed, the fields cannot be told apart by access; only reference identity separates
        /// them.
        /// </summary>
        internal static readonly ActivatorEventArgsActivityDictionary uriCache = new ActivatorEventArgsActivityDictionary();
    }

    internal sealed class ActivatorEventArgsPartitionStack
    {
        protected internal static readonly ActivatorEventArgsPartitionStack outputMap = new ActivatorEventArgsPartitionStack();
    }

    internal sealed class ActivatorEventArgsToolboxSettings
    {
        protected internal static readonly ActivatorEventArgsToolboxSettings outputMap = new ActivatorEventArgsToolboxSettings();
    }

    internal sealed class ActivatorFactory
    {
        protected internal static readonly ActivatorFactory outputMap = new ActivatorFactory();
    }

    internal sealed class ActivatorFactoryPartitionStack
    {
        internal static readonly ActivatorFactoryPartitionStack outputMap = new ActivatorFactoryPartitionStack();
    }

    internal sealed class ActivatorFactoryToolboxSettings
    {
        protected internal static readonly ActivatorFactoryToolboxSettings outputMap = new ActivatorFactoryToolboxSettings();
    }

    internal sealed class ActivatorHelper
    {
        protected internal static readonly ActivatorHelper outputMap = new ActivatorHelper();
    }

    internal sealed class ActivatorHelperPartitionStack
    {
        internal static readonly ActivatorHelperPartitionStack outputMap = new ActivatorHelperPartitionStack();
    }

    internal sealed class ActivatorHelperToolboxSettings
    {
        protected internal static readonly ActivatorHelperToolboxSettings outputMap = new ActivatorHelperToolboxSettings();
    }

    internal sealed class ActivatorInfo
    {
        protected internal static readonly ActivatorInfo outputMap = new ActivatorInfo();
    }

    internal sealed class ActivatorInfoPartitionStack
    {
        internal static readonly ActivatorInfoPartitionStack outputMap = new ActivatorInfoPartitionStack();
    }

    internal sealed class ActivatorInfoToolboxSettings
    {
        protected internal static readonly ActivatorInfoToolboxSettings outputMap = new ActivatorInfoToolboxSettings();
    }

    internal sealed class ActivatorInvoker
    {
        protected internal static readonly ActivatorInvoker outputMap = new ActivatorInvoker();
    }

    internal sealed class ActivatorInvokerPartitionStack
    {
        protected internal static readonly ActivatorInvokerPartitionStack outputMap = new ActivatorInvokerPartitionStack();
    }

    internal sealed class ActivatorInvokerToolboxSettings
    {
        protected internal static readonly ActivatorInvokerToolboxSettings outputMap = new ActivatorInvokerToolboxSettings();
    }

    internal sealed class ActivatorLayout
    {
        internal static readonly ActivatorLayout outputMap = new ActivatorLayout();
    }

    internal sealed class ActivatorLayoutPartitionStack
    {
        protected internal static readonly ActivatorLayoutPartitionStack outputMap = new ActivatorLayoutPartitionStack();
    }

    internal sealed class ActivatorLayoutToolboxSettings
    {
        protected internal static readonly ActivatorLayoutToolboxSettings outputMap = new ActivatorLayoutToolboxSettings();
    }

    /// <summary>
    /// The same single-field pattern repeats for the Activator-prefixed List, Loader and Manager
    /// types. The declared access varies between internal and protected internal, but each of these
    /// classes is sealed, so the effective access is the same either way.
    /// </summary>
    internal sealed class ActivatorList
    {
        internal static readonly ActivatorList outputMap = new ActivatorList();
    }

    internal sealed class ActivatorListPartitionStack
    {
        internal static readonly ActivatorListPartitionStack outputMap = new ActivatorListPartitionStack();
    }

    internal sealed class ActivatorListToolboxSettings
    {
        protected internal static readonly ActivatorListToolboxSettings outputMap = new ActivatorListToolboxSettings();
    }

    internal sealed class ActivatorLoader
    {
        protected internal static readonly ActivatorLoader outputMap = new ActivatorLoader();
    }

    internal sealed class ActivatorLoaderPartitionStack
    {
        internal static readonly ActivatorLoaderPartitionStack outputMap = new ActivatorLoaderPartitionStack();
    }

    internal sealed class ActivatorLoaderToolboxSettings
    {
        protected internal static readonly ActivatorLoaderToolboxSettings outputMap = new ActivatorLoaderToolboxSettings();
    }

    /// <summary>
    /// The last class in the file has only outputMap, like most classes here. Adding a
    /// uriCache-style field would create one more object when this type is first initialized.
    /// </summary>
    internal sealed class ActivatorManager
    {
        /// <summary>
        /// Being readonly stops the field from being reassigned but does not stop code elsewhere in
        /// the assembly from calling the compiler-supplied constructor. Code that relies on a
        /// single ActivatorManager object must therefore go through this field.
        /// </summary>
        protected internal static readonly ActivatorManager outputMap = new ActivatorManager();
    }
}
