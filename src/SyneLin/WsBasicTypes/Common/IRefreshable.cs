namespace SyneLin.WsBasicTypes.Common
{
    /// <summary>
    /// Contract for objects whose data can be reloaded on demand.
    /// </summary>
    public interface IRefreshable
    {
        /// <summary>
        /// Обновление данных
        /// </summary>
        void Refresh();
    }
}
