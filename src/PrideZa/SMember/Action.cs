/*
 * Declares a flat set of internal sealed classes and one UInt32-backed enum in PrideZa.SMember. No
 * class has instance members. Each class holds one or two static readonly fields typed as the
 * class itself, so each field is a single type-wide slot rather than per-object data. None of
 * these fields has an initializer and no class declares a static constructor, so every field reads
 * as null. The types share no state and need no call order; ActionScope is the only member here
 * that defines values.
 */
namespace PrideZa.SMember
{
  using System;

  /// <summary>
  /// Because this type sits directly in PrideZa.SMember, the simple name Action inside this
  /// namespace binds to it before the System.Action brought in by the using directive, so delegate
  /// uses here must write System.Action in full.
  /// </summary>
  internal sealed class Action
  {
    /// <summary>
    /// This is one static slot whose type is the enclosing class. It can be assigned only in a
    /// field initializer or a static constructor of Action, and neither exists, so it holds null
    /// and dereferencing it throws NullReferenceException.
    /// </summary>
    static protected internal readonly Action reasonCache;
  }

  /// <summary>
  /// Its only base is object, not System.Attribute, so it cannot be written in bracket syntax on a
  /// declaration; the compiler rejects a non-attribute type there.
  /// </summary>
  internal sealed class ActionAttribute
  {
    /// <summary>
    /// protected internal on a member of a sealed class reaches exactly what internal reaches,
    /// because no subclass can ever exist; access is limited to this assembly.
    /// </summary>
    static protected internal readonly ActionAttribute reasonCache;
  }

  /// <summary>
  /// The class is sealed and declares no constructor, so the compiler supplies a public
  /// parameterless one. Instances hold no state and are told apart only by reference, through the
  /// inherited object.Equals.
  /// </summary>
  internal sealed class ActionAttributeImageSerializer
  {
    /// <summary>
    /// The field is plain internal where the neighbouring classes use protected internal; both
    /// reach the same code, because the class is sealed.
    /// </summary>
    static internal readonly ActionAttributeImageSerializer reasonCache;
  }

  internal sealed class ActionAttributeWindowDictionary
  {
    /// <summary>
    /// Adding an initializer such as new ActionAttributeWindowDictionary() would make every read
    /// return that one instance for the life of the process, since readonly blocks any later
    /// replacement.
    /// </summary>
    static internal readonly ActionAttributeWindowDictionary reasonCache;
  }

  internal sealed class ActionCollectionAspectSerializer
  {
    /// <summary>
    /// One slot is shared by all code in the assembly, not one per object; creating instances of
    /// the class does not touch it.
    /// </summary>
    static protected internal readonly ActionCollectionAspectSerializer reasonCache;
  }

  internal sealed class ActionCollectionImageSerializer
  {
    /// <summary>
    /// It stays null until some initializer gives it a value, so callers that read it need a null
    /// check before any member access.
    /// </summary>
    static protected internal readonly ActionCollectionImageSerializer reasonCache;
  }

  internal sealed class ActionCollectionWindowDictionary
  {
    static protected internal readonly ActionCollectionWindowDictionary reasonCache;
  }

  /// <summary>
  /// There is no static constructor, so the runtime may run static initialization at any point
  /// before first field access. With no initializer here the result is null whatever the timing.
  /// </summary>
  internal sealed class ActionContext
  {
    /// <summary>
    /// Adding an explicit static constructor to assign this field would pin initialization to the
    /// first access of ActionContext. The runtime runs that constructor at most once, so all
    /// threads see the same reference.
    /// </summary>
    static internal readonly ActionContext reasonCache;
  }

  internal sealed class ActionContextImageSerializer
  {
    static protected internal readonly ActionContextImageSerializer reasonCache;
  }

  internal sealed class ActionContextWindowDictionary
  {
    static protected internal readonly ActionContextWindowDictionary reasonCache;
  }

  /// <summary>
  /// The class declares no methods, so any behaviour has to be added to its body. External code can
  /// only construct it and read its static field.
  /// </summary>
  internal sealed class ActionConverter
  {
    static internal readonly ActionConverter reasonCache;
  }

  internal sealed class ActionConverterImageSerializer
  {
    /// <summary>
    /// Reflection finds this field with BindingFlags.Static | BindingFlags.NonPublic, because
    /// internal members are not public.
    /// </summary>
    static internal readonly ActionConverterImageSerializer reasonCache;
  }

  internal sealed class ActionConverterWindowDictionary
  {
    static protected internal readonly ActionConverterWindowDictionary reasonCache;
  }

  /// <summary>
  /// No base class, interfaces or members are declared, so new ActionDesigner() works but the
  /// instance offers only the methods inherited from object.
  /// </summary>
  internal sealed class ActionDesigner
  {
    static protected internal readonly ActionDesigner reasonCache;
  }

  internal sealed class ActionDesignerImageSerializer
  {
    static internal readonly ActionDesignerImageSerializer reasonCache;
  }

  internal sealed class ActionDesignerWindowDictionary
  {
    static protected internal readonly ActionDesignerWindowDictionary reasonCache;
  }

  /// <summary>
  /// It declares no indexer, Add method or GetEnumerator, so dictionary-style access or a foreach
  /// over an instance does not compile.
  /// </summary>
  internal sealed class ActionDictionary
  {
    /// <summary>
    /// Reading ActionDictionary.reasonCache from elsewhere in the assembly compiles, because
    /// protected internal includes internal access, but the value read is null.
    /// </summary>
    static protected internal readonly ActionDictionary reasonCache;
  }

  internal sealed class ActionDictionaryImageSerializer
  {
    static protected internal readonly ActionDictionaryImageSerializer reasonCache;
  }

  internal sealed class ActionDictionaryWindowDictionary
  {
    static protected internal readonly ActionDictionaryWindowDictionary reasonCache;
  }

