/*
 * Groups geometry options under a name with one selected option. The group itself counts as a
 * geometry option and a wizard filter, with change notification.
 */
using System.ComponentModel;
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IGeometryDefinitionGroupViewModel : IGeometryDefinitionViewModel, IWizardFilter, INotifyPropertyChanged
    {
        string GroupName { get; }

        IGeometryDefinitionViewModel[] Options { get; }

        IGeometryDefinitionViewModel Selected { get; set; }
    }
}
