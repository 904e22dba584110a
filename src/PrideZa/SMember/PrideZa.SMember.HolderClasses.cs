/*
 * Declares a long run of sealed internal classes whose only members are static readonly fields
 * typed as the class itself, plus two uint-based enums: one of named status codes and one of
 * combinable bit flags. No type here has a method, constructor body, field initializer or static
 * constructor, so there is no call order to follow and no state that changes after type
 * initialization. Because each field can only be assigned inside its own class's static
 * initialization, and none is, every such field reads as null. The enums carry values only; the
 * using directive supplies the Flags attribute applied to the second of them.
 */
using System;

namespace PrideZa.SMember
{
    /// <summary>
    /// Derives directly from object and, being sealed, cannot be a base class. With no constructor
    /// declared, the compiler supplies a parameterless one, so code in this assembly can still
    /// write new PcitureTableImageSerializer(). The result is an object with no instance fields,
    /// distinct from the static slot below.
    /// </summary>
    internal sealed class PcitureTableImageSerializer
    {
        /// <summary>
        /// A static field exists once for the type, not once per instance, and is shared by every
        /// thread that reads it. Readonly limits assignment to a field initializer or static
        /// constructor in this class; neither exists, so the runtime's default of null is the value
        /// every read sees. For example, PcitureTableImageSerializer.reasonCache == null evaluates
        /// to true.
        /// </summary>
        internal static readonly PcitureTableImageSerializer reasonCache;
    }

    /// <summary>
    /// Shares no base type or interface with the ImageSerializer classes beside it. Despite the
    /// Dictionary suffix, it derives only from object and implements no collection interface, so it
    /// offers no lookup, add or enumerate members.
    /// </summary>
    internal sealed class PcitureTableWindowDictionary
    {
        internal static readonly PcitureTableWindowDictionary reasonCache;
    }

    /// <summary>
    /// As with its neighbours, the field type names the class itself. Because the class is sealed,
    /// any non-null value stored in such a field would have to be an instance of exactly this
    /// class, never a derived type.
    /// </summary>
    internal sealed class PcitureTokenAspectSerializer
    {
        internal static readonly PcitureTokenAspectSerializer reasonCache;
    }

    /// <summary>
    /// One of the few classes here with two static fields rather than one. Both are typed as this
    /// class and both stay null, so reading either gives the same result.
    /// </summary>
    internal sealed class PcitureTokenImageSerializer
    {
        internal static readonly PcitureTokenImageSerializer reasonCache;

        /// <summary>
        /// Protected internal allows access from this assembly or from derived classes. Since the
        /// class is sealed, no derived class can exist, so in practice this field is reachable
        /// exactly like the internal field above it.
        /// </summary>
        protected internal static readonly PcitureTokenImageSerializer captionCache;
    }

    internal sealed class PcitureTokenWindowDictionary
    {
        /// <summary>
        /// Reading this field and calling a member on the result, such as
        /// PcitureTokenWindowDictionary.reasonCache.GetHashCode(), throws NullReferenceException
        /// because the value is null; a null-conditional call returns null instead.
        /// </summary>
        internal static readonly PcitureTokenWindowDictionary reasonCache;
    }

    internal sealed class PcitureTree
    {
        internal static readonly PcitureTree reasonCache;
    }

    internal sealed class PcitureTreeImageSerializer
    {
        internal static readonly PcitureTreeImageSerializer reasonCache;
    }

    internal sealed class PcitureTreeWindowDictionary
    {
        /// <summary>
        /// The first field in this file declared protected internal on its own. As with every
        /// sealed class here, the protected half adds no reach, so it behaves like an internal
        /// field to all callers in the assembly.
        /// </summary>
        protected internal static readonly PcitureTreeWindowDictionary reasonCache;
    }

    internal sealed class PcitureType
    {
        internal static readonly PcitureType reasonCache;
    }

    internal sealed class PcitureTypeImageSerializer
    {
        internal static readonly PcitureTypeImageSerializer reasonCache;
    }

    internal sealed class PcitureTypeWindowDictionary
    {
        protected internal static readonly PcitureTypeWindowDictionary reasonCache;
    }

    internal sealed class PcitureWindowDictionary
    {
        protected internal static readonly PcitureWindowDictionary reasonCache;
    }

    /// <summary>
    /// Named Plugin but unrelated by inheritance to any of the Plugin-prefixed classes that follow;
    /// each one derives directly from object, so none can be substituted for another.
    /// </summary>
    internal sealed class Plugin
    {
        protected internal static readonly Plugin reasonCache;
    }

    /// <summary>
    /// Does not derive from System.Attribute, so despite its name it cannot be applied as an
    /// attribute in square brackets; the compiler rejects that use. It is an ordinary class like
    /// its neighbours.
    /// </summary>
    internal sealed class PluginAttribute
    {
        protected internal static readonly PluginAttribute reasonCache;
    }

    internal sealed class PluginAttributeImageSerializer
    {
        internal static readonly PluginAttributeImageSerializer reasonCache;
    }

    internal sealed class PluginAttributeWindowDictionary
    {
        protected internal static readonly PluginAttributeWindowDictionary reasonCache;
    }

    internal sealed class PluginCollection
    {
        /// <summary>
        /// Nothing is assigned here either, so the single shared slot holds null. Code that expects
        /// a ready instance must create one with new, because this field never provides one.
        /// </summary>
        internal static readonly PluginCollection reasonCache;
    }

    internal sealed class PluginCollectionImageSerializer
    {
        internal static readonly PluginCollectionImageSerializer reasonCache;
    }