  internal sealed class ActionEditor
  {
    /// <summary>
    /// A field of the declaring type is only a reference, so the self-typed declaration causes no
    /// recursive layout; each slot costs one pointer.
    /// </summary>
    static protected internal readonly ActionEditor reasonCache;
  }

  internal sealed class ActionEditorImageSerializer
  {
    static internal readonly ActionEditorImageSerializer reasonCache;
  }

  internal sealed class ActionEditorWindowDictionary
  {
    static protected internal readonly ActionEditorWindowDictionary reasonCache;
  }

  /// <summary>
  /// Its base is object rather than System.EventArgs, so an instance cannot be passed where a
  /// System.EventArgs parameter is expected.
  /// </summary>
  internal sealed class ActionEventArgs
  {
    /// <summary>
    /// The field is readonly, so an assignment such as ActionEventArgs.reasonCache = x anywhere
    /// outside this class's static initialization is a compile error.
    /// </summary>
    static internal readonly ActionEventArgs reasonCache;
  }

  internal sealed class ActionEventArgsAspectSerializer
  {
    static internal readonly ActionEventArgsAspectSerializer reasonCache;
  }

  internal sealed class ActionEventArgsImageSerializer
  {
    static protected internal readonly ActionEventArgsImageSerializer reasonCache;
  }

  internal sealed class ActionEventArgsWindowDictionary
  {
    static protected internal readonly ActionEventArgsWindowDictionary reasonCache;
  }

  /// <summary>
  /// It declares no factory methods; the only way to get an instance is the implicit public
  /// constructor.
  /// </summary>
  internal sealed class ActionFactory
  {
    static internal readonly ActionFactory reasonCache;
  }

  internal sealed class ActionFactoryImageSerializer
  {
    static protected internal readonly ActionFactoryImageSerializer reasonCache;
  }

  internal sealed class ActionFactoryWindowDictionary
  {
    static protected internal readonly ActionFactoryWindowDictionary reasonCache;
  }

  internal sealed class ActionHelper
  {
    /// <summary>
    /// A static readonly reference cannot be repointed after type initialization, but that only
    /// matters once an initializer exists; today it is fixed at null.
    /// </summary>
    static internal readonly ActionHelper reasonCache;
  }

  internal sealed class ActionHelperAspectSerializer
  {
    static protected internal readonly ActionHelperAspectSerializer reasonCache;
  }

  internal sealed class ActionHelperImageSerializer
  {
    static protected internal readonly ActionHelperImageSerializer reasonCache;
  }

  internal sealed class ActionHelperWindowDictionary
  {
    static protected internal readonly ActionHelperWindowDictionary reasonCache;
  }

  /// <summary>
  /// This type and the AspectSerializer, ImageSerializer and WindowDictionary types above share a
  /// name prefix, but none references another; each one is independent.
  /// </summary>
  internal sealed class ActionImageSerializer
  {
    static internal readonly ActionImageSerializer reasonCache;
  }

  internal sealed class ActionInfo
  {
    /// <summary>
    /// Typed as ActionInfo, so the field can only ever hold an ActionInfo instance or null, never
    /// another class from this file.
    /// </summary>
    static internal readonly ActionInfo reasonCache;
  }

  internal sealed class ActionInfoImageSerializer
  {
    static protected internal readonly ActionInfoImageSerializer reasonCache;
  }

  internal sealed class ActionInfoWindowDictionary
  {
    static internal readonly ActionInfoWindowDictionary reasonCache;
  }

  /// <summary>
  /// It has no Invoke method or delegate member, so nothing can be run through it as declared.
  /// </summary>
  internal sealed class ActionInvoker
  {
    static internal readonly ActionInvoker reasonCache;
  }

  internal sealed class ActionInvokerImageSerializer
  {
    static internal readonly ActionInvokerImageSerializer reasonCache;
  }

  internal sealed class ActionInvokerWindowDictionary
  {
    static protected internal readonly ActionInvokerWindowDictionary reasonCache;
  }

  internal sealed class ActionLayout
  {
    /// <summary>
    /// Because the class is internal, protected internal here adds nothing beyond assembly-wide
    /// access.
    /// </summary>
    static protected internal readonly ActionLayout reasonCache;
  }

  internal sealed class ActionLayoutAspectSerializer
  {
    static protected internal readonly ActionLayoutAspectSerializer reasonCache;
  }

  internal sealed class ActionLayoutImageSerializer
  {
    static protected internal readonly ActionLayoutImageSerializer reasonCache;
  }

  internal sealed class ActionLayoutWindowDictionary
  {
    static internal readonly ActionLayoutWindowDictionary reasonCache;
  }

  /// <summary>
  /// It implements neither IList nor IEnumerable, so it has no Count and cannot be enumerated or
  /// indexed.
  /// </summary>
  internal sealed class ActionList
  {
    static protected internal readonly ActionList reasonCache;
  }

  internal sealed class ActionListImageSerializer
  {
    static internal readonly ActionListImageSerializer reasonCache;
  }

  internal sealed class ActionListWindowDictionary
  {
    static protected internal readonly ActionListWindowDictionary reasonCache;
  }

  internal sealed class ActionLoader
  {
    /// <summary>
    /// The field is static, so it is reached as ActionLoader.reasonCache and never through an
    /// instance expression.
    /// </summary>
    static protected internal readonly ActionLoader reasonCache;
  }

  internal sealed class ActionLoaderImageSerializer
  {
    static internal readonly ActionLoaderImageSerializer reasonCache;
  }

  internal sealed class ActionLoaderWindowDictionary
  {
    static internal readonly ActionLoaderWindowDictionary reasonCache;
  }

  /// <summary>
  /// The class is sealed, so no other type may derive from it and extend it; new behaviour has to
  /// go into this declaration.
  /// </summary>
  internal sealed class ActionManager
  {
    static protected internal readonly ActionManager reasonCache;
  }

  internal sealed class ActionManagerImageSerializer
  {
    static protected internal readonly ActionManagerImageSerializer reasonCache;
  }

