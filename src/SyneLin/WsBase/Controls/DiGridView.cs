using Telerik.Windows.Controls;

namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// Grid view whose rows are view models of type <typeparamref name="T"/>; subclasses close it over
    /// one row type so that XAML can name the grid.
    /// </summary>
    public class DiGridView<T> : RadGridView
    {
        private DiViewModelList<T> diViewModelList;

        /// <summary>
        /// The rows shown; setting null clears the grid.
        /// </summary>
        public DiViewModelList<T> DiViewModelList
        {
            get => diViewModelList;
            set
            {
                diViewModelList = value;
                ItemsSource = value?.List;
            }
        }
    }
}
