namespace SyneLin.WsLib
{
    /// <summary>
    /// Тип значения параметра задач
    /// </summary>
    public enum TypeValue
    {
        /// <summary>
        /// Группа
        /// </summary>
        Groupe,
        /// <summary>
        /// Строка
        /// </summary>
        String,
        /// <summary>
        /// Целое
        /// </summary>
        Int,
        /// <summary>
        /// Вещественное
        /// </summary>
        Double,
        /// <summary>
        /// Логическое
        /// </summary>
        Bool,
        /// <summary>
        /// Перечисление
        /// </summary>
        Enum,
        /// <summary>
        /// Ссылка на объект из каталога
        /// </summary>
        Object,
        /// <summary>
        /// Формула
        /// </summary>
        Expression,
        /// <summary>
        /// Перечисление с радиокнопками
        /// </summary>
        EnumRadioButtons,
        LibItemData,
        Unknown,
    }
}
