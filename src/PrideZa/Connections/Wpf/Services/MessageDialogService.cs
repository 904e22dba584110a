namespace PrideZa.Connections.Wpf.Services
{
    using SyneLin.Controls;
    using PrideZa.Connections.PresentationLogic.Services;

    /// <summary>
    /// Service to show message dialogs. Currently from Controls WPF from CD.
    /// </summary>
    public class MessageDialogService : IMessageDialogService
    {
        /// <inheritdoc />
        public void Error(string message)
        {
            // A null owner leaves the choice of parent window to MessageDialog.
            MessageDialog.Error(message, null);
        }
    }
}
