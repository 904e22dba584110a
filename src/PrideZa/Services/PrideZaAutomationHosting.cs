/*
 * Binds the hosted PrideZa app to the shared automation host, passing fixed pipe settings, a check
 * constant and the common host id.
 */
namespace PrideZa.Services
{
    using DataContracts;
    using PrideZa.Plugin;
    using PrideZa.Communication;

    public class PrideZaAutomationHosting : AutomationHosting<IPrideZaApp, IApplicationBIM>, IGrpcCommunicationCommonInterface
    {
        public PrideZaAutomationHosting(IPrideZaApp hostedService)
            : base(hostedService, Common.PipeIDCommon, Common.PipeCode, AutomationConstants.CheckBot, Common.HostId) { }
    }
}
