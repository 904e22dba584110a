/*
 * Holds the new item's name, description, design code, code edition data and material defaults,
 * along with a property grid. SelectDesignItem takes the chosen proposer design item, and
 * ShowMaterialsSection receives a flag for whether to show the materials section.
 */
using System.ComponentModel;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.PropertyGrid;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface ISpecifyPropertiesViewModel : ICodeTypeViewModel, INotifyPropertyChanged
    {
        string NewItemName { get; }

        string NewItemDescription { get; }

        void SelectDesignItem(IConDesignItem connectionDesignItem);

        void ShowMaterialsSection(bool show);

        IPropertyGrid PropertyGrid { get; }

        CodeEditionData CodeEditionData { get; }

        MaterialDefaults NewItemMaterialDefaults { get; }
    }
}