  internal sealed class ActionManagerWindowDictionary
  {
    static internal readonly ActionManagerWindowDictionary reasonCache;
  }

  internal sealed class ActionOptions
  {
    /// <summary>
    /// With no initializer, the value is default(ActionOptions), which for a class is null.
    /// </summary>
    static protected internal readonly ActionOptions reasonCache;
  }

  internal sealed class ActionOptionsImageSerializer
  {
    static protected internal readonly ActionOptionsImageSerializer reasonCache;
  }

  internal sealed class ActionOptionsWindowDictionary
  {
    static protected internal readonly ActionOptionsWindowDictionary reasonCache;
  }

  internal sealed class ActionProvider
  {
    /// <summary>
    /// A declaration with only a static field of its own type has no constructor logic, so
    /// construction has no side effects.
    /// </summary>
    static internal readonly ActionProvider reasonCache;
  }

  internal sealed class ActionProviderImageSerializer
  {
    static internal readonly ActionProviderImageSerializer reasonCache;
  }

  internal sealed class ActionProviderWindowDictionary
  {
    static protected internal readonly ActionProviderWindowDictionary reasonCache;
  }

  internal sealed class ActionQueueAspectSerializer
  {
    static protected internal readonly ActionQueueAspectSerializer reasonCache;
  }

  internal sealed class ActionQueueImageSerializer
  {
    static internal readonly ActionQueueImageSerializer reasonCache;
  }

  internal sealed class ActionQueueWindowDictionary
  {
    static internal readonly ActionQueueWindowDictionary reasonCache;
  }

  internal sealed class ActionResolver
  {
    /// <summary>
    /// Renaming this field affects only references inside this assembly, because internal access
    /// keeps it out of other assemblies.
    /// </summary>
    static protected internal readonly ActionResolver reasonCache;
  }

  internal sealed class ActionResolverImageSerializer
  {
    static internal readonly ActionResolverImageSerializer reasonCache;
  }

  internal sealed class ActionResolverWindowDictionary
  {
    static internal readonly ActionResolverWindowDictionary reasonCache;
  }

  /// <summary>
  /// The enum is stored as a 32-bit unsigned integer, so it ranges from 0 to 4294967295 and takes
  /// four bytes. It has no [Flags], so ToString on an unnamed value such as 5 prints the number
  /// instead of member names.
  /// </summary>
  internal enum ActionScope : UInt32
  {
    /// <summary>
    /// Ignore is zero, so it is also default(ActionScope); an unassigned ActionScope field or a
    /// cast from 0 reads as Ignore.
    /// </summary>
    Ignore = 0x00000000,

    /// <summary>
    /// Verify is 1. Comparisons with &lt; and &gt; follow the numeric order Ignore, Verify, Close,
    /// AutoCache, AutoCacheFlush.
    /// </summary>
    Verify = 0x00000001,

    /// <summary>
    /// Close is 2, a separate bit from Verify's 1, which matters for the overlap noted on
    /// AutoCache.
    /// </summary>
    Close = 0x00000002,

    /// <summary>
    /// AutoCache equals Verify | Close numerically (1 | 2 = 3), so OR-ing those two gives a value
    /// that compares equal to AutoCache and prints as AutoCache.
    /// </summary>
    AutoCache = 0x00000003,

    /// <summary>
    /// AutoCacheFlush is 4. A cast from an unnamed number such as (ActionScope)7 still compiles,
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    AutoCacheFlush = 0x00000004
  }

  internal sealed class ActionScopeAspectSerializer
  {
    /// <summary>
    /// The field sits in a class, not in the enum: its type is ActionScopeAspectSerializer, not
    /// ActionScope.
    /// </summary>
    static internal readonly ActionScopeAspectSerializer reasonCache;
  }

  internal sealed class ActionScopeImageSerializer
  {
    static internal readonly ActionScopeImageSerializer reasonCache;
  }

  internal sealed class ActionScopeWindowDictionary
  {
    /// <summary>
    /// This is a reference-type slot, so its null default differs from ActionScope's zero default
    /// of Ignore.
    /// </summary>
    static protected internal readonly ActionScopeWindowDictionary reasonCache;
  }

  internal sealed class ActionSerializer
  {
    /// <summary>
    /// The field shares its name with one in every other class here, but each is qualified by its
    /// own type, so there is no clash.
    /// </summary>
    static protected internal readonly ActionSerializer reasonCache;
  }

  internal sealed class ActionSerializerImageSerializer
  {
    static protected internal readonly ActionSerializerImageSerializer reasonCache;
  }

  internal sealed class ActionSerializerWindowDictionary
  {
    static protected internal readonly ActionSerializerWindowDictionary reasonCache;
  }

  internal sealed class ActionServiceAspectSerializer
  {
    static internal readonly ActionServiceAspectSerializer reasonCache;
  }

  internal sealed class ActionServiceImageSerializer
  {
    /// <summary>
    /// This is the first of two separate static slots in the class; assigning one would leave the
    /// other null.
    /// </summary>
    static internal readonly ActionServiceImageSerializer reasonCache;

    /// <summary>
    /// The second slot is protected internal while reasonCache above is internal; for a sealed
    /// class both resolve to assembly-wide access.
    /// </summary>
    static protected internal readonly ActionServiceImageSerializer captionCache;
  }

  internal sealed class ActionServiceWindowDictionary
  {
    static internal readonly ActionServiceWindowDictionary reasonCache;
  }

  internal sealed class ActionSet
  {
    /// <summary>
    /// It declares no Add, Contains or enumerator, so set-like operations on an instance do not
    /// compile.
    /// </summary>
    static internal readonly ActionSet reasonCache;
  }

  internal sealed class ActionSetAspectSerializer
  {
    static internal readonly ActionSetAspectSerializer reasonCache;
  }

