/*
 * Declares placing text on the clipboard behind an injectable service.
 */
namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface IClipboardService
    {
        void SetText(string text);
    }
}
