/*
 * Dialog view model that, on opening, takes whatever object is passed under the "ViewModel" key,
 * exposes it with change notification and sets the localized title.
 */
using GALVENO.UI.Common.Dialogs.ViewModels;
using PrideZa.SMember.Properties;
using Prism.Services.Dialogs;

namespace PrideZa.SMember.ViewModels.Structure;

public class CalculationSettingsDialogViewModel : DialogViewModelBase
{
    private object viewModel;

    public CalculationSettingsDialogViewModel()
    {
    }

    public object ViewModel
    {
        get => viewModel;
        set => SetProperty(ref viewModel, value);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        // The key must match the one the dialog's caller puts in its parameters.
        ViewModel = parameters.GetValue<object>("ViewModel");
        Title = Resources.CalculationSettings;
    }
}