  internal sealed class ActionSetImageSerializer
  {
    static protected internal readonly ActionSetImageSerializer reasonCache;
  }

  internal sealed class ActionSetWindowDictionary
  {
    static protected internal readonly ActionSetWindowDictionary reasonCache;
  }

  internal sealed class ActionSettings
  {
    /// <summary>
    /// Only static state is declared, so any number of ActionSettings instances would be
    /// indistinguishable apart from reference identity.
    /// </summary>
    static protected internal readonly ActionSettings reasonCache;
  }

  internal sealed class ActionSettingsImageSerializer
  {
    static internal readonly ActionSettingsImageSerializer reasonCache;
  }

  internal sealed class ActionSettingsWindowDictionary
  {
    static protected internal readonly ActionSettingsWindowDictionary reasonCache;
  }

  internal sealed class ActionSite
  {
    static protected internal readonly ActionSite reasonCache;
  }

  internal sealed class ActionSiteImageSerializer
  {
    static internal readonly ActionSiteImageSerializer reasonCache;
  }

  internal sealed class ActionSiteWindowDictionary
  {
    static protected internal readonly ActionSiteWindowDictionary reasonCache;
  }

  /// <summary>
  /// It declares no Push or Pop, so stack-style use is not available on an instance.
  /// </summary>
  internal sealed class ActionStack
  {
    static internal readonly ActionStack reasonCache;
  }

  internal sealed class ActionStackImageSerializer
  {
    static protected internal readonly ActionStackImageSerializer reasonCache;
  }

  internal sealed class ActionStackWindowDictionary
  {
    static protected internal readonly ActionStackWindowDictionary reasonCache;
  }

  /// <summary>
  /// It does not derive from System.IO.Stream, so an instance cannot be handed to APIs that take a
  /// Stream.
  /// </summary>
  internal sealed class ActionStream
  {
    static internal readonly ActionStream reasonCache;
  }

  internal sealed class ActionStreamImageSerializer
  {
    static protected internal readonly ActionStreamImageSerializer reasonCache;
  }

  internal sealed class ActionStreamWindowDictionary
  {
    static internal readonly ActionStreamWindowDictionary reasonCache;
  }

  internal sealed class ActionTable
  {
    static internal readonly ActionTable reasonCache;
  }

  internal sealed class ActionTableImageSerializer
  {
    static internal readonly ActionTableImageSerializer reasonCache;
  }

  internal sealed class ActionTableWindowDictionary
  {
    static internal readonly ActionTableWindowDictionary reasonCache;
  }

  internal sealed class ActionToken
  {
    static protected internal readonly ActionToken reasonCache;
  }

  /// <summary>
  /// This class declares two self-typed static fields instead of one, and both start out null.
  /// </summary>
  internal sealed class ActionTokenAspectSerializer
  {
    static protected internal readonly ActionTokenAspectSerializer reasonCache;

    /// <summary>
    /// captionCache is internal, while reasonCache above is protected internal; they are distinct
    /// slots with no link to each other.
    /// </summary>
    static internal readonly ActionTokenAspectSerializer captionCache;
  }

  internal sealed class ActionTokenImageSerializer
  {
    static protected internal readonly ActionTokenImageSerializer reasonCache;
  }

  internal sealed class ActionTokenWindowDictionary
  {
    static protected internal readonly ActionTokenWindowDictionary reasonCache;
  }

  internal sealed class ActionTree
  {
    static internal readonly ActionTree reasonCache;
  }

  internal sealed class ActionTreeImageSerializer
  {
    static internal readonly ActionTreeImageSerializer reasonCache;
  }

  internal sealed class ActionTreeWindowDictionary
  {
    static protected internal readonly ActionTreeWindowDictionary reasonCache;
  }

  /// <summary>
  /// It is unrelated to System.Type; typeof(...) yields a System.Type, never an ActionType.
  /// </summary>
  internal sealed class ActionType
  {
    static internal readonly ActionType reasonCache;
  }

  internal sealed class ActionTypeImageSerializer
  {
    static internal readonly ActionTypeImageSerializer reasonCache;
  }

  internal sealed class ActionTypeWindowDictionary
  {
    static protected internal readonly ActionTypeWindowDictionary reasonCache;
  }

  /// <summary>
  /// ActionWindowDictionary has no Action-typed member; despite the shared prefix, it holds nothing
  /// of type Action.
  /// </summary>
  internal sealed class ActionWindowDictionary
  {
    static protected internal readonly ActionWindowDictionary reasonCache;
  }

  /// <summary>
  /// Inside PrideZa.SMember the name Activator binds here, not to System.Activator, so a call such
  /// as Activator.CreateInstance fails to compile unless written as System.Activator.
  /// </summary>
  internal sealed class Activator
  {
    /// <summary>
    /// Dereferencing this field, as in Activator.reasonCache.GetType(), throws
    /// NullReferenceException, because nothing assigns it.
    /// </summary>
    static protected internal readonly Activator reasonCache;
  }

  internal sealed class ActivatorAspectSerializer
  {
    static internal readonly ActivatorAspectSerializer reasonCache;
  }

  /// <summary>
  /// Like the other attribute-named classes, it derives from object rather than System.Attribute,
  /// so it cannot be applied in brackets.
  /// </summary>
  internal sealed class ActivatorAttribute
  {
    static internal readonly ActivatorAttribute reasonCache;
  }

  internal sealed class ActivatorAttributeImageSerializer
  {
    static protected internal readonly ActivatorAttributeImageSerializer reasonCache;
  }

  internal sealed class ActivatorAttributeWindowDictionary
  {
    static protected internal readonly ActivatorAttributeWindowDictionary reasonCache;
  }

  /// <summary>
  /// It holds no elements; without Add or an enumerator, collection initializer syntax { ... } does
  /// not compile against it.
  /// </summary>
  internal sealed class ActivatorCollection
  {
    static protected internal readonly ActivatorCollection reasonCache;
  }

