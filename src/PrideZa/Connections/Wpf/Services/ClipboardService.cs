namespace PrideZa.Connections.Wpf.Services
{
    using System.Windows;
    using PrideZa.Connections.PresentationLogic.Services;

    /// <summary>
    /// Service that provides clipboard functionality. Interface between Clipboard and clipboard based functions.
    /// </summary>
    public class ClipboardService: IClipboardService
    {
        /// <inheritdoc />
        public void SetText(string text)
        {
            // WPF clipboard calls must run on an STA thread, so call this from the UI thread.
            Clipboard.SetText(text);
        }
    }
}