    internal sealed class PluginCollectionWindowDictionary
    {
        /// <summary>
        /// The internal modifier limits access to code compiled into the same assembly. Callers in
        /// other assemblies cannot see either the class or the field.
        /// </summary>
        internal static readonly PluginCollectionWindowDictionary reasonCache;
    }

    internal sealed class PluginContext
    {
        protected internal static readonly PluginContext reasonCache;
    }

    internal sealed class PluginContextImageSerializer
    {
        protected internal static readonly PluginContextImageSerializer reasonCache;
    }

    internal sealed class PluginContextWindowDictionary
    {
        protected internal static readonly PluginContextWindowDictionary reasonCache;
    }

    /// <summary>
    /// Despite the Converter name, it neither derives from a converter base class nor implements
    /// any conversion interface; it has no instance members, so an instance carries only object's
    /// default behaviour.
    /// </summary>
    internal sealed class PluginConverter
    {
        internal static readonly PluginConverter reasonCache;
    }

    internal sealed class PluginConverterImageSerializer
    {
        protected internal static readonly PluginConverterImageSerializer reasonCache;
    }

    internal sealed class PluginConverterWindowDictionary
    {
        internal static readonly PluginConverterWindowDictionary reasonCache;
    }

    internal sealed class PluginDesigner
    {
        protected internal static readonly PluginDesigner reasonCache;
    }

    internal sealed class PluginDesignerAspectSerializer
    {
        /// <summary>
        /// Two new instances of this class are never equal under the default Equals, which compares
        /// references, and their hash codes come from object. The class defines no state that could
        /// make two instances equivalent.
        /// </summary>
        protected internal static readonly PluginDesignerAspectSerializer reasonCache;
    }

    internal sealed class PluginDesignerImageSerializer
    {
        protected internal static readonly PluginDesignerImageSerializer reasonCache;
    }

    internal sealed class PluginDesignerWindowDictionary
    {
        protected internal static readonly PluginDesignerWindowDictionary reasonCache;
    }

    internal sealed class PluginDictionary
    {
        /// <summary>
        /// Like the other Dictionary-named classes, it has no indexer and no storage. Its only
        /// member is a null static slot.
        /// </summary>
        protected internal static readonly PluginDictionary reasonCache;
    }

    internal sealed class PluginDictionaryImageSerializer
    {
        protected internal static readonly PluginDictionaryImageSerializer reasonCache;
    }

    internal sealed class PluginDictionaryWindowDictionary
    {
        protected internal static readonly PluginDictionaryWindowDictionary reasonCache;
    }

    internal sealed class PluginEditor
    {
        internal static readonly PluginEditor reasonCache;
    }

    internal sealed class PluginEditorImageSerializer
    {
        protected internal static readonly PluginEditorImageSerializer reasonCache;
    }

    internal sealed class PluginEditorWindowDictionary
    {
        protected internal static readonly PluginEditorWindowDictionary reasonCache;
    }

    /// <summary>
    /// Does not derive from System.EventArgs. Code that requires an EventArgs value cannot receive
    /// an instance of this class without a conversion this file does not define.
    /// </summary>
    internal sealed class PluginEventArgs
    {
        protected internal static readonly PluginEventArgs reasonCache;
    }

    internal sealed class PluginEventArgsImageSerializer
    {
        protected internal static readonly PluginEventArgsImageSerializer reasonCache;
    }

    internal sealed class PluginEventArgsWindowDictionary
    {
        internal static readonly PluginEventArgsWindowDictionary reasonCache;
    }

    internal sealed class PluginFactory
    {
        /// <summary>
        /// The Factory name is not backed by any creation method here. The only way to obtain an
        /// instance is through the compiler-supplied parameterless constructor, and the static
        /// field stays null.
        /// </summary>
        internal static readonly PluginFactory reasonCache;
    }

    internal sealed class PluginFactoryImageSerializer
    {
        protected internal static readonly PluginFactoryImageSerializer reasonCache;
    }

    internal sealed class PluginFactoryWindowDictionary
    {
        internal static readonly PluginFactoryWindowDictionary reasonCache;
    }

    /// <summary>
    /// Uses uint as its underlying type because most values exceed int.MaxValue (2,147,483,647).
    /// For example, 2148081668 would not compile in an int-based enum. A signed 32-bit result with
    /// its top bit set keeps its bit pattern when cast unchecked to uint, and can then be compared
    /// with these members.
    /// </summary>
    internal enum PluginHelper : uint
    {
        /// <summary>
        /// Zero is both the named Success member and the default of the enum type, so an unassigned
        /// field or a default(PluginHelper) reads as Success.
        /// </summary>
        Success = 0u,
        /// <summary>
        /// The enum has no Flags attribute, so its members are separate codes rather than
        /// combinable bits. ToString on a value that matches no member prints the number itself.
        /// </summary>
        ObjectNotFound = 2148081668u,
        SelfSignedCertificate = 2148081671u,
        SignatureOrFileCorrupt = 2148098064u,
        ProviderUnknown = 2148204545u,
        /// <summary>
        /// ProviderUnknown through SubjectNotTrusted are four consecutive values, 2148204545 to
        /// 2148204548. A range test from ProviderUnknown to SubjectNotTrusted inclusive matches
        /// exactly these four named members and no others.
        /// </summary>
        ActionUnknown = 2148204546u,
        SubjectFormUnknown = 2148204547u,
        SubjectNotTrusted = 2148204548u,
        /// <summary>
        /// Members are listed in ascending numeric order. Enum.GetValues returns members sorted by
        /// unsigned magnitude regardless of declaration order, so reordering these lines would not
        /// change what enumeration produces.
        /// </summary>
        FileNotSigned = 2148204800u,
        SubjectCertExpired = 2148204801u,
        UntrustedRoot = 2148204809u,
        SubjectCertificateRevoked = 2148204812u,
        /// <summary>
        /// The largest value, 2148204817, still fits well inside uint's range of 0 to
        /// 4,294,967,295, so no member overflows the underlying type.
        /// </summary>
        SubjectExplicitlyDistrusted = 2148204817u
    }

