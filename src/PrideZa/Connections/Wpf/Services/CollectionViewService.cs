namespace PrideZa.Connections.Wpf.Services
{
    using System.ComponentModel;
    using System.Windows.Data;
    using PrideZa.Connections.PresentationLogic.Services;

    /// <summary>
    /// Service that provides ICollectionView interface to existence collections.
    /// </summary>
    public class CollectionViewService : ICollectionViewService
    {
        /// <inheritdoc />
        public ICollectionView GetDefaultView(object source)
        {
            // The same source always yields the same shared default view, so sorting or filtering
            // applied to it shows in every binding to that source.
            return CollectionViewSource.GetDefaultView(source);
        }
    }
}
