namespace SyneLin.WsLib
{
    /// <summary>
    /// Возможность установки пустого значения
    /// </summary>
    public interface IEmpty
    {
        /// <summary>
        /// Указывает имеет ли экземпляр значение
        /// </summary>
        bool IsEmpty();
        /// <summary>
        /// Установка у экземпляра значения пустое
        /// </summary>
        void SetEmpty();
    }
}
