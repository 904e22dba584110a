using System.ComponentModel;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Base of the data-input view models: holds the container services are resolved from and
    /// raises PropertyChanged for the bound views.
    /// </summary>
    public class DiViewModelBase : INotifyPropertyChanged
    {
        public DiViewModelBase(IUnityContainer container)
        {
            Container = container;
        }

        public IUnityContainer Container { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An empty name tells the views that every property changed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