    /// <summary>
    /// Has no link to the PluginHelper enum just above. It is a separate class whose only member is
    /// a null static slot, and it takes no PluginHelper value anywhere.
    /// </summary>
    internal sealed class PluginHelperAspectSerializer
    {
        internal static readonly PluginHelperAspectSerializer reasonCache;
    }

    internal sealed class PluginHelperImageSerializer
    {
        internal static readonly PluginHelperImageSerializer reasonCache;
    }

    internal sealed class PluginHelperWindowDictionary
    {
        internal static readonly PluginHelperWindowDictionary reasonCache;
    }

    internal sealed class PluginImageSerializer
    {
        internal static readonly PluginImageSerializer reasonCache;
    }

    /// <summary>
    /// Instances of this class hold no data; Info in the name does not correspond to any property
    /// or field beyond the static one below.
    /// </summary>
    internal sealed class PluginInfo
    {
        protected internal static readonly PluginInfo reasonCache;
    }

    internal sealed class PluginInfoImageSerializer
    {
        protected internal static readonly PluginInfoImageSerializer reasonCache;
    }

    internal sealed class PluginInfoWindowDictionary
    {
        internal static readonly PluginInfoWindowDictionary reasonCache;
    }

    internal sealed class PluginInvokerAspectSerializer
    {
        internal static readonly PluginInvokerAspectSerializer reasonCache;
    }

    internal sealed class PluginInvokerImageSerializer
    {
        internal static readonly PluginInvokerImageSerializer reasonCache;
    }

    internal sealed class PluginInvokerWindowDictionary
    {
        protected internal static readonly PluginInvokerWindowDictionary reasonCache;
    }

    /// <summary>
    /// The static field is initialised to null when the type is first used, and no later code in
    /// this class writes it. Concurrent readers therefore all observe the same null.
    /// </summary>
    internal sealed class PluginLayout
    {
        protected internal static readonly PluginLayout reasonCache;
    }

    internal sealed class PluginLayoutImageSerializer
    {
        protected internal static readonly PluginLayoutImageSerializer reasonCache;
    }

    internal sealed class PluginLayoutWindowDictionary
    {
        protected internal static readonly PluginLayoutWindowDictionary reasonCache;
    }

    internal sealed class PluginListAspectSerializer
    {
        protected internal static readonly PluginListAspectSerializer reasonCache;
    }

    internal sealed class PluginListImageSerializer
    {
        internal static readonly PluginListImageSerializer reasonCache;
    }

    internal sealed class PluginListWindowDictionary
    {
        internal static readonly PluginListWindowDictionary reasonCache;
    }

    /// <summary>
    /// Despite the Loader name there is no load method. The only member is a static slot typed as
    /// the class.
    /// </summary>
    internal sealed class PluginLoader
    {
        protected internal static readonly PluginLoader reasonCache;
    }

    internal sealed class PluginLoaderImageSerializer
    {
        protected internal static readonly PluginLoaderImageSerializer reasonCache;
    }

    internal sealed class PluginLoaderWindowDictionary
    {
        protected internal static readonly PluginLoaderWindowDictionary reasonCache;
    }

    /// <summary>
    /// Sealed and internal like the rest. An instance from new PluginManager() is never stored in
    /// reasonCache, because readonly forbids assignment outside this class's static initialization.
    /// </summary>
    internal sealed class PluginManager
    {
        internal static readonly PluginManager reasonCache;
    }

    internal sealed class PluginManagerImageSerializer
    {
        protected internal static readonly PluginManagerImageSerializer reasonCache;
    }

    internal sealed class PluginManagerWindowDictionary
    {
        protected internal static readonly PluginManagerWindowDictionary reasonCache;
    }

    internal sealed class PluginOptions
    {
        protected internal static readonly PluginOptions reasonCache;
    }

    internal sealed class PluginOptionsImageSerializer
    {
        internal static readonly PluginOptionsImageSerializer reasonCache;
    }

    internal sealed class PluginOptionsWindowDictionary
    {
        internal static readonly PluginOptionsWindowDictionary reasonCache;
    }

    internal sealed class PluginProvider
    {
        protected internal static readonly PluginProvider reasonCache;
    }

    internal sealed class PluginProviderImageSerializer
    {
        protected internal static readonly PluginProviderImageSerializer reasonCache;
    }

    internal sealed class PluginProviderWindowDictionary
    {
        internal static readonly PluginProviderWindowDictionary reasonCache;
    }

    internal sealed class PluginQueue
    {
        protected internal static readonly PluginQueue reasonCache;
    }

    internal sealed class PluginQueueImageSerializer
    {
        protected internal static readonly PluginQueueImageSerializer reasonCache;
    }

    internal sealed class PluginQueueWindowDictionary
    {
        internal static readonly PluginQueueWindowDictionary reasonCache;
    }

    internal sealed class PluginResolver
    {
        protected internal static readonly PluginResolver reasonCache;
    }

    internal sealed class PluginResolverImageSerializer
    {
        internal static readonly PluginResolverImageSerializer reasonCache;
    }

    internal sealed class PluginResolverWindowDictionary
    {
        protected internal static readonly PluginResolverWindowDictionary reasonCache;
    }

    /// <summary>
    /// No constructor is declared, so creating an instance runs only object's constructor. No
    /// instance or static state is set up as a side effect.
    /// </summary>
    internal sealed class PluginScope
    {
        internal static readonly PluginScope reasonCache;
    }

