/*
 * Declares a callback run when a connection is added, given the event type.
 */
using PrideZa.ConnectionChecks.Service;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IOnAddingHandler
    {
        void OnAdding(AddConnectionEventType eventType);
    }
}
