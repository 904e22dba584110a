using System.Collections.ObjectModel;

namespace SyneLin.WsBase
{
    /// <summary>
    /// List of the view models of one kind of data-input item, shown as the rows of a DiGridView.
    /// </summary>
    public class DiViewModelList<T>
    {
        public ObservableCollection<T> List { get; } = new ObservableCollection<T>();
    }
}
