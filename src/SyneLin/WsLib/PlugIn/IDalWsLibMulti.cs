namespace SyneLin.WsLib.PlugIn
{
    /// <summary>Data access to a library service that serves several items.</summary>
    public interface IDalWsLibMulti
    {
    }
}
