/*
 * Declares a large set of internal sealed classes that hold no instance data. Each exposes one
 * static readonly instance of itself, and eight of them expose two. Alongside them are one
 * uint-backed enum of named result codes and one interface of operations on a contract. The
 * classes never call one another and share no mutable state. Code elsewhere reaches an instance as
 * TypeName.reasonMap or TypeName.childVariable. Each instance is built by its type's static
 * initializer before first use, so no setup call or call order is needed before reading it.
 */
using System;
using System.Drawing;

namespace ValroTra
{
      /// <summary>
      /// FunctionTreeStreamSite declares no instance members, so one instance differs from another
      /// only by reference identity. No constructor is written, so the compiler supplies a
      /// parameterless one, and further instances can still be made with new alongside the shared
      /// field.
      /// </summary>
      internal sealed class FunctionTreeStreamSite
  {
    /// <summary>
    /// The runtime runs a type's static initializer once, under its type-initialization lock, so
    /// threads racing on the first read all see the same reference. The readonly modifier stops
    /// ordinary code from reassigning the field afterwards, and the object itself has no fields to
    /// mutate.
    /// </summary>
    protected internal static readonly FunctionTreeStreamSite reasonMap = new FunctionTreeStreamSite();
  }
    /// <summary>
    /// FunctionType marks its field plain internal, while the class above uses protected internal.
    /// In a sealed class no subclass can exist, so the protected half grants nothing and both
    /// fields are reachable from the same code.
    /// </summary>
    internal sealed class FunctionType
  {
    /// <summary>
    /// The field's type is its own declaring class, so the instance is created inside
    /// FunctionType's own type initializer. This works because the implicit constructor reads no
    /// static state, so nothing half-initialized can be observed.
    /// </summary>
    internal static readonly FunctionType reasonMap = new FunctionType();
  }
    internal sealed class FunctionTypeStreamSite
  {
    /// <summary>
    /// Every type here names its instance reasonMap, so the field name alone is ambiguous and
    /// callers must qualify it. FunctionTypeStreamSite.reasonMap and FunctionType.reasonMap are
    /// different objects of different types.
    /// </summary>
    protected internal static readonly FunctionTypeStreamSite reasonMap = new FunctionTypeStreamSite();
  }
    internal sealed class GroupAttribute
  {
    /// <summary>
    /// None of these classes overrides Equals or GetHashCode. GroupAttribute.reasonMap therefore
    /// compares equal only to itself, and its hash code is identity-based, so it stays a stable key
    /// in a dictionary or set for as long as the type is loaded.
    /// </summary>
    internal static readonly GroupAttribute reasonMap = new GroupAttribute();
  }
    internal sealed class GroupAttributeStreamSite
  {
    /// <summary>
    /// Once initialization has finished, reading this field cannot yield null through ordinary
    /// code. The initializer assigns a fresh object, and readonly blocks any later assignment.
    /// </summary>
    protected internal static readonly GroupAttributeStreamSite reasonMap = new GroupAttributeStreamSite();
  }
    internal sealed class GroupCollection
  {
    internal static readonly GroupCollection reasonMap = new GroupCollection();
  }
    internal sealed class GroupCollectionStreamSite
  {
    protected internal static readonly GroupCollectionStreamSite reasonMap = new GroupCollectionStreamSite();
  }
    internal sealed class GroupContext
  {
    internal static readonly GroupContext reasonMap = new GroupContext();
  }
    internal sealed class GroupContextStreamSite
  {
    /// <summary>
    /// No explicit static constructor is declared, so the compiler marks the type beforefieldinit.
    /// The runtime may then run the initializer at any point before the first field access rather
    /// than exactly at it. Nothing observable depends on that timing, because the constructor has
    /// no side effects.
    /// </summary>
    internal static readonly GroupContextStreamSite reasonMap = new GroupContextStreamSite();
  }
    internal sealed class GroupConverter
  {
    protected internal static readonly GroupConverter reasonMap = new GroupConverter();
  }
    internal sealed class GroupConverterStreamSite
  {
    protected internal static readonly GroupConverterStreamSite reasonMap = new GroupConverterStreamSite();
  }
    internal sealed class GroupDesigner
  {
    protected internal static readonly GroupDesigner reasonMap = new GroupDesigner();
  }
    internal sealed class GroupDesignerStreamSite
  {
    protected internal static readonly GroupDesignerStreamSite reasonMap = new GroupDesignerStreamSite();
  }
    /// <summary>
    /// Despite its name, GroupDictionary stores no entries. It has no collection field, indexer or
    /// lookup method; the single static instance is all it exposes.
    /// </summary>
    internal sealed class GroupDictionary
  {
    internal static readonly GroupDictionary reasonMap = new GroupDictionary();
  }
    internal sealed class GroupDictionaryStreamSite
  {
    internal static readonly GroupDictionaryStreamSite reasonMap = new GroupDictionaryStreamSite();
  }
    internal sealed class GroupEditor
  {
    internal static readonly GroupEditor reasonMap = new GroupEditor();
  }
    internal sealed class GroupEditorStreamSite
  {
    protected internal static readonly GroupEditorStreamSite reasonMap = new GroupEditorStreamSite();
  }
    internal sealed class GroupEventArgs
  {
    internal static readonly GroupEventArgs reasonMap = new GroupEventArgs();
  }
    internal sealed class GroupEventArgsStreamSite
  {
    internal static readonly GroupEventArgsStreamSite reasonMap = new GroupEventArgsStreamSite();
  }
    internal sealed class GroupFactory
  {
    protected internal static readonly GroupFactory reasonMap = new GroupFactory();
  }
    internal sealed class GroupFactoryStreamSite
  {
    protected internal static readonly GroupFactoryStreamSite reasonMap = new GroupFactoryStreamSite();
  }
    internal sealed class GroupHelper
  {
    internal static readonly GroupHelper reasonMap = new GroupHelper();
  }
    internal sealed class GroupHelperStreamSite
  {
    internal static readonly GroupHelperStreamSite reasonMap = new GroupHelperStreamSite();
  }
    internal sealed class GroupInfo
  {
    protected internal static readonly GroupInfo reasonMap = new GroupInfo();
  }
    internal sealed class GroupInvoker
  {
    internal static readonly GroupInvoker reasonMap = new GroupInvoker();
  }
    internal sealed class GroupInvokerStreamSite
  {
    internal static readonly GroupInvokerStreamSite reasonMap = new GroupInvokerStreamSite();
  }
    internal sealed class GroupLayout
  {
    protected internal static readonly GroupLayout reasonMap = new GroupLayout();
  }
    internal sealed class GroupLayoutStreamSite
  {
    internal static readonly GroupLayoutStreamSite reasonMap = new GroupLayoutStreamSite();
  }
    internal sealed class GroupListStreamSite
  {
    protected internal static readonly GroupListStreamSite reasonMap = new GroupListStreamSite();
  }
    internal sealed class GroupLoader
  {
    internal static readonly GroupLoader reasonMap = new GroupLoader();
  }
    internal sealed class GroupLoaderStreamSite
  {
    protected internal static readonly GroupLoaderStreamSite reasonMap = new GroupLoaderStreamSite();
  }
    internal sealed class GroupManager
  {
    protected internal static readonly GroupManager reasonMap = new GroupManager();
  }
    internal sealed class GroupManagerStreamSite
  {
    internal static readonly GroupManagerStreamSite reasonMap = new GroupManagerStreamSite();
  }
    internal sealed class GroupOptions
  {
    internal static readonly GroupOptions reasonMap = new GroupOptions();
  }
    internal sealed class GroupProvider
  {
    protected internal static readonly GroupProvider reasonMap = new GroupProvider();
  }
    internal sealed class GroupQueue
  {
    protected internal static readonly GroupQueue reasonMap = new GroupQueue();
  }
    internal sealed class GroupQueueStreamSite
  {
    protected internal static readonly GroupQueueStreamSite reasonMap = new GroupQueueStreamSite();
  }
    internal sealed class GroupResolver
  {
    protected internal static readonly GroupResolver reasonMap = new GroupResolver();
  }
    /// <summary>
    /// GroupScope does not implement IDisposable, so it cannot open and close a scope through a
    /// using statement. It only supplies a shared instance.
    /// </summary>
    internal sealed class GroupScope
  {
    internal static readonly GroupScope reasonMap = new GroupScope();
  }
    internal sealed class GroupScopeStreamSite
  {
    protected internal static readonly GroupScopeStreamSite reasonMap = new GroupScopeStreamSite();
  }
    internal sealed class GroupSerializer
  {
    protected internal static readonly GroupSerializer reasonMap = new GroupSerializer();
  }
    internal sealed class GroupSerializerStreamSite
  {
    internal static readonly GroupSerializerStreamSite reasonMap = new GroupSerializerStreamSite();
  }
    internal sealed class GroupService
  {
    internal static readonly GroupService reasonMap = new GroupService();
  }
    internal sealed class GroupServiceStreamSite
  {
    internal static readonly GroupServiceStreamSite reasonMap = new GroupServiceStreamSite();
  }
    internal sealed class GroupSet
  {
    internal static readonly GroupSet reasonMap = new GroupSet();
  }
    internal sealed class GroupSetStreamSite
  {
    internal static readonly GroupSetStreamSite reasonMap = new GroupSetStreamSite();
  }
    internal sealed class GroupSettings
  {
    protected internal static readonly GroupSettings reasonMap = new GroupSettings();
  }
    internal sealed class GroupSettingsStreamSite
  {
    protected internal static readonly GroupSettingsStreamSite reasonMap = new GroupSettingsStreamSite();
  }
    internal sealed class GroupSite
  {
    internal static readonly GroupSite reasonMap = new GroupSite();
  }
    internal sealed class GroupSiteStreamSite
  {
    protected internal static readonly GroupSiteStreamSite reasonMap = new GroupSiteStreamSite();
  }
    internal sealed class GroupStack
  {
    protected internal static readonly GroupStack reasonMap = new GroupStack();
  }
    internal sealed class GroupStackStreamSite
  {
    protected internal static readonly GroupStackStreamSite reasonMap = new GroupStackStreamSite();
  }
    /// <summary>
    /// GroupStream derives directly from object, not from System.IO.Stream, so it cannot be passed
    /// where a stream is expected and has nothing to read, write or dispose.
    /// </summary>
    internal sealed class GroupStream
  {
    protected internal static readonly GroupStream reasonMap = new GroupStream();
  }
    internal sealed class GroupStreamSite
  {
    protected internal static readonly GroupStreamSite reasonMap = new GroupStreamSite();
  }
    /// <summary>
    /// GroupStreamSite above and GroupStreamStreamSite here are two separate types with separate
    /// instances. A reference of one type cannot be assigned to a variable of the other.
    /// </summary>
    internal sealed class GroupStreamStreamSite
  {
    protected internal static readonly GroupStreamStreamSite reasonMap = new GroupStreamStreamSite();
  }
    internal sealed class GroupTable
  {
    internal static readonly GroupTable reasonMap = new GroupTable();
  }
    internal sealed class GroupTableStreamSite
  {
    protected internal static readonly GroupTableStreamSite reasonMap = new GroupTableStreamSite();
  }
    internal sealed class GroupToken
  {
    internal static readonly GroupToken reasonMap = new GroupToken();
  }
    internal sealed class GroupTokenStreamSite
  {
    internal static readonly GroupTokenStreamSite reasonMap = new GroupTokenStreamSite();
  }
    internal sealed class GroupTree
  {
    internal static readonly GroupTree reasonMap = new GroupTree();
  }
    internal sealed class GroupTreeStreamSite
  {
    internal static readonly GroupTreeStreamSite reasonMap = new GroupTreeStreamSite();
  }
    /// <summary>
    /// GroupType is unrelated to System.Type. It holds no type metadata and cannot be used where a
    /// Type is expected.
    /// </summary>
    internal sealed class GroupType
  {
    protected internal static readonly GroupType reasonMap = new GroupType();
  }
    internal sealed class GroupTypeStreamSite
  {
    internal static readonly GroupTypeStreamSite reasonMap = new GroupTypeStreamSite();
  }
    /// <summary>
    /// Inside namespace ValroTra, the name Icon resolves to this class rather than to
    /// System.Drawing.Icon from the using directive. Members of the enclosing namespace are
    /// searched before the compilation unit's using directives, so code here that needs the drawing
    /// type must write System.Drawing.Icon in full.
    /// </summary>
    internal sealed class Icon
  {
    /// <summary>
    /// This Icon owns no handle and, having no base list, does not implement IDisposable, so unlike
    /// a drawing icon its instance needs no disposal.
    /// </summary>
    protected internal static readonly Icon reasonMap = new Icon();
  }
    /// <summary>
    /// IconAttribute is an enum, not an attribute class. Its base is uint because every non-zero
    /// member is larger than int.MaxValue (2147483647) and would not fit a signed 32-bit base type.
    /// </summary>
    internal enum IconAttribute : uint
  {
    /// <summary>
    /// Success is the only member equal to zero, so default(IconAttribute) and any zero-initialized
    /// field of this type both read as Success.
    /// </summary>
    Success = 0,
    /// <summary>
    /// Casting these values to int wraps them to negatives: 2148081668 minus 4294967296 gives
    /// -2146885628. Code comparing against signed 32-bit results has to convert with unchecked
    /// arithmetic or compare as uint.
    /// </summary>
    ObjectNotFound = 2148081668,
    /// <summary>
    /// The members are not contiguous: this value is 3 above ObjectNotFound, so the two values in
    /// between have no name. Enum.IsDefined returns false for such values, and ToString prints them
    /// as plain numbers.
    /// </summary>
    SelfSignedCertificate = 2148081671,
    /// <summary>
    /// Member values rise strictly in declaration order, so relational comparisons and sorting by
    /// value follow the order written here. No two members share a value, so Enum.GetName gives one
    /// answer for each.
    /// </summary>
    SignatureOrFileCorrupt = 2148098064,
    /// <summary>
    /// ProviderUnknown through SubjectNotTrusted are four consecutive values, 2148204545 to
    /// 2148204548. An inclusive range check between those two members therefore matches exactly
    /// these four names.
    /// </summary>
    ProviderUnknown = 2148204545,
    ActionUnknown = 2148204546,
    SubjectFormUnknown = 2148204547,
    SubjectNotTrusted = 2148204548,
    /// <summary>
    /// FileNotSigned sits 252 above SubjectNotTrusted, so a value such as 2148204549 falls in the
    /// gap and has no name.
    /// </summary>
    FileNotSigned = 2148204800,
    /// <summary>
    /// SubjectCertExpired is FileNotSigned plus one, but the members after it are spaced by 8, 3
    /// and 5 (2148204809, 2148204812, 2148204817). This tail cannot be treated as a contiguous
    /// range.
    /// </summary>
    SubjectCertExpired = 2148204801,
    UntrustedRoot = 2148204809,
    SubjectCertificateRevoked = 2148204812,
    /// <summary>
    /// C# accepts the trailing comma after the last member, so a new member can be appended without
    /// editing this line. A new member needs a value no existing member uses, or Enum.GetName stops
    /// being one-to-one.
    /// </summary>
    SubjectExplicitlyDistrusted = 2148204817,
  }
    internal sealed class IconAttributeStreamSite
  {
    protected internal static readonly IconAttributeStreamSite reasonMap = new IconAttributeStreamSite();
  }
    internal sealed class IconCollection
  {
    protected internal static readonly IconCollection reasonMap = new IconCollection();
  }
    internal sealed class IconCollectionStreamSite
  {
    internal static readonly IconCollectionStreamSite reasonMap = new IconCollectionStreamSite();
  }
    internal sealed class IconContext
  {
    protected internal static readonly IconContext reasonMap = new IconContext();
  }
    internal sealed class IconContextStreamSite
  {
    protected internal static readonly IconContextStreamSite reasonMap = new IconContextStreamSite();
  }
    /// <summary>
    /// As with Icon, this IconConverter hides the System.Drawing type of the same name for code
    /// inside ValroTra. The drawing converter must be written with its full namespace.
    /// </summary>
    internal sealed class IconConverter
  {
    protected internal static readonly IconConverter reasonMap = new IconConverter();
  }
    internal sealed class IconConverterStreamSite
  {
    protected internal static readonly IconConverterStreamSite reasonMap = new IconConverterStreamSite();
  }
    internal sealed class IconDesigner
  {
    protected internal static readonly IconDesigner reasonMap = new IconDesigner();
  }
    internal sealed class IconDesignerStreamSite
  {
    internal static readonly IconDesignerStreamSite reasonMap = new IconDesignerStreamSite();
  }
    internal sealed class IconDictionary
  {
    protected internal static readonly IconDictionary reasonMap = new IconDictionary();
  }
    internal sealed class IconDictionaryStreamSite
  {
    protected internal static readonly IconDictionaryStreamSite reasonMap = new IconDictionaryStreamSite();
  }
    internal sealed class IconEditor
  {
    protected internal static readonly IconEditor reasonMap = new IconEditor();
    /// <summary>
    /// A second instance, separate from reasonMap. Under default reference equality,
    /// IconEditor.reasonMap == IconEditor.childVariable is false. Static field initializers run in
    /// textual order, so reasonMap is assigned first.
    /// </summary>
    internal static readonly IconEditor childVariable = new IconEditor();
  }
    internal sealed class IconEditorStreamSite
  {
    protected internal static readonly IconEditorStreamSite reasonMap = new IconEditorStreamSite();
  }
    internal sealed class IconEventArgs
  {
    internal static readonly IconEventArgs reasonMap = new IconEventArgs();
  }
    internal sealed class IconEventArgsStreamSite
  {
    internal static readonly IconEventArgsStreamSite reasonMap = new IconEventArgsStreamSite();
  }
    internal sealed class IconFactory
  {
    internal static readonly IconFactory reasonMap = new IconFactory();
  }
    internal sealed class IconFactoryStreamSite
  {
    protected internal static readonly IconFactoryStreamSite reasonMap = new IconFactoryStreamSite();
  }
    internal sealed class IconHelper
  {
    internal static readonly IconHelper reasonMap = new IconHelper();
  }
    internal sealed class IconHelperStreamSite
  {
    internal static readonly IconHelperStreamSite reasonMap = new IconHelperStreamSite();
  }
    internal sealed class IconInfo
  {
    protected internal static readonly IconInfo reasonMap = new IconInfo();
  }
    internal sealed class IconInfoStreamSite
  {
    protected internal static readonly IconInfoStreamSite reasonMap = new IconInfoStreamSite();
  }
    internal sealed class IconInvoker
  {
    internal static readonly IconInvoker reasonMap = new IconInvoker();
  }
    internal sealed class IconInvokerStreamSite
  {
    protected internal static readonly IconInvokerStreamSite reasonMap = new IconInvokerStreamSite();
  }
    internal sealed class IconLayout
  {
    protected internal static readonly IconLayout reasonMap = new IconLayout();
  }
    internal sealed class IconLayoutStreamSite
  {
    internal static readonly IconLayoutStreamSite reasonMap = new IconLayoutStreamSite();
  }
    internal sealed class IconList
  {
    internal static readonly IconList reasonMap = new IconList();
  }
    internal sealed class IconListStreamSite
  {
    protected internal static readonly IconListStreamSite reasonMap = new IconListStreamSite();
  }
    internal sealed class IconLoader
  {
    protected internal static readonly IconLoader reasonMap = new IconLoader();
  }
    internal sealed class IconLoaderStreamSite
  {
    internal static readonly IconLoaderStreamSite reasonMap = new IconLoaderStreamSite();
  }
    internal sealed class IconManager
  {
    protected internal static readonly IconManager reasonMap = new IconManager();
  }
    internal sealed class IconOptions
  {
    protected internal static readonly IconOptions reasonMap = new IconOptions();
    /// <summary>
    /// Both IconOptions instances come from the same type initializer, so the first access to
    /// either field constructs both, not just the one being read.
    /// </summary>
    internal static readonly IconOptions childVariable = new IconOptions();
  }
    internal sealed class IconProvider
  {
    internal static readonly IconProvider reasonMap = new IconProvider();
  }
    internal sealed class IconProviderStreamSite
  {
    protected internal static readonly IconProviderStreamSite reasonMap = new IconProviderStreamSite();
  }
    internal sealed class IconQueue
  {
    internal static readonly IconQueue reasonMap = new IconQueue();
    /// <summary>
    /// Here the modifiers are the other way round from IconEditor: internal on reasonMap and
    /// protected internal on childVariable. The class is sealed, so both fields are equally
    /// reachable and the swap has no effect on callers.
    /// </summary>
    protected internal static readonly IconQueue childVariable = new IconQueue();
  }
    internal sealed class IconQueueStreamSite
  {
    protected internal static readonly IconQueueStreamSite reasonMap = new IconQueueStreamSite();
  }
    internal sealed class IconResolver
  {
    internal static readonly IconResolver reasonMap = new IconResolver();
  }
    internal sealed class IconResolverStreamSite
  {
    internal static readonly IconResolverStreamSite reasonMap = new IconResolverStreamSite();
  }
    internal sealed class IconScope
  {
    internal static readonly IconScope reasonMap = new IconScope();
  }
    internal sealed class IconScopeStreamSite
  {
    protected internal static readonly IconScopeStreamSite reasonMap = new IconScopeStreamSite();
  }
    internal sealed class IconSerializer
  {
    protected internal static readonly IconSerializer reasonMap = new IconSerializer();
  }
    internal sealed class IconSerializerStreamSite
  {
    protected internal static readonly IconSerializerStreamSite reasonMap = new IconSerializerStreamSite();
  }
    internal sealed class IconService
  {
    internal static readonly IconService reasonMap = new IconService();
  }
    internal sealed class IconServiceStreamSite
  {
    internal static readonly IconServiceStreamSite reasonMap = new IconServiceStreamSite();
  }
    internal sealed class IconSet
  {
    internal static readonly IconSet reasonMap = new IconSet();
  }
    internal sealed class IconSetStreamSite
  {
    internal static readonly IconSetStreamSite reasonMap = new IconSetStreamSite();
  }
    internal sealed class IconSettings
  {
    protected internal static readonly IconSettings reasonMap = new IconSettings();
  }
    internal sealed class IconSettingsStreamSite
  {
    internal static readonly IconSettingsStreamSite reasonMap = new IconSettingsStreamSite();
  }
    internal sealed class IconSite
  {
    protected internal static readonly IconSite reasonMap = new IconSite();
  }
    internal sealed class IconSiteStreamSite
  {
    protected internal static readonly IconSiteStreamSite reasonMap = new IconSiteStreamSite();
  }
    internal sealed class IconStack
  {
    protected internal static readonly IconStack reasonMap = new IconStack();
  }
    internal sealed class IconStackStreamSite
  {
    protected internal static readonly IconStackStreamSite reasonMap = new IconStackStreamSite();
  }
    internal sealed class IconStream
  {
    protected internal static readonly IconStream reasonMap = new IconStream();
  }
    internal sealed class IconStreamSite
  {
    internal static readonly IconStreamSite reasonMap = new IconStreamSite();
  }
    internal sealed class IconTable
  {
    protected internal static readonly IconTable reasonMap = new IconTable();
  }
    internal sealed class IconTableStreamSite
  {
    protected internal static readonly IconTableStreamSite reasonMap = new IconTableStreamSite();
  }
    internal sealed class IconToken
  {
    internal static readonly IconToken reasonMap = new IconToken();
  }
    internal sealed class IconTokenStreamSite
  {
    internal static readonly IconTokenStreamSite reasonMap = new IconTokenStreamSite();
  }
    internal sealed class IconTree
  {
    protected internal static readonly IconTree reasonMap = new IconTree();
  }
    internal sealed class IconTreeStreamSite
  {
    protected internal static readonly IconTreeStreamSite reasonMap = new IconTreeStreamSite();
  }
    internal sealed class IconType
  {
    internal static readonly IconType reasonMap = new IconType();
  }
    internal sealed class IconTypeStreamSite
  {
    protected internal static readonly IconTypeStreamSite reasonMap = new IconTypeStreamSite();
  }
    internal sealed class ImageAttribute
  {
    internal static readonly ImageAttribute reasonMap = new ImageAttribute();
  }
    internal sealed class ImageAttributeStreamSite
  {
    protected internal static readonly ImageAttributeStreamSite reasonMap = new ImageAttributeStreamSite();
  }
    internal sealed class ImageCollection
  {
    internal static readonly ImageCollection reasonMap = new ImageCollection();
    /// <summary>
    /// ImageCollection holds no elements. Its two static instances are its only prebuilt objects,
    /// and neither exposes any enumeration, count or add operation.
    /// </summary>
    protected internal static readonly ImageCollection childVariable = new ImageCollection();
  }
    internal sealed class ImageCollectionStreamSite
  {
    protected internal static readonly ImageCollectionStreamSite reasonMap = new ImageCollectionStreamSite();
  }
    internal sealed class ImageContext
  {
    internal static readonly ImageContext reasonMap = new ImageContext();
  }
    internal sealed class ImageContextStreamSite
  {
    internal static readonly ImageContextStreamSite reasonMap = new ImageContextStreamSite();
  }
    /// <summary>
    /// Code in ValroTra that writes ImageConverter gets this class, not
    /// System.Drawing.ImageConverter, for the same lookup-order reason as Icon.
    /// </summary>
    internal sealed class ImageConverter
  {
    internal static readonly ImageConverter reasonMap = new ImageConverter();
  }
    internal sealed class ImageConverterStreamSite
  {
    protected internal static readonly ImageConverterStreamSite reasonMap = new ImageConverterStreamSite();
  }
    internal sealed class ImageDesigner
  {
    protected internal static readonly ImageDesigner reasonMap = new ImageDesigner();
  }
    internal sealed class ImageDesignerStreamSite
  {
    protected internal static readonly ImageDesignerStreamSite reasonMap = new ImageDesignerStreamSite();
  }
    internal sealed class ImageDictionary
  {
    protected internal static readonly ImageDictionary reasonMap = new ImageDictionary();
  }
    internal sealed class ImageDictionaryStreamSite
  {
    internal static readonly ImageDictionaryStreamSite reasonMap = new ImageDictionaryStreamSite();
  }
    internal sealed class ImageEditor
  {
    internal static readonly ImageEditor reasonMap = new ImageEditor();
  }
    internal sealed class ImageEventArgs
  {
    internal static readonly ImageEventArgs reasonMap = new ImageEventArgs();
  }
    internal sealed class ImageEventArgsStreamSite
  {
    protected internal static readonly ImageEventArgsStreamSite reasonMap = new ImageEventArgsStreamSite();
  }
    internal sealed class ImageFactory
  {
    internal static readonly ImageFactory reasonMap = new ImageFactory();
  }
    internal sealed class ImageFactoryStreamSite
  {
    protected internal static readonly ImageFactoryStreamSite reasonMap = new ImageFactoryStreamSite();
  }
    internal sealed class ImageHelper
  {
    internal static readonly ImageHelper reasonMap = new ImageHelper();
  }
    internal sealed class ImageHelperStreamSite
  {
    internal static readonly ImageHelperStreamSite reasonMap = new ImageHelperStreamSite();
  }
    internal sealed class ImageInfo
  {
    protected internal static readonly ImageInfo reasonMap = new ImageInfo();
  }
    internal sealed class ImageInvoker
  {
    protected internal static readonly ImageInvoker reasonMap = new ImageInvoker();
  }
    internal sealed class ImageInvokerStreamSite
  {
    protected internal static readonly ImageInvokerStreamSite reasonMap = new ImageInvokerStreamSite();
  }
    internal sealed class ImageLayout
  {
    protected internal static readonly ImageLayout reasonMap = new ImageLayout();
  }
    internal sealed class ImageLayoutStreamSite
  {
    internal static readonly ImageLayoutStreamSite reasonMap = new ImageLayoutStreamSite();
  }
    internal sealed class ImageList
  {
    internal static readonly ImageList reasonMap = new ImageList();
  }
    internal sealed class ImageListStreamSite
  {
    protected internal static readonly ImageListStreamSite reasonMap = new ImageListStreamSite();
  }
    internal sealed class ImageLoader
  {
    internal static readonly ImageLoader reasonMap = new ImageLoader();
  }
    internal sealed class ImageLoaderStreamSite
  {
    internal static readonly ImageLoaderStreamSite reasonMap = new ImageLoaderStreamSite();
  }
    internal sealed class ImageManager
  {
    internal static readonly ImageManager reasonMap = new ImageManager();
  }
    internal sealed class ImageManagerStreamSite
  {
    protected internal static readonly ImageManagerStreamSite reasonMap = new ImageManagerStreamSite();
  }
    internal sealed class ImageOptions
  {
    internal static readonly ImageOptions reasonMap = new ImageOptions();
  }
    internal sealed class ImageOptionsStreamSite
  {
    protected internal static readonly ImageOptionsStreamSite reasonMap = new ImageOptionsStreamSite();
  }
    internal sealed class ImageProvider
  {
    protected internal static readonly ImageProvider reasonMap = new ImageProvider();
  }
    internal sealed class ImageProviderStreamSite
  {
    internal static readonly ImageProviderStreamSite reasonMap = new ImageProviderStreamSite();
  }
    internal sealed class ImageQueue
  {
    protected internal static readonly ImageQueue reasonMap = new ImageQueue();
  }
    internal sealed class ImageQueueStreamSite
  {
    protected internal static readonly ImageQueueStreamSite reasonMap = new ImageQueueStreamSite();
  }
    internal sealed class ImageResolver
  {
    protected internal static readonly ImageResolver reasonMap = new ImageResolver();
    /// <summary>
    /// The two ImageResolver instances can be told apart only by reference. Neither carries a
    /// property or flag recording which field it came from.
    /// </summary>
    internal static readonly ImageResolver childVariable = new ImageResolver();
  }
    internal sealed class ImageResolverStreamSite
  {
    internal static readonly ImageResolverStreamSite reasonMap = new ImageResolverStreamSite();
  }
    internal sealed class ImageScope
  {
    internal static readonly ImageScope reasonMap = new ImageScope();
  }
    internal sealed class ImageScopeStreamSite
  {
    internal static readonly ImageScopeStreamSite reasonMap = new ImageScopeStreamSite();
  }
    internal sealed class ImageSerializer
  {
    protected internal static readonly ImageSerializer reasonMap = new ImageSerializer();
  }
    internal sealed class ImageSerializerStreamSite
  {
    protected internal static readonly ImageSerializerStreamSite reasonMap = new ImageSerializerStreamSite();
  }
    /// <summary>
    /// ImageService implements no interface, IServiceProvider included, so it cannot be queried as
    /// a service provider. The static field is its only ready-made instance.
    /// </summary>
    internal sealed class ImageService
  {
    internal static readonly ImageService reasonMap = new ImageService();
  }
    internal sealed class ImageSet
  {
    protected internal static readonly ImageSet reasonMap = new ImageSet();
  }
    internal sealed class ImageSetStreamSite
  {
    internal static readonly ImageSetStreamSite reasonMap = new ImageSetStreamSite();
  }
    /// <summary>
    /// ImageSettings is an interface, unlike the classes around it, and holds no field. Every
    /// implementer must supply all six methods. Each returns void, so any outcome must show up as a
    /// change to the arguments, some other side effect, or an exception.
    /// </summary>
    internal interface ImageSettings
  {
    /// <summary>
    /// The declaration cannot check its argument, so what happens when the contract is null is
    /// decided by each implementer.
    /// </summary>
    void FixMembersIdentifiers ( ConModeler . Data . ConDataContract contract );
    /// <summary>
    /// This is the only member taking a repository and the only one with the contract second.
    /// Positional calls must pass the repository first; named arguments avoid depending on that
    /// order.
    /// </summary>
    void IncludeSharedLibrary ( PrideZa . ILibEntityRepository libEntityRepository , ConModeler . Data . ConDataContract contract );
    /// <summary>
    /// This is the only member with a parameter after the contract. The PlacementDefinitionType
    /// target is handed in explicitly, so an implementer gets the target form from the caller.
    /// </summary>
    void TransformMembers ( ConModeler . Data . ConDataContract contract , SyneLin . Connections . Data . PlacementDefinitionType transformationTarget );
    /// <summary>
    /// TransformStiffeningMembers, TransformStiffeningPlates and TransformNegativeVolumes share one
    /// signature taking only the contract. A caller could hold them as
    /// Action&lt;ConModeler.Data.ConDataContract&gt; delegates and run them in a loop. The
    /// interface itself fixes no order among them.
    /// </summary>
    void TransformStiffeningMembers ( ConModeler . Data . ConDataContract contract );
    void TransformStiffeningPlates ( ConModeler . Data . ConDataContract contract );
    void TransformNegativeVolumes ( ConModeler . Data . ConDataContract contract );
  }
    internal sealed class ImageSettingsStreamSite
  {
    internal static readonly ImageSettingsStreamSite reasonMap = new ImageSettingsStreamSite();
  }
    internal sealed class ImageSite
  {
    internal static readonly ImageSite reasonMap = new ImageSite();
  }
    internal sealed class ImageSiteStreamSite
  {
    internal static readonly ImageSiteStreamSite reasonMap = new ImageSiteStreamSite();
  }
    internal sealed class ImageStack
  {
    protected internal static readonly ImageStack reasonMap = new ImageStack();
  }
    internal sealed class ImageStream
  {
    internal static readonly ImageStream reasonMap = new ImageStream();
  }
    internal sealed class ImageStreamSite
  {
    internal static readonly ImageStreamSite reasonMap = new ImageStreamSite();
    /// <summary>
    /// Both fields are static, so there is exactly one reasonMap and one childVariable per loaded
    /// type. That holds however many ImageStreamSite objects are later built with new.
    /// </summary>
    protected internal static readonly ImageStreamSite childVariable = new ImageStreamSite();
  }
    internal sealed class ImageStreamStreamSite
  {
    internal static readonly ImageStreamStreamSite reasonMap = new ImageStreamStreamSite();
  }
    internal sealed class ImageTable
  {
    internal static readonly ImageTable reasonMap = new ImageTable();
  }
    internal sealed class ImageTableStreamSite
  {
    protected internal static readonly ImageTableStreamSite reasonMap = new ImageTableStreamSite();
  }
    internal sealed class ImageToken
  {
    internal static readonly ImageToken reasonMap = new ImageToken();
  }
    internal sealed class ImageTree
  {
    protected internal static readonly ImageTree reasonMap = new ImageTree();
  }
    internal sealed class ImageTreeStreamSite
  {
    internal static readonly ImageTreeStreamSite reasonMap = new ImageTreeStreamSite();
  }
    internal sealed class ImageType
  {
    protected internal static readonly ImageType reasonMap = new ImageType();
  }
    internal sealed class ImageTypeStreamSite
  {
    protected internal static readonly ImageTypeStreamSite reasonMap = new ImageTypeStreamSite();
  }
    /// <summary>
    /// Inside ValroTra, Line always names this class. A file that imports both ValroTra and another
    /// namespace declaring a Line type would get an ambiguous-reference compile error and would
    /// need to qualify the name.
    /// </summary>
    internal sealed class Line
  {
    internal static readonly Line reasonMap = new Line();
  }
    internal sealed class LineAttribute
  {
    protected internal static readonly LineAttribute reasonMap = new LineAttribute();
  }
    internal sealed class LineAttributeStreamSite
  {
    internal static readonly LineAttributeStreamSite reasonMap = new LineAttributeStreamSite();
  }
    internal sealed class LineCollection
  {
    protected internal static readonly LineCollection reasonMap = new LineCollection();
  }
    internal sealed class LineCollectionStreamSite
  {
    protected internal static readonly LineCollectionStreamSite reasonMap = new LineCollectionStreamSite();
  }
    internal sealed class LineContext
  {
    protected internal static readonly LineContext reasonMap = new LineContext();
  }
    internal sealed class LineContextStreamSite
  {
    protected internal static readonly LineContextStreamSite reasonMap = new LineContextStreamSite();
  }
    internal sealed class LineConverter
  {
    protected internal static readonly LineConverter reasonMap = new LineConverter();
  }
    internal sealed class LineConverterStreamSite
  {
    protected internal static readonly LineConverterStreamSite reasonMap = new LineConverterStreamSite();
  }
    internal sealed class LineDesigner
  {
    internal static readonly LineDesigner reasonMap = new LineDesigner();
  }
    internal sealed class LineDesignerStreamSite
  {
    internal static readonly LineDesignerStreamSite reasonMap = new LineDesignerStreamSite();
  }
    internal sealed class LineDictionary
  {
    protected internal static readonly LineDictionary reasonMap = new LineDictionary();
  }
    internal sealed class LineDictionaryStreamSite
  {
    internal static readonly LineDictionaryStreamSite reasonMap = new LineDictionaryStreamSite();
  }
    internal sealed class LineEditor
  {
    internal static readonly LineEditor reasonMap = new LineEditor();
  }
    internal sealed class LineEditorStreamSite
  {
    protected internal static readonly LineEditorStreamSite reasonMap = new LineEditorStreamSite();
  }
    internal sealed class LineEventArgs
  {
    internal static readonly LineEventArgs reasonMap = new LineEventArgs();
  }
    internal sealed class LineEventArgsStreamSite
  {
    internal static readonly LineEventArgsStreamSite reasonMap = new LineEventArgsStreamSite();
  }
    internal sealed class LineFactory
  {
    protected internal static readonly LineFactory reasonMap = new LineFactory();
  }
    internal sealed class LineHelper
  {
    protected internal static readonly LineHelper reasonMap = new LineHelper();
  }
    internal sealed class LineHelperStreamSite
  {
    internal static readonly LineHelperStreamSite reasonMap = new LineHelperStreamSite();
  }
    internal sealed class LineInfo
  {
    protected internal static readonly LineInfo reasonMap = new LineInfo();
  }
    internal sealed class LineInfoStreamSite
  {
    protected internal static readonly LineInfoStreamSite reasonMap = new LineInfoStreamSite();
  }
    internal sealed class LineInvoker
  {
    protected internal static readonly LineInvoker reasonMap = new LineInvoker();
    /// <summary>
    /// LineInvoker has no method to invoke. Reading either field runs nothing beyond the one-time
    /// type initializer.
    /// </summary>
    internal static readonly LineInvoker childVariable = new LineInvoker();
  }
    internal sealed class LineLayout
  {
    internal static readonly LineLayout reasonMap = new LineLayout();
  }
    internal sealed class LineLayoutStreamSite
  {
    internal static readonly LineLayoutStreamSite reasonMap = new LineLayoutStreamSite();
  }
    internal sealed class LineList
  {
    protected internal static readonly LineList reasonMap = new LineList();
  }
    internal sealed class LineListStreamSite
  {
    protected internal static readonly LineListStreamSite reasonMap = new LineListStreamSite();
  }
    internal sealed class LineLoader
  {
    internal static readonly LineLoader reasonMap = new LineLoader();
  }
    internal sealed class LineManager
  {
    protected internal static readonly LineManager reasonMap = new LineManager();
  }
    internal sealed class LineManagerStreamSite
  {
    protected internal static readonly LineManagerStreamSite reasonMap = new LineManagerStreamSite();
  }
    internal sealed class LineOptions
  {
    internal static readonly LineOptions reasonMap = new LineOptions();
  }
    internal sealed class LineOptionsStreamSite
  {
    protected internal static readonly LineOptionsStreamSite reasonMap = new LineOptionsStreamSite();
  }
    internal sealed class LineProvider
  {
    internal static readonly LineProvider reasonMap = new LineProvider();
  }
    internal sealed class LineProviderStreamSite
  {
    internal static readonly LineProviderStreamSite reasonMap = new LineProviderStreamSite();
  }
    internal sealed class LineQueue
  {
    protected internal static readonly LineQueue reasonMap = new LineQueue();
  }
    internal sealed class LineQueueStreamSite
  {
    protected internal static readonly LineQueueStreamSite reasonMap = new LineQueueStreamSite();
  }
    internal sealed class LineResolver
  {
    internal static readonly LineResolver reasonMap = new LineResolver();
  }
    internal sealed class LineResolverStreamSite
  {
    protected internal static readonly LineResolverStreamSite reasonMap = new LineResolverStreamSite();
  }
    internal sealed class LineScope
  {
    protected internal static readonly LineScope reasonMap = new LineScope();
  }
    internal sealed class LineScopeStreamSite
  {
    internal static readonly LineScopeStreamSite reasonMap = new LineScopeStreamSite();
  }
    internal sealed class LineSerializer
  {
    internal static readonly LineSerializer reasonMap = new LineSerializer();
  }
    internal sealed class LineSerializerStreamSite
  {
    internal static readonly LineSerializerStreamSite reasonMap = new LineSerializerStreamSite();
  }
    internal sealed class LineService
  {
    internal static readonly LineService reasonMap = new LineService();
  }
    internal sealed class LineServiceStreamSite
  {
    internal static readonly LineServiceStreamSite reasonMap = new LineServiceStreamSite();
  }
    internal sealed class LineSet
  {
    internal static readonly LineSet reasonMap = new LineSet();
  }
    /// <summary>
    /// LineSettings is a class with an instance, whereas ImageSettings above is an interface. The
    /// two are unrelated, and LineSettings does not implement ImageSettings.
    /// </summary>
    internal sealed class LineSettings
  {
    internal static readonly LineSettings reasonMap = new LineSettings();
  }
    internal sealed class LineSite
  {
    protected internal static readonly LineSite reasonMap = new LineSite();
  }
    internal sealed class LineSiteStreamSite
  {
    internal static readonly LineSiteStreamSite reasonMap = new LineSiteStreamSite();
  }
    internal sealed class LineStack
  {
    internal static readonly LineStack reasonMap = new LineStack();
  }
    internal sealed class LineStackStreamSite
  {
    protected internal static readonly LineStackStreamSite reasonMap = new LineStackStreamSite();
  }
    internal sealed class LineStream
  {
    protected internal static readonly LineStream reasonMap = new LineStream();
  }
    internal sealed class LineStreamSite
  {
    protected internal static readonly LineStreamSite reasonMap = new LineStreamSite();
  }
    internal sealed class LineTable
  {
    protected internal static readonly LineTable reasonMap = new LineTable();
  }
    internal sealed class LineTableStreamSite
  {
    internal static readonly LineTableStreamSite reasonMap = new LineTableStreamSite();
  }
    internal sealed class LineToken
  {
    protected internal static readonly LineToken reasonMap = new LineToken();
  }
    internal sealed class LineTree
  {
    internal static readonly LineTree reasonMap = new LineTree();
  }
    internal sealed class LineType
  {
    internal static readonly LineType reasonMap = new LineType();
  }
    internal sealed class LineTypeStreamSite
  {
    internal static readonly LineTypeStreamSite reasonMap = new LineTypeStreamSite();
  }
    /// <summary>
    /// This non-generic Memory has arity zero, so it does not collide with a generic
    /// System.Memory&lt;T&gt; where the target framework provides one. Plain Memory names this
    /// class, while Memory&lt;byte&gt; is still found through the System import.
    /// </summary>
    internal sealed class Memory
  {
    internal static readonly Memory reasonMap = new Memory();
  }
    internal sealed class MemoryAttribute
  {
    internal static readonly MemoryAttribute reasonMap = new MemoryAttribute();
  }
    internal sealed class MemoryAttributeStreamSite
  {
    internal static readonly MemoryAttributeStreamSite reasonMap = new MemoryAttributeStreamSite();
  }
    internal sealed class MemoryCollection
  {
    protected internal static readonly MemoryCollection reasonMap = new MemoryCollection();
  }
    internal sealed class MemoryCollectionStreamSite
  {
    internal static readonly MemoryCollectionStreamSite reasonMap = new MemoryCollectionStreamSite();
  }
    internal sealed class MemoryContext
  {
    protected internal static readonly MemoryContext reasonMap = new MemoryContext();
  }
    internal sealed class MemoryContextStreamSite
  {
    protected internal static readonly MemoryContextStreamSite reasonMap = new MemoryContextStreamSite();
  }
    internal sealed class MemoryConverter
  {
    protected internal static readonly MemoryConverter reasonMap = new MemoryConverter();
  }
    internal sealed class MemoryConverterStreamSite
  {
    protected internal static readonly MemoryConverterStreamSite reasonMap = new MemoryConverterStreamSite();
  }
    internal sealed class MemoryDesigner
  {
    protected internal static readonly MemoryDesigner reasonMap = new MemoryDesigner();
  }
    internal sealed class MemoryDesignerStreamSite
  {
    protected internal static readonly MemoryDesignerStreamSite reasonMap = new MemoryDesignerStreamSite();
    /// <summary>
    /// This is the last class here with a second instance. As with the others, childVariable is
    /// initialized after reasonMap, and because the constructor does nothing, that order has no
    /// visible effect.
    /// </summary>
    internal static readonly MemoryDesignerStreamSite childVariable = new MemoryDesignerStreamSite();
  }
    internal sealed class MemoryDictionary
  {
    internal static readonly MemoryDictionary reasonMap = new MemoryDictionary();
  }
    internal sealed class MemoryDictionaryStreamSite
  {
    protected internal static readonly MemoryDictionaryStreamSite reasonMap = new MemoryDictionaryStreamSite();
  }
    internal sealed class MemoryEditor
  {
    protected internal static readonly MemoryEditor reasonMap = new MemoryEditor();
  }
    internal sealed class MemoryEditorStreamSite
  {
    protected internal static readonly MemoryEditorStreamSite reasonMap = new MemoryEditorStreamSite();
  }
    internal sealed class MemoryEventArgs
  {
    protected internal static readonly MemoryEventArgs reasonMap = new MemoryEventArgs();
  }
    internal sealed class MemoryEventArgsStreamSite
  {
    internal static readonly MemoryEventArgsStreamSite reasonMap = new MemoryEventArgsStreamSite();
  }
    internal sealed class MemoryFactory
  {
    protected internal static readonly MemoryFactory reasonMap = new MemoryFactory();
  }
    internal sealed class MemoryHelper
  {
    internal static readonly MemoryHelper reasonMap = new MemoryHelper();
  }
    internal sealed class MemoryHelperStreamSite
  {
    internal static readonly MemoryHelperStreamSite reasonMap = new MemoryHelperStreamSite();
  }
    internal sealed class MemoryInfo
  {
    internal static readonly MemoryInfo reasonMap = new MemoryInfo();
  }
    internal sealed class MemoryInfoStreamSite
  {
    internal static readonly MemoryInfoStreamSite reasonMap = new MemoryInfoStreamSite();
  }
    internal sealed class MemoryInvoker
  {
    protected internal static readonly MemoryInvoker reasonMap = new MemoryInvoker();
  }
    internal sealed class MemoryInvokerStreamSite
  {
    protected internal static readonly MemoryInvokerStreamSite reasonMap = new MemoryInvokerStreamSite();
  }
    internal sealed class MemoryLayout
  {
    internal static readonly MemoryLayout reasonMap = new MemoryLayout();
  }
    internal sealed class MemoryLayoutStreamSite
  {
    protected internal static readonly MemoryLayoutStreamSite reasonMap = new MemoryLayoutStreamSite();
  }
    internal sealed class MemoryList
  {
    protected internal static readonly MemoryList reasonMap = new MemoryList();
  }
    internal sealed class MemoryListStreamSite
  {
    protected internal static readonly MemoryListStreamSite reasonMap = new MemoryListStreamSite();
  }
    internal sealed class MemoryLoader
  {
    protected internal static readonly MemoryLoader reasonMap = new MemoryLoader();
  }
    internal sealed class MemoryLoaderStreamSite
  {
    protected internal static readonly MemoryLoaderStreamSite reasonMap = new MemoryLoaderStreamSite();
  }
    internal sealed class MemoryManager
  {
    internal static readonly MemoryManager reasonMap = new MemoryManager();
  }
    internal sealed class MemoryManagerStreamSite
  {
    protected internal static readonly MemoryManagerStreamSite reasonMap = new MemoryManagerStreamSite();
  }
    internal sealed class MemoryOptions
  {
    internal static readonly MemoryOptions reasonMap = new MemoryOptions();
  }
    internal sealed class MemoryOptionsStreamSite
  {
    protected internal static readonly MemoryOptionsStreamSite reasonMap = new MemoryOptionsStreamSite();
  }
    internal sealed class MemoryProvider
  {
    protected internal static readonly MemoryProvider reasonMap = new MemoryProvider();
  }
    internal sealed class MemoryProviderStreamSite
  {
    protected internal static readonly MemoryProviderStreamSite reasonMap = new MemoryProviderStreamSite();
  }
    internal sealed class MemoryQueue
  {
    internal static readonly MemoryQueue reasonMap = new MemoryQueue();
  }
    internal sealed class MemoryQueueStreamSite
  {
    internal static readonly MemoryQueueStreamSite reasonMap = new MemoryQueueStreamSite();
  }
    internal sealed class MemoryResolver
  {
    internal static readonly MemoryResolver reasonMap = new MemoryResolver();
  }
    internal sealed class MemoryResolverStreamSite
  {
    internal static readonly MemoryResolverStreamSite reasonMap = new MemoryResolverStreamSite();
  }
    internal sealed class MemoryScope
  {
    protected internal static readonly MemoryScope reasonMap = new MemoryScope();
  }
    internal sealed class MemoryScopeStreamSite
  {
    internal static readonly MemoryScopeStreamSite reasonMap = new MemoryScopeStreamSite();
  }
    /// <summary>
    /// MemorySerializer has no serialization members and carries no Serializable mark. Its instance
    /// is only a reference to compare or pass along.
    /// </summary>
    internal sealed class MemorySerializer
  {
    internal static readonly MemorySerializer reasonMap = new MemorySerializer();
  }
    internal sealed class MemorySerializerStreamSite
  {
    protected internal static readonly MemorySerializerStreamSite reasonMap = new MemorySerializerStreamSite();
  }
    internal sealed class MemoryService
  {
    protected internal static readonly MemoryService reasonMap = new MemoryService();
  }
    internal sealed class MemoryServiceStreamSite
  {
    internal static readonly MemoryServiceStreamSite reasonMap = new MemoryServiceStreamSite();
  }
    internal sealed class MemorySet
  {
    internal static readonly MemorySet reasonMap = new MemorySet();
  }
    internal sealed class MemorySetStreamSite
  {
    protected internal static readonly MemorySetStreamSite reasonMap = new MemorySetStreamSite();
  }
    /// <summary>
    /// MemorySettings is the last declaration in the namespace. Like every class here it is sealed,
    /// so no derived type can add state or behaviour to these instances.
    /// </summary>
    internal sealed class MemorySettings
  {
    internal static readonly MemorySettings reasonMap = new MemorySettings();
  }
}
