/*
 * Declares showing the viewer link share dialog for a given view model.
 */
using PrideZa.Connections.PresentationLogic.ViewModels.Dialogs;

namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface IViewerLinkShareDialogService
    {
        void ShowDialog(IViewerLinkShareDialogViewModel viewModel);
    }
}
