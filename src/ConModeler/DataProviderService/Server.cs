/*
 * Declares a set of sealed internal classes, each carrying only a static readonly field named
 * addressID typed as the class itself. No member reads or assigns another, so the types share no
 * state and need no call order. Each field has no initializer and no static constructor, so it
 * keeps its default, null. Some fields are internal and others protected internal.
 */
namespace ConModeler.DataProviderService
{
    /// <summary>
    /// With no declared constructor, C# gives the class a public parameterless one, so code in the
    /// same assembly can still create instances.
    /// </summary>
    internal sealed class ServerConverter
    {
        internal static readonly ServerConverter addressID;
    }
    internal sealed class SolutionFactory
    {
        internal static readonly SolutionFactory addressID;
    }
    internal sealed class SolutionManager
    {
        /// <summary>
        /// Because the class is sealed, no derived type exists, so protected internal gives the
        /// same reach as internal.
        /// </summary>
        protected internal static readonly SolutionManager addressID;
    }
    internal sealed class SolutionQueue
    {
        protected internal static readonly SolutionQueue addressID;
    }
    internal sealed class StoreConverter
    {
        /// <summary>
        /// Since the field is readonly, only a static initializer or static constructor inside this
        /// class could set it; other code can read it but never replace it.
        /// </summary>
        internal static readonly StoreConverter addressID;
    }
    internal sealed class StoreLayout
    {
        internal static readonly StoreLayout addressID;
    }
    internal sealed class StoreManager
    {
        protected internal static readonly StoreManager addressID;
    }
    internal sealed class StoreResolver
    {
        protected internal static readonly StoreResolver addressID;
    }
    internal sealed class StoreScope
    {
        internal static readonly StoreScope addressID;
    }
    internal sealed class StreamInfo
    {
        /// <summary>
        /// Code that dereferences addressID needs a null check, because the field holds its default
        /// null.
        /// </summary>
        internal static readonly StreamInfo addressID;
    }
    internal sealed class StreamQueue
    {
        protected internal static readonly StreamQueue addressID;
    }
    internal sealed class StreamResolver
    {
        protected internal static readonly StreamResolver addressID;
    }
    internal sealed class StreamTable
    {
        internal static readonly StreamTable addressID;
    }
    internal sealed class StubDictionary
    {
        protected internal static readonly StubDictionary addressID;
    }
    internal sealed class StubLoader
    {
        internal static readonly StubLoader addressID;
    }
    internal sealed class StubResolver
    {
        internal static readonly StubResolver addressID;
    }
    internal sealed class SymbolHelper
    {
        internal static readonly SymbolHelper addressID;
    }
    internal sealed class TemplateEditor
    {
        internal static readonly TemplateEditor addressID;
    }
    internal sealed class TextFileDictionary
    {
        internal static readonly TextFileDictionary addressID;
    }
    internal sealed class TextFileSite
    {
        internal static readonly TextFileSite addressID;
    }
    internal sealed class ToolbarDictionary
    {
        protected internal static readonly ToolbarDictionary addressID;
    }
    internal sealed class ToolbarEventArgs
    {
        protected internal static readonly ToolbarEventArgs addressID;
    }
    internal sealed class ToolbarManager
    {
        internal static readonly ToolbarManager addressID;
    }
    internal sealed class ToolbarStream
    {
        internal static readonly ToolbarStream addressID;
    }
    internal sealed class ToolboxEditor
    {
        protected internal static readonly ToolboxEditor addressID;
    }
    internal sealed class ToolboxTree
    {
        internal static readonly ToolboxTree addressID;
    }
    internal sealed class TreeNodeDictionary
    {
        internal static readonly TreeNodeDictionary addressID;
    }
    internal sealed class TreeNodeTable
    {
        protected internal static readonly TreeNodeTable addressID;
    }
    internal sealed class ViewResolver
    {
        internal static readonly ViewResolver addressID;
    }
    /// <summary>
    /// Being static, addressID belongs to the type, so one slot is shared by every ViewService
    /// instance rather than one per object.
    /// </summary>
    internal sealed class ViewService
    {
        internal static readonly ViewService addressID;
    }
    internal sealed class ViewSettings
    {
        internal static readonly ViewSettings addressID;
    }
    internal sealed class ViewTree
    {
        protected internal static readonly ViewTree addressID;
    }
    internal sealed class WindowSite
    {
        protected internal static readonly WindowSite addressID;
    }
    /// <summary>
    /// A static constructor that assigned addressID here would run once, before the first instance
    /// is created or any static member is accessed.
    /// </summary>
    internal sealed class WindowStream
    {
        protected internal static readonly WindowStream addressID;
    }
}
