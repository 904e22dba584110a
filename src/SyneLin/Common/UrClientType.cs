namespace SyneLin.Common
{
    /// <summary>Kind of undo/redo client a data wrapper registers as.</summary>
    public enum UrClientType
    {
        Builder,
        WsPluginConnectionData,
        FullResultClient,
    }
}