    internal sealed class PluginScopeImageSerializer
    {
        protected internal static readonly PluginScopeImageSerializer reasonCache;
    }

    internal sealed class PluginScopeWindowDictionary
    {
        internal static readonly PluginScopeWindowDictionary reasonCache;
    }

    internal sealed class PluginSerializer
    {
        internal static readonly PluginSerializer reasonCache;
    }

    internal sealed class PluginSerializerImageSerializer
    {
        internal static readonly PluginSerializerImageSerializer reasonCache;
    }

    internal sealed class PluginSerializerWindowDictionary
    {
        protected internal static readonly PluginSerializerWindowDictionary reasonCache;
    }

    internal sealed class PluginService
    {
        protected internal static readonly PluginService reasonCache;
    }

    internal sealed class PluginServiceImageSerializer
    {
        internal static readonly PluginServiceImageSerializer reasonCache;
    }

    internal sealed class PluginServiceWindowDictionary
    {
        protected internal static readonly PluginServiceWindowDictionary reasonCache;
    }

    /// <summary>
    /// Has no elements and implements no set interface such as ISet&lt;T&gt;. The field below is
    /// typed as the class, not as a collection of anything.
    /// </summary>
    internal sealed class PluginSet
    {
        internal static readonly PluginSet reasonCache;
    }

    internal sealed class PluginSetImageSerializer
    {
        protected internal static readonly PluginSetImageSerializer reasonCache;
    }

    internal sealed class PluginSetWindowDictionary
    {
        internal static readonly PluginSetWindowDictionary reasonCache;
    }

    internal sealed class PluginSettings
    {
        internal static readonly PluginSettings reasonCache;
    }

    internal sealed class PluginSettingsImageSerializer
    {
        protected internal static readonly PluginSettingsImageSerializer reasonCache;
    }

    internal sealed class PluginSettingsWindowDictionary
    {
        internal static readonly PluginSettingsWindowDictionary reasonCache;
    }

    internal sealed class PluginSite
    {
        internal static readonly PluginSite reasonCache;
    }

    internal sealed class PluginSiteImageSerializer
    {
        internal static readonly PluginSiteImageSerializer reasonCache;
    }

    internal sealed class PluginSiteWindowDictionary
    {
        internal static readonly PluginSiteWindowDictionary reasonCache;
    }

    internal sealed class PluginStack
    {
        protected internal static readonly PluginStack reasonCache;
    }

    internal sealed class PluginStackImageSerializer
    {
        internal static readonly PluginStackImageSerializer reasonCache;
    }

    internal sealed class PluginStackWindowDictionary
    {
        internal static readonly PluginStackWindowDictionary reasonCache;
    }

    /// <summary>
    /// Does not derive from System.IO.Stream, so it cannot be passed where a Stream is expected. It
    /// offers no read or write members.
    /// </summary>
    internal sealed class PluginStream
    {
        internal static readonly PluginStream reasonCache;
    }

    internal sealed class PluginStreamImageSerializer
    {
        protected internal static readonly PluginStreamImageSerializer reasonCache;
    }

    internal sealed class PluginStreamWindowDictionary
    {
        protected internal static readonly PluginStreamWindowDictionary reasonCache;
    }

    internal sealed class PluginTable
    {
        protected internal static readonly PluginTable reasonCache;
    }

    internal sealed class PluginTableImageSerializer
    {
        internal static readonly PluginTableImageSerializer reasonCache;
    }

    internal sealed class PluginTableWindowDictionary
    {
        protected internal static readonly PluginTableWindowDictionary reasonCache;
    }

    internal sealed class PluginToken
    {
        protected internal static readonly PluginToken reasonCache;
    }

    internal sealed class PluginTokenImageSerializer
    {
        internal static readonly PluginTokenImageSerializer reasonCache;
    }

    internal sealed class PluginTokenWindowDictionary
    {
        protected internal static readonly PluginTokenWindowDictionary reasonCache;
    }

    internal sealed class PluginTree
    {
        internal static readonly PluginTree reasonCache;
    }

    internal sealed class PluginTreeImageSerializer
    {
        internal static readonly PluginTreeImageSerializer reasonCache;
    }

    internal sealed class PluginTreeWindowDictionary
    {
        protected internal static readonly PluginTreeWindowDictionary reasonCache;
    }

    /// <summary>
    /// A class, not an enum, despite the Type name. Its field holds null and is never changed.
    /// </summary>
    internal sealed class PluginType
    {
        internal static readonly PluginType reasonCache;
    }

    internal sealed class PluginTypeImageSerializer
    {
        protected internal static readonly PluginTypeImageSerializer reasonCache;
    }

    internal sealed class PluginTypeWindowDictionary
    {
        protected internal static readonly PluginTypeWindowDictionary reasonCache;
    }

    internal sealed class PluginWindowDictionary
    {
        internal static readonly PluginWindowDictionary reasonCache;
    }

    /// <summary>
    /// Inside namespace PrideZa.SMember, an unqualified Process resolves to this class. Types in
    /// the enclosing namespace take precedence over anything imported by using directives. Code
    /// here that wants System.Diagnostics.Process must write the full name.
    /// </summary>
    internal sealed class Process
    {
        protected internal static readonly Process reasonCache;
    }

    /// <summary>
    /// Like PluginAttribute, this does not derive from System.Attribute and cannot be applied with
    /// square brackets.
    /// </summary>
    internal sealed class ProcessAttribute
    {
        internal static readonly ProcessAttribute reasonCache;
    }

    internal sealed class ProcessAttributeImageSerializer
    {
        internal static readonly ProcessAttributeImageSerializer reasonCache;
    }

