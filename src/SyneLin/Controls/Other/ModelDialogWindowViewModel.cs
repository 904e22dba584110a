using CommunityToolkit.Mvvm.ComponentModel;

namespace SyneLin.Controls.Other
{
    /// <summary>Base of the view models of modal dialog windows: property change notification.</summary>
    public abstract class ModelDialogWindowViewModel : ObservableObject
    {
        /// <summary>Notifies that the property <paramref name="propertyName"/> changed.</summary>
        protected void RaisePropertyChanged(string propertyName) => OnPropertyChanged(propertyName);
    }
}