  internal sealed class ActivatorCollectionImageSerializer
  {
    static internal readonly ActivatorCollectionImageSerializer reasonCache;
  }

  internal sealed class ActivatorCollectionWindowDictionary
  {
    static protected internal readonly ActivatorCollectionWindowDictionary reasonCache;
  }

  internal sealed class ActivatorContext
  {
    static protected internal readonly ActivatorContext reasonCache;
  }

  internal sealed class ActivatorContextImageSerializer
  {
    static internal readonly ActivatorContextImageSerializer reasonCache;
  }

  internal sealed class ActivatorContextWindowDictionary
  {
    static protected internal readonly ActivatorContextWindowDictionary reasonCache;
  }

  /// <summary>
  /// It has no conversion methods and no base class, so it is not interchangeable with any
  /// converter type from the platform.
  /// </summary>
  internal sealed class ActivatorConverter
  {
    static internal readonly ActivatorConverter reasonCache;
  }

  internal sealed class ActivatorConverterImageSerializer
  {
    static internal readonly ActivatorConverterImageSerializer reasonCache;
  }

  internal sealed class ActivatorConverterWindowDictionary
  {
    static protected internal readonly ActivatorConverterWindowDictionary reasonCache;
  }

  internal sealed class ActivatorDesigner
  {
    static internal readonly ActivatorDesigner reasonCache;
  }

  internal sealed class ActivatorDesignerImageSerializer
  {
    static protected internal readonly ActivatorDesignerImageSerializer reasonCache;
  }

  internal sealed class ActivatorDesignerWindowDictionary
  {
    static protected internal readonly ActivatorDesignerWindowDictionary reasonCache;
  }

  /// <summary>
  /// Each class in this namespace compiles to its own static storage, so this field is separate
  /// from ActionDictionary.reasonCache even though both share a name.
  /// </summary>
  internal sealed class ActivatorDictionary
  {
    static internal readonly ActivatorDictionary reasonCache;
  }

  internal sealed class ActivatorDictionaryImageSerializer
  {
    static protected internal readonly ActivatorDictionaryImageSerializer reasonCache;
  }

  internal sealed class ActivatorDictionaryWindowDictionary
  {
    static internal readonly ActivatorDictionaryWindowDictionary reasonCache;
  }

  internal sealed class ActivatorEditor
  {
    static protected internal readonly ActivatorEditor reasonCache;
  }

  internal sealed class ActivatorEditorAspectSerializer
  {
    static internal readonly ActivatorEditorAspectSerializer reasonCache;
  }

  internal sealed class ActivatorEditorImageSerializer
  {
    static protected internal readonly ActivatorEditorImageSerializer reasonCache;
  }

  internal sealed class ActivatorEditorWindowDictionary
  {
    static protected internal readonly ActivatorEditorWindowDictionary reasonCache;
  }

  /// <summary>
  /// Because it does not derive from System.EventArgs, an instance cannot be passed where a
  /// System.EventArgs argument is required.
  /// </summary>
  internal sealed class ActivatorEventArgs
  {
    static protected internal readonly ActivatorEventArgs reasonCache;
  }

  internal sealed class ActivatorEventArgsImageSerializer
  {
    static internal readonly ActivatorEventArgsImageSerializer reasonCache;
  }

  internal sealed class ActivatorFactory
  {
    static protected internal readonly ActivatorFactory reasonCache;
  }

  internal sealed class ActivatorFactoryImageSerializer
  {
    static internal readonly ActivatorFactoryImageSerializer reasonCache;
  }

  internal sealed class ActivatorFactoryWindowDictionary
  {
    static protected internal readonly ActivatorFactoryWindowDictionary reasonCache;
  }

  /// <summary>
  /// A static field alone gives the class no behaviour; helper methods would have to be added to
  /// this body.
  /// </summary>
  internal sealed class ActivatorHelper
  {
    static internal readonly ActivatorHelper reasonCache;
  }

  internal sealed class ActivatorHelperImageSerializer
  {
    static internal readonly ActivatorHelperImageSerializer reasonCache;
  }

  internal sealed class ActivatorHelperWindowDictionary
  {
    static internal readonly ActivatorHelperWindowDictionary reasonCache;
  }

  internal sealed class ActivatorImageSerializer
  {
    static protected internal readonly ActivatorImageSerializer reasonCache;
  }

  internal sealed class ActivatorInfo
  {
    static protected internal readonly ActivatorInfo reasonCache;
  }

  internal sealed class ActivatorInfoImageSerializer
  {
    static protected internal readonly ActivatorInfoImageSerializer reasonCache;
  }

  internal sealed class ActivatorInfoWindowDictionary
  {
    static internal readonly ActivatorInfoWindowDictionary reasonCache;
  }

  internal sealed class ActivatorInvoker
  {
    static internal readonly ActivatorInvoker reasonCache;
  }

  internal sealed class ActivatorInvokerImageSerializer
  {
    static protected internal readonly ActivatorInvokerImageSerializer reasonCache;
  }

  internal sealed class ActivatorInvokerWindowDictionary
  {
    static internal readonly ActivatorInvokerWindowDictionary reasonCache;
  }

  /// <summary>
  /// The class is sealed, internal and memberless except for its static slot, so the reachable
  /// surface is its constructor and the object methods.
  /// </summary>
  internal sealed class ActivatorLayout
  {
    static internal readonly ActivatorLayout reasonCache;
  }

  internal sealed class ActivatorLayoutImageSerializer
  {
    static protected internal readonly ActivatorLayoutImageSerializer reasonCache;
  }

  internal sealed class ActivatorLayoutWindowDictionary
  {
    static internal readonly ActivatorLayoutWindowDictionary reasonCache;
  }

  internal sealed class ActivatorList
  {
    static internal readonly ActivatorList reasonCache;
  }

  internal sealed class ActivatorListImageSerializer
  {
    static protected internal readonly ActivatorListImageSerializer reasonCache;
  }

