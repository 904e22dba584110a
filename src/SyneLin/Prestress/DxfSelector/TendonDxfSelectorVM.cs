using System.ComponentModel;
using SyneLin.Common.PlugIn;
using SyneLin.OpenModel.Connection;
using Unity;

namespace SyneLin.Prestress.DxfSelector
{
    /// <summary>
    /// View model of the DXF selector used to pick tendons: it keeps the container and the owning
    /// plug-in, and the selector that is active with its argument.
    /// </summary>
    public class TendonDxfSelectorVM : INotifyPropertyChanged
    {
        private SelectorType activeSelector;
        private object activeSelectorArgument;

        public TendonDxfSelectorVM(IUnityContainer container, IPlugIn owner)
        {
            Container = container;
            Owner = owner;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IUnityContainer Container { get; }

        /// <summary>The plug-in that opened the selector.</summary>
        public IPlugIn Owner { get; }

        /// <summary>Kind of selection the selector makes.</summary>
        public SelectorType ActiveSelector => activeSelector;

        /// <summary>Extra argument of the active selector; null when it takes none.</summary>
        public object ActiveSelectorArgument => activeSelectorArgument;

        /// <summary>
        /// Makes <paramref name="selectorType"/> the active selector with its argument.
        /// </summary>
        public void SetActiveSelector(SelectorType selectorType, object argument)
        {
            activeSelector = selectorType;
            activeSelectorArgument = argument;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActiveSelector)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActiveSelectorArgument)));
        }
    }
}
