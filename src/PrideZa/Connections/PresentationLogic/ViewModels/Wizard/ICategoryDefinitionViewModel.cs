/*
 * Declares a geometry option that carries a display label and, through its base interfaces, acts
 * as a wizard filter.
 */
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface ICategoryDefinitionViewModel : IGeometryDefinitionViewModel, IWizardFilter
    {
        string Label { get; }
    }
}
