namespace SyneLin.WsLib.PlugIn
{
    /// <summary>One item of a dynamic library: it defines the parameters of its library data.</summary>
    public interface IWsLibItem
    {
        /// <summary>A new definition of the item's parameters, with its initial data.</summary>
        LibItemDefine CreateDefine();
    }
}
