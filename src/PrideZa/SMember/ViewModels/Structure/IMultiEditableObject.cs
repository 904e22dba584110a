namespace PrideZa.SMember.ViewModels.Structure
{
    /// <summary>
    /// IMultiEditableObject
    /// </summary>
    public interface IMultiEditableObject
    {
        /// <summary>
        /// BeginEdit
        /// </summary>
        void BeginEdit();

        /// <summary>
        /// EndEdit
        /// </summary>
        void EndEdit();
    }
}
