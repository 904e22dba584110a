/*
 * Contract for menu data: the full code option list, the option for one code, a subcode option
 * within a code option, and the tree sections for a chosen subcode, code, application name and
 * material.
 */
using PrideZa.SharedSettings.UI.Models;
using System.Collections.ObjectModel;

namespace PrideZa.SharedSettings.UI.Services
{
    public interface IMenuOptionService
    {
        ObservableCollection<BaseCodeMenuOption> GetMenuOptions();

        BaseCodeMenuOption GetCodeOption(Codes code);

        BaseSubcodeOption GetSubcodeOption(BaseCodeMenuOption menuOption, Subcodes subcode);

        ObservableCollection<TreeSectionViewModel> GetTreeSections(BaseSubcodeOption selectedSubcode, BaseCodeMenuOption selectedCode, string applicationName, string selectedMaterial);
    }
}
