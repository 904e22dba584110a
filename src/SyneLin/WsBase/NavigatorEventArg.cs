namespace SyneLin.WsBase
{
    /// <summary>New UI status of a modeler of data <typeparamref name="D"/>, sent by NavigatorEvent.</summary>
    public class NavigatorEventArg<D>
    {
        /// <summary>Number of the new status; each modeler reads it as its own status enum.</summary>
        public int NewStatus { get; set; }
    }
}