    internal sealed class ProcessAttributeWindowDictionary
    {
        protected internal static readonly ProcessAttributeWindowDictionary reasonCache;
    }

    internal sealed class ProcessCollection
    {
        internal static readonly ProcessCollection reasonCache;
    }

    internal sealed class ProcessCollectionImageSerializer
    {
        internal static readonly ProcessCollectionImageSerializer reasonCache;
    }

    internal sealed class ProcessCollectionWindowDictionary
    {
        protected internal static readonly ProcessCollectionWindowDictionary reasonCache;
    }

    internal sealed class ProcessContextAspectSerializer
    {
        internal static readonly ProcessContextAspectSerializer reasonCache;
    }

    internal sealed class ProcessContextImageSerializer
    {
        internal static readonly ProcessContextImageSerializer reasonCache;
    }

    internal sealed class ProcessContextWindowDictionary
    {
        internal static readonly ProcessContextWindowDictionary reasonCache;
    }

    internal sealed class ProcessConverter
    {
        internal static readonly ProcessConverter reasonCache;
    }

    internal sealed class ProcessConverterImageSerializer
    {
        internal static readonly ProcessConverterImageSerializer reasonCache;
    }

    internal sealed class ProcessConverterWindowDictionary
    {
        protected internal static readonly ProcessConverterWindowDictionary reasonCache;
    }

    /// <summary>
    /// The static slot holds null. Any caller that reads it must test for null before using the
    /// value as an instance.
    /// </summary>
    internal sealed class ProcessDesigner
    {
        internal static readonly ProcessDesigner reasonCache;
    }

    internal sealed class ProcessDesignerImageSerializer
    {
        internal static readonly ProcessDesignerImageSerializer reasonCache;
    }

    internal sealed class ProcessDesignerWindowDictionary
    {
        protected internal static readonly ProcessDesignerWindowDictionary reasonCache;
    }

    internal sealed class ProcessDictionary
    {
        protected internal static readonly ProcessDictionary reasonCache;
    }

    internal sealed class ProcessDictionaryAspectSerializer
    {
        protected internal static readonly ProcessDictionaryAspectSerializer reasonCache;
    }

    internal sealed class ProcessDictionaryImageSerializer
    {
        protected internal static readonly ProcessDictionaryImageSerializer reasonCache;
    }

    internal sealed class ProcessDictionaryWindowDictionary
    {
        internal static readonly ProcessDictionaryWindowDictionary reasonCache;
    }

    internal sealed class ProcessEditor
    {
        internal static readonly ProcessEditor reasonCache;
    }

    internal sealed class ProcessEditorImageSerializer
    {
        internal static readonly ProcessEditorImageSerializer reasonCache;
    }

    internal sealed class ProcessEditorWindowDictionary
    {
        internal static readonly ProcessEditorWindowDictionary reasonCache;
    }

    /// <summary>
    /// Does not derive from System.EventArgs, so it cannot be used where EventArgs is required.
    /// </summary>
    internal sealed class ProcessEventArgs
    {
        internal static readonly ProcessEventArgs reasonCache;
    }

    internal sealed class ProcessEventArgsImageSerializer
    {
        protected internal static readonly ProcessEventArgsImageSerializer reasonCache;
    }

    internal sealed class ProcessEventArgsWindowDictionary
    {
        protected internal static readonly ProcessEventArgsWindowDictionary reasonCache;
    }

    internal sealed class ProcessFactory
    {
        internal static readonly ProcessFactory reasonCache;
    }

    internal sealed class ProcessFactoryImageSerializer
    {
        protected internal static readonly ProcessFactoryImageSerializer reasonCache;
    }

    internal sealed class ProcessFactoryWindowDictionary
    {
        internal static readonly ProcessFactoryWindowDictionary reasonCache;
    }

    internal sealed class ProcessHelper
    {
        protected internal static readonly ProcessHelper reasonCache;
    }

    internal sealed class ProcessHelperImageSerializer
    {
        protected internal static readonly ProcessHelperImageSerializer reasonCache;
    }

    internal sealed class ProcessHelperWindowDictionary
    {
        protected internal static readonly ProcessHelperWindowDictionary reasonCache;
    }

    internal sealed class ProcessImageSerializer
    {
        protected internal static readonly ProcessImageSerializer reasonCache;
    }

    internal sealed class ProcessInfoAspectSerializer
    {
        protected internal static readonly ProcessInfoAspectSerializer reasonCache;
    }

    internal sealed class ProcessInfoImageSerializer
    {
        internal static readonly ProcessInfoImageSerializer reasonCache;
    }

    internal sealed class ProcessInfoWindowDictionary
    {
        protected internal static readonly ProcessInfoWindowDictionary reasonCache;
    }

    /// <summary>
    /// No Invoke method or delegate field exists here; the class carries only a static field that
    /// stays null.
    /// </summary>
    internal sealed class ProcessInvoker
    {
        internal static readonly ProcessInvoker reasonCache;
    }

    internal sealed class ProcessInvokerImageSerializer
    {
        internal static readonly ProcessInvokerImageSerializer reasonCache;
    }

    internal sealed class ProcessInvokerWindowDictionary
    {
        protected internal static readonly ProcessInvokerWindowDictionary reasonCache;
    }

    internal sealed class ProcessLayout
    {
        internal static readonly ProcessLayout reasonCache;
    }

    internal sealed class ProcessLayoutImageSerializer
    {
        protected internal static readonly ProcessLayoutImageSerializer reasonCache;
    }

    internal sealed class ProcessLayoutWindowDictionary
    {
        protected internal static readonly ProcessLayoutWindowDictionary reasonCache;
    }

    internal sealed class ProcessList
    {
        protected internal static readonly ProcessList reasonCache;
    }

