/*
 * Holds the simplified form codes of the bearing and connected members, with change notification,
 * and acts as a wizard filter.
 */
using System.ComponentModel;
using PrideZa.Connections.PresentationLogic.Enums;
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface ICrossSectionsSelectionViewModel : INotifyPropertyChanged, IWizardFilter
    {
        public FormCodeSimplified BearingMember { get; set; }

        public FormCodeSimplified ConnectedMember { get; set; }
    }
}