  internal sealed class ActivatorListWindowDictionary
  {
    static protected internal readonly ActivatorListWindowDictionary reasonCache;
  }

  internal sealed class ActivatorLoader
  {
    static internal readonly ActivatorLoader reasonCache;
  }

  internal sealed class ActivatorLoaderImageSerializer
  {
    static internal readonly ActivatorLoaderImageSerializer reasonCache;
  }

  internal sealed class ActivatorLoaderWindowDictionary
  {
    static protected internal readonly ActivatorLoaderWindowDictionary reasonCache;
  }

  /// <summary>
  /// Any code that reads this field expecting an instance has to handle null, since the declaration
  /// gives it no value.
  /// </summary>
  internal sealed class ActivatorManager
  {
    static internal readonly ActivatorManager reasonCache;
  }

  internal sealed class ActivatorManagerImageSerializer
  {
    static protected internal readonly ActivatorManagerImageSerializer reasonCache;
  }

  internal sealed class ActivatorManagerWindowDictionary
  {
    static internal readonly ActivatorManagerWindowDictionary reasonCache;
  }

  internal sealed class ActivatorOptions
  {
    static protected internal readonly ActivatorOptions reasonCache;
  }

  internal sealed class ActivatorOptionsImageSerializer
  {
    static protected internal readonly ActivatorOptionsImageSerializer reasonCache;
  }

  internal sealed class ActivatorOptionsWindowDictionary
  {
    static protected internal readonly ActivatorOptionsWindowDictionary reasonCache;
  }

  internal sealed class ActivatorProvider
  {
    static protected internal readonly ActivatorProvider reasonCache;
  }

  internal sealed class ActivatorProviderImageSerializer
  {
    static protected internal readonly ActivatorProviderImageSerializer reasonCache;
  }

  internal sealed class ActivatorProviderWindowDictionary
  {
    static protected internal readonly ActivatorProviderWindowDictionary reasonCache;
  }

  /// <summary>
  /// It declares no Enqueue or Dequeue, so queue-style operations on an instance do not compile.
  /// </summary>
  internal sealed class ActivatorQueue
  {
    static protected internal readonly ActivatorQueue reasonCache;
  }

  internal sealed class ActivatorQueueImageSerializer
  {
    static protected internal readonly ActivatorQueueImageSerializer reasonCache;
  }

  internal sealed class ActivatorQueueWindowDictionary
  {
    static protected internal readonly ActivatorQueueWindowDictionary reasonCache;
  }

  internal sealed class ActivatorResolver
  {
    static protected internal readonly ActivatorResolver reasonCache;
  }

  internal sealed class ActivatorResolverImageSerializer
  {
    static internal readonly ActivatorResolverImageSerializer reasonCache;
  }

  internal sealed class ActivatorResolverWindowDictionary
  {
    static protected internal readonly ActivatorResolverWindowDictionary reasonCache;
  }

  /// <summary>
  /// This is a class, not an enum like ActionScope, so its default is null and it has no named
  /// values.
  /// </summary>
  internal sealed class ActivatorScope
  {
    static internal readonly ActivatorScope reasonCache;
  }

  internal sealed class ActivatorScopeImageSerializer
  {
    static protected internal readonly ActivatorScopeImageSerializer reasonCache;
  }

  internal sealed class ActivatorScopeWindowDictionary
  {
    static internal readonly ActivatorScopeWindowDictionary reasonCache;
  }

  internal sealed class ActivatorSerializer
  {
    static internal readonly ActivatorSerializer reasonCache;
  }

  internal sealed class ActivatorSerializerImageSerializer
  {
    static protected internal readonly ActivatorSerializerImageSerializer reasonCache;
  }

  internal sealed class ActivatorSerializerWindowDictionary
  {
    static protected internal readonly ActivatorSerializerWindowDictionary reasonCache;
  }

  /// <summary>
  /// The runtime runs static initialization once per type at most, so a future initializer here
  /// would produce one shared instance.
  /// </summary>
  internal sealed class ActivatorService
  {
    static protected internal readonly ActivatorService reasonCache;
  }

  internal sealed class ActivatorServiceImageSerializer
  {
    static internal readonly ActivatorServiceImageSerializer reasonCache;
  }

  internal sealed class ActivatorServiceWindowDictionary
  {
    static internal readonly ActivatorServiceWindowDictionary reasonCache;
  }

  internal sealed class ActivatorSet
  {
    static protected internal readonly ActivatorSet reasonCache;
  }

  internal sealed class ActivatorSetImageSerializer
  {
    static internal readonly ActivatorSetImageSerializer reasonCache;
  }

  internal sealed class ActivatorSetWindowDictionary
  {
    static protected internal readonly ActivatorSetWindowDictionary reasonCache;
  }

  /// <summary>
  /// Only the protected internal versus internal choice varies between these declarations; the
  /// shape and the null value are the same.
  /// </summary>
  internal sealed class ActivatorSettings
  {
    static internal readonly ActivatorSettings reasonCache;
  }

  internal sealed class ActivatorSettingsImageSerializer
  {
    static protected internal readonly ActivatorSettingsImageSerializer reasonCache;
  }

  internal sealed class ActivatorSettingsWindowDictionary
  {
    static internal readonly ActivatorSettingsWindowDictionary reasonCache;
  }

  internal sealed class ActivatorSite
  {
    static protected internal readonly ActivatorSite reasonCache;
  }

  internal sealed class ActivatorSiteImageSerializer
  {
    static internal readonly ActivatorSiteImageSerializer reasonCache;
  }

  internal sealed class ActivatorSiteWindowDictionary
  {
    static protected internal readonly ActivatorSiteWindowDictionary reasonCache;
  }

  internal sealed class ActivatorStack
  {
    static internal readonly ActivatorStack reasonCache;
  }

  internal sealed class ActivatorStackImageSerializer
  {
    static protected internal readonly ActivatorStackImageSerializer reasonCache;
  }