    internal sealed class ProcessListImageSerializer
    {
        internal static readonly ProcessListImageSerializer reasonCache;
    }

    internal sealed class ProcessListWindowDictionary
    {
        protected internal static readonly ProcessListWindowDictionary reasonCache;
    }

    internal sealed class ProcessLoader
    {
        protected internal static readonly ProcessLoader reasonCache;
    }

    internal sealed class ProcessLoaderAspectSerializer
    {
        protected internal static readonly ProcessLoaderAspectSerializer reasonCache;
    }

    internal sealed class ProcessLoaderImageSerializer
    {
        protected internal static readonly ProcessLoaderImageSerializer reasonCache;
    }

    internal sealed class ProcessLoaderWindowDictionary
    {
        protected internal static readonly ProcessLoaderWindowDictionary reasonCache;
    }

    /// <summary>
    /// A reference to this class's field compiles from anywhere in the assembly, because sealed
    /// makes protected internal act as internal. It still yields null.
    /// </summary>
    internal sealed class ProcessManager
    {
        protected internal static readonly ProcessManager reasonCache;
    }

    internal sealed class ProcessManagerImageSerializer
    {
        protected internal static readonly ProcessManagerImageSerializer reasonCache;
    }

    internal sealed class ProcessManagerWindowDictionary
    {
        internal static readonly ProcessManagerWindowDictionary reasonCache;
    }

    internal sealed class ProcessOptions
    {
        internal static readonly ProcessOptions reasonCache;
    }

    internal sealed class ProcessOptionsImageSerializer
    {
        internal static readonly ProcessOptionsImageSerializer reasonCache;
    }

    internal sealed class ProcessOptionsWindowDictionary
    {
        protected internal static readonly ProcessOptionsWindowDictionary reasonCache;
    }

    internal sealed class ProcessProvider
    {
        internal static readonly ProcessProvider reasonCache;
    }

    internal sealed class ProcessProviderImageSerializer
    {
        internal static readonly ProcessProviderImageSerializer reasonCache;
    }

    internal sealed class ProcessProviderWindowDictionary
    {
        internal static readonly ProcessProviderWindowDictionary reasonCache;
    }

    internal sealed class ProcessQueue
    {
        protected internal static readonly ProcessQueue reasonCache;
    }

    internal sealed class ProcessQueueImageSerializer
    {
        protected internal static readonly ProcessQueueImageSerializer reasonCache;
    }

    internal sealed class ProcessQueueWindowDictionary
    {
        protected internal static readonly ProcessQueueWindowDictionary reasonCache;
    }

    internal sealed class ProcessResolverAspectSerializer
    {
        internal static readonly ProcessResolverAspectSerializer reasonCache;
    }

    internal sealed class ProcessResolverImageSerializer
    {
        internal static readonly ProcessResolverImageSerializer reasonCache;
    }

    internal sealed class ProcessResolverWindowDictionary
    {
        internal static readonly ProcessResolverWindowDictionary reasonCache;
    }

    /// <summary>
    /// Sealed with no members besides the static field. Making the class non-sealed would give the
    /// protected part of protected internal fields elsewhere in this file real meaning; here that
    /// does not apply.
    /// </summary>
    internal sealed class ProcessScope
    {
        internal static readonly ProcessScope reasonCache;
    }

    internal sealed class ProcessScopeImageSerializer
    {
        protected internal static readonly ProcessScopeImageSerializer reasonCache;
    }

    internal sealed class ProcessScopeWindowDictionary
    {
        internal static readonly ProcessScopeWindowDictionary reasonCache;
    }

    internal sealed class ProcessSerializer
    {
        internal static readonly ProcessSerializer reasonCache;
    }

    internal sealed class ProcessSerializerAspectSerializer
    {
        internal static readonly ProcessSerializerAspectSerializer reasonCache;
    }

    internal sealed class ProcessSerializerImageSerializer
    {
        protected internal static readonly ProcessSerializerImageSerializer reasonCache;
    }

    internal sealed class ProcessSerializerWindowDictionary
    {
        protected internal static readonly ProcessSerializerWindowDictionary reasonCache;
    }

    internal sealed class ProcessService
    {
        protected internal static readonly ProcessService reasonCache;
    }

    internal sealed class ProcessServiceImageSerializer
    {
        internal static readonly ProcessServiceImageSerializer reasonCache;
    }

    internal sealed class ProcessServiceWindowDictionary
    {
        protected internal static readonly ProcessServiceWindowDictionary reasonCache;
    }

    internal sealed class ProcessSet
    {
        internal static readonly ProcessSet reasonCache;
    }

    internal sealed class ProcessSetImageSerializer
    {
        protected internal static readonly ProcessSetImageSerializer reasonCache;
    }

    internal sealed class ProcessSetWindowDictionary
    {
        internal static readonly ProcessSetWindowDictionary reasonCache;
    }

    internal sealed class ProcessSettings
    {
        internal static readonly ProcessSettings reasonCache;
    }

    internal sealed class ProcessSettingsImageSerializer
    {
        internal static readonly ProcessSettingsImageSerializer reasonCache;
    }

    internal sealed class ProcessSettingsWindowDictionary
    {
        internal static readonly ProcessSettingsWindowDictionary reasonCache;
    }

    internal sealed class ProcessSite
    {
        internal static readonly ProcessSite reasonCache;
    }

    /// <summary>
    /// The second class in this file with two static fields. The fields differ in declared
    /// accessibility, but the sealed class gives both the same effective reach within the assembly.
    /// </summary>
    internal sealed class ProcessSiteImageSerializer
    {
        protected internal static readonly ProcessSiteImageSerializer reasonCache;

