/*
 * Provides the view model for the conversion dialog. Its one override only calls the base, so it
 * behaves like ConversionViewModel.
 */
using PrideZa.Conversion.Service;
using PrideZa.Conversion.ViewModel;
using Prism.Services.Dialogs;

namespace PrideZa.TeklaCBFEM.Conversion
{
  public class ConversionViewModelTS : ConversionViewModel
  {
    public ConversionViewModelTS(IDialogService dialogService) 
      : base(dialogService)
    {
    }

    protected override void OnShowMprlItemsDialog(PrideZa.Conversion.Service.Conversion conversion)
    {
      base.OnShowMprlItemsDialog(conversion);
    }
  }
}