  internal sealed class ActivatorStackWindowDictionary
  {
    static internal readonly ActivatorStackWindowDictionary reasonCache;
  }

  /// <summary>
  /// It is not a System.IO.Stream and has no read or write members, so it cannot be used as one.
  /// </summary>
  internal sealed class ActivatorStream
  {
    static protected internal readonly ActivatorStream reasonCache;
  }

  internal sealed class ActivatorStreamImageSerializer
  {
    static internal readonly ActivatorStreamImageSerializer reasonCache;
  }

  internal sealed class ActivatorStreamWindowDictionary
  {
    static protected internal readonly ActivatorStreamWindowDictionary reasonCache;
  }

  internal sealed class ActivatorTableAspectSerializer
  {
    static internal readonly ActivatorTableAspectSerializer reasonCache;
  }

  internal sealed class ActivatorTableImageSerializer
  {
    static internal readonly ActivatorTableImageSerializer reasonCache;
  }

  internal sealed class ActivatorTableWindowDictionary
  {
    static internal readonly ActivatorTableWindowDictionary reasonCache;
  }

  /// <summary>
  /// A readonly static of a reference type is fixed once type initialization completes; here that
  /// fixed value is null.
  /// </summary>
  internal sealed class ActivatorToken
  {
    static protected internal readonly ActivatorToken reasonCache;
  }

  internal sealed class ActivatorTokenImageSerializer
  {
    static internal readonly ActivatorTokenImageSerializer reasonCache;
  }

  internal sealed class ActivatorTokenWindowDictionary
  {
    static protected internal readonly ActivatorTokenWindowDictionary reasonCache;
  }

  internal sealed class ActivatorTree
  {
    static internal readonly ActivatorTree reasonCache;
  }

  internal sealed class ActivatorTreeImageSerializer
  {
    static protected internal readonly ActivatorTreeImageSerializer reasonCache;
  }

  internal sealed class ActivatorTreeWindowDictionary
  {
    static protected internal readonly ActivatorTreeWindowDictionary reasonCache;
  }

  /// <summary>
  /// Unrelated to System.Type, so it cannot stand in for a runtime type in reflection calls.
  /// </summary>
  internal sealed class ActivatorType
  {
    static internal readonly ActivatorType reasonCache;
  }

  internal sealed class ActivatorTypeImageSerializer
  {
    static protected internal readonly ActivatorTypeImageSerializer reasonCache;
  }

  internal sealed class ActivatorTypeWindowDictionary
  {
    static protected internal readonly ActivatorTypeWindowDictionary reasonCache;
  }

  internal sealed class ActivatorWindowDictionary
  {
    static internal readonly ActivatorWindowDictionary reasonCache;
  }

  /// <summary>
  /// Activity in this namespace names this class; code that also imports System.Diagnostics must
  /// qualify one or the other wherever both are in scope.
  /// </summary>
  internal sealed class Activity
  {
    static internal readonly Activity reasonCache;
  }

  internal sealed class ActivityAspectSerializer
  {
    static protected internal readonly ActivityAspectSerializer reasonCache;
  }

  /// <summary>
  /// It derives from object, not System.Attribute, so it cannot appear in attribute brackets.
  /// </summary>
  internal sealed class ActivityAttribute
  {
    static protected internal readonly ActivityAttribute reasonCache;
  }

  internal sealed class ActivityAttributeImageSerializer
  {
    static internal readonly ActivityAttributeImageSerializer reasonCache;
  }

  internal sealed class ActivityAttributeWindowDictionary
  {
    /// <summary>
    /// This is the first of two independent slots; its protected internal access equals internal
    /// here, because the class is sealed.
    /// </summary>
    static protected internal readonly ActivityAttributeWindowDictionary reasonCache;

    /// <summary>
    /// The second slot is internal and also null; reading it never reflects the value of
    /// reasonCache.
    /// </summary>
    static internal readonly ActivityAttributeWindowDictionary captionCache;
  }

  internal sealed class ActivityCollection
  {
    static internal readonly ActivityCollection reasonCache;
  }

  internal sealed class ActivityCollectionImageSerializer
  {
    static protected internal readonly ActivityCollectionImageSerializer reasonCache;
  }

  internal sealed class ActivityCollectionWindowDictionary
  {
    static internal readonly ActivityCollectionWindowDictionary reasonCache;
  }

  internal sealed class ActivityContext
  {
    static internal readonly ActivityContext reasonCache;
  }

  internal sealed class ActivityContextImageSerializer
  {
    static protected internal readonly ActivityContextImageSerializer reasonCache;
  }

  internal sealed class ActivityContextWindowDictionary
  {
    static protected internal readonly ActivityContextWindowDictionary reasonCache;
  }

  /// <summary>
  /// With no methods and no base type, an ActivityConverter instance cannot convert anything as
  /// declared.
  /// </summary>
  internal sealed class ActivityConverter
  {
    static protected internal readonly ActivityConverter reasonCache;
  }

  internal sealed class ActivityConverterImageSerializer
  {
    static internal readonly ActivityConverterImageSerializer reasonCache;
  }

  internal sealed class ActivityConverterWindowDictionary
  {
    static protected internal readonly ActivityConverterWindowDictionary reasonCache;
  }

  internal sealed class ActivityDesigner
  {
    static protected internal readonly ActivityDesigner reasonCache;
  }

  internal sealed class ActivityDesignerImageSerializer
  {
    static internal readonly ActivityDesignerImageSerializer reasonCache;
  }

  internal sealed class ActivityDesignerWindowDictionary
  {
    static protected internal readonly ActivityDesignerWindowDictionary reasonCache;
  }

  internal sealed class ActivityDictionary
  {
    static protected internal readonly ActivityDictionary reasonCache;
  }

  internal sealed class ActivityDictionaryImageSerializer
  {
    static internal readonly ActivityDictionaryImageSerializer reasonCache;
  }

