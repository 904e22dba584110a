namespace SyneLin.WsBase
{
    /// <summary>The project for which plug-in modules create their plug-ins.</summary>
    public interface IProjectInfo
    {
    }
}