        /// <summary>
        /// Typed as the class and never assigned, so like reasonCache above it reads as null. The
        /// two fields are separate slots, so they are not aliases of each other.
        /// </summary>
        internal static readonly ProcessSiteImageSerializer captionCache;
    }

    internal sealed class ProcessSiteWindowDictionary
    {
        internal static readonly ProcessSiteWindowDictionary reasonCache;
    }

    internal sealed class ProcessStack
    {
        protected internal static readonly ProcessStack reasonCache;
    }

    internal sealed class ProcessStackImageSerializer
    {
        protected internal static readonly ProcessStackImageSerializer reasonCache;
    }

    internal sealed class ProcessStackWindowDictionary
    {
        protected internal static readonly ProcessStackWindowDictionary reasonCache;
    }

    internal sealed class ProcessStream
    {
        internal static readonly ProcessStream reasonCache;
    }

    internal sealed class ProcessStreamImageSerializer
    {
        protected internal static readonly ProcessStreamImageSerializer reasonCache;
    }

    internal sealed class ProcessStreamWindowDictionary
    {
        protected internal static readonly ProcessStreamWindowDictionary reasonCache;
    }

    internal sealed class ProcessTable
    {
        protected internal static readonly ProcessTable reasonCache;
    }

    internal sealed class ProcessTableImageSerializer
    {
        protected internal static readonly ProcessTableImageSerializer reasonCache;
    }

    internal sealed class ProcessTableWindowDictionary
    {
        protected internal static readonly ProcessTableWindowDictionary reasonCache;
    }

    internal sealed class ProcessToken
    {
        protected internal static readonly ProcessToken reasonCache;
    }

    internal sealed class ProcessTokenImageSerializer
    {
        internal static readonly ProcessTokenImageSerializer reasonCache;
    }

    internal sealed class ProcessTokenWindowDictionary
    {
        protected internal static readonly ProcessTokenWindowDictionary reasonCache;
    }

    /// <summary>
    /// The Tree name does not come with node or child members. An instance has no structure beyond
    /// object.
    /// </summary>
    internal sealed class ProcessTree
    {
        protected internal static readonly ProcessTree reasonCache;
    }

    internal sealed class ProcessTreeImageSerializer
    {
        internal static readonly ProcessTreeImageSerializer reasonCache;
    }

    internal sealed class ProcessTreeWindowDictionary
    {
        internal static readonly ProcessTreeWindowDictionary reasonCache;
    }

    /// <summary>
    /// FlagsAttribute comes from the System namespace brought in at the top of the file. It changes
    /// ToString and parsing so that a combined value is shown as a comma-separated list of member
    /// names.
    /// </summary>
    [Flags]
    internal enum ProcessType : uint
    {
        /// <summary>
        /// Members are single bits, so they combine with the bitwise OR operator. For example,
        /// UseIe4TrustFlag | NoPolicyUsageFlag is 1 | 4 = 5, which ToString renders as
        /// "UseIe4TrustFlag, NoPolicyUsageFlag". HasFlag or a mask test checks one bit.
        /// </summary>
        UseIe4TrustFlag = 1u,
        NoIe4ChainFlag = 2u,
        NoPolicyUsageFlag = 4u,
        /// <summary>
        /// The four RevocationCheck members are separate bits, 16, 32, 64 and 128, so the type
        /// itself does not stop them from being combined. For example, RevocationCheckNone |
        /// RevocationCheckEndCert is 48 and prints both names.
        /// </summary>
        RevocationCheckNone = 16u,
        RevocationCheckEndCert = 32u,
        RevocationCheckChain = 64u,
        RevocationCheckChainExcludeRoot = 128u,
        /// <summary>
        /// OR-ing every defined member gives 7 + 240 + 16128 = 16375. No member is zero, so a
        /// default ProcessType value prints as "0". A value carrying any bit that no member names,
        /// such as 8, prints as a plain number.
        /// </summary>
        SaferFlag = 256u,
        HashOnlyFlag = 512u,
        UseDefaultOsverCheck = 1024u,
        LifetimeSigningFlag = 2048u,
        CacheOnlyUrlRetrieval = 4096u,
        /// <summary>
        /// The highest defined bit is 8192, bit 13, so every named combination stays below 16384.
        /// Casting any combination to int or uint keeps the exact value.
        /// </summary>
        DisableMD2andMD4 = 8192u
    }

    /// <summary>
    /// Not linked to the ProcessType enum above. It is an ordinary class with only a null static
    /// field and takes no ProcessType value.
    /// </summary>
    internal sealed class ProcessTypeAspectSerializer
    {
        internal static readonly ProcessTypeAspectSerializer reasonCache;
    }

    internal sealed class ProcessTypeImageSerializer
    {
        internal static readonly ProcessTypeImageSerializer reasonCache;
    }

    internal sealed class ProcessTypeWindowDictionary
    {
        protected internal static readonly ProcessTypeWindowDictionary reasonCache;
    }

    internal sealed class ProcessWindowDictionary
    {
        protected internal static readonly ProcessWindowDictionary reasonCache;
    }

    /// <summary>
    /// Does not derive from System.Attribute, so it cannot be applied as an attribute. It is a
    /// plain sealed class whose static slot stays null.
    /// </summary>
    internal sealed class ProjectAttribute
    {
        protected internal static readonly ProjectAttribute reasonCache;
    }

    internal sealed class ProjectAttributeImageSerializer
    {
        internal static readonly ProjectAttributeImageSerializer reasonCache;
    }

    internal sealed class ProjectAttributeWindowDictionary
    {
        protected internal static readonly ProjectAttributeWindowDictionary reasonCache;
    }

