/*
 * Declares one Restore overload per wizard part. IWizardStateSave, its counterpart, takes the same
 * four view models together in one call.
 */
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;

namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IWizardStateRestore
    {
        void Restore(IDesignItemCollectionViewModel designItems);

        void Restore(IGeometryDefinitionsViewModel geometryDefinitions);

        void Restore(ICrossSectionsSelectionViewModel crossSectionsSelection);

        void Restore(IDesignSetSelectionViewModel designSetSelection);
    }
}