  internal sealed class ActivityDictionaryWindowDictionary
  {
    static internal readonly ActivityDictionaryWindowDictionary reasonCache;
  }

  internal sealed class ActivityEditor
  {
    static internal readonly ActivityEditor reasonCache;
  }

  internal sealed class ActivityEditorImageSerializer
  {
    static protected internal readonly ActivityEditorImageSerializer reasonCache;
  }

  internal sealed class ActivityEditorWindowDictionary
  {
    static protected internal readonly ActivityEditorWindowDictionary reasonCache;
  }

  /// <summary>
  /// Its base is object, so it is not a System.EventArgs and cannot fill a parameter of that type.
  /// </summary>
  internal sealed class ActivityEventArgs
  {
    static protected internal readonly ActivityEventArgs reasonCache;
  }

  internal sealed class ActivityEventArgsImageSerializer
  {
    static internal readonly ActivityEventArgsImageSerializer reasonCache;
  }

  internal sealed class ActivityEventArgsWindowDictionary
  {
    static protected internal readonly ActivityEventArgsWindowDictionary reasonCache;
  }

  internal sealed class ActivityFactory
  {
    static internal readonly ActivityFactory reasonCache;
  }

  internal sealed class ActivityFactoryImageSerializer
  {
    static protected internal readonly ActivityFactoryImageSerializer reasonCache;
  }

  internal sealed class ActivityFactoryWindowDictionary
  {
    static protected internal readonly ActivityFactoryWindowDictionary reasonCache;
  }

  internal sealed class ActivityHelper
  {
    static protected internal readonly ActivityHelper reasonCache;
  }

  internal sealed class ActivityHelperImageSerializer
  {
    static internal readonly ActivityHelperImageSerializer reasonCache;
  }

  internal sealed class ActivityHelperWindowDictionary
  {
    static internal readonly ActivityHelperWindowDictionary reasonCache;
  }

  internal sealed class ActivityImageSerializer
  {
    static protected internal readonly ActivityImageSerializer reasonCache;
  }

  internal sealed class ActivityInfo
  {
    static internal readonly ActivityInfo reasonCache;
  }

  internal sealed class ActivityInfoImageSerializer
  {
    static protected internal readonly ActivityInfoImageSerializer reasonCache;
  }

  internal sealed class ActivityInfoWindowDictionary
  {
    static protected internal readonly ActivityInfoWindowDictionary reasonCache;
  }

  /// <summary>
  /// No invocation member exists, so an instance carries nothing that can be called beyond the
  /// methods inherited from object.
  /// </summary>
  internal sealed class ActivityInvoker
  {
    static internal readonly ActivityInvoker reasonCache;
  }

  internal sealed class ActivityInvokerImageSerializer
  {
    static protected internal readonly ActivityInvokerImageSerializer reasonCache;
  }

  internal sealed class ActivityInvokerWindowDictionary
  {
    static protected internal readonly ActivityInvokerWindowDictionary reasonCache;
  }

  internal sealed class ActivityLayout
  {
    static protected internal readonly ActivityLayout reasonCache;
  }

  internal sealed class ActivityLayoutImageSerializer
  {
    static internal readonly ActivityLayoutImageSerializer reasonCache;
  }

  internal sealed class ActivityLayoutWindowDictionary
  {
    static internal readonly ActivityLayoutWindowDictionary reasonCache;
  }

  /// <summary>
  /// It implements no list interface, so an instance has no Count and cannot be enumerated or
  /// indexed.
  /// </summary>
  internal sealed class ActivityList
  {
    /// <summary>
    /// This slot and captionCache below are separate static storage locations, and both stay null.
    /// </summary>
    static protected internal readonly ActivityList reasonCache;

    /// <summary>
    /// It is internal while the slot above is protected internal; in a sealed class the two have
    /// the same reach.
    /// </summary>
    static internal readonly ActivityList captionCache;
  }

  internal sealed class ActivityListImageSerializer
  {
    static internal readonly ActivityListImageSerializer reasonCache;
  }

  internal sealed class ActivityListWindowDictionary
  {
    static internal readonly ActivityListWindowDictionary reasonCache;
  }

  /// <summary>
  /// Static-only declarations like this leave instance size at the object header, because there are
  /// no instance fields.
  /// </summary>
  internal sealed class ActivityLoader
  {
    static internal readonly ActivityLoader reasonCache;
  }

  internal sealed class ActivityLoaderAspectSerializer
  {
    static protected internal readonly ActivityLoaderAspectSerializer reasonCache;
  }

  internal sealed class ActivityLoaderImageSerializer
  {
    static protected internal readonly ActivityLoaderImageSerializer reasonCache;
  }

  internal sealed class ActivityLoaderWindowDictionary
  {
    static protected internal readonly ActivityLoaderWindowDictionary reasonCache;
  }

  /// <summary>
  /// The declaration is sealed and internal, so other assemblies cannot see the class and no other
  /// type can derive from it.
  /// </summary>
  internal sealed class ActivityManager
  {
    static protected internal readonly ActivityManager reasonCache;
  }

  internal sealed class ActivityManagerImageSerializer
  {
    static protected internal readonly ActivityManagerImageSerializer reasonCache;
  }

  internal sealed class ActivityManagerWindowDictionary
  {
    static internal readonly ActivityManagerWindowDictionary reasonCache;
  }

  /// <summary>
  /// The implicit public constructor makes new ActivityOptions() valid within the assembly, but the
  /// result carries no settings.
  /// </summary>
  internal sealed class ActivityOptions
  {
    static protected internal readonly ActivityOptions reasonCache;
  }

  internal sealed class ActivityOptionsImageSerializer
  {
    /// <summary>
    /// This is the last field of the namespace; like every other one here, it has no initializer
    /// and reads as null.
    /// </summary>
    static protected internal readonly ActivityOptionsImageSerializer reasonCache;
  }
}
