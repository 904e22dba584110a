/*
 * Prism publish/subscribe event whose payload is an IModule.
 */
using PrideZa.AppAutomation;
using PrideZa.Store.States;
using Prism.Events;

namespace PrideZa.Events
{
    internal sealed class ModulStatusEvent : PubSubEvent<IModule>
    {

    }
}
