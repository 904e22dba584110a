/*
 * Holds the search box's full-text query with change notification and acts as a wizard filter.
 */
using System.ComponentModel;
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface ISearchBoxViewModel : INotifyPropertyChanged, IWizardFilter
    {
        string FullText { get; set; }
    }
}
