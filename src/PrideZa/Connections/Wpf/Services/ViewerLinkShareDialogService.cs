/*
 * Shows the viewer link share dialog modally, bound to the given view model.
 */
namespace PrideZa.Connections.Wpf.Services
{
    using SyneLin.Controls;
    using PrideZa.Connections.PresentationLogic.Services;
    using PrideZa.Connections.PresentationLogic.ViewModels.Dialogs;
    using PrideZa.Connections.Wpf.Views.Dialogs;
    using System.Windows;

    public class ViewerLinkShareDialogService : IViewerLinkShareDialogService
    {
        public void ShowDialog(IViewerLinkShareDialogViewModel viewModel)
        {
            // Owner comes from MessageDialog.DefaultOwner; if that is not a Window, the as-cast
            // leaves Owner null.
            var dialog = new ViewerLinkShareDialog { DataContext = viewModel, Owner = MessageDialog.DefaultOwner as Window };
            dialog.ShowDialog();
        }
    }
}
