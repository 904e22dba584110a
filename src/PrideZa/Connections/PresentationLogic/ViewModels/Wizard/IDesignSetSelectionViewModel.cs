/*
 * Holds which design-set sources are selected (personal, company or predefined) and the available
 * design sets, with change notification. It also acts as a wizard filter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IDesignSetSelectionViewModel : INotifyPropertyChanged, IWizardFilter
    {
        bool IsPersonalSelected { get; set; }

        bool IsCompanySelected { get; set; }

        bool IsPredefinedSelected { get; set; }

        IEnumerable<ConDesignSet> DesignSets { get; set; }
    }
}
