/*
 * Tendon selector view model that adds one single-selection mode.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DxfSelector;
using LanguageExt;
using Unity;

namespace SyneLin.Prestress.DxfSelector
{
    public class TendonSingleDxfSelectorVM : TendonDxfSelectorVM
    {
        public TendonSingleDxfSelectorVM(IUnityContainer container, IPlugIn owner) : base(container, owner)
        { }

        public void SetSingleSelection()
        {
            // Single selection activates the Neutral selector type, passing null as the second
            // argument.
            SetActiveSelector(SyneLin.OpenModel.Connection.SelectorType.Neutral, null);
        }
    }
}
