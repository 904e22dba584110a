/*
 * Hosts the PrideZa app over a gRPC client and registers each instance when it is constructed.
 */
namespace PrideZa.Services
{
    using DataContracts;
    using PrideZa.Plugin;
    using PrideZa.Plugin.Grpc;

    public class PrideZaAutomationHostingGrpc : AutomationHostingGrpc<IPrideZaApp, IApplicationBIM>
    {
        public PrideZaAutomationHostingGrpc(IPrideZaApp hostedService, IGrpcClient grpcClient, IPluginLogger logger)
             : base(hostedService, grpcClient, logger, Common.HostId)
        {
            // Registration runs after the base constructor, so the registered instance is already
            // set up.
            ValroTra.HostingRegistration.Register(this, Common.HostId);
        }
    }
}
