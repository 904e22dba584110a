namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// Editable grid over rows of type <typeparamref name="T"/>: a <see cref="DiGridView{T}"/> whose cells can be edited.
    /// </summary>
    public class DiGridEditor<T> : DiGridView<T>
    {
        public DiGridEditor()
        {
            IsReadOnly = false;
        }
    }
}
