/*
 * Declares the shared predicate that wizard parts implement to accept or reject a design item view
 * model.
 */
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;

namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IWizardFilter
    {
        bool FilterItem(IConnectionDesignItemViewModel itemViewModel);
    }
}
