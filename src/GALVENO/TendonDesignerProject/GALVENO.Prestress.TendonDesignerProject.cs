/*
 * Declares a set of internal sealed classes in this namespace, each holding one static readonly
 * field, named uriCollection, whose type is the class itself, and nothing else. No field has an
 * initializer and no class declares a static constructor, so every one of these fields reads as
 * null. The classes have no methods, no instance state and no references to each other, so there
 * is no data flow or call order between them. The fields differ only in access: some are internal,
 * others protected internal, which in a sealed class gives the same reach because no subclass can
 * exist.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows;
using System.Resources;
using System.Runtime;
using System.Runtime.Versioning;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Authentication;

namespace GALVENO.TendonDesignerProject
{
	using System.Windows.Markup;
    
    /// <summary>
    /// Sealed, so no type can derive from it; with no declared constructor the compiler supplies a
    /// public parameterless one, which the internal class limits to this assembly.
    /// </summary>
    internal sealed class ActionConverter
    {
        /// <summary>
        /// Static, so the class has one slot for this value shared by all code, not one per
        /// instance; with no initializer it holds null, and readonly lets only an initializer or a
        /// static constructor in this class change that.
        /// </summary>
        internal static readonly GALVENO.TendonDesignerProject.ActionConverter uriCollection;
    }
    
    internal sealed class ActionInfo
    {
        /// <summary>
        /// Declared protected internal while its neighbour is internal; because the class is sealed
        /// no subclass can exist, so both modifiers reach the same code, namely anything in this
        /// assembly.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.ActionInfo uriCollection;
    }
    
    internal sealed class ActivityDesigner
    {
        /// <summary>
        /// Reading the field yields null, so a call such as
        /// ActivityDesigner.uriCollection.ToString() throws NullReferenceException; check for null
        /// before calling anything on it.
        /// </summary>
        internal static readonly GALVENO.TendonDesignerProject.ActivityDesigner uriCollection;
    }
    
    internal sealed class ActivityTree
    {
        internal static readonly GALVENO.TendonDesignerProject.ActivityTree uriCollection;
    }
    
    internal sealed class AddinConverter
    {
        /// <summary>
        /// The field's type is the class itself, so the only values it could ever hold are
        /// AddinConverter instances or null; as declared, it holds null.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.AddinConverter uriCollection;
    }
    
    internal sealed class AssemblyConverter
    {
        internal static readonly GALVENO.TendonDesignerProject.AssemblyConverter uriCollection;
    }
    
    internal sealed class AssistantResolver
    {
        internal static readonly GALVENO.TendonDesignerProject.AssistantResolver uriCollection;
    }
    
    internal sealed class AssistantToken
    {
        protected internal static readonly GALVENO.TendonDesignerProject.AssistantToken uriCollection;
    }
    
    internal sealed class BookmarkManager
    {
        /// <summary>
        /// BookmarkManager has no instance fields, so any instance created with new carries no
        /// data, and the Equals inherited from object compares such instances by reference only.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.BookmarkManager uriCollection;
    }
    
    internal sealed class ComponentAttribute
    {
        internal static readonly GALVENO.TendonDesignerProject.ComponentAttribute uriCollection;
    }
    
    internal sealed class ComponentDesigner
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ComponentDesigner uriCollection;
    }
    
    /// <summary>
    /// Written with the fully qualified type name, which resolves to this same ComponentInvoker
    /// class because the declaration sits in the GALVENO.TendonDesignerProject namespace.
    /// </summary>
    internal sealed class ComponentInvoker
    {
        internal static readonly GALVENO.TendonDesignerProject.ComponentInvoker uriCollection;
    }
    
    internal sealed class ComponentProvider
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ComponentProvider uriCollection;
    }
    
    internal sealed class ControlScope
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ControlScope uriCollection;
    }
    
    internal sealed class DatabaseLoader
    {
        /// <summary>
        /// Nothing in DatabaseLoader assigns this field; giving it a value needs an initializer
        /// here or a static constructor in this class, since readonly blocks assignment from any
        /// other type.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.DatabaseLoader uriCollection;
    }
    
    internal sealed class DeploymentOptions
    {
        internal static readonly GALVENO.TendonDesignerProject.DeploymentOptions uriCollection;
    }
    
    internal sealed class DeploymentType
    {
        protected internal static readonly GALVENO.TendonDesignerProject.DeploymentType uriCollection;
    }
    
    internal sealed class DirectoryStream
    {
        internal static readonly GALVENO.TendonDesignerProject.DirectoryStream uriCollection;
    }
    
    internal sealed class DiskResolver
    {
        /// <summary>
        /// DiskResolver has no methods, so its whole surface is this field plus the members
        /// inherited from object.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.DiskResolver uriCollection;
    }
    
    internal sealed class DockingPaneInfo
    {
        internal static readonly GALVENO.TendonDesignerProject.DockingPaneInfo uriCollection;
    }
    
    internal sealed class DomainEventArgs
    {
        protected internal static readonly GALVENO.TendonDesignerProject.DomainEventArgs uriCollection;
    }
    
    internal sealed class DomainSite
    {
        internal static readonly GALVENO.TendonDesignerProject.DomainSite uriCollection;
    }
    
    internal sealed class DriveOptions
    {
        protected internal static readonly GALVENO.TendonDesignerProject.DriveOptions uriCollection;
    }
    
    internal sealed class EditorEventArgs
    {
        protected internal static readonly GALVENO.TendonDesignerProject.EditorEventArgs uriCollection;
    }
    
    internal sealed class EditorResolver
    {
        protected internal static readonly GALVENO.TendonDesignerProject.EditorResolver uriCollection;
    }
    
    /// <summary>
    /// EmulatorSerializer.uriCollection == null evaluates to true whenever it is checked, since no
    /// code in the class stores a value in it.
    /// </summary>
    internal sealed class EmulatorSerializer
    {
        internal static readonly GALVENO.TendonDesignerProject.EmulatorSerializer uriCollection;
    }
    
    internal sealed class EmulatorSite
    {
        protected internal static readonly GALVENO.TendonDesignerProject.EmulatorSite uriCollection;
    }
    
    internal sealed class FileInvoker
    {
        protected internal static readonly GALVENO.TendonDesignerProject.FileInvoker uriCollection;
    }
    
    internal sealed class FileManager
    {
        protected internal static readonly GALVENO.TendonDesignerProject.FileManager uriCollection;
    }
    
    internal sealed class FormTree
    {
        protected internal static readonly GALVENO.TendonDesignerProject.FormTree uriCollection;
    }
    
    internal sealed class FunctionToken
    {
        /// <summary>
        /// Being static, the field belongs to the FunctionToken type rather than to an instance, so
        /// new FunctionToken().uriCollection does not compile; it must be read as
        /// FunctionToken.uriCollection.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.FunctionToken uriCollection;
    }
    
    internal sealed class GroupDictionary
    {
        protected internal static readonly GALVENO.TendonDesignerProject.GroupDictionary uriCollection;
    }
    
    internal sealed class GroupTree
    {
        internal static readonly GALVENO.TendonDesignerProject.GroupTree uriCollection;
    }
    
    internal sealed class IconType
    {
        protected internal static readonly GALVENO.TendonDesignerProject.IconType uriCollection;
    }
    
    internal sealed class LineManager
    {
        internal static readonly GALVENO.TendonDesignerProject.LineManager uriCollection;
    }
    
    internal sealed class LineProvider
    {
        protected internal static readonly GALVENO.TendonDesignerProject.LineProvider uriCollection;
    }
    
    internal sealed class LineScope
    {
        internal static readonly GALVENO.TendonDesignerProject.LineScope uriCollection;
    }
    
    /// <summary>
    /// MemoryConverter and MemoryScope share no state: each class's static field is a separate
    /// slot, so a value placed in one would not show up in the other.
    /// </summary>
    internal sealed class MemoryConverter
    {
        internal static readonly GALVENO.TendonDesignerProject.MemoryConverter uriCollection;
    }
    
    internal sealed class MemoryScope
    {
        protected internal static readonly GALVENO.TendonDesignerProject.MemoryScope uriCollection;
    }
    
    internal sealed class MethodResolver
    {
        internal static readonly GALVENO.TendonDesignerProject.MethodResolver uriCollection;
    }
    
    internal sealed class NodeConverter
    {
        protected internal static readonly GALVENO.TendonDesignerProject.NodeConverter uriCollection;
    }
    
    internal sealed class PartitionFactory
    {
        protected internal static readonly GALVENO.TendonDesignerProject.PartitionFactory uriCollection;
    }
    
    /// <summary>
    /// A sealed class cannot be used as a base type, so PartitionService cannot be extended; any
    /// added behaviour has to go into this class directly.
    /// </summary>
    internal sealed class PartitionService
    {
        protected internal static readonly GALVENO.TendonDesignerProject.PartitionService uriCollection;
    }
    
    internal sealed class ProcessDesigner
    {
        internal static readonly GALVENO.TendonDesignerProject.ProcessDesigner uriCollection;
    }
    
    internal sealed class ProcessFactory
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ProcessFactory uriCollection;
    }
    
    internal sealed class ProcessTree
    {
        internal static readonly GALVENO.TendonDesignerProject.ProcessTree uriCollection;
    }
    
    internal sealed class ProjectConverter
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ProjectConverter uriCollection;
    }
    
    /// <summary>
    /// ProjectDesigner is internal, so code outside this assembly cannot name the type or its
    /// field, whatever access modifier the field itself carries.
    /// </summary>
    internal sealed class ProjectDesigner
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ProjectDesigner uriCollection;
    }
    
    internal sealed class ResourceLayout
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ResourceLayout uriCollection;
    }
    
    internal sealed class ResourceLoader
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ResourceLoader uriCollection;
    }
    
    internal sealed class SelectionInvoker
    {
        internal static readonly GALVENO.TendonDesignerProject.SelectionInvoker uriCollection;
    }
    
    internal sealed class ServerOptions
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ServerOptions uriCollection;
    }
    
    internal sealed class SolutionSettings
    {
        protected internal static readonly GALVENO.TendonDesignerProject.SolutionSettings uriCollection;
    }
    
    /// <summary>
    /// With no initializer, no StreamToken object is created when the type is first used; the field
    /// is simply a null reference.
    /// </summary>
    internal sealed class StreamToken
    {
        internal static readonly GALVENO.TendonDesignerProject.StreamToken uriCollection;
    }
    
    internal sealed class SymbolSerializer
    {
        internal static readonly GALVENO.TendonDesignerProject.SymbolSerializer uriCollection;
    }
    
    internal sealed class TemplateSite
    {
        internal static readonly GALVENO.TendonDesignerProject.TemplateSite uriCollection;
    }
    
    internal sealed class ToolbarEditor
    {
        internal static readonly GALVENO.TendonDesignerProject.ToolbarEditor uriCollection;
    }
    
    internal sealed class ToolbarOptions
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ToolbarOptions uriCollection;
    }
    
    /// <summary>
    /// Not a static class, so ToolboxType can be instantiated; each new ToolboxType() is a distinct
    /// empty object, and none of them touches the shared static field.
    /// </summary>
    internal sealed class ToolboxType
    {
        internal static readonly GALVENO.TendonDesignerProject.ToolboxType uriCollection;
    }
    
    internal sealed class TreeNodeLoader
    {
        internal static readonly GALVENO.TendonDesignerProject.TreeNodeLoader uriCollection;
    }
    
    internal sealed class VectorLayout
    {
        internal static readonly GALVENO.TendonDesignerProject.VectorLayout uriCollection;
    }
    
    internal sealed class VectorSet
    {
        /// <summary>
        /// Static readonly fixes only which object the field refers to; here it refers to no
        /// object, so outside of reflection the field stays null for the life of the process.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.VectorSet uriCollection;
    }
    
    internal sealed class ViewScope
    {
        internal static readonly GALVENO.TendonDesignerProject.ViewScope uriCollection;
    }
    
    internal sealed class ViewSerializer
    {
        internal static readonly GALVENO.TendonDesignerProject.ViewSerializer uriCollection;
    }
    
    internal sealed class ViewTree
    {
        /// <summary>
        /// ViewTree and ViewType are unrelated types despite their similar names; nothing in either
        /// class refers to the other.
        /// </summary>
        protected internal static readonly GALVENO.TendonDesignerProject.ViewTree uriCollection;
    }
    
    internal sealed class ViewType
    {
        protected internal static readonly GALVENO.TendonDesignerProject.ViewType uriCollection;
    }
    
    internal sealed class XmlFileConverter
    {
        internal static readonly GALVENO.TendonDesignerProject.XmlFileConverter uriCollection;
    }
    
    internal sealed class XmlFileLoader
    {
        protected internal static readonly GALVENO.TendonDesignerProject.XmlFileLoader uriCollection;
    }
    
    internal sealed class XmlFileQueue
    {
        protected internal static readonly GALVENO.TendonDesignerProject.XmlFileQueue uriCollection;
    }
    
    /// <summary>
    /// XmlFileService has the same shape as every class above: sealed, internal, and one self-typed
    /// static readonly field left at null.
    /// </summary>
    internal sealed class XmlFileService
    {
        protected internal static readonly GALVENO.TendonDesignerProject.XmlFileService uriCollection;
    }
}
