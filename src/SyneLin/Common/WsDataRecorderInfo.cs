namespace SyneLin.Common
{
    /// <summary>How a change committed to the working set is recorded.</summary>
    public class WsDataRecorderInfo
    {
        /// <summary>The ordinary recording of a change.</summary>
        public static WsDataRecorderInfo Default => new WsDataRecorderInfo();
    }
}
