/*
 * Declares saving the wizard's state from its four selection view models at once.
 * IWizardStateRestore restores each of them separately through its own overload.
 */
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;

namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IWizardStateSave
    {
        void Save(
            IDesignItemCollectionViewModel designItems,
            IGeometryDefinitionsViewModel geometryDefinitions,
            ICrossSectionsSelectionViewModel crossSectionsSelection,
            IDesignSetSelectionViewModel designSetSelection);
    }
}
