/*
 * Declares showing an error message behind an injectable service.
 */
namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface IMessageDialogService
    {
        void Error(string message);
    }
}
