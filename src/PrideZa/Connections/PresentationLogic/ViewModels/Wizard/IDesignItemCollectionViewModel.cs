using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    /// <summary>
    /// View model for CollectionView.
    /// </summary>
    public interface IDesignItemCollectionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A collection view of design items.
        /// </summary>
        ICollectionView CollectionView { get; }

        /// <summary>
        /// Available items (connections designs).
        /// </summary>
        Task CreateItemsViewModelsAsync(
            IEnumerable<ConDesignItem> items,
            IEnumerable<ConDesignSet> sets,
            CancellationToken cancellationToken);

        /// <summary>
        /// Applies the filters.
        /// </summary>
        /// <param name="filters">The filters.</param>
        void FilterItems(IWizardFilter[] filters);

        /// <summary>
        /// Selected item (connection design).
        /// </summary>
        IConnectionDesignItemViewModel SelectedItem { get; set; }
    }
}