    /// <summary>
    /// Implements no collection interface and holds no items. Enumerating it with foreach would not
    /// compile, because it has no GetEnumerator member.
    /// </summary>
    internal sealed class ProjectCollection
    {
        internal static readonly ProjectCollection reasonCache;
    }

    internal sealed class ProjectCollectionAspectSerializer
    {
        internal static readonly ProjectCollectionAspectSerializer reasonCache;
    }

    internal sealed class ProjectCollectionImageSerializer
    {
        internal static readonly ProjectCollectionImageSerializer reasonCache;
    }

    internal sealed class ProjectCollectionWindowDictionary
    {
        protected internal static readonly ProjectCollectionWindowDictionary reasonCache;
    }

    internal sealed class ProjectContext
    {
        internal static readonly ProjectContext reasonCache;
    }

    internal sealed class ProjectContextImageSerializer
    {
        internal static readonly ProjectContextImageSerializer reasonCache;
    }

    internal sealed class ProjectContextWindowDictionary
    {
        protected internal static readonly ProjectContextWindowDictionary reasonCache;
    }

    internal sealed class ProjectConverter
    {
        protected internal static readonly ProjectConverter reasonCache;
    }

    internal sealed class ProjectConverterImageSerializer
    {
        protected internal static readonly ProjectConverterImageSerializer reasonCache;
    }

    internal sealed class ProjectConverterWindowDictionary
    {
        protected internal static readonly ProjectConverterWindowDictionary reasonCache;
    }

    internal sealed class ProjectDesigner
    {
        internal static readonly ProjectDesigner reasonCache;
    }

    internal sealed class ProjectDesignerImageSerializer
    {
        protected internal static readonly ProjectDesignerImageSerializer reasonCache;
    }

    internal sealed class ProjectDesignerWindowDictionary
    {
        internal static readonly ProjectDesignerWindowDictionary reasonCache;
    }

    internal sealed class ProjectDictionary
    {
        internal static readonly ProjectDictionary reasonCache;
    }

    internal sealed class ProjectDictionaryImageSerializer
    {
        internal static readonly ProjectDictionaryImageSerializer reasonCache;
    }

    internal sealed class ProjectDictionaryWindowDictionary
    {
        protected internal static readonly ProjectDictionaryWindowDictionary reasonCache;
    }

    internal sealed class ProjectEditor
    {
        internal static readonly ProjectEditor reasonCache;
    }

    internal sealed class ProjectEditorImageSerializer
    {
        protected internal static readonly ProjectEditorImageSerializer reasonCache;
    }

    internal sealed class ProjectEditorWindowDictionary
    {
        protected internal static readonly ProjectEditorWindowDictionary reasonCache;
    }

    /// <summary>
    /// Does not derive from System.EventArgs, matching the other EventArgs-named classes in this
    /// file.
    /// </summary>
    internal sealed class ProjectEventArgs
    {
        internal static readonly ProjectEventArgs reasonCache;
    }

    internal sealed class ProjectEventArgsImageSerializer
    {
        internal static readonly ProjectEventArgsImageSerializer reasonCache;
    }

    internal sealed class ProjectEventArgsWindowDictionary
    {
        protected internal static readonly ProjectEventArgsWindowDictionary reasonCache;
    }

    internal sealed class ProjectFactory
    {
        internal static readonly ProjectFactory reasonCache;
    }

    internal sealed class ProjectFactoryImageSerializer
    {
        internal static readonly ProjectFactoryImageSerializer reasonCache;
    }

    internal sealed class ProjectFactoryWindowDictionary
    {
        protected internal static readonly ProjectFactoryWindowDictionary reasonCache;
    }

    /// <summary>
    /// The Helper name is not backed by any static methods. The class exposes only its null static
    /// field.
    /// </summary>
    internal sealed class ProjectHelper
    {
        protected internal static readonly ProjectHelper reasonCache;
    }

    internal sealed class ProjectHelperImageSerializer
    {
        protected internal static readonly ProjectHelperImageSerializer reasonCache;
    }

    internal sealed class ProjectHelperWindowDictionary
    {
        internal static readonly ProjectHelperWindowDictionary reasonCache;
    }

    internal sealed class ProjectImageSerializer
    {
        protected internal static readonly ProjectImageSerializer reasonCache;
    }

    internal sealed class ProjectInfoImageSerializer
    {
        internal static readonly ProjectInfoImageSerializer reasonCache;
    }

    internal sealed class ProjectInfoWindowDictionary
    {
        protected internal static readonly ProjectInfoWindowDictionary reasonCache;
    }

    internal sealed class ProjectInvoker
    {
        internal static readonly ProjectInvoker reasonCache;
    }

    internal sealed class ProjectInvokerImageSerializer
    {
        internal static readonly ProjectInvokerImageSerializer reasonCache;
    }

    internal sealed class ProjectInvokerWindowDictionary
    {
        internal static readonly ProjectInvokerWindowDictionary reasonCache;
    }

    /// <summary>
    /// Reading ProjectLayout.reasonCache gives null. Calling a member through it without a null
    /// check throws NullReferenceException.
    /// </summary>
    internal sealed class ProjectLayout
    {
        protected internal static readonly ProjectLayout reasonCache;
    }

    internal sealed class ProjectLayoutImageSerializer
    {
        internal static readonly ProjectLayoutImageSerializer reasonCache;
    }

    internal sealed class ProjectLayoutWindowDictionary
    {
        internal static readonly ProjectLayoutWindowDictionary reasonCache;
    }

    /// <summary>
    /// The last type in the namespace follows the same shape as the rest. It is sealed and
    /// internal, and its one static readonly field, typed as the class, stays null because nothing
    /// in the class assigns it.
    /// </summary>
    internal sealed class ProjectList
    {
        internal static readonly ProjectList reasonCache;
    }
}
