namespace SyneLin.WsBase
{
    /// <summary>View model of the project that became current, sent by ProjectChangedEvent.</summary>
    public class ProjectChangedEventArg<VM>
    {
        public VM ViewModel { get; set; }
    }
}
